/*
 * Reads, saves and checks disciplines, each with a description and an abbreviation, in the table
 * named by Tabela. Get fills the current instance from the row whose Codigo matches. Inserir and
 * Actualizar write only the non-empty text fields, through the parallel lists built by GetCampos
 * and GetValores. The two static Verificar methods report whether another discipline already uses
 * a description or abbreviation, and BuscarDisciplinas returns every discipline row. Errors are
 * swallowed and turned into empty objects, false or an empty table.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Escolar
{
    public class DisciplinaCentral
    {
        public static string Tabela = Constante.Tabela.Disciplinas;

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Abreviatura { get; set; }

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Abreviatura = Constante.Campo.Abreviatura;
        }

        public DisciplinaCentral(int Codigo)
        {
            this.Codigo = Codigo;
        }

        public DisciplinaCentral()
        {


        }

        /// <summary>
        /// Returns this, filled in, when a row is found. A Codigo of zero, no matching row or any
        /// exception yields a fresh empty instance and leaves this untouched, so callers should use
        /// the returned object. Only zero skips the query; a negative Codigo is still looked up.
        /// </summary>
        public DisciplinaCentral Get()
        {
            try
            {


                if (this.Codigo == 0)
                {
                    return new DisciplinaCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + "=" + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new DisciplinaCentral();
                }

                Descricao = Conversor.GetString(dt.Rows[0][Campos.Descricao]);
                Abreviatura = Conversor.GetString(dt.Rows[0][Campos.Abreviatura]);

                return this;

            }
            catch (Exception)
            {
                return new DisciplinaCentral();

            }




        }

        /// <summary>
        /// Null or empty fields are skipped, so an update cannot blank a description or
        /// abbreviation. The order and conditions here must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {

                if (!string.IsNullOrEmpty(Descricao))
                {
                    campos.Add(Campos.Descricao);
                }

                if (!string.IsNullOrEmpty(Abreviatura))
                {
                    campos.Add(Campos.Abreviatura);
                }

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

                if (!string.IsNullOrEmpty(Descricao))
                {
                    valores.Add(Descricao);
                }

                if (!string.IsNullOrEmpty(Abreviatura))
                {
                    valores.Add(Abreviatura);
                }

            }
            catch (Exception)
            {


            }
            return valores;
        }

        public bool Inserir()
        {
            bool ok = false;

            // A positive Codigo turns the insert into an update of that row.
            if (this.Codigo > 0)
            {
                return Actualizar();
            }

            try
            {

                ok = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());


            }
            catch (Exception)
            {
                return false;
            }

            return ok;
        }

        public bool Actualizar()
        {
            bool ok = false;

            try
            {

                // Updates the row with this Codigo using the same paired lists; an exception gives
                // false.
                ok = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);

            }
            catch (Exception)
            {
                return false;
            }

            return ok;
        }

        public static DataTable BuscarDisciplinas()
        {
            DataTable dt = new DataTable();

            try
            {
                String sql = " SELECT * FROM disciplinas ";
                dt = Motor.Conexao.Select(sql);


            }
            catch (Exception)
            {
            }

            return dt;

        }

        /// <summary>
        /// True when some row other than codDisciplina already has this description. Example:
        /// descricao "Fisica" with codDisciplina 7 returns true if row 3 is "Fisica", but false if
        /// only row 7 is. Pass 0 for an unsaved discipline so every row with a nonzero code counts.
        /// Quotes are doubled so the text stays inside one SQL literal, and null is compared as an
        /// empty string.
        /// </summary>
        public static bool VerificarDesc(string descricao, int codDisciplina)
        {
            bool ok = false;

            try
            {
                string sql = "select * from " + Tabela + " where  descricao ='" + (descricao ?? "").Replace("'", "''") + "' and Codigo<>" + codDisciplina;
                if (Motor.Conexao.Select(sql).Rows.Count > 0)
                {
                    ok = true;
                }



            }
            catch (Exception)
            {


            }
            return ok;
        }

        /// <summary>
        /// Applies the same rule as VerificarDesc to the abbreviation column. A failed query reads
        /// as false, meaning no duplicate was found.
        /// </summary>
        public static bool VerificarAbrev(string abreviatura, int codDisciplina)
        {

            bool ok = false;
            try
            {
                String sql = "select * from  " + Tabela + "  where  abreviatura = '" + (abreviatura ?? "").Replace("'", "''") + "' and Codigo<>" + codDisciplina;
                if (Motor.Conexao.Select(sql).Rows.Count > 0)
                {
                    ok = true;
                }



            }
            catch (Exception)
            {


            }

            return ok;
        }
    }
}
