/*
 * Holds a guardian record (father's and mother's names and two phone numbers) and reads, saves and
 * searches it in the table named by Tabela. Get copies the row for Codigo into this instance.
 * Inserir and Actualizar write only the fields that have visible text, through the paired lists
 * built by GetCampos and GetValores, and both return a code. The two BuscarEncarregado overloads
 * run LIKE searches on the names and return a DataTable, which is empty on error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo.Escolar
{
    public class EncarregadoCentral
    {
        public static string Tabela = Constante.Tabela.Encarregado;
        public int Codigo { get; set; }
        public string NomeDoPai { get; set; }
        public string NomeDaMae { get; set; }
        public string Telefone { get; set; }
        public string Telefone2 { get; set; }  


        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string NomeDoPai = Constante.Campo.NomeDoPai;
            public static string NomeDaMae = Constante.Campo.NomeDaMae;
            public static string Telefone = Constante.Campo.Telefone;
            public static string Telefone2 = Constante.Campo.Telefone2;
        }

        public EncarregadoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        public EncarregadoCentral()
        {

        }

        /// <summary>
        /// Returns this, filled from the matching row. A non-positive Codigo, no row or an
        /// exception give a new empty guardian and leave this unchanged.
        /// </summary>
        public EncarregadoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new EncarregadoCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new EncarregadoCentral();
                }

                NomeDoPai = Conversor.GetString(dt.Rows[0][Campos.NomeDoPai]);
                NomeDaMae = Conversor.GetString(dt.Rows[0][Campos.NomeDaMae]);
                Telefone = Conversor.GetString(dt.Rows[0][Campos.Telefone]);
                Telefone2 = Conversor.GetString(dt.Rows[0][Campos.Telefone2]);

                return this;

            }
            catch (Exception)
            {
                return new EncarregadoCentral();

            }




        }

        /// <summary>
        /// IsNullOrWhiteSpace drops fields that are null, empty or only spaces, so a name of "  "
        /// is never written and an update cannot clear a field. Columns go mother, father, phone,
        /// phone 2, which is not the declaration order, and GetValores must keep exactly that
        /// order.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {
                #region Add Values

                if (!string.IsNullOrWhiteSpace(NomeDaMae))
                {
                    campos.Add(Campos.NomeDaMae);
                }
                if (!string.IsNullOrWhiteSpace(NomeDoPai))
                {
                    campos.Add(Campos.NomeDoPai);
                }
                if (!string.IsNullOrWhiteSpace(Telefone))
                {
                    campos.Add(Campos.Telefone);
                }
                if (!string.IsNullOrWhiteSpace(Telefone2))
                {
                    campos.Add(Campos.Telefone2);
                }
                #endregion

            }
            catch (Exception)
            {


            }
            return campos;
        }

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();

            try
            {
                #region Add Values
                if (!string.IsNullOrWhiteSpace(NomeDaMae))
                {
                    valores.Add(NomeDaMae);
                }
                if (!string.IsNullOrWhiteSpace(NomeDoPai))
                {
                    valores.Add(NomeDoPai);
                }
                if (!string.IsNullOrWhiteSpace(Telefone))
                {
                    valores.Add(Telefone);
                }
                if (!string.IsNullOrWhiteSpace(Telefone2))
                {
                    valores.Add(Telefone2);
                }
                #endregion
            }
            catch (Exception)
            {


            }
            return valores;
        }

        /// <summary>
        /// Returns the new row's code from InsertGetCodigo, or 0 on an exception. A positive Codigo
        /// updates instead.
        /// </summary>
        public int Inserir()
        {
            int ok = 0;

            if (this.Codigo > 0)
            {
                return Actualizar();
            }

            try
            {
                ok = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return ok;
            }

            return ok;
        }

        public int Actualizar()
        {

            try
            {

                // The Update result is discarded; success is reported as Codigo whenever no
                // exception occurs.
                Conversor.GetNumero(Motor.Conexao.Update(
                    Tabela, GetCampos(), GetValores(), Codigo));

            }
            catch (Exception)
            {
                return 0;
            }

            return Codigo;
        }

        /// <summary>
        /// Matches guardians whose father's or mother's name contains text anywhere. Example: "Ana"
        /// finds a row where either name contains Ana. Null or empty text builds like '%%', which
        /// matches every row with a non-null name. Single quotes are doubled before being placed in
        /// the literal.
        /// </summary>
        public static DataTable BuscarEncarregado(string text)
        {
            DataTable dt = new DataTable();
            try
            {
                text = (text ?? "").Replace("'", "''");
                String sql = @"select " + Tabela + @".codigo, " + Tabela + @"." + Campos.NomeDoPai + @", " + Tabela + @"." + Campos.NomeDaMae + @" from " + Tabela + @"
                                where " + Tabela + @"." + Campos.NomeDoPai + @" like '%" + text + @"%' or " + Tabela + @"." + Campos.NomeDaMae + @" like '%" + text + @"%' order by " + Tabela + @".codigo asc
                                ";

                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }
        /// <summary>
        /// Both conditions must hold: text must appear in the father's name and text2 in the
        /// mother's. Pass an empty string to leave one side open, though that still excludes null
        /// names. Unlike the one-argument overload, the phone column is also returned.
        /// </summary>
        public static DataTable BuscarEncarregado(string text, string text2)
        {
            DataTable dt = new DataTable();
            try
            {
                text = (text ?? "").Replace("'", "''");
                text2 = (text2 ?? "").Replace("'", "''");
                String sql = @"select " + Tabela + @"." + Campos.Codigo + @", " + Tabela + @"." + Campos.NomeDoPai + @", " + Tabela + @"." + Campos.NomeDaMae + @",
                                " + Tabela + @"." + Campos.Telefone + @"  
                                from " + Tabela + @"
                                where " + Tabela + @"." + Campos.NomeDoPai + @" like '%" + text + @"%' and " + Tabela + @"." + Campos.NomeDaMae + @" like '%" + text2 + @"%' order by " + Tabela + @".codigo asc
                                ";

                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }


    }
}
