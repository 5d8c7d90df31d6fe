/*
 * Reads and writes rows of the tables (Mesas) table and runs the queries that count, list and look
 * up those rows. Get matches a row by Codigo and, if none is found, tries the same number against
 * Numero, then copies the found row into the object. GetCampos and GetValores turn the set fields
 * into paired column and value lists for Inserir and Actualizar. Inserir routes to Actualizar when
 * Codigo is positive, and otherwise fills in defaults before inserting. The static methods query
 * through Motor using the current company, the user profile or a point-of-sale number read from a
 * local file.
 */
using System;
using System.Collections.Generic;
using System.Data;

using NPSolucoes;

namespace SyneVo
{
    public class MesaCentral
    {
        public int Codigo { get; set; }

        public int Numero { get; set; }

        public int Lugares { get; set; }

        public int Documento { get; set; }

        public int status { get; set; }

        public int Reserva { get; set; }

        public double Total { get; set; }

        /// <summary>
        /// Only Codigo is filled in by Get, and neither object is loaded further here.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();
        public PontoVendaCentral Ponto = new PontoVendaCentral();

        public static string Tabela = Constante.Tabela.Mesas;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Numero = Constante.Campo.Numero;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string CodPonto = Constante.Campo.CodPonto;
            public static string Lugares = Constante.Campo.Lugares;
            public static string Documento = Constante.Campo.Documento;
            public static string Reserva = Constante.Campo.Reserva;
            public static string Total = Constante.Campo.Total;
            public static string status = Constante.Campo.status;
        }

        public MesaCentral()
        {
        }

        public MesaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Example: Codigo 7 with no row whose Codigo is 7 but a row whose Numero is 7 loads that
        /// row and replaces Codigo with that row's own Codigo. A zero Codigo, no match at all or
        /// any exception returns a new empty object, not this.
        /// </summary>
        public MesaCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new MesaCentral(); }
                DataTable _tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (_tabela.Rows.Count <= 0) { _tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Numero + "=" + Codigo.ToString()); }
                if (_tabela.Rows.Count <= 0) { return new MesaCentral(); }
                Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.Codigo]);
                Numero = Conversor.GetNumero(_tabela.Rows[0][Campos.Numero]);
                Empresa.Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.CodEmpresa].ToString());
                Ponto.Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.CodPonto].ToString());
                Lugares = Conversor.GetNumero(_tabela.Rows[0][Campos.Lugares]);
                Documento = Conversor.GetNumero(_tabela.Rows[0][Campos.Documento]);
                Reserva = Conversor.GetNumero(_tabela.Rows[0][Campos.Reserva]);
                Total = Conversor.GetDouble(_tabela.Rows[0][Campos.Total]);
                status = Conversor.GetNumero(_tabela.Rows[0][Campos.status]);
                
                return this;
            }
            catch (Exception)
            {
                return new MesaCentral();
            }
        }

        /// <summary>
        /// Paired by index with GetValores, so both must keep the same conditions and order.
        /// Numero, the two codes and Lugares must be positive to be sent. Documento, Reserva, Total
        /// and status are sent whenever they are not negative, which includes their default of 0.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> _Campos = new List<string>();
            try
            {
                if (Numero> 0) { _Campos.Add(Campos.Numero); }
                if (Empresa.Codigo > 0) { _Campos.Add(Campos.CodEmpresa); }
                if (Ponto.Codigo > 0) { _Campos.Add(Campos.CodPonto); }
                if (Lugares > 0) { _Campos.Add(Campos.Lugares); }
                if (Documento >= 0) { _Campos.Add(Campos.Documento); }
                if (Reserva >= 0) { _Campos.Add(Campos.Reserva); }
                if (Total >= 0) { _Campos.Add(Campos.Total); }
                if (status >= 0) { _Campos.Add(Campos.status); }
            }
            catch (Exception) { }

            return _Campos;
        }

        private List<object> GetValores()
        {
            List<object> _Valores = new List<object>();
            try
            {
                if (Numero > 0) { _Valores.Add(Numero); }
                if (Empresa.Codigo > 0) { _Valores.Add(Empresa.Codigo); }
                if (Ponto.Codigo > 0) { _Valores.Add(Ponto.Codigo); }
                if (Lugares > 0) { _Valores.Add(Lugares); }
                if (Documento >= 0) { _Valores.Add(Documento); }
                if (Reserva >= 0) { _Valores.Add(Reserva); }
                if (Total >= 0) { _Valores.Add(Total); }
                if (status >= 0) { _Valores.Add(status); }
            }
            catch (Exception) { }

            return _Valores;
        }

        /// <summary>
        /// A positive Codigo turns the call into an update. Otherwise status becomes 1, the company
        /// becomes Motor.Empresa and Documento, Reserva and Total are forced to 0 before the lists
        /// are built, so they are always part of the insert. Ponto is kept as the caller set it.
        /// </summary>
        public bool Inserir()
        {
            bool _retorno = false;

            if (Codigo > 0) { return Actualizar(); }
            status = 1;
            Empresa.Codigo = Motor.Empresa.Codigo;
            Documento = 0;
            Reserva = 0;
            Total = 0;
            try
            {
                _retorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }
            return _retorno;
        }

        /// <summary>
        /// Passes Codigo with the paired lists to Update and turns any exception into false.
        /// </summary>
        public bool Actualizar()
        {
            bool _retorno = false;
            try
            {
                _retorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(),Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return _retorno;
        }

        /// <summary>
        /// Indicator 1 selects rows with a positive Documento and Reserva 0, and 2 selects Reserva
        /// 1. Any other value keeps the first criterion, Documento 0 and Reserva 0. A failed query
        /// gives 0, the same result as no matching rows.
        /// </summary>
        public static int TotalMesa(int Indicador)
        {
            int _retorno = 0;
            try
            {
                string Criterio = "Documento=0 and Reserva =0";

                if (Indicador == 1)
                { Criterio = "Documento>0 and Reserva =0"; }
                if (Indicador == 2)
                { Criterio = "Reserva =1"; }

                _retorno = Motor.BuscarTabela_com_Criterio(Tabela, Criterio).Rows.Count;
            }
            catch (Exception) { }
            return _retorno;
        }

        /// <summary>
        /// Uses the same three criteria as TotalMesa but returns the rows. On an exception it
        /// returns an empty DataTable with no columns.
        /// </summary>
        public static System.Data.DataTable MostrarMesas(int Indicador)
        {
            System.Data.DataTable _Tabela = new System.Data.DataTable();
            try
            {
                string Criterio = "Documento=0 and Reserva =0";

                if (Indicador == 1)
                { Criterio = "Documento>0 and Reserva =0"; }
                if (Indicador == 2)
                { Criterio = "Reserva =1"; }
                _Tabela = Motor.BuscarTabela_com_Criterio(Tabela, Criterio);
            }
            catch (Exception) { }

            return _Tabela;
        }

        /// <summary>
        /// Unlike the other queries here, exceptions are rethrown to the caller.
        /// </summary>
        public static System.Data.DataTable MostrarMesasEmpresa()
        {
            DataTable _tabela = new DataTable();
            try
            {
                // Profile code 1 sees every table of the current company. Other profiles see only
                // one point of sale inside that company.
                if (Conversor.GetNumero(Motor.UtizadorCodPerfil)==1)
                {
                    _tabela = Motor.BuscarTabela_com_Criterio(Tabela,Constante.Campo.CodEmpresa + "="+ Motor.Empresa.Codigo.ToString());
                   }
                else
                {
                    // The point-of-sale number is the text of the file at the Armazem path,
                    // converted to a number. A result of 0 falls back to point 1.
                    int PonoVenda = Conversor.GetNumero(Directorio.txt_LerArquivo(Motor.ConfiguracaoMaquinaLocal.Armazem));
                    if (PonoVenda == 0) { PonoVenda = 1; }
                    _tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString() + " and CodPonto="+ PonoVenda.ToString());

                }
            }
            catch (Exception) { throw; }

            return _tabela;
        }

        /// <summary>
        /// Returns the Codigo of the first row with this Numero, or 0 when nothing matches or the
        /// query fails.
        /// </summary>
        public static int GetCodigoPorNumero(int Numero)
        {
            int _retorno = 0;
            try {
                string sql = "select codigo from Mesas where Numero=" + Numero.ToString();
                DataTable _tabela = (DataTable)Motor.Conexao.Select(sql);
                if (_tabela.Rows.Count > 0)
                {
                    _retorno = Conversor.GetNumero(_tabela.Rows[0][0]);
                }
            }
            catch (Exception)
            {

            }
            return _retorno;
        }
    }
}
