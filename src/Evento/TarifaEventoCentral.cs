/*
 * Maps rows of the TarifasEvento table (an event tariff with hours, price, sale price and status,
 * linked to a tax, an area and a company) to an object and back, and lists the current company's
 * active tariffs. Get fills the fields and link codes and loads the links when ciclos is positive.
 * Inserir stamps the company from Motor.Empresa and status 1 before inserting, or defers to
 * Actualizar when Codigo is already set. GetCampos and GetValores produce parallel lists of the
 * non-default fields. Both searches filter on status 1 and Motor.Empresa.Codigo.
 */
using NPSolucoes;
using NPSolucoesSGBD;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Evento
{
    public class TarifaEventoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Horas { get; set; }
        public double Preco { get; set; }
        public double Precovenda { get; set; }
        public int status { get; set; }

        /// <summary>
        /// Linked objects whose Codigo 0 means unset; an unset link is left out when saving.
        /// </summary>
        public TaxaImpostoCentral Taxa = new TaxaImpostoCentral();
        public AreaCentral Area = new AreaCentral();
        public EmpresaCentral Empresa = new EmpresaCentral();


        public static String Tabela = Constante.Tabela.TarifasEvento;

        public class Campos
        {
            public Campos() { }
            public static String Codigo = Constante.Campo.Codigo;
            public static String Descricao = Constante.Campo.Descricao;
            public static String Horas = Constante.Campo.Hora;
            public static String Preco = Constante.Campo.Preco;
            public static String CodTaxa = Constante.Campo.CodTaxa;
            public static String CodArea = Constante.Campo.CodArea;
            public static String CodEmpresa = Constante.Campo.CodEmpresa;
            public static String Precovenda = Constante.Campo.PrecoVenda;
            public static String status = Constante.Campo.status;
        }

        public TarifaEventoCentral() { }
        public TarifaEventoCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }

        /// <summary>
        /// Loads the row for Codigo. A positive ciclos is passed on to Taxa.Get, while Area and
        /// Empresa load without it. Codigo 0, no row or an exception returns a new empty instance
        /// with Codigo 0.
        /// </summary>
        public TarifaEventoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) return new TarifaEventoCentral();
                DataTable quartosReserva = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (quartosReserva.Rows.Count <= 0) return new TarifaEventoCentral();

                Descricao = quartosReserva.Rows[0][Campos.Descricao].ToString();
                Horas = Conversor.GetNumero(quartosReserva.Rows[0][Campos.Horas]);
                Taxa.Codigo = Conversor.GetNumero(quartosReserva.Rows[0][Campos.CodTaxa]);
                Area.Codigo = Conversor.GetNumero(quartosReserva.Rows[0][Campos.CodArea]);
                Empresa.Codigo = Conversor.GetNumero(quartosReserva.Rows[0][Campos.CodEmpresa]);
                Preco = Conversor.GetDouble(quartosReserva.Rows[0][Campos.Preco]);
                Precovenda = Conversor.GetDouble(quartosReserva.Rows[0][Campos.Precovenda]);
                status = Conversor.GetNumero(quartosReserva.Rows[0][Campos.status]);
                if (ciclos <= 0) return this;
                Taxa.Get(ciclos);
                Area.Get();
                Empresa.Get();
                return this;
            }
            catch (Exception ex)
            {
                return new TarifaEventoCentral();
            }
        }

        /// <summary>
        /// Descricao is written when non-empty, the links when positive, and Horas, Preco,
        /// Precovenda and status when 0 or more. Keep this in step with GetValores, since the two
        /// lists are paired by index.
        /// </summary>
        List<String> GetCampos()
        {
            List<String> campos = new List<String>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao)) campos.Add(Campos.Descricao);
                if (Horas >= 0) campos.Add(Campos.Horas);
                if (Taxa.Codigo > 0) campos.Add(Campos.CodTaxa);
                if (Area.Codigo > 0) campos.Add(Campos.CodArea);
                if (Empresa.Codigo > 0) campos.Add(Campos.CodEmpresa);
                if (Preco >= 0) campos.Add(Campos.Preco);
                if (Precovenda >= 0) campos.Add(Campos.Precovenda);
                if (status >= 0) campos.Add(Campos.status);
            }
            catch (Exception ex) { }
            return campos;
        }

        /// <summary>
        /// Same tests and order as GetCampos. Example: Descricao "Sala" with everything else
        /// default gives Descricao, Horas, Preco, Precovenda, status paired with "Sala", 0, 0, 0,
        /// 0.
        /// </summary>
        List<Object> GetValores()
        {
            List<Object> valores = new List<Object>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao)) valores.Add(Descricao);
                if (Horas >= 0) valores.Add(Horas);
                if (Taxa.Codigo > 0) valores.Add(Taxa.Codigo);
                if (Area.Codigo > 0) valores.Add(Area.Codigo);
                if (Empresa.Codigo > 0) valores.Add(Empresa.Codigo);
                if (Preco >= 0) valores.Add(Preco);
                if (Precovenda >= 0) valores.Add(Precovenda);
                if (status >= 0) valores.Add(status);
            }
            catch (Exception ex) { }
            return valores;
        }

        /// <summary>
        /// For a new tariff, the company is always overwritten with Motor.Empresa.Codigo and status
        /// set to 1, so the tariff belongs to the current company and appears in both searches. The
        /// new key is returned, or 0 on an exception, and is not stored in Codigo.
        /// </summary>
        public int Inserir()
        {
            int _codigo = 0;
            if (Codigo > 0) return Actualizar();

            Empresa.Codigo = Motor.Empresa.Codigo;
            status = 1;
            try
            {
                _codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception ex) { return 0; }
            return _codigo;
        }

        /// <summary>
        /// Active tariffs of the current company, with the area description as Tipo. The inner join
        /// drops tariffs whose CodArea has no matching Area row.
        /// </summary>
        public static DataTable BuscarTarifaEventoEmpresa()
        {
            DataTable dados = new DataTable();
            try
            {
                String sql = "select TarifasEvento.codigo, TarifasEvento.descricao, Area.descricao as Tipo, TarifasEvento.precovenda from TarifasEvento";
                sql += @" join Area on Area.codigo=TarifasEvento.CodArea where TarifasEvento.status=1 and TarifasEvento.codempresa=" + Motor.Empresa.Codigo;
                dados = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception ex) { }
            return dados;
        }

        /// <summary>
        /// Matches the escaped text against either the tariff or the area description; an empty
        /// text returns every active tariff of the company.
        /// </summary>
        public static DataTable BuscarTarifaEmpresa(String s)
        {
            DataTable dados = new DataTable();
            try
            {
                String texto = Escapar(s);
                String sql = "select TarifasEvento.codigo, TarifasEvento.descricao, Area.descricao as Area, TarifasEvento.precovenda from TarifasEvento";
                sql += @" join Area on Area.codigo=TarifasEvento.CodArea  where (TarifasEvento.descricao like '%" + texto + "%' or Area.descricao like '%" + texto + "%') and TarifasEvento.status=1 and TarifasEvento.codempresa=" + Motor.Empresa.Codigo;
                dados = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception ex) { }
            return dados;
        }

        /// <summary>
        /// Doubles single quotes, and also doubles backslashes unless the configured SGBD is SQL
        /// Server; null passes through unchanged.
        /// </summary>
        static String Escapar(String valor)
        {
            if (valor == null) return valor;
            if (Definicoes.SGBD != Constante.SGBD.SQlServer) valor = valor.Replace("\\", "\\\\");
            return valor.Replace("'", "''");
        }

        /// <summary>
        /// Returns Update's result converted with Conversor.GetNumero, or 0 when Update throws.
        /// </summary>
        public int Actualizar()
        {
            int codigo = 0;
            try
            {
                codigo = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
            }
            catch (Exception ex) { return 0; }
            return codigo;
        }
    }
}
