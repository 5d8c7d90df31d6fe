/*
 * Maps rows that attach a test to an evaluation criterion, each with a description, an optional
 * formula and a period number. Get loads the row for Codigo and, with ciclos above 0, loads the
 * linked criterion (passing ciclos on) and the test. Inserir, Actualizar and Eliminar write
 * through Motor.Conexao using paired column and value lists. The static methods query the link
 * table by criterion, test, formula text or description.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class CriterioAvaliacaoProvaCentral
    {

        /// <summary>
        /// Table name from the shared constants, used by Get and by every write and delete.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.CriterioAvaliacaoProvas;
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string codCriterioAvaliacao = NPSolucoes.Constante.Campo.CodCriterioAvaliacao;
            public static string CodProva = NPSolucoes.Constante.Campo.CodProva;
            public static string Formula = NPSolucoes.Constante.Campo.Formula;
            public static string Periodo = NPSolucoes.Constante.Campo.Periodo;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// The criterion and test objects exist from construction so Get can set their codes. Their
        /// details load only when Get receives ciclos above 0.
        /// </summary>
        public CriterioAvaliacaoCentral CriterioAvaliacao = new CriterioAvaliacaoCentral();
        public ProvaCentral Prova = new ProvaCentral();
        public string Descricao { get; set; }
        public string Formula { get; set; }
        /// <summary>
        /// Periodo is saved only when above 0 (see GetCampos), so 0 means not set.
        /// </summary>
        public int Periodo { get; set; }
        public CriterioAvaliacaoProvaCentral()
        {
        }
        public CriterioAvaliacaoProvaCentral(int Codigo)
        {
            this.Codigo = Codigo;
        }
        /// <summary>
        /// A code of 0, no row or any exception returns a new empty object; on success this
        /// instance is filled and returned.
        /// </summary>
        public CriterioAvaliacaoProvaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new CriterioAvaliacaoProvaCentral();
                }

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, "" + NPSolucoes.Constante.Campo.Codigo + " =" + Codigo + "");
                if (Tab.Rows.Count <= 0)
                {
                    return new CriterioAvaliacaoProvaCentral();
                }

                // Descricao and Formula use ToString on the cell, so a database null becomes an
                // empty string, which GetCampos then leaves out of later saves.
                this.Periodo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][CriterioAvaliacaoProvaCentral.Campos.Periodo]);
                this.Descricao = Tab.Rows[0][CriterioAvaliacaoProvaCentral.Campos.Descricao].ToString();
                this.Prova.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][CriterioAvaliacaoProvaCentral.Campos.CodProva]);
                this.CriterioAvaliacao.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][CriterioAvaliacaoProvaCentral.Campos.codCriterioAvaliacao]);
                this.Formula = Tab.Rows[0][CriterioAvaliacaoProvaCentral.Campos.Formula].ToString();
                if (ciclos <= 0)
                {
                    return this;
                }
                // The criterion gets the same ciclos and will load its own period; Prova.Get takes
                // no depth.
                CriterioAvaliacao.Get(ciclos);
                Prova.Get();
                return this;
            }
            catch (Exception)
            {
                return new CriterioAvaliacaoProvaCentral();
            }
        }
        private List<string> GetCampos()
        {
            // Every check here is a has-a-value test: codes and Periodo above 0, strings
            // non-empty. GetValores repeats the same tests in the same order so the nth column
            // pairs with the nth value, so change both methods together.
            List<string> Campos = new List<string>();
            try
            {
                if (CriterioAvaliacao.Codigo > 0)
                {
                    Campos.Add(CriterioAvaliacaoProvaCentral.Campos.codCriterioAvaliacao);
                }
                if (Prova.Codigo > 0)
                {
                    Campos.Add(CriterioAvaliacaoProvaCentral.Campos.CodProva);
                }
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Campos.Add(CriterioAvaliacaoProvaCentral.Campos.Descricao);
                }
                if (!string.IsNullOrEmpty(Formula))
                {
                    Campos.Add(CriterioAvaliacaoProvaCentral.Campos.Formula);
                }
                if (Periodo > 0)
                {
                    Campos.Add(CriterioAvaliacaoProvaCentral.Campos.Periodo);
                }
            }
            catch (Exception)
            {
            }
            return Campos;
        }
        private List<object> GetValores()
        {
            // Example: criterion 4, test 9, Descricao "T1", no formula and Periodo 2 give columns
            // [codCriterioAvaliacao, CodProva, Descricao, Periodo] and values [4, 9, "T1", 2].
            List<object> Valores = new List<object>();
            try
            {
                if (CriterioAvaliacao.Codigo > 0)
                {
                    Valores.Add(CriterioAvaliacao.Codigo);
                }
                if (Prova.Codigo > 0)
                {
                    Valores.Add(Prova.Codigo);
                }
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }
                if (!string.IsNullOrEmpty(Formula))
                {
                    Valores.Add(Formula);
                }
                if (Periodo > 0)
                {
                    Valores.Add(Periodo);
                }
            }
            catch (Exception)
            {
            }
            return Valores;
        }
        public int Inserir()
        {
            int Retorno = 0;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                // The new code is kept on the object, so calling Inserir again updates that row
                // instead of inserting another.
                Retorno = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = Retorno;
            }
            catch (Exception)
            {
                return 0;
            }
            return Retorno;
        }
        /// <summary>
        /// True when at least one link row exists for this criterion and test; a failing query also
        /// reads as false.
        /// </summary>
        public static Boolean VerificarProva(int CodCreterio, int CodProva)
        {
            Boolean Retorno = false;
            try
            {
                string sql = "select*from CriterioAvaliacaoProvas where CodCriterioAvaliacao=" + CodCreterio + " and CodProva=" + CodProva;
                DataTable Tabela = (DataTable)Motor.Conexao.Select(sql);
                if (Tabela.Rows.Count > 0)
                {
                    Retorno = true;
                }
            }
            catch (Exception)
            {
            }
            return Retorno;
        }
        /// <summary>
        /// Same query as VerificarProva, but returns the first column of the first matching row, or
        /// 0 when nothing matches or the query fails.
        /// </summary>
        public static int GetByCriterioAvaliacaoProva(int CodCriterio, int CodProva)
        {
            int Retorno = 0;
            try
            {
                string sql = "select*from CriterioAvaliacaoProvas where CodCriterioAvaliacao=" + CodCriterio + " and CodProva=" + CodProva;
                DataTable Tabela = (DataTable)Motor.Conexao.Select(sql);
                if (Tabela.Rows.Count > 0)
                {
                    Retorno = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return Retorno;
        }
        /// <summary>
        /// Lists the code, description, formula and period of every test linked to one criterion.
        /// </summary>
        public static DataTable BuscarProvas(int CodCriterio)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = @"SELECT Codigo, Descricao, Formula, Periodo from CriterioAvaliacaoProvas where CodCriterioAvaliacao=" + CodCriterio;
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// The formula text is matched anywhere in the column, with quotes doubled. A null argument
        /// becomes an empty pattern that matches every row of the criterion whose formula is not
        /// null.
        /// </summary>
        public static DataTable BuscarProvaByCriterioFormula(int Criterio, string Formula)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "select*from CriterioAvaliacaoProvas where CodCriterioAvaliacao=" + Criterio + " and Formula like '%" + (Formula ?? "").Replace("'", "''") + "%'";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Rows of the criterion that have no formula and whose Descricao differs from the given
        /// text. Rows with a NULL Descricao fail the &lt;&gt; test and are not returned.
        /// </summary>
        public static DataTable BuscarProvaByCriterioFormulaDescricao(int Criterio, string Prova)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "select*from CriterioAvaliacaoProvas where CodCriterioAvaliacao=" + Criterio + " and Descricao <> '" + (Prova ?? "").Replace("'", "''") + "' and Formula is null";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }

        //Actualizar
        public int Actualizar()
        {
            int Retorno = 0;
            try
            {
                // Returns Update's converted result unchanged, or 0 when the call throws.
                Retorno = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return Retorno;
        }

        //Eliminar
        public Boolean Eliminar()
        {
            bool Retorno = false;
            try
            {
                // Deletes by code only, returning the data layer's result, or false when the call
                // throws.
                Retorno = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + this.Codigo + "");
            }
            catch (Exception)
            {
            }
            return Retorno;
        }
    }
}
