/*
 * Maps rows of the DiasSemana table, each pairing a code and a description with a DayOfWeak text,
 * and lets the rest of the program turn such a text into that row's code or description. Get,
 * Inserir and Actualizar follow the same pattern as the other record classes: load by Codigo, or
 * write the non-empty fields through parallel column and value lists. Each static helper runs a
 * LIKE match on the DayOfWeak column and reads only the first row found. VerificarSabadoDomingo
 * then tests whether that row's DayOfWeak is "Saturday" or "Sunday".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using NPMultiSGBD;
using NPSolucoes;
using NPSolucoes.Constante;


namespace SyneVo
{
    public class DiaSemanaCentral
    {
        public class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static String DayOfWeak = NPSolucoes.Constante.Campo.DayOfWeak;
        }

        public static String Tabela = NPSolucoes.Constante.Tabela.DiasSemana;

        #region Propriedades

        public Int32 Codigo { get; set; }
        public String Descricao { get; set; }
        public String DayOfWeak { get; set; }

        #endregion

        #region Construtores

        public DiaSemanaCentral()
        {
        }

        public DiaSemanaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion


        #region Buscar
        /// <summary>
        /// Returns this with Descricao and DayOfWeak set, or a new empty object when Codigo is 0,
        /// no row matches or an exception occurs.
        /// </summary>
        public DiaSemanaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new DiaSemanaCentral();
                DataTable T = Motor.BuscarTabela_com_Criterio(DiaSemanaCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (T.Rows.Count <= 0)
                    return new DiaSemanaCentral();
                Descricao = T.Rows[0][DiaSemanaCentral.Campos.Descricao].ToString();
                DayOfWeak = T.Rows[0][DiaSemanaCentral.Campos.DayOfWeak].ToString();
                return this;

            }
            catch (Exception)
            {
                return new DiaSemanaCentral();
            }
        }

        /// <summary>
        /// Only non-empty strings are written, so an update cannot blank either column.
        /// </summary>
        private List<String> GetCampos()
        {
            var result = new List<String>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    result.Add(DiaSemanaCentral.Campos.Descricao);
                if (!String.IsNullOrEmpty(DayOfWeak))
                    result.Add(DiaSemanaCentral.Campos.DayOfWeak);
            }
            catch (Exception) { }
            return result;
        }
        /// <summary>
        /// Keeps the same order as GetCampos so each column receives its own value.
        /// </summary>
        private List<Object> GetValores()
        {
            var result = new List<Object>();
            try
            {

                if (!String.IsNullOrEmpty(Descricao))
                    result.Add(Descricao);
                if (!String.IsNullOrEmpty(DayOfWeak))
                    result.Add(DayOfWeak);
            }
            catch (Exception)
            { }
            return result;
        }

        #endregion

        #region Actualizar

        /// <summary>
        /// Codigo above 0 goes to Actualizar. Otherwise a row is inserted, and since the result is
        /// only a bool, Codigo stays 0.
        /// </summary>
        public bool Inserir()
        {
            bool result = false;

            if (Codigo > 0)
                return Actualizar();

            try
            {
                result = Motor.Conexao.Insert(Tabela,
                    GetCampos(), GetValores());
            }
            catch (Exception)
            { return false; }

            return result;
        }

        public bool Actualizar()
        {

            bool result = false;

            try
            {
                result = Motor.Conexao.Update(Tabela,
                    GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            { return false; }

            return result;
        }

        #endregion

        /// <summary>
        /// Returns the whole table with no filter, or an empty table on exception.
        /// </summary>
        public static DataTable BuscarDias()
        {
            DataTable Dt = new DataTable();
            try
            {
                Dt = Motor.BuscarTabela(DiaSemanaCentral.Tabela);
            }
            catch (Exception)
            {
            }
            return Dt;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside the SQL literal, then matches with LIKE
        /// without adding wildcards. The text must therefore match the whole stored value unless it
        /// carries its own % or _. Returns the first column of the first row found, converted with
        /// Conversor.GetNumero, or 0 when nothing matches or an exception occurs.
        /// </summary>
        public static int BuscarCodDiasSemana(string DayOfWeak)
        {
            int result = 0;
            try
            {
                DataTable Dt = new DataTable();
                string diaSeguro = DayOfWeak == null ? null : DayOfWeak.Replace("'", "''");
                // No space is needed after like because the quote starts the literal, so "Monday"
                // gives "<DayOfWeak column> like'Monday'".
                Dt = Motor.BuscarTabela_com_Criterio(DiaSemanaCentral.Tabela, DiaSemanaCentral.Campos.DayOfWeak + " like'" + diaSeguro + "'");
                if (Dt.Rows.Count > 0)
                {
                    result = Conversor.GetNumero(Dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Same lookup as BuscarCodDiasSemana, but returns the Descricao of the first match.
        /// Returns an empty string when nothing matches or an exception occurs.
        /// </summary>
        public static string BuscarDiasSemana(string DayOfWeak)
        {
            string result = "";
            try
            {
                DataTable Dt = new DataTable();
                string diaSeguro = DayOfWeak == null ? null : DayOfWeak.Replace("'", "''");
                Dt = Motor.BuscarTabela_com_Criterio(DiaSemanaCentral.Tabela, DiaSemanaCentral.Campos.DayOfWeak + " like'" + diaSeguro + "'");
                if (Dt.Rows.Count > 0)
                {
                    result = Dt.Rows[0][DiaSemanaCentral.Campos.Descricao].ToString();
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// With domingo false, a match counts when its stored DayOfWeak equals "Saturday" or
        /// "Sunday"; with domingo true, only "Sunday" counts. String.Equals compares ordinally and
        /// case-sensitively, so a row holding "sunday" gives false even when the LIKE lookup found
        /// it. No match or an exception gives false.
        /// </summary>
        public static bool VerificarSabadoDomingo(string DayOfWeak, bool domingo)
        {
            bool result = false;
            try
            {
                DataTable Dt = new DataTable();
                string diaSeguro = DayOfWeak == null ? null : DayOfWeak.Replace("'", "''");
                Dt = Motor.BuscarTabela_com_Criterio(DiaSemanaCentral.Tabela, DiaSemanaCentral.Campos.DayOfWeak + " like'" + diaSeguro + "'");
                if (Dt.Rows.Count > 0)
                {
                    if (domingo == false)
                    {
                        if ((Dt.Rows[0][DiaSemanaCentral.Campos.DayOfWeak].ToString().Equals("Sunday")) || (Dt.Rows[0][DiaSemanaCentral.Campos.DayOfWeak].ToString().Equals("Saturday")))
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        if ((Dt.Rows[0][DiaSemanaCentral.Campos.DayOfWeak].ToString().Equals("Sunday")))
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return result;
        }
    }
}
