/*
 * Stores one grade of an enrolment for an evaluation criterion and a subject, and recomputes
 * grades that depend on it. LancarNota is the entry point: it finds any existing record through
 * GetCodMatriculoProva, sets the keys, takes the grade as given or evaluates the criterion's
 * formula over the enrolment's other stored grades, and saves through Inserir. After a successful
 * save CalcularMedias reloads the record and evaluates the formulas of the linked criteria, saving
 * one result for each. GetCampos and GetValores build the parallel lists that Inserir and
 * Actualizar pass to Motor.Conexao.
 */
using NPSolucoes;
using SyneVo.Escolar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class MatriculaProvaCentral
    {
        public static string Tabela = Constante.Tabela.MatriculaProvas;
        public static class Campos
        {
            public static string Codigo = Campo.Codigo;
            public static string Abreviatura = Campo.Abreviatura;
            public static string CodCritAvalProvas = Campo.CodCritAvalProvas;
            public static string CodMatricula = Campo.CodMatricula;
            public static string CodDisciplina = Campo.CodDisciplina;
            public static string Valor = Campo.Valor;
            public static string Estado = Campo.Estado;
        }

        public int Codigo { get; set; }
        public string Abreviatura { get; set; }
        /// <summary>
        /// Related records; writes use only their Codigo, and Get loads them fully only when ciclos
        /// is above zero.
        /// </summary>
        public MatriculasCentral Matricula = new MatriculasCentral();
        public CriterioAvaliacaoProvaCentral Criterio = new CriterioAvaliacaoProvaCentral();
        public DisciplinaCentral Disciplina = new DisciplinaCentral();
        public double Valor { get; set; }
        public DateTime Data { get; set; }
        public int Estado { get; set; }

        public MatriculaProvaCentral()
        {
        }

        public MatriculaProvaCentral(int Codigo)
        {
            this.Codigo = Codigo;
        }

        /// <summary>
        /// Returns a fresh empty instance when Codigo is 0, the row is missing or an error occurs;
        /// otherwise fills and returns this instance. With ciclos above zero the enrolment and
        /// criterion are loaded with the same ciclos and the subject is loaded too.
        /// </summary>
        public MatriculaProvaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new MatriculaProvaCentral();
                }

                DataTable Dados = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + Codigo.ToString());

                if (Dados.Rows.Count <= 0)
                {
                    return new MatriculaProvaCentral();
                }

                Estado = Conversor.GetNumero(Dados.Rows[0][Campos.Estado]);
                Abreviatura = Dados.Rows[0][Campos.Abreviatura].ToString();
                Criterio.Codigo = Conversor.GetNumero(Dados.Rows[0][Campos.CodCritAvalProvas]);
                Matricula.Codigo = Conversor.GetNumero(Dados.Rows[0][Campos.CodMatricula]);
                Disciplina.Codigo = Conversor.GetNumero(Dados.Rows[0][Campos.CodDisciplina]);
                Valor = Conversor.GetDouble(Dados.Rows[0][Campos.Valor]);

                if (ciclos <= 0)
                {
                    return this;
                }

                Matricula.Get(ciclos);
                Criterio.Get(ciclos);
                Disciplina.Get();

                return this;
            }
            catch (Exception)
            {
                return new MatriculaProvaCentral();
            }
        }

        /// <summary>
        /// The three related codes are listed only when positive and the abbreviation only when
        /// non-empty, but Valor and Estado are listed whenever they are zero or more, including
        /// their default 0; they are left out only when negative. GetValores must keep the same
        /// order and conditions.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (Matricula.Codigo > 0)
                {
                    Campos.Add(Campo.CodMatricula);
                }

                if (Criterio.Codigo > 0)
                {
                    Campos.Add(Campo.CodCritAvalProvas);
                }

                if (Disciplina.Codigo > 0)
                {
                    Campos.Add(Campo.CodDisciplina);
                }
                if (!string.IsNullOrEmpty(Abreviatura))
                {
                    Campos.Add(Campo.Abreviatura);
                }
                if (Valor >= 0)
                {
                    Campos.Add(Campo.Valor);
                }
                if (Estado >= 0)
                {
                    Campos.Add(Campo.Estado);
                }

            }
            catch (Exception)
            {
            }
            return Campos;
        }

        /// <summary>
        /// Same order and conditions as GetCampos: enrolment, criterion, subject, abbreviation,
        /// value, state.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (Matricula.Codigo > 0)
                {
                    Valores.Add(Matricula.Codigo);
                }

                if (Criterio.Codigo > 0)
                {
                    Valores.Add(Criterio.Codigo);
                }

                if (Disciplina.Codigo > 0)
                {
                    Valores.Add(Disciplina.Codigo);
                }

                if (!string.IsNullOrEmpty(Abreviatura))
                {
                    Valores.Add(Abreviatura);
                }
                if (Valor >= 0)
                {
                    Valores.Add(Valor);
                }
                if (Estado >= 0)
                {
                    Valores.Add(Estado);
                }
            }
            catch (Exception)
            {
            }

            return Valores;
        }

        /// <summary>
        /// Updates when Codigo is already positive. After an insert the new code is kept in Codigo,
        /// which CalcularMedias needs because it reloads this record by Codigo.
        /// </summary>
        public int Inserir()
        {
            int Inseridos = 0;
            if (Codigo > 0)
            {
                return Actualizar();
            }

            try
            {
                Inseridos = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                Codigo = Inseridos;
            }
            catch (Exception)
            {
                return 0;
            }

            return Inseridos;
        }

        public int Actualizar()
        {
            int Inseridos = 0;

            try
            {
                // Returns the converted Update result itself rather than Codigo.
                Inseridos = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return Inseridos;
        }

        /// <summary>
        /// Returns the code of the first row matching all three keys, or 0 when none matches or the
        /// query fails. A 0 makes the caller's Get return an empty instance, which then leads to an
        /// insert.
        /// </summary>
        public static int GetCodMatriculoProva(int CodMatricula, int CodCritAvalProvas, int CodDisciplina)
        {
            int Codigo = 0;
            try
            {
                string sql = "select Codigo from MatriculaProvas where CodMatricula=" + CodMatricula + " and CodCritAvalProvas=" + CodCritAvalProvas + " and CodDisciplina=" + CodDisciplina + "";
                DataTable Dados = Motor.Conexao.Select(sql);

                if (Dados.Rows.Count > 0)
                {
                    Codigo = NPSolucoes.Conversor.GetNumero(Dados.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return Codigo;
        }

        /// <summary>
        /// Returns true whenever no exception is raised, whatever Inserir reported; on an exception
        /// the message is shown in a box and false is returned. When the criterion has a formula,
        /// the Valor argument is not used.
        /// </summary>
        public static bool LancarNota(int Codmatricula, CriterioAvaliacaoProvaCentral CritAvalProva, double Valor, int CodDisciplina, string Abreviatura, DateTime Data)
        {
            try
            {
                // Get(0) reads only this row, without loading the related records.
                MatriculaProvaCentral MProva = new MatriculaProvaCentral(GetCodMatriculoProva(Codmatricula, CritAvalProva.Codigo, CodDisciplina)).Get(0);

                MProva.Abreviatura = Conversor.GetString(Abreviatura);
                MProva.Matricula.Codigo = Conversor.GetNumero(Codmatricula);
                MProva.Criterio.Codigo = Conversor.GetNumero(CritAvalProva.Codigo);
                MProva.Disciplina.Codigo = Conversor.GetNumero(CodDisciplina);

                if (string.IsNullOrEmpty(CritAvalProva.Formula))
                {
                    MProva.Valor = Conversor.GetDoubleEscolar(Valor);
                }
                else
                {
                    string formula = CritAvalProva.Formula;
                    // Every stored grade of the enrolment in this subject is read, and each
                    // abbreviation in the formula is replaced by its value as text. For example,
                    // "(T1+T2)/2" with T1=12 and T2=14 becomes "(12+14)/2", which gives 13. Rows
                    // are applied in the order returned, so an abbreviation contained in another
                    // is replaced wherever it appears first.
                    DataTable dadosMProvas = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodMatricula + "=" + Codmatricula.ToString() + " and " + Campos.CodDisciplina + "=" + CodDisciplina.ToString());
                    for (int i = 0; i < dadosMProvas.Rows.Count; i++)
                    {
                        formula = formula.Replace(dadosMProvas.Rows[i]["Abreviatura"].ToString(), dadosMProvas.Rows[i][Campos.Valor].ToString());
                    }
                    // The substituted text is trimmed, evaluated by Motor.calcularFormula and
                    // passed through Conversor.GetDoubleEscolar, the same conversion applied to a
                    // direct grade.
                    MProva.Valor = Conversor.GetDoubleEscolar(Motor.calcularFormula(formula.Trim()));
                }

                // Dependent grades are recomputed only when the save returns a positive number.
                if (MProva.Inserir() > 0)
                {
                    MProva.CalcularMedias();
                }
                return true;
            }
            catch (Exception Erro)
            {
                MessageBox.Show("Error: " + Erro.Message);
            }
            return false;
        }

        /// <summary>
        /// Recomputes, for this enrolment and subject, the grade of each criterion returned by
        /// BuscarProvaByCriterioFormula for this record's criterion. Results are saved through
        /// Inserir, which does not call this method, so each LancarNota call recomputes just one
        /// level of dependants.
        /// </summary>
        private void CalcularMedias()
        {
            try
            {
                // When the row exists Get returns this same instance, so aux is this object;
                // loading with ciclos 1 brings in the criterion, whose evaluation-criterion code
                // and description drive both lookups below.
                MatriculaProvaCentral aux = Get(1);
                DataTable Dados = CriterioAvaliacaoProvaCentral.BuscarProvaByCriterioFormula(aux.Criterio.CriterioAvaliacao.Codigo, aux.Criterio.Descricao);
                for (int i = 0; i < Dados.Rows.Count; i++)
                {
                    // Column 0 of each row is read as a criterion code.
                    MatriculaProvaCentral MP = new MatriculaProvaCentral(GetCodMatriculoProva(aux.Matricula.Codigo, NPSolucoes.Conversor.GetNumero(Dados.Rows[i][0]), aux.Disciplina.Codigo)).Get(0);

                    // When no record exists for the dependent criterion, a new one is prepared
                    // with that criterion's description as abbreviation, and this enrolment and subject.
                    if (MP.Codigo <= 0)
                    {
                        MP.Abreviatura = Dados.Rows[i][CriterioAvaliacaoProvaCentral.Campos.Descricao].ToString();
                        MP.Matricula.Codigo = aux.Matricula.Codigo;
                        MP.Criterio.Codigo = Conversor.GetNumero(Dados.Rows[i][0]);
                        MP.Disciplina.Codigo = aux.Disciplina.Codigo;
                    }

                    // Example: a formula "(T1+T2)/2", with this record's description "T1" and
                    // value 12, becomes "(12+T2)/2"; the loop below then replaces T2 with its
                    // stored 14, giving "(12+14)/2", which evaluates to 13.
                    string formula = Dados.Rows[i][CriterioAvaliacaoProvaCentral.Campos.Formula].ToString().Replace(aux.Criterio.Descricao, aux.Valor.ToString());

                    // The same lookup arguments are used for every dependent row. Each row found
                    // gives a description to replace with the value stored for this enrolment and
                    // subject, and a criterion with no stored record contributes 0, the default of
                    // a fresh instance.
                    DataTable DadosF = CriterioAvaliacaoProvaCentral.BuscarProvaByCriterioFormulaDescricao(aux.Criterio.CriterioAvaliacao.Codigo, aux.Criterio.Descricao);
                    for (int ii = 0; ii < DadosF.Rows.Count; ii++)
                    {
                        MatriculaProvaCentral MPparaF = new MatriculaProvaCentral(GetCodMatriculoProva(aux.Matricula.Codigo, NPSolucoes.Conversor.GetNumero(DadosF.Rows[ii][0]), aux.Disciplina.Codigo)).Get(0);
                        formula = formula.Replace(DadosF.Rows[ii][CriterioAvaliacaoProvaCentral.Campos.Descricao].ToString(), MPparaF.Valor.ToString());
                    }
                    MP.Valor = Conversor.GetDoubleEscolar(Motor.calcularFormula(formula.Trim()));
                    // Inserts or updates depending on whether an existing record was found above.
                    MP.Inserir();
                }
            }
            catch (Exception Erro)
            {
                // The error is only shown, so LancarNota still returns true.
                MessageBox.Show("Error: " + Erro.Message);
            }
        }

    }

}
