/*
 * Holds the per-company settings row, selected by the current company code in Motor.Empresa rather
 * than by Codigo. Get copies that row into the instance and, with a positive ciclo, also loads the
 * linked EmpresaCentral. Inserir stamps the current company before inserting, or delegates to
 * Actualizar when Codigo is already known. GetCampos and GetValores produce the parallel column
 * and value lists for both writes. The two static helpers run the same company lookup and return
 * either the row's code or the raw table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class ConfiguracaoEmpresaCentral
    {
        public static String Tabela = Constante.Tabela.ConfiguracaEmpresa;
        public class Campos
        {
            public Campos() { }

            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string Cargo = Constante.Campo.Cargo;
            public static string Nome = Constante.Campo.Nome;
            public static string UltimoDia = Constante.Campo.UltimoDia;
            public static string Dia = Constante.Campo.Dia;

            public static string HoraExtra = Constante.Campo.HoraExtra;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// Get sets only Empresa.Codigo unless ciclo is positive.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();

        public string Cargo { get; set; }
        public string Nome { get; set; }
        public int UltimoDia { get; set; }
        public int Dia { get; set; }
        public int HoraExtra { get; set; }
        public ConfiguracaoEmpresaCentral() { }

        public ConfiguracaoEmpresaCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }


        /// <summary>
        /// The ciclo argument only decides whether Empresa.Get runs: zero or a negative value
        /// returns right after the row copy. No row or an exception returns a new empty object
        /// rather than this.
        /// </summary>
        public ConfiguracaoEmpresaCentral Get(int ciclo)
        {
            try
            {
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo);

                if (dt.Rows.Count <= 0) { return new ConfiguracaoEmpresaCentral(); }

                Codigo = Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                Empresa.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEmpresa]);
                Cargo = dt.Rows[0][Campos.Cargo].ToString();
                Nome = dt.Rows[0][Campos.Nome].ToString();
                UltimoDia = Conversor.GetNumero(dt.Rows[0][Campos.UltimoDia]);
                Dia = Conversor.GetNumero(dt.Rows[0][Campos.Dia]);
                HoraExtra = Conversor.GetNumero(dt.Rows[0][Campos.HoraExtra]);
                if (ciclo == 0) return this;


                if (ciclo > 0)
                {
                    Empresa.Get();
                }


                return this;
            }
            catch (Exception ex)
            {
                return new ConfiguracaoEmpresaCentral();
            }
        }


        /// <summary>
        /// Dia is written only when positive, while UltimoDia and HoraExtra pass at zero. Example:
        /// with Nome set, Cargo empty, UltimoDia 0, Dia 0 and HoraExtra 2, the list is Nome,
        /// UltimoDia and HoraExtra. CodEmpresa appears only for a positive company code.
        /// </summary>
        List<String> GetCampos()
        {
            List<String> returnValue = new List<String>();

            try
            {
                if (Empresa.Codigo > 0) returnValue.Add(Campos.CodEmpresa);
                if (!string.IsNullOrEmpty(Cargo)) returnValue.Add(Campos.Cargo);
                if (!string.IsNullOrEmpty(Nome)) returnValue.Add(Campos.Nome);
                if (UltimoDia >= 0) returnValue.Add(Campos.UltimoDia);
                if (Dia > 0) returnValue.Add(Campos.Dia);
                if (HoraExtra >= 0) returnValue.Add(Campos.HoraExtra);
            }
            catch (Exception ex)
            {

            }
            return returnValue;
        }

        /// <summary>
        /// Uses the same tests in the same order as GetCampos, because positions pair names with
        /// values.
        /// </summary>
        List<Object> GetValores()
        {
            List<Object> returnValue = new List<object>();

            try
            {
                if (Empresa.Codigo > 0) returnValue.Add(Empresa.Codigo);
                if (!string.IsNullOrEmpty(Cargo)) returnValue.Add(Cargo);
                if (!string.IsNullOrEmpty(Nome)) returnValue.Add(Nome);
                if (UltimoDia >= 0) returnValue.Add(UltimoDia);
                if (Dia > 0) returnValue.Add(Dia);
                if (HoraExtra >= 0) returnValue.Add(HoraExtra);
            }
            catch (Exception ex)
            {

            }
            return returnValue;
        }
        public int Inserir()
        {


            if (Codigo > 0)
            {
                // Returns the update outcome converted to a number, not the row's code.
                return Conversor.GetNumero(Actualizar());
            }

            try
            {

                // Assigned before GetCampos runs, so CodEmpresa is part of the insert whenever the
                // current company code is positive.
                Empresa.Codigo = Motor.Empresa.Codigo;
                String result = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());

                Codigo = Conversor.GetNumero(result);


            }
            catch (Exception ex)
            {
                return 0;
            }
            return Codigo;
        }

        public Boolean Actualizar()
        {
            Boolean returnValue = false;


            try
            {
                returnValue = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception ex)
            {
                return false;
            }
            return returnValue;
        }


        /// <summary>
        /// Returns the key of the current company's row, or 0 when there is none or the lookup
        /// throws.
        /// </summary>
        public static int GetCodigoConfiguracaoEnpresa()
        {
            try
            {
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo);

                if (dt.Rows.Count <= 0) { return 0; }

               return Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Uses the same filter as Get but returns every matching row. On an exception, the empty
        /// table created above is returned.
        /// </summary>
        public static DataTable BuscarConfiguracaoEmpresa()
        {
            DataTable returnValue = new DataTable();
            try
            {
                returnValue = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo);
            }
            catch (Exception ex)
            {

            }
            return returnValue;
        }
    }
}
