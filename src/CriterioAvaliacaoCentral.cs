/*
 * Maps a row of the evaluation-criterion table (grade limits, maximum negatives,
 * approval-by-average flag and evaluation period) to an object and writes it back. Get loads the
 * row for Codigo and, with ciclos above 0, loads the linked period. Inserir inserts through
 * Motor.Conexao and stores the new code, or defers to Actualizar when Codigo is already set.
 * GetCampos and GetValores build matching column and value lists, and BuscarCriterioAvaliacao
 * lists every criterion with its period description.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class CriterioAvaliacaoCentral
    {

        /// <summary>
        /// Table name from the shared constants, used by Get, Inserir and Actualizar.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.CriterioAvaliacao;
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string CodPeriodoAvaliacao = NPSolucoes.Constante.Campo.CodPeriodoAvaliacao;
            public static string NotaMinimaAprovar = NPSolucoes.Constante.Campo.NotaMinimaAprovar;
            public static string NotaMinimaRecurso = NPSolucoes.Constante.Campo.NotaMinimaRecurso;
            public static string MenorNota = NPSolucoes.Constante.Campo.MenorNota;
            public static string MaiorNota = NPSolucoes.Constante.Campo.MaiorNota;
            public static string MaxNegativa = NPSolucoes.Constante.Campo.MaxNegativa;
            public static string AprovacaoPorMedia = NPSolucoes.Constante.Campo.AprovacaoPorMedia;
        }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Created eagerly so Get can set Periodo.Codigo directly; its other data loads only when
        /// Get runs with ciclos above 0.
        /// </summary>
        public SyneVo.Escolar.PeriodoAvaliacaoCentral Periodo = new Escolar.PeriodoAvaliacaoCentral();
        /// <summary>
        /// Every numeric setting is written whenever it is 0 or more (see GetCampos). A freshly
        /// built object therefore saves zeros for each of them, and only a negative value keeps a
        /// column out of the save.
        /// </summary>
        public int AprovacaoPorMedia { get; set; }
        public int MaxNegativa { get; set; }
        public double MaiorNota { get; set; }
        public double MenorNota { get; set; }
        public double NotaMinimaRecurso { get; set; }
        public double NotaMinimaAprovar { get; set; }
        public CriterioAvaliacaoCentral()
        {

        }
        public CriterioAvaliacaoCentral(int Codigo)
        {
            this.Codigo = Codigo;
        }
        /// <summary>
        /// Fills this instance from the row matching Codigo and returns it. A code of 0, no row or
        /// an exception each return a new empty criterion instead.
        /// </summary>
        public CriterioAvaliacaoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new CriterioAvaliacaoCentral();
                }

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, "" + NPSolucoes.Constante.Campo.Codigo + " =" + Codigo + "");
                if (Tab.Rows.Count <= 0)
                {
                    return new CriterioAvaliacaoCentral();
                }

                // Grades are read with GetDouble, and counts and flags with GetNumero, to match
                // the double and int properties.
                this.Periodo.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][CriterioAvaliacaoCentral.Campos.CodPeriodoAvaliacao]);
                this.Descricao = Tab.Rows[0][CriterioAvaliacaoCentral.Campos.Descricao].ToString();
                this.NotaMinimaAprovar = NPSolucoes.Conversor.GetDouble(Tab.Rows[0][CriterioAvaliacaoCentral.Campos.NotaMinimaAprovar]);
                this.NotaMinimaRecurso = NPSolucoes.Conversor.GetDouble(Tab.Rows[0][CriterioAvaliacaoCentral.Campos.NotaMinimaRecurso]);
                this.MenorNota = NPSolucoes.Conversor.GetDouble(Tab.Rows[0][CriterioAvaliacaoCentral.Campos.MenorNota]);
                this.MaiorNota = NPSolucoes.Conversor.GetDouble(Tab.Rows[0][CriterioAvaliacaoCentral.Campos.MaiorNota]);
                this.MaxNegativa = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][CriterioAvaliacaoCentral.Campos.MaxNegativa]);
                this.AprovacaoPorMedia = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][CriterioAvaliacaoCentral.Campos.AprovacaoPorMedia]);
                if (ciclos <= 0)
                {
                    return this;
                }
                // The period loader takes no depth, so ciclos only decides whether it runs at all.
                this.Periodo.Get();
                return this;
            }
            catch (Exception)
            {
                return new CriterioAvaliacaoCentral();
            }
        }
        private List<string> GetCampos()
        {
            // The code and Descricao need a real value, but each numeric test is >= 0, so 0 counts
            // as a value and is saved; only negatives are skipped. GetValores must use the same
            // tests in the same order so column n pairs with value n.
            List<string> Campos = new List<string>();
            try
            {
                if (Periodo.Codigo > 0)
                {
                    Campos.Add(CriterioAvaliacaoCentral.Campos.CodPeriodoAvaliacao);
                }
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Campos.Add(CriterioAvaliacaoCentral.Campos.Descricao);
                }
                if (NotaMinimaAprovar >= 0)
                {
                    Campos.Add(CriterioAvaliacaoCentral.Campos.NotaMinimaAprovar);
                }
                if (NotaMinimaRecurso >= 0)
                {
                    Campos.Add(CriterioAvaliacaoCentral.Campos.NotaMinimaRecurso);
                }
                if (MenorNota >= 0)
                {
                    Campos.Add(CriterioAvaliacaoCentral.Campos.MenorNota);
                }
                if (MaiorNota >= 0)
                {
                    Campos.Add(CriterioAvaliacaoCentral.Campos.MaiorNota);
                }
                if (MaxNegativa >= 0)
                {
                    Campos.Add(CriterioAvaliacaoCentral.Campos.MaxNegativa);
                }
                if (AprovacaoPorMedia >= 0)
                {
                    Campos.Add(CriterioAvaliacaoCentral.Campos.AprovacaoPorMedia);
                }
            }
            catch (Exception)
            {
            }
            return Campos;
        }
        private List<object> GetValores()
        {
            // Example: Periodo.Codigo 0, Descricao "A" and every number 0 give seven columns
            // starting with Descricao and seven values starting with "A": Descricao plus the six
            // numeric fields.
            List<object> Valores = new List<object>();
            try
            {
                if (Periodo.Codigo > 0)
                {
                    Valores.Add(Periodo.Codigo);
                }
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }
                if (NotaMinimaAprovar >= 0)
                {
                    Valores.Add(NotaMinimaAprovar);
                }
                if (NotaMinimaRecurso >= 0)
                {
                    Valores.Add(NotaMinimaRecurso);
                }
                if (MenorNota >= 0)
                {
                    Valores.Add(MenorNota);
                }
                if (MaiorNota >= 0)
                {
                    Valores.Add(MaiorNota);
                }
                if (MaxNegativa >= 0)
                {
                    Valores.Add(MaxNegativa);
                }
                if (AprovacaoPorMedia >= 0)
                {
                    Valores.Add(AprovacaoPorMedia);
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
                // The returned code is stored on the object, so a later Inserir on it becomes an
                // update. An exception returns 0 and leaves Codigo unchanged.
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
        /// Inner join on the period, so criteria without a matching period row are not listed. The
        /// period description comes back under the alias Periodo, and an empty table is returned on
        /// failure.
        /// </summary>
        public static DataTable BuscarCriterioAvaliacao()
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = @"select CriterioAvaliacao.Codigo, CriterioAvaliacao.Descricao, PeriodoAvaliacao.Descricao as Periodo, NotaMinimaAprovar, NotaMinimaRecurso, MenorNota, MaiorNota, MaxNegativa, AprovacaoPorMedia from CriterioAvaliacao";
                sql += @" join PeriodoAvaliacao on PeriodoAvaliacao.Codigo=CriterioAvaliacao.CodPeriodoAvaliacao";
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
                // Returns the converted result of Update as it is, without substituting the
                // criterion's code, and 0 when the call throws.
                Retorno = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return Retorno;
        }

    }
}
