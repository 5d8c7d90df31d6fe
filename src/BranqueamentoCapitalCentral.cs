/*
 * Maps one row of the local BranqueamentoCapital table, made up of string columns, to an object on
 * Motor.Conexao. Get fills every field from the row with the given Codigo. Inserir and Actualizar
 * write only the non-empty fields, with GetCampos and GetValores supplying column names and values
 * in matching order. Both save methods report success as a bool. Buscar returns the whole table
 * and, unlike the other methods, lets its exceptions reach the caller.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class BranqueamentoCapitalCentral
    {
        public int Codigo { get; set; }
        public string DATAID { get; set; }
        public string FIRST_NAME { get; set; }
        public string VERSIONNUM { get; set; }
        public string SECOND_NAME { get; set; }
        public string THIRD_NAME { get; set; }
        public string UN_LIST_TYPE { get; set; }
        public string REFERENCE_NUMBER { get; set; }
        public string LISTED_ON { get; set; }
        public string NAME_ORIGINAL_SCRIPT { get; set; }
        public string COMMENTS1 { get; set; }


        /// <summary>
        /// Column names taken from the shared constants. Get reads through these names and
        /// GetCampos writes through them, so each entry must name the column its property maps to.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string DATAID = Constante.Campo.DATAID;
            public static string FIRST_NAME = Constante.Campo.FIRST_NAME;
            public static string VERSIONNUM = Constante.Campo.VERSIONNUM;
            public static string SECOND_NAME = Constante.Campo.SECOND_NAME;
            public static string THIRD_NAME = Constante.Campo.THIRD_NAME;
            public static string UN_LIST_TYPE = Constante.Campo.UN_LIST_TYPE;
            public static string REFERENCE_NUMBER = Constante.Campo.REFERENCE_NUMBER;
            public static string LISTED_ON = Constante.Campo.LISTED_ON;
            public static string NAME_ORIGINAL_SCRIPT = Constante.Campo.NAME_ORIGINAL_SCRIPT;
            public static string COMMENTS1 = Constante.Campo.COMMENTS1;

        }

        public BranqueamentoCapitalCentral()
        {

        }

        public BranqueamentoCapitalCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Only Codigo 0 returns early; a negative code still runs the query. Each column becomes
        /// text through ToString, so a database null turns into an empty string, which GetCampos
        /// then treats as unset. A missing row or any exception yields a new empty object rather
        /// than this one.
        /// </summary>
        public BranqueamentoCapitalCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new BranqueamentoCapitalCentral(); }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + Codigo);
                if (tabela.Rows.Count <= 0) { return new BranqueamentoCapitalCentral(); }
                DATAID = tabela.Rows[0][Campos.DATAID].ToString();
                VERSIONNUM = tabela.Rows[0][Campos.VERSIONNUM].ToString();
                FIRST_NAME = tabela.Rows[0][Campos.FIRST_NAME].ToString();
                SECOND_NAME = tabela.Rows[0][Campos.SECOND_NAME].ToString();
                THIRD_NAME = tabela.Rows[0][Campos.THIRD_NAME].ToString();
                UN_LIST_TYPE = tabela.Rows[0][Campos.UN_LIST_TYPE].ToString();
                REFERENCE_NUMBER = tabela.Rows[0][Campos.REFERENCE_NUMBER].ToString();
                LISTED_ON = tabela.Rows[0][Campos.LISTED_ON].ToString();
                NAME_ORIGINAL_SCRIPT = tabela.Rows[0][Campos.NAME_ORIGINAL_SCRIPT].ToString();
                COMMENTS1 = tabela.Rows[0][Campos.COMMENTS1].ToString();
                return this;
            }
            catch (Exception ex) { return new BranqueamentoCapitalCentral(); }
        }

        /// <summary>
        /// Adds a column for each non-empty field, in the same order in which GetValores adds its
        /// values. The two lists pair by position, so a change to one test must be made in both.
        /// With every field empty, both lists come back empty.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(DATAID)) { Campos.Add(BranqueamentoCapitalCentral.Campos.DATAID); }
                if (!string.IsNullOrEmpty(VERSIONNUM)) { Campos.Add(BranqueamentoCapitalCentral.Campos.VERSIONNUM); }
                if (!string.IsNullOrEmpty(FIRST_NAME)) { Campos.Add(BranqueamentoCapitalCentral.Campos.FIRST_NAME); }
                if (!string.IsNullOrEmpty(SECOND_NAME)) { Campos.Add(BranqueamentoCapitalCentral.Campos.SECOND_NAME); }
                if (!string.IsNullOrEmpty(THIRD_NAME)) { Campos.Add(BranqueamentoCapitalCentral.Campos.THIRD_NAME); }
                if (!string.IsNullOrEmpty(UN_LIST_TYPE)) { Campos.Add(BranqueamentoCapitalCentral.Campos.UN_LIST_TYPE); }
                if (!string.IsNullOrEmpty(REFERENCE_NUMBER)) { Campos.Add(BranqueamentoCapitalCentral.Campos.REFERENCE_NUMBER); }
                if (!string.IsNullOrEmpty(LISTED_ON)) { Campos.Add(BranqueamentoCapitalCentral.Campos.LISTED_ON); }
                if (!string.IsNullOrEmpty(NAME_ORIGINAL_SCRIPT)) { Campos.Add(BranqueamentoCapitalCentral.Campos.NAME_ORIGINAL_SCRIPT); }
                if (!string.IsNullOrEmpty(COMMENTS1)) { Campos.Add(BranqueamentoCapitalCentral.Campos.COMMENTS1); }
            }
            catch (Exception ex) { }
            return Campos;
        }

        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(DATAID)) { Valores.Add(DATAID); }
                if (!string.IsNullOrEmpty(VERSIONNUM)) { Valores.Add(VERSIONNUM); }
                if (!string.IsNullOrEmpty(FIRST_NAME)) { Valores.Add(FIRST_NAME); }
                if (!string.IsNullOrEmpty(SECOND_NAME)) { Valores.Add(SECOND_NAME); }
                if (!string.IsNullOrEmpty(THIRD_NAME)) { Valores.Add(THIRD_NAME); }
                if (!string.IsNullOrEmpty(UN_LIST_TYPE)) { Valores.Add(UN_LIST_TYPE); }
                if (!string.IsNullOrEmpty(REFERENCE_NUMBER)) { Valores.Add(REFERENCE_NUMBER); }
                if (!string.IsNullOrEmpty(LISTED_ON)) { Valores.Add(LISTED_ON); }
                if (!string.IsNullOrEmpty(NAME_ORIGINAL_SCRIPT)) { Valores.Add(NAME_ORIGINAL_SCRIPT); }
                if (!string.IsNullOrEmpty(COMMENTS1)) { Valores.Add(COMMENTS1); }
            }
            catch (Exception ex) { }
            return Valores;
        }

        /// <summary>
        /// A positive Codigo redirects to Actualizar. Otherwise a new row is inserted, but its code
        /// is not read back, so this object keeps Codigo 0 and calling Inserir again inserts
        /// another row.
        /// </summary>
        public bool Inserir()
        {
            bool resultado = false;
            if (Codigo > 0) { return Actualizar(); }
            try
            {
                resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception ex) { return false; }
            return resultado;
        }

        /// <summary>
        /// Updates the row with this Codigo using only the non-empty fields, so a field cannot be
        /// cleared to empty through this method. Any exception yields false.
        /// </summary>
        public bool Actualizar()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception ex) { return false; }
            return resultado;
        }

        /// <summary>
        /// Reads every row and column of the table with no filter. Exceptions are rethrown, so
        /// callers must handle them.
        /// </summary>
        public static DataTable Buscar()
        {
            DataTable dt = new DataTable();
            try
            {
                string scritp = "Select*from BranqueamentoCapital";
                dt = Motor.Conexao.Select(scritp);
            }
            catch (Exception ex) { throw; }
            return dt;
        }
        /// <summary>
        /// Table name used by Get, Inserir and Actualizar. Buscar writes the table name into its
        /// own query text instead.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.BranqueamentoCapital;
    }
}
