/*
 * Loads and saves one row of the groups table, which links by code to a room, a course-class, a
 * period and an academic year. The static methods answer queries about groups, their pupils,
 * teachers, tests and fees. Get fills the scalar columns and the linked codes, and with ciclos
 * above 0 also loads each linked object; Inserir and Actualizar send the parallel lists built by
 * GetCampos and GetValores. GravarPropinas reads the group's dates and the course-class fees, then
 * writes one enrolment or confirmation fee plus one fee per month. Errors are swallowed everywhere
 * except in GravarPropinas, which shows them in a message box.
 */
using SyneVo.Escolar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SyneVo
{
    public class TurmaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Turmas;
        public int Codigo { get; set; }
        public int Ano { get; set; }
        public int Inscritos { get; set; }
        public int TotalAlunos { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public string Descricao { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Linked objects start empty and receive only a code from Get; their other data is loaded
        /// only when Get is called with ciclos above 0.
        /// </summary>
        public SalaCentral Sala = new SalaCentral();
        public CursoClasseCentral CursoClasse = new CursoClasseCentral();

        public PeriodoCentral Periodo = new PeriodoCentral();
        public AnoLectivoCentral AnoLectivo = new AnoLectivoCentral();

        /// <summary>
        /// Column names. CodPerido holds the period column and DataFim maps to the DataTermino
        /// column.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodSala = NPSolucoes.Constante.Campo.CodSala;
            public static string CodCursoClasse = NPSolucoes.Constante.Campo.CodCursoClasse;
            public static string CodPerido = NPSolucoes.Constante.Campo.CodPeriodo;
            public static string Ano = NPSolucoes.Constante.Campo.Ano;
            public static string Inscritos = NPSolucoes.Constante.Campo.Inscritos;
            public static string TotalAlunos = NPSolucoes.Constante.Campo.TotalAlunos;
            public static string DataInicio = NPSolucoes.Constante.Campo.DataInicio;
            public static string DataFim = NPSolucoes.Constante.Campo.DataTermino;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Status = NPSolucoes.Constante.Campo.status;
            public static string CodAnoLectivo = NPSolucoes.Constante.Campo.CodAnoLectivo;
        }


        public TurmaCentral()
        { }
        public TurmaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this on success. A Codigo of 0, no matching row or any exception yields a new
        /// empty TurmaCentral, so callers must use the returned object.
        /// </summary>
        public TurmaCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                { return new TurmaCentral(); }
                DataTable tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + "=" + this.Codigo.ToString());
                if (tab.Rows.Count <= 0)
                { return new TurmaCentral(); }
                // Room and period cells are passed through ToString before conversion; the other
                // cells are converted from the raw value.
                Sala.Codigo = NPSolucoes.Conversor.GetNumero(tab.Rows[0][Campos.CodSala].ToString());
                Periodo.Codigo = NPSolucoes.Conversor.GetNumero(tab.Rows[0][Campos.CodPerido].ToString());
                CursoClasse.Codigo = NPSolucoes.Conversor.GetNumero(tab.Rows[0][Campos.CodCursoClasse]);
                DataFim = NPSolucoes.Conversor.GetDateTime(tab.Rows[0][Campos.DataFim]);
                DataInicio = NPSolucoes.Conversor.GetDateTime(tab.Rows[0][Campos.DataInicio]);
                Ano = NPSolucoes.Conversor.GetNumero(tab.Rows[0][Campos.Ano]);
                Inscritos = NPSolucoes.Conversor.GetNumero(tab.Rows[0][Campos.Inscritos]);
                TotalAlunos = NPSolucoes.Conversor.GetNumero(tab.Rows[0][Campos.TotalAlunos]);
                Descricao = NPSolucoes.Conversor.GetString(tab.Rows[0][Campos.Descricao]);
                Status = NPSolucoes.Conversor.GetNumero(tab.Rows[0][Campos.Status]);
                AnoLectivo.Codigo = NPSolucoes.Conversor.GetNumero(tab.Rows[0][Campos.CodAnoLectivo]);
                if (ciclos <= 0)
                { return this; }
                // The same ciclos value is passed on to the course-class; the period, room and
                // academic year are loaded without a depth.
                CursoClasse.Get(ciclos);
                Periodo.Get();
                Sala.Get();
                AnoLectivo.Get();
                return this;
            }
            catch (Exception)
            {
                return new TurmaCentral();
            }
        }

        /// <summary>
        /// Conditions and order here must match GetValores exactly, since the n-th name lines up
        /// with the n-th value only while both lists match. Inscritos, TotalAlunos and Status are
        /// included whenever they are not negative, so their default of 0 is written. Dates are
        /// left out only when they hold the default DateTime. Example: a new group with only
        /// Descricao set inserts Inscritos 0, TotalAlunos 0, Status 1 and Descricao.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.CursoClasse.Codigo > 0) { campos.Add(Campos.CodCursoClasse); }
                if (this.Sala.Codigo > 0) { campos.Add(Campos.CodSala); }
                if (this.Ano > 0) { campos.Add(Campos.Ano); }
                if (this.Inscritos >= 0) { campos.Add(Campos.Inscritos); }
                if (this.TotalAlunos >= 0) { campos.Add(Campos.TotalAlunos); }
                if (this.Periodo.Codigo > 0) { campos.Add(Campos.CodPerido); }
                if (this.Status >= 0) { campos.Add(Campos.Status); }
                if (this.DataInicio != new DateTime()) { campos.Add(Campos.DataInicio); }
                if (this.DataFim != new DateTime()) { campos.Add(Campos.DataFim); }
                if (!string.IsNullOrWhiteSpace(this.Descricao)) { campos.Add(Campos.Descricao); }
                if (this.AnoLectivo.Codigo > 0) { campos.Add(Campos.CodAnoLectivo); }

            }
            catch (Exception)
            {
            }
            return campos;
        }
        List<object> GetValores()
        {
            List<object> campos = new List<object>();
            try
            {
                if (this.CursoClasse.Codigo > 0) { campos.Add(this.CursoClasse.Codigo); }
                if (this.Sala.Codigo > 0) { campos.Add(this.Sala.Codigo); }
                if (this.Ano > 0) { campos.Add(this.Ano); }
                if (this.Inscritos >= 0) { campos.Add(this.Inscritos); }
                if (this.TotalAlunos >= 0) { campos.Add(this.TotalAlunos); }
                if (this.Periodo.Codigo > 0) { campos.Add(this.Periodo.Codigo); }
                if (this.Status >= 0) { campos.Add(this.Status); }
                if (this.DataInicio != new DateTime()) { campos.Add(this.DataInicio); }
                if (this.DataFim != new DateTime()) { campos.Add(this.DataFim); }
                if (!string.IsNullOrWhiteSpace(this.Descricao)) { campos.Add(this.Descricao); }
                if (this.AnoLectivo.Codigo > 0) { campos.Add(this.AnoLectivo.Codigo); }

            }
            catch (Exception)
            { }
            return campos;
        }


        public int Inserir()
        {
            int cod = 0;
            // A group that already has a key is updated rather than inserted.
            if (this.Codigo > 0) { return this.Actualizar(); }
            // New groups are always written with Status 1. It is set before the lists are built so
            // that it is included in them.
            this.Status = 1;
            try
            {
                // Returns the key from InsertGetCodigo converted to a number, or 0 when the insert
                // throws.
                cod = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            { return cod; }
            return cod;
        }
        public int Actualizar()
        {
            int cod = 0;
            try
            {
                // The result of Update is not inspected. Codigo is returned whenever the call does
                // not throw, and 0 only on an exception.
                Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
                cod = this.Codigo;


            }
            catch (Exception)
            { return 0; }

            return cod;
        }



        #region METODOS ESTATICOS

        /// <summary>
        /// True when another group with a different description uses the same period and room. The
        /// period and room codes are first looked up from their descriptions. Errors report the
        /// room as free.
        /// </summary>
        public static bool SalaOcupada(string periodo, string sala, string descricao)
        {
            try
            {
                int Cod_Periodo = Motor.BuscarCodigoPelaDescricao(PeriodoCentral.Tabela, periodo);
                int Cod_Sala = Motor.BuscarCodigoPelaDescricao(SalaCentral.Tabela, sala);
                DataTable tabela = new DataTable();
                // Rows with the given description are left out, so the group being checked is not
                // counted against itself; quotes in the description are doubled.
                string sql = string.Format(@"select count(*) as total from turmas where turmas.CodPeriodo={0}  and  turmas.CodSala={1} and      turmas.Descricao<>'{2}'", Cod_Periodo, Cod_Sala, (descricao ?? string.Empty).Replace("'", "''"));
                
                   if (NPSolucoes.Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows[0]["total"]) > 0)
                { return true; }
               
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// True when any group belongs to a course-class of this course, found through
        /// cursoclasses; errors report not in use.
        /// </summary>
        public static bool CursoOcupado(int codCurso)
        {
            try
            {
                DataTable tabela = new DataTable();
                string sql = string.Format(@"select count(*) as total from turmas 
                                join cursoclasses on cursoclasses.Codigo=turmas.CodCursoClasse
                                join curso on curso.Codigo=cursoclasses.CodCurso
                                where 
                                curso.Codigo={0}", codCurso);

                if (NPSolucoes.Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows[0]["total"]) > 0)
                { return true; }

            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Creates the fee rows for one enrolment. It writes a single enrolment fee (Matricula
        /// true) or confirmation fee (false), then one monthly fee for each month from DataInicio
        /// to DataFim. Nothing is written when the group has no course-class row.
        /// </summary>
        public static void GravarPropinas(int CodTurma, int CodMatricula, bool Matricula)
        {

            try
            {
                // Get(0) loads only the group's own columns, which is enough to read the dates.
                TurmaCentral T = new TurmaCentral(CodTurma).Get(0);
               
                string Sql = "SELECT valormatricula, valorconfirmacao,valormensalidade FROM cursoclasses join turmas on cursoclasses.codigo=turmas.codcursoclasse where turmas.codigo=" + CodTurma.ToString();
                DataTable Tabela = (DataTable)Motor.Conexao.Select(Sql);
                if (Tabela.Rows.Count == 0)
                    return;

                string TxtDesc = "MATRÍCULA";
                double Valor = NPSolucoes.Conversor.GetDouble(Tabela.Rows[0]["valormatricula"]);
                // Matricula false switches both the label and the amount to the confirmation
                // values.
                if (Matricula == false)
                {
                    TxtDesc = "CONFIRMAÇÃO";
                    Valor = NPSolucoes.Conversor.GetDouble(Tabela.Rows[0]["valorconfirmacao"]);
                }

                // The one-off fee falls due on the group's start date and its label carries the
                // start year.
                new PropinasCentral()
                {
                    Matriculas = { Codigo = CodMatricula },
                    Descricao = string.Format("{0}/{1}", TxtDesc, T.DataInicio.Year),
                    TemMulta = 0,
                    Total = Valor,
                    Valor = Valor,
                    dataVencimento = T.DataInicio
                }.Inserir();

                ////Para inserir os mesess no sql
                DateTime data_inicio = T.DataInicio;
                // The due day comes from the school settings, unless UltimoDia is set; in that
                // case each month uses its own last day.
                int dia = Motor.ConfiguracoesEscolar.Dias;
                System.Globalization.Calendar calendario = new System.Globalization.GregorianCalendar();

                // The loop keeps the day of DataInicio as it moves forward. Example: start on day
                // 15 of month 3 and end on day 10 of month 6. Rows are made for months 3, 4 and 5;
                // day 15 of month 6 is past the end, so the loop stops after three monthly fees.
                while ((T.DataFim - data_inicio).TotalDays >= 0)
                {
                    // Recomputed on every pass, so a 30-day month and a 31-day month each get
                    // their own last day.
                    if (Motor.ConfiguracoesEscolar.UltimoDia > 0)
                        dia = calendario.GetDaysInMonth(data_inicio.Year, data_inicio.Month);

                    // The due date is built as a day/month/year string and converted by
                    // GetDateTime. The amount is the course-class monthly fee, and Valor is set
                    // from it just below.
                    PropinasCentral P = new PropinasCentral()
                    {
                        Matriculas = { Codigo = CodMatricula },
                        Descricao = string.Format("{0}/{1}", NPSolucoes.Conversor.GetMesExtenso(data_inicio.Month, true).ToUpper(), data_inicio.Year),
                        TemMulta = 0,
                        dataVencimento = NPSolucoes.Conversor.GetDateTime(string.Format("{0}/{1}/{2}", dia, data_inicio.Month, data_inicio.Year)),
                        Total = NPSolucoes.Conversor.GetDouble(Tabela.Rows[0]["valormensalidade"])
                    };
                    P.Valor = P.Total;
                    // Mes records the calendar month the fee covers.
                    P.Mes = data_inicio.Month;

                    //Gravar na Tabela de Propinas
                    P.Inserir();

                    //o proximo mes
                    data_inicio = data_inicio.AddMonths(1);
                }

            }
            catch (Exception ex)
            {
                // Any failure shows this message and leaves in place the rows already inserted.
                MessageBox.Show("Erro:\n" + ex.Message, "Actualizar Propinas", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// True when enrolments counted for this group have reached TotalAlunos, i.e. the group is
        /// full. Counts active enrolments only (status 1). Errors report not full.
        /// </summary>
        public bool ContarInscritos()
        {
            // Uses this instance's Codigo and TotalAlunos, so Get must have filled them first.
            // While TotalAlunos is 0, any count, even 0, reports full. Example: TotalAlunos 30
            // with 30 active enrolments gives true; with 29 it gives false.
            try
            {
                DataTable tabela = new DataTable();
                string sql = string.Format(@"SELECT count(CodAluno) as total FROM matriculaescolar 
                                where matriculaescolar.CodTurma={0} and matriculaescolar.status = 1;", Codigo);
                int num=NPSolucoes.Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows[0]["total"]);
                if(num>=TotalAlunos)
                { return true; }

            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Lists, by code and description, the groups whose course-class includes the given
        /// discipline; errors give an empty table.
        /// </summary>
        public static DataTable BuscarTurmasLivres(object CodDisciplinas)
        {
            DataTable tb = new DataTable();
            try
            {
                string sql = string.Format(@"SELECT t.Codigo, t.Descricao FROM turmas as t
                                inner join cursoclasses on cursoclasses.Codigo=t.CodCursoClasse
                                inner join cursosclassedisciplinas on cursosclassedisciplinas.CodCursoClasse=cursoclasses.Codigo
                                where cursosclassedisciplinas.CodDisciplina={0} and 
                                EXISTS
                                    (
                                        SELECT
                                            C.CodDisciplina
                                        FROM
                                            cursosclassedisciplinas C
                                        WHERE
                                            C.CodCursoClasse = t.CodCursoClasse
                                    );
                                ", NPSolucoes.Conversor.GetNumero(CodDisciplinas));
                tb=(DataTable)Motor.Conexao.Select(sql);
                                
            }
            catch (Exception)
            {}
            return tb;
        }

        /// <summary>
        /// On success, writes the teacher's CodEntidade as text into the shared
        /// Motor.Carrega.Codigo and returns true. When no teacher is assigned, or on error, it sets
        /// that field to null and returns false. v is matched against the discipline code.
        /// </summary>
        public static bool BuscarProf(int codTurma, int v)
        {
            DataTable tb = new DataTable();
            try
            {
                string sql = string.Format(@"select CodEntidade from professores 
                                inner join funcionarios on funcionarios.Codigo=professores.CodFuncionario
                                inner join professordisciplinas on professordisciplinas.CodProfessor=professores.Codigo
                                inner join professordisciplinasturmas on professordisciplinasturmas.CodProfessorDisciplina=professordisciplinas.Codigo
                                where professordisciplinasturmas.CodTurma={0} and professordisciplinas.CodDisciplina={1};", codTurma, v);
                tb = (DataTable)Motor.Conexao.Select(sql);
                // Only the first matching row is used when several teachers teach this discipline
                // in the group.
                if (tb.Rows.Count > 0)
                { Motor.Carrega.Codigo = NPSolucoes.Conversor.GetString(tb.Rows[0][0]);
                    return true;
                }
                 

            }
            catch
            { }
            Motor.Carrega.Codigo = null;
            return false;                        
        }


        /// <summary>
        /// Same lookup as BuscarProf, but it returns CodEntidade as a number, 0 when none is found,
        /// and does not touch Motor.Carrega.
        /// </summary>
        public static int BuscarDadosProf(int codTurma, int v)
        {
            DataTable tb = new DataTable();
            try
            {
                string sql = string.Format(@"select CodEntidade from professores 
                                inner join funcionarios on funcionarios.Codigo=professores.CodFuncionario
                                inner join professordisciplinas on professordisciplinas.CodProfessor=professores.Codigo
                                inner join professordisciplinasturmas on professordisciplinasturmas.CodProfessorDisciplina=professordisciplinas.Codigo
                                where professordisciplinasturmas.CodTurma={0} and professordisciplinas.CodDisciplina={1};", codTurma, v);
                tb = (DataTable)Motor.Conexao.Select(sql);
                if(tb.Rows.Count > 0)
                { return NPSolucoes.Conversor.GetNumero(tb.Rows[0][0]); }
                 
            }
            catch
            {}
            return 0;
        }


        /// <summary>
        /// Returns every recorded test mark for the group's enrolments, with the assessment
        /// criterion description; errors give an empty table.
        /// </summary>
        public static DataTable BuscarNotas(int CodTurma)
        {
            DataTable Tab = new DataTable();

            try
            {
                string Sql = "select MatriculaProvas.CodMatricula, MatriculaProvas.Abreviatura, MatriculaProvas.Valor, MatriculaProvas.Estado,CriterioAvaliacaoProvas.Descricao, MatriculaProvas.CodDisciplina from MatriculaProvas join MatriculaEscolar on MatriculaEscolar.Codigo=MatriculaProvas.CodMatricula";
                Sql += " join CriterioAvaliacaoProvas on CriterioAvaliacaoProvas.Codigo=MatriculaProvas.CodCritAvalProvas where MatriculaEscolar.CodTurma=" + CodTurma.ToString();
               
                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {}
            return Tab;
        }

        public static DataTable BuscarAlunos(int codTurma)
        {
            DataTable tb = new DataTable();
            try
            {
                // Only active enrolments (status 1), ordered by pupil number. The inner joins drop
                // enrolments that lack a pupil, person or sex row.
                string sql = string.Format(@"select matriculaescolar.Codigo, alunos.Numero, entidades.Nome, Sexo.Descricao as Sexo from matriculaescolar
                                inner join alunos on alunos.Codigo=matriculaescolar.codAluno
                                inner join entidades on entidades.Codigo=alunos.CodEntidade
                                inner join Sexo on Sexo.Codigo=alunos.CodSexo
                                where matriculaescolar.CodTurma={0} and matriculaescolar.status = 1
                                order by alunos.Numero asc", codTurma);
                tb = (DataTable)Motor.Conexao.Select(sql);
            }
            catch
            {}
            return tb;
        }

        /// <summary>
        /// Lists the other active groups of the same course-class within an active academic year,
        /// with their capacity and enrolled counts.
        /// </summary>
        public static DataTable BuscarTurmasTransferencia(int codTurma)
        {
            DataTable tb = new DataTable();
            try
            {
                // Loaded with depth 2 only to read CursoClasse.Codigo. If the group is not found
                // that code is 0, and the query filters on course-class 0.
                TurmaCentral T = new TurmaCentral(codTurma).Get(2);
                string sql = string.Format(@"select Turmas.Codigo, Turmas.Descricao, Turmas.TotalAlunos, Turmas.Inscritos from Turmas
								join AnoLectivo on AnoLectivo.Codigo = Turmas.CodAnoLectivo
                                where Turmas.Codigo <> {0} and Turmas.CodCursoClasse={1} and Turmas.status=1 and AnoLectivo.status=1; ", codTurma, T.CursoClasse.Codigo);

                tb = (DataTable)Motor.Conexao.Select(sql);
            }
            catch
            {}
            return tb;
        }

        /// <summary>
        /// Returns the tests of the assessment criterion attached to the group's course-class,
        /// limited to one period. The join on Provas drops criteria rows that have no matching
        /// test.
        /// </summary>
        public static DataTable GetProvas(int CodTurma, int Periodo)
        {
            DataTable provas = new DataTable();

            try
            {
                string sql = "select CriterioAvaliacaoProvas.Codigo, CriterioAvaliacaoProvas.Descricao, CriterioAvaliacaoProvas.Formula, CriterioAvaliacaoProvas.Periodo from Turmas join CursoClasses on CursoClasses.Codigo=Turmas.CodCursoClasse";
                sql += " join CriterioAvaliacao on CriterioAvaliacao.Codigo=CursoClasses.CodCriterioAvaliacao join CriterioAvaliacaoProvas on CriterioAvaliacaoProvas.CodCriterioAvaliacao=CriterioAvaliacao.Codigo";
                sql += " join Provas on Provas.Codigo=CriterioAvaliacaoProvas.CodProva where Turmas.Codigo=" + CodTurma.ToString() + " and CriterioAvaliacaoProvas.Periodo=" + Periodo.ToString();
              
                provas =(DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {}

            return provas;
        }

        /// <summary>
        /// Lists the disciplines of the group's course-class; errors give an empty table.
        /// </summary>
        public static DataTable GetDisciplinas(int CodTurma)
        {
            DataTable provas = new DataTable();
            try
            {
                string sql = "SELECT Disciplinas.Codigo, Disciplinas.Descricao, Disciplinas.Abreviatura from Turmas join CursoClasses on CursoClasses.Codigo=Turmas.CodCursoClasse";
                sql += " join CursosClasseDisciplinas on CursosClasseDisciplinas.CodCursoClasse=CursoClasses.Codigo join Disciplinas on Disciplinas.Codigo=CursosClasseDisciplinas.CodDisciplina where Turmas.Codigo=" + CodTurma.ToString();

                provas = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {}
            return provas;
        }

        /// <summary>
        /// Lists every group of one academic year, with capacity and enrolled counts.
        /// </summary>
        public static DataTable BuscarTurmasPorAno(int CodAno)
        {
            DataTable tb = new DataTable();
            try
            {
                string sql = string.Format(@"select Turmas.Codigo, Turmas.Descricao, Turmas.TotalAlunos, Turmas.Inscritos from Turmas
								join AnoLectivo on AnoLectivo.Codigo = Turmas.CodAnoLectivo
                                where AnoLectivo.Codigo={0}; ", CodAno);

                tb = (DataTable)Motor.Conexao.Select(sql);
            }
            catch
            { }
            return tb;
        }
        #endregion
    }
}
