/*
 * Integration tests for the school module. Each test builds its own chain of records through the
 * Central types' Inserir calls: course, class and their link, then a group, a student, an
 * enrolment, and then subjects, teachers, timetables, fees or grades. It then checks what the
 * module's search and check methods return. The helpers must run in dependency order, because each
 * needs the codes of the records made before it. Descriptions come from Unico, so lookups by
 * description find only the rows this test made. Motor.ConfiguracoesEscolar is shared static state
 * that some tests change.
 */
using System;
using System.Data;
using System.Linq;
using NPSolucoes;
using SyneVo.Escolar;
using Xunit;

namespace SyneVo.Tests
{
    /// <summary>Módulo escolar: cursos, turmas, alunos, matrículas, propinas, horários e notas.</summary>
    public class EscolarTests : TesteBaseDados
    {
        /// <summary>
        /// Default group dates, from September to June. Every enrolment made by Matricular is dated
        /// Inicio, whatever dates its group has.
        /// </summary>
        static readonly DateTime Inicio = new DateTime(2025, 9, 1), Fim = new DateTime(2026, 6, 30);

        /// <summary>
        /// Appends the first 8 of the 32 hex digits of a new GUID, upper-cased, to the prefix,
        /// giving something like "TURMA 3F2A9C1B". Because these names do not repeat, searches by
        /// description match one row, even with rows left behind by other runs.
        /// </summary>
        static string Unico(string prefixo) => prefixo + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        /// <summary>
        /// With no column, returns every row. With a column, it compares the text of the cell with
        /// the text of valor, so valor must be given whenever coluna is.
        /// </summary>
        static DataRow[] Linhas(DataTable dt, string coluna = null, object valor = null) =>
            dt.Rows.Cast<DataRow>().Where(r => coluna == null || r[coluna].ToString() == valor.ToString()).ToArray();

        /// <summary>Curso e classe (com tipo) ligados, com as propinas da ligação.</summary>
        static int CriarCursoClasse(out int curso, out int classe, double mensalidade = 1000, int criterio = 0)
        {
            // The class gets a new course type. Its code is assigned before the class is inserted,
            // so the class is saved already linked to that type.
            var nova = new ClasseCentral { Descricao = Unico("CLASSE ") };
            nova.TipoCurso.Codigo = new TipoCursoCentral { Descricao = Unico("TIPO ") }.Inserir();
            classe = nova.Inserir();
            curso = new CursoCentral { Descricao = Unico("CURSO ") }.Inserir();
            // Enrolment and confirmation fees are fixed at 5000 and 3000, and only the monthly fee
            // varies. The fee tests rely on these numbers, for example 5000 + 4 × 1000.5.
            var cc = new CursoClasseCentral { ValorMatricula = 5000, ValorConfirmacao = 3000, ValorMensalidade = mensalidade };
            cc.Curso.Codigo = curso;
            cc.Classe.Codigo = classe;
            // Zero means no evaluation criterion. The grade tests pass the code of a criterion
            // made by CriarCriterio.
            cc.CriterioAvaliacao.Codigo = criterio;
            // Returns the code of the course–class link. The course and class codes come back
            // through the out parameters.
            return cc.Inserir();
        }

        /// <summary>Turma num ano lectivo novo (activo), com sala e período próprios.</summary>
        static TurmaCentral CriarTurma(int cursoClasse, DateTime inicio, DateTime fim)
        {
            var turma = new TurmaCentral { Descricao = Unico("TURMA "), DataInicio = inicio, DataFim = fim, TotalAlunos = 30 };
            turma.CursoClasse.Codigo = cursoClasse;
            turma.Sala = new SalaCentral { Descricao = Unico("SALA ") };
            // The room is inserted before the group so that the group is saved with a real room
            // code; the same is done for the period below.
            turma.Sala.Codigo = turma.Sala.Inserir();
            turma.Periodo = new PeriodoCentral { Descricao = Unico("PERIODO ") };
            turma.Periodo.Codigo = turma.Periodo.Inserir();
            turma.AnoLectivo = new AnoLectivoCentral { Descricao = Unico("ANO "), DataInicio = inicio, DataTermino = fim };
            // The return value is not stored. Later tests read turma.AnoLectivo.Codigo, so they
            // rely on Inserir filling in the code itself.
            turma.AnoLectivo.Inserir();
            turma.Codigo = turma.Inserir();
            Assert.True(turma.Codigo > 0);
            return turma;
        }

        /// <summary>
        /// Creates a male student, optionally linked to a guardian. An encarregado of zero leaves
        /// the student with no guardian.
        /// </summary>
        static AlunoCentral CriarAluno(int encarregado = 0)
        {
            // Inserts the "MASCULINO" sex row only when the lookup returns 0, so repeated calls
            // never add a second row.
            if (Motor.BuscarCodigoPelaDescricao(SexoCentral.Tabela, "MASCULINO") == 0) new SexoCentral { Descricao = "MASCULINO" }.Inserir();
            var aluno = new AlunoCentral { Numero = Unico("N"), DataNascimento = new DateTime(2010, 5, 4) };
            aluno.entidade.Nome = Unico("ALUNO ");
            // The person record is inserted first, and its code is stored so the student row can
            // point to it.
            aluno.entidade.Codigo = aluno.entidade.Inserir();
            aluno.Sexo.Codigo = Motor.BuscarCodigoPelaDescricao(SexoCentral.Tabela, "MASCULINO");
            aluno.Encarregado.Codigo = encarregado;
            aluno.Codigo = aluno.Inserir();
            Assert.True(aluno.Codigo > 0);
            return aluno;
        }

        /// <summary>
        /// Enrols the student in the group and asserts that Inserir returned a positive code. A
        /// documento of zero means no document.
        /// </summary>
        static MatriculasCentral Matricular(AlunoCentral aluno, int turma, int documento = 0)
        {
            var matricula = new MatriculasCentral { data = Inicio };
            matricula.Aluno.Codigo = aluno.Codigo;
            matricula.Turma.Codigo = turma;
            matricula.Documento.Codigo = documento;
            Assert.True(matricula.Inserir() > 0);
            return matricula;
        }

        /// <summary>
        /// Returns the subject code, not the code of the course–class link.
        /// </summary>
        static int CriarDisciplina(int cursoClasse, string abreviatura)
        {
            var disciplina = new DisciplinaCentral { Descricao = Unico("DISCIPLINA "), Abreviatura = abreviatura };
            Assert.True(disciplina.Inserir());
            var ligacao = new CursoClasseDisciplinaCentral();
            ligacao.cursoClasse.Codigo = cursoClasse;
            ligacao.Disciplina.Codigo = Motor.BuscarCodigoPelaDescricao(DisciplinaCentral.Tabela, disciplina.Descricao);
            Assert.True(ligacao.Inserir());
            return ligacao.Disciplina.Codigo;
        }

        /// <summary>
        /// Only one class is linked to the course, so exactly one row is expected, carrying both
        /// the class code and the link code.
        /// </summary>
        [Fact]
        public void BuscarClassesPorCursoListaAClasseDoCurso()
        {
            int cc = CriarCursoClasse(out int curso, out int classe);
            var linha = Assert.Single(Linhas(CursoClasseCentral.BuscarClassesPorCurso(curso)));
            Assert.Equal(classe, Conversor.GetNumero(linha["CodClasse"]));
            Assert.Equal(cc, Conversor.GetNumero(linha["Codigo"]));
        }

        [Fact]
        public void CursoRepetidoEPropinasDoCursoClasse()
        {
            int cc = CriarCursoClasse(out int curso, out int classe, 1250.5);
            string descricao = new CursoCentral(curso).Get(0).Descricao;
            // A description that exists is reported as repeated. When the course's own code is
            // passed as the one to ignore, it is not.
            Assert.True(CursoCentral.CursoRepetido(descricao));
            Assert.False(CursoCentral.CursoRepetido(descricao, curso));
            // Actualizar devolve o código só quando grava.
            Assert.Equal(curso, new CursoCentral(curso).Get(0).Actualizar());
            // No course has code int.MaxValue, so nothing is written and Actualizar is expected to
            // return 0.
            Assert.Equal(0, new CursoCentral { Codigo = int.MaxValue, Descricao = Unico("CURSO ") }.Actualizar());
            // Get(1) also fills the linked course, so its description can be checked; the line
            // above used Get(0).
            var lido = new CursoClasseCentral(cc).Get(1);
            Assert.Equal(1250.5, lido.ValorMensalidade);
            Assert.Equal(descricao, lido.Curso.Descricao);
            // The class is used by the course–class link, so a check for references is expected to
            // find one.
            Assert.True(ClasseCentral.VerifacarReferencias(classe));
        }

        /// <summary>
        /// The result is sorted before comparing. This assumes that MAT, created first, gets the
        /// lower code.
        /// </summary>
        [Fact]
        public void BuscarDisciplinasListaAsDuasDisciplinasDaClasse()
        {
            int cc = CriarCursoClasse(out int curso, out int classe);
            var codigos = new[] { CriarDisciplina(cc, "MAT"), CriarDisciplina(cc, "FIS") };
            Assert.Equal(codigos, CursoClasseDisciplinaCentral.BuscarDisciplinas(curso, classe).OrderBy(c => c));
        }

        [Fact]
        public void DisciplinaRepetidaERemocaoDasLigacoes()
        {
            int cc = CriarCursoClasse(out int curso, out int classe);
            string abreviatura = Unico("Q");
            var disciplina = new DisciplinaCentral(CriarDisciplina(cc, abreviatura)).Get();
            // A check with 0 ignores no row and finds the description. When the subject's own code
            // is excluded, the check comes back false.
            Assert.True(DisciplinaCentral.VerificarDesc(disciplina.Descricao, 0));
            Assert.False(DisciplinaCentral.VerificarDesc(disciplina.Descricao, disciplina.Codigo));
            Assert.True(DisciplinaCentral.VerificarAbrev(abreviatura, 0));
            // Removing the links for the course and class empties the subject list for that pair.
            Assert.True(CursoClasseDisciplinaCentral.EliminarDisciplinasPorCursoClasse(curso, classe));
            Assert.Empty(CursoClasseDisciplinaCentral.BuscarDisciplinas(curso, classe));
        }

        [Fact]
        public void DesativarOutrosDeixaSoOAnoActivo()
        {
            var ano = new AnoLectivoCentral { Descricao = Unico("ANO "), DataInicio = new DateTime(2031, 9, 1), DataTermino = new DateTime(2032, 7, 31) };
            Assert.True(ano.Inserir() > 0);
            // A second year is inserted after ano, so ano is not simply the last row when
            // DesativarOutros leaves it as the single active year.
            new AnoLectivoCentral { Descricao = Unico("ANO "), DataInicio = Inicio, DataTermino = Fim }.Inserir();
            Assert.True(ano.DesativarOutros());
            Assert.Equal(ano.Codigo, AnoLectivoCentral.CodigoAnoLectivoActivo());
            // With 0 as the code to ignore, both the description and the date range of ano are
            // reported as taken.
            Assert.True(AnoLectivoCentral.VerificarDescricao(ano.Descricao, 0));
            Assert.True(AnoLectivoCentral.VerificarDatas(ano.DataInicio, ano.DataTermino, 0));
        }

        [Fact]
        public void SalaOcupadaCursoOcupadoETurmasDoAno()
        {
            int cc = CriarCursoClasse(out int curso, out _);
            var turma = CriarTurma(cc, Inicio, Fim);
            // Asking for the room and period on behalf of another group name finds them taken.
            // Asking with the group's own description does not count the group against itself.
            Assert.True(TurmaCentral.SalaOcupada(turma.Periodo.Descricao, turma.Sala.Descricao, Unico("OUTRA ")));
            Assert.False(TurmaCentral.SalaOcupada(turma.Periodo.Descricao, turma.Sala.Descricao, turma.Descricao));
            // The course has a group, so it counts as in use.
            Assert.True(TurmaCentral.CursoOcupado(curso));
            Assert.True(new SalaCentral().SalaExistente(turma.Sala.Descricao));
            // A second group in the same course–class and year, with room for a single student,
            // used for the transfer and capacity checks.
            var irma = new TurmaCentral { Descricao = Unico("TURMA "), TotalAlunos = 1 };
            irma.CursoClasse.Codigo = cc;
            irma.AnoLectivo.Codigo = turma.AnoLectivo.Codigo;
            irma.Codigo = irma.Inserir();
            // The transfer list for the first group holds exactly one row: the sister group, not
            // the group itself.
            Assert.Equal(irma.Codigo, Conversor.GetNumero(Assert.Single(Linhas(TurmaCentral.BuscarTurmasTransferencia(turma.Codigo)))["Codigo"]));
            // CriarTurma made a fresh year, so only these two groups belong to it.
            Assert.Equal(2, TurmaCentral.BuscarTurmasPorAno(turma.AnoLectivo.Codigo).Rows.Count);
            // Cheia quando as matrículas activas chegam ao total de alunos; uma anulada não conta.
            var anulada = Matricular(CriarAluno(), irma.Codigo);
            anulada.status = 0;
            // Setting status to 0 cancels the enrolment, and Actualizar must report a write.
            Assert.True(anulada.Actualizar() > 0);
            Assert.False(irma.ContarInscritos());
            Matricular(CriarAluno(), irma.Codigo);
            // With TotalAlunos set to 1, one active enrolment fills the group.
            Assert.True(irma.ContarInscritos());
            int disciplina = CriarDisciplina(cc, "MAT");
            // Once a subject is linked to the course–class, the sister group appears among the
            // free groups for that subject.
            Assert.Contains(Linhas(TurmaCentral.BuscarTurmasLivres(disciplina)), l => Conversor.GetNumero(l["Codigo"]) == irma.Codigo);
        }

        [Fact]
        public void BuscarPorEncarregadoListaOAluno()
        {
            // Inserir returns the guardian's code directly.
            int encarregado = new EncarregadoCentral { NomeDoPai = Unico("PAI "), NomeDaMae = Unico("MAE ") }.Inserir();
            Assert.True(encarregado > 0);
            var aluno = CriarAluno(encarregado);
            Matricular(aluno, CriarTurma(CriarCursoClasse(out _, out _), Inicio, Fim).Codigo);
            var linha = Assert.Single(Linhas(AlunoCentral.BuscarPorEncarregado(encarregado)));
            Assert.Equal(aluno.Codigo, Conversor.GetNumero(linha["Codigo"]));
            // The Sexo column holds the description, not the code.
            Assert.Equal("MASCULINO", linha["Sexo"].ToString());
        }

        [Fact]
        public void EncarregadoDoAlunoEBuscas()
        {
            var encarregado = new EncarregadoCentral { NomeDoPai = Unico("PAI "), NomeDaMae = Unico("MAE "), Telefone = "923111111" };
            encarregado.Codigo = encarregado.Inserir();
            var aluno = CriarAluno(encarregado.Codigo);
            // Get(1) loads the linked guardian, so the mother's name can be read through the
            // student.
            Assert.Equal(encarregado.NomeDaMae, new AlunoCentral(aluno.Codigo).Get(1).Encarregado.NomeDaMae);
            Assert.Single(EncarregadoCentral.BuscarEncarregado(encarregado.NomeDaMae).Rows);
            // Searching by both names returns one row, with the telephone number that was saved.
            Assert.Equal("923111111", Assert.Single(Linhas(EncarregadoCentral.BuscarEncarregado(encarregado.NomeDoPai, encarregado.NomeDaMae)))["Telefone"].ToString());
            var ligacao = new EncarregadoAlunoCentral();
            ligacao.Encarregado.Codigo = encarregado.Codigo;
            ligacao.Aluno.Codigo = aluno.Codigo;
            // The link's Inserir returns its code. Get(1) then loads the student along with the
            // person record.
            Assert.Equal(aluno.entidade.Codigo, new EncarregadoAlunoCentral(ligacao.Inserir()).Get(1).Aluno.entidade.Codigo);
            // Sem matrícula, o aluno está entre os que falta matricular.
            Assert.Single(AlunoCentral.Buscar(aluno.entidade.Nome).Rows);
            Assert.False(MatriculasCentral.BuscarAluno(aluno.Codigo));
            // The expected next number is the student's code plus one, padded to six digits; for
            // example, code 41 gives "000042". This holds only while this student is the newest
            // one.
            Assert.Equal((aluno.Codigo + 1).ToString("000000"), AlunoCentral.GetNumero());
        }

        [Fact]
        public void BuscarMatriculaListaAMatriculaNoAnoActivo()
        {
            var turma = CriarTurma(CriarCursoClasse(out _, out _), Inicio, Fim);
            var aluno = CriarAluno();
            var matricula = Matricular(aluno, turma.Codigo);
            // Searched by name and limited to the new group, so only this enrolment can match.
            var linha = Assert.Single(Linhas(MatriculasCentral.BuscarMatricula(aluno.entidade.Nome, "Nome", codTurma: turma.Codigo)));
            Assert.Equal(matricula.Codigo, Conversor.GetNumero(linha["Codigo"]));
            Assert.Equal(turma.Descricao, linha["Turma"].ToString());
            // Com o ano lectivo fechado, a matrícula passa para as finalizadas e por confirmar.
            turma.AnoLectivo.Status = 0;
            turma.AnoLectivo.Actualizar();
            Assert.Empty(MatriculasCentral.BuscarMatricula(aluno.Numero, "Numero").Rows);
            Assert.Single(MatriculasCentral.BuscarMatricula(aluno.Numero, "Numero", finalizado: true).Rows);
            Assert.Single(AlunoCentral.BuscarPorConfirmar(aluno.entidade.Nome).Rows);
        }

        [Fact]
        public void DocumentoDaMatriculaComOsPaisEOsDocumentosExigidos()
        {
            var encarregado = new EncarregadoCentral { NomeDoPai = Unico("PAI "), NomeDaMae = Unico("MAE ") };
            encarregado.Codigo = encarregado.Inserir();
            int cc = CriarCursoClasse(out _, out _);
            var turma = CriarTurma(cc, Inicio, Fim);
            var aluno = CriarAluno(encarregado.Codigo);
            // Adding 1000000 to the student code gives each enrolment in these runs its own
            // document code.
            var matricula = Matricular(aluno, turma.Codigo, 1000000 + aluno.Codigo);
            Assert.Equal(matricula.Codigo, MatriculasCentral.GetCodigoPorDocumento(matricula.Documento.Codigo));
            var doc = Assert.Single(Linhas(MatriculasCentral.BuscarDocMatricula(matricula.Documento.Codigo)));
            Assert.Equal(encarregado.NomeDoPai, doc["Pai"].ToString());
            // The Hora column carries the group's period description.
            Assert.Equal(turma.Periodo.Descricao, doc["Hora"].ToString());

            var bilhete = new DocumentosRequisitadosCentral { Descricao = Unico("BILHETE ") };
            bilhete.Codigo = bilhete.Inserir();
            Assert.True(DocumentosRequisitadosCentral.VerificarDesc(bilhete.Descricao, 0));
            var requisito = new RequisitosCursoClasseCentral();
            requisito.documentosRequisitados.Codigo = bilhete.Codigo;
            requisito.CursoClasse.Codigo = cc;
            requisito.Codigo = requisito.Inserir();
            // The course–class has this one required document, so BuscarDoc returns only its code.
            Assert.Equal(new[] { bilhete.Codigo }, RequisitosCursoClasseCentral.BuscarDoc(cc));
            var entregue = new MatriculaDocumentosCentral { DataVencimento = new DateTime(2030, 1, 31) };
            entregue.RequisitosCursoClasse.Codigo = requisito.Codigo;
            entregue.Matriculas.Codigo = matricula.Codigo;
            Assert.True(entregue.Inserir() > 0);
            // Get(2) loads the enrolment deeply enough that the delivered document and its expiry
            // date are found through its course–class.
            var lida = new MatriculasCentral(matricula.Codigo).Get(2);
            Assert.Equal(new DateTime(2030, 1, 31), Conversor.GetDateTime(Assert.Single(Linhas(DocumentosRequisitadosCentral.BuscarPorCursoClasse(lida)))["DataVencimento"]));
        }

        [Fact]
        public void GravarPropinasCriaAsPropinasPorPagar()
        {
            // A static setting that stays changed after this test: due dates fall on day 10 of
            // each month.
            Motor.ConfiguracoesEscolar.Dias = 10;
            int cc = CriarCursoClasse(out _, out _, 1000.5);
            // A group from September to December 2024 gives four monthly fees.
            var turma = CriarTurma(cc, new DateTime(2024, 9, 1), new DateTime(2024, 12, 1));
            var matricula = Matricular(CriarAluno(), turma.Codigo);
            // Passing true creates an enrolment fee ("MATRÍCULA"). The test below passes false and
            // gets a confirmation fee instead.
            TurmaCentral.GravarPropinas(turma.Codigo, matricula.Codigo, true);
            DataTable porPagar = PropinasCentral.BuscarPropinaPorPagar(matricula.Codigo);
            Assert.Equal(new[] { "MATRÍCULA/2024", "SETEMBRO/2024", "OUTUBRO/2024", "NOVEMBRO/2024", "DEZEMBRO/2024" },
                Linhas(porPagar).Select(r => r["descricao"].ToString()));
            // Enrolment 5000 plus four months of 1000.5 gives 9002.
            Assert.Equal(5000 + 4 * 1000.5, Linhas(porPagar).Sum(r => Conversor.GetDouble(r["Total"])));
            var outubro = new PropinasCentral(Linhas(porPagar, "descricao", "OUTUBRO/2024")[0]["codigo"]).Get(0);
            Assert.Equal(new DateTime(2024, 10, 10), outubro.dataVencimento);
            Assert.Equal(1000.5, outubro.Total);
            // With 10 October 2024 as the reference date, three of the five unpaid fees are
            // returned.
            Assert.Equal(3, PropinasCentral.BuscarPropinaPorPagar(matricula.Codigo, Motor.GetDataMysql(new DateTime(2024, 10, 10))).Rows.Count);
            Assert.Equal(4, PropinasCentral.BuscarPropinaPorCursoPorPagar(cc).Count);
        }

        [Fact]
        public void ConfirmacaoUltimoDiaTotaisEDevedores()
        {
            int cc = CriarCursoClasse(out _, out _);
            // January to March 2024 gives three monthly fees of the default 1000.
            var turma = CriarTurma(cc, new DateTime(2024, 1, 15), new DateTime(2024, 3, 15));
            var matricula = Matricular(CriarAluno(), turma.Codigo);
            // The totals are read before the test because other tests also add to them; only the
            // change is checked.
            double limite = StockSaidaCentral.GetLimiteFaturacaoEscolar(), perdido = StockSaidaCentral.GetLimiteFaturacaoEscolarPerdido();
            // With UltimoDia set to 1, each fee is due on the last day of its month. It is reset
            // straight after so other tests keep the day-based due dates.
            Motor.ConfiguracoesEscolar.UltimoDia = 1;
            TurmaCentral.GravarPropinas(turma.Codigo, matricula.Codigo, false);
            Motor.ConfiguracoesEscolar.UltimoDia = 0;
            DataTable porPagar = PropinasCentral.BuscarPropinaPorPagar(matricula.Codigo);
            Assert.Equal(3000, Conversor.GetDouble(Linhas(porPagar, "descricao", "CONFIRMAÇÃO/2024")[0]["Total"]));
            // 2024 is a leap year, so February's fee is due on the 29th.
            Assert.Equal(new DateTime(2024, 2, 29), new PropinasCentral(Linhas(porPagar, "descricao", "FEVEREIRO/2024")[0]["codigo"]).Get(0).dataVencimento);
            // Por classe e valor: a confirmação à parte e as três mensalidades somadas.
            Assert.Equal(3000, Conversor.GetDouble(Linhas(MatriculasCentral.Pagamentoanual(matricula.Codigo), "Valor", 1000.0)[0]["Total"]));
            Assert.Equal(3000, Conversor.GetDouble(Assert.Single(Linhas(MatriculasCentral.BuscarPagamentoTotalMatricula(matricula.Codigo)))["Total"]));
            // Four fees are unpaid: the confirmation and three months.
            Assert.Equal("4", Assert.Single(Linhas(MatriculasCentral.BuscarEndividados(turma.Codigo)))["PorLiquidar"].ToString());
            // The billing limit rises by 3000 + 3 × 1000 = 6000, compared to 2 decimal places.
            Assert.Equal(6000, StockSaidaCentral.GetLimiteFaturacaoEscolar() - limite, 2);
            // Uma matrícula anulada passa as suas propinas para o perdido.
            matricula.status = 0;
            // Cancelling the enrolment moves its 6000 from the billing limit to the lost total.
            matricula.Actualizar();
            Assert.Equal(limite, StockSaidaCentral.GetLimiteFaturacaoEscolar(), 2);
            Assert.Equal(6000, StockSaidaCentral.GetLimiteFaturacaoEscolarPerdido() - perdido, 2);
        }

        /// <summary>Professor (funcionário com grau) ligado a uma disciplina; devolve a ligação.</summary>
        static int CriarProfessorDisciplina(int disciplina, out ProfessorCentral professor)
        {
            // The chain is built in order: person record, employee, degree, teacher. Each later
            // step needs the code of the one before.
            professor = new ProfessorCentral { data = new DateTime(2020, 2, 3) };
            professor.Funcionario.Entidade.Nome = Unico("PROFESSOR ");
            professor.Funcionario.Entidade.Codigo = professor.Funcionario.Entidade.Inserir();
            professor.Funcionario.Inserir();
            var grau = new GrauCentral { Descricao = Unico("LICENCIATURA ") };
            // Inserir(false) returns only a bool, so the degree code is read back by its unique
            // description.
            Assert.True(grau.Inserir(false));
            professor.grau.Codigo = Motor.BuscarCodigoPelaDescricao(GrauCentral.Tabela, grau.Descricao);
            professor.Codigo = professor.Inserir();
            return LigarDisciplina(professor.Codigo, disciplina);
        }

        /// <summary>
        /// Links teacher and subject, then returns the link code found by Buscar, since the test
        /// here uses Inserir only to check for success.
        /// </summary>
        static int LigarDisciplina(int professor, int disciplina)
        {
            var pd = new ProfessorDisciplinasCentral();
            pd.professor.Codigo = professor;
            pd.Disciplina.Codigo = disciplina;
            Assert.True(pd.Inserir() > 0);
            return ProfessorDisciplinasCentral.Buscar(professor, disciplina);
        }

        /// <summary>
        /// Creates a time slot with "HH:mm" start and end in the given period, and returns its code
        /// looked up by description.
        /// </summary>
        static int CriarTempo(int periodo, string entrada, string saida)
        {
            var tempo = new PeriodoHorarioCentral { Descricao = Unico("TEMPO "), Entrada = entrada, Saida = saida };
            tempo.periodo.Codigo = periodo;
            Assert.True(tempo.Inserir());
            return Motor.BuscarCodigoPelaDescricao(PeriodoHorarioCentral.Tabela, tempo.Descricao);
        }

        /// <summary>
        /// Places a teacher–subject link in a group's time slot on a weekday code, and returns the
        /// new timetable code.
        /// </summary>
        static int CriarHorario(int turma, int tempo, int dia, int professorDisciplina)
        {
            var horario = new HorarioCentral();
            horario.Turma.Codigo = turma;
            horario.PeriodoHorario.Codigo = tempo;
            horario.DiaSemana.Codigo = dia;
            horario.ProfessorDisciplinas.Codigo = professorDisciplina;
            return horario.Inserir();
        }

        [Fact]
        public void VerificarEncontraOHorarioDaTurmaNoTempoENoDia()
        {
            int cc = CriarCursoClasse(out _, out _);
            var turma = CriarTurma(cc, Inicio, Fim);
            int tempo = CriarTempo(turma.Periodo.Codigo, "07:30", "08:15");
            int horario = CriarHorario(turma.Codigo, tempo, 2, CriarProfessorDisciplina(CriarDisciplina(cc, "MAT"), out _));
            Assert.True(horario > 0);
            // The check returns the timetable code for day 2 and 0 for a day with nothing booked.
            Assert.Equal(horario, HorarioCentral.Verificar(turma.Codigo, tempo, 2));
            Assert.Equal(0, HorarioCentral.Verificar(turma.Codigo, tempo, 3));
        }

        [Fact]
        public void ProfessorDaTurmaPeriodosEDisciplinas()
        {
            int cc = CriarCursoClasse(out _, out _);
            var turma = CriarTurma(cc, Inicio, Fim);
            string abreviatura = Unico("F");
            int disciplina = CriarDisciplina(cc, abreviatura), outra = CriarDisciplina(cc, Unico("Q"));
            // Com duas disciplinas, os códigos de ProfessorDisciplinas deixam de coincidir com os dos professores.
            CriarProfessorDisciplina(outra, out ProfessorCentral professor);
            var ligacao = new ProfessorDisciplinasTurmas();
            ligacao.ProfessorDisciplinas.Codigo = LigarDisciplina(professor.Codigo, disciplina);
            ligacao.Turma.Codigo = turma.Codigo;
            Assert.True(ligacao.Inserir());
            int entidade = professor.Funcionario.Entidade.Codigo;
            // Besides returning true, BuscarProf leaves the teacher's person code, as text, in the
            // shared Motor.Carrega.Codigo.
            Assert.True(TurmaCentral.BuscarProf(turma.Codigo, disciplina));
            Assert.Equal(entidade.ToString(), Motor.Carrega.Codigo);
            Assert.Equal(entidade, TurmaCentral.BuscarDadosProf(turma.Codigo, disciplina));
            // The teacher teaches outra, but not in this group, so no teacher is found for it
            // here.
            Assert.False(TurmaCentral.BuscarProf(turma.Codigo, outra));
            Assert.Equal(turma.Periodo.Descricao, ProfessorCentral.BuscarPeriodo(professor.Codigo));
            Assert.Equal(abreviatura, ProfessorCentral.BuscarAbrevDisciplina(professor.Codigo));
            Assert.Equal(new DateTime(2020, 2, 3), new ProfessorCentral(professor.Codigo).Get(1).data);
            // Subjects come back in the order they were linked: outra first, then disciplina.
            Assert.Equal(new[] { outra, disciplina }, ProfessorDisciplinasCentral.DisciplinaProf(professor.Codigo));
            Assert.Equal(ligacao.ProfessorDisciplinas.Codigo, Conversor.GetNumero(Assert.Single(Linhas(ProfessorDisciplinasTurmas.BuscarDisciplinasPorTurma(turma.Codigo)))["Codigo"]));
            Assert.Equal(new[] { turma.Codigo }, ProfessorDisciplinasTurmas.BuscarTurmas(ligacao.ProfessorDisciplinas.Codigo));
        }

        [Fact]
        public void CelulasDoHorarioEChoqueDeHorasDoProfessor()
        {
            int cc = CriarCursoClasse(out _, out _);
            TurmaCentral turmaX = CriarTurma(cc, Inicio, Fim), turmaY = CriarTurma(cc, Inicio, Fim);
            string abreviatura = Unico("H");
            int disciplina = CriarDisciplina(cc, abreviatura);
            int pdA = CriarProfessorDisciplina(disciplina, out _), pdB = CriarProfessorDisciplina(disciplina, out ProfessorCentral professorB);
            // Each group has its own period. The clash checks below still compare hours across the
            // two periods.
            int manha = CriarTempo(turmaX.Periodo.Codigo, "08:00", "12:00"), meio = CriarTempo(turmaY.Periodo.Codigo, "09:30", "10:30");
            Assert.False(PeriodoHorarioCentral.Verificar(turmaX.Periodo.Codigo));
            CriarHorario(turmaX.Codigo, manha, 2, pdB);
            int horarioY = CriarHorario(turmaY.Codigo, meio, 2, pdA);
            Assert.True(PeriodoHorarioCentral.VerificarHorario(manha));
            // Um tempo das 11h30 às 12h30 cai dentro do das 8h às 12h do mesmo período.
            var sobreposto = new PeriodoHorarioCentral { Entrada = "11:30", Saida = "12:30" };
            sobreposto.periodo.Codigo = turmaX.Periodo.Codigo;
            Assert.True(PeriodoHorarioCentral.Verificar(sobreposto));
            // Das 7h30 às 12h30 contém o tempo das 8h às 12h, sem que uma das pontas caia dentro dele.
            sobreposto.Entrada = "07:30";
            Assert.True(PeriodoHorarioCentral.Verificar(sobreposto));
            // A booked cell shows the subject abbreviation, and an empty cell shows "-".
            Assert.Equal(abreviatura, ProfessorDisciplinasCentral.Buscar(turmaX.Codigo, manha, 2));
            Assert.Equal("-", ProfessorDisciplinasCentral.Buscar(turmaX.Codigo, manha, 3));
            // The teacher's cell combines the abbreviation and the group name.
            Assert.Equal(abreviatura + " - " + turmaX.Descricao, ProfessorDisciplinasCentral.BuscarProfessor(professorB.Codigo, manha, 2));
            // B já dá aulas das 8h às 12h à segunda: não pode ficar com o tempo das 9h30 da turma Y.
            Assert.True(HorarioCentral.VerificarDisponibilidade(turmaY.Codigo, professorB.Codigo, pdA));
            // The same clash is found when asked by timetable code: 09:30–10:30 on day 2 falls
            // inside B's 08:00–12:00.
            Assert.True(HorarioCentral.VerificarDisponibilidade(horarioY, professorB.Codigo));
            // Nem com o tempo das 7h30 às 12h30 da turma Z, que contém o de B sem que uma das pontas caia dentro dele.
            TurmaCentral turmaZ = CriarTurma(cc, Inicio, Fim);
            CriarHorario(turmaZ.Codigo, CriarTempo(turmaZ.Periodo.Codigo, "07:30", "12:30"), 2, pdA);
            Assert.True(HorarioCentral.VerificarDisponibilidade(turmaZ.Codigo, professorB.Codigo, pdA));
            // Once B is unlinked from group X, B has no lesson on day 2, so the check for group Y
            // comes back false.
            Assert.True(new HorarioCentral().DesvincularPorProf(pdB, turmaX.Codigo));
            Assert.False(HorarioCentral.VerificarDisponibilidade(turmaY.Codigo, professorB.Codigo, pdA));
        }

        /// <summary>Critério com as provas P1 e P2 e a média MT dada pela fórmula.</summary>
        static CriterioAvaliacaoProvaCentral[] CriarCriterio(string formula)
        {
            // The criterion passes at 10 out of 20, and its period has 3 parts.
            var criterio = new CriterioAvaliacaoCentral { Descricao = Unico("CRITERIO "), NotaMinimaAprovar = 10, MaiorNota = 20 };
            criterio.Periodo.Codigo = new PeriodoAvaliacaoCentral { Descricao = Unico("TRIMESTRE "), Qtdade = 3 }.Inserir();
            criterio.Inserir();
            return new[] { "P1", "P2", "MT" }.Select(d =>
            {
                var prova = new ProvaCentral { Descricao = Unico("PROVA ") };
                prova.Inserir();
                // Only MT carries a formula. The array keeps the order P1, P2, MT, which the tests
                // index as 0, 1 and 2.
                var cp = new CriterioAvaliacaoProvaCentral { Descricao = d, Periodo = 1, Formula = d == "MT" ? formula : null };
                cp.CriterioAvaliacao.Codigo = criterio.Codigo;
                // Each test prova has its own unique description, so its code is read back by that
                // description.
                cp.Prova.Codigo = Motor.BuscarCodigoPelaDescricao(ProvaCentral.Tabela, prova.Descricao);
                Assert.True(cp.Inserir() > 0);
                return cp;
            }).ToArray();
        }

        /// <summary>
        /// Finds the stored grade for the enrolment, criterion prova and subject, then returns its
        /// value and abbreviation.
        /// </summary>
        static double Nota(MatriculasCentral matricula, CriterioAvaliacaoProvaCentral prova, int disciplina, out string abreviatura)
        {
            var nota = new MatriculaProvaCentral(MatriculaProvaCentral.GetCodMatriculoProva(matricula.Codigo, prova.Codigo, disciplina)).Get(0);
            abreviatura = nota.Abreviatura;
            return nota.Valor;
        }

        [Fact]
        public void LancarNotaDe10E14DaMedia12()
        {
            var provas = CriarCriterio("(P1+P2)/2");
            int cc = CriarCursoClasse(out _, out _, 1000, provas[0].CriterioAvaliacao.Codigo);
            var matricula = Matricular(CriarAluno(), CriarTurma(cc, Inicio, Fim).Codigo);
            int disciplina = CriarDisciplina(cc, "MAT");
            Assert.True(MatriculaProvaCentral.LancarNota(matricula.Codigo, provas[0], 10, disciplina, "P1", DateTime.Today));
            Assert.True(MatriculaProvaCentral.LancarNota(matricula.Codigo, provas[1], 14, disciplina, "P2", DateTime.Today));
            // (10 + 14) / 2 = 12 is stored on MT once both test grades are in.
            Assert.Equal(12, Nota(matricula, provas[2], disciplina, out string abreviatura));
            Assert.Equal("MT", abreviatura);
        }

        [Fact]
        public void FormulasComDecimaisEMediaPorDisciplina()
        {
            // A comma is accepted as the decimal mark: (10.5 + 14) / 2 = 12.25.
            Assert.Equal(12.25, Conversor.GetDouble(Motor.calcularFormula("(10,5+14)/2")));
            // 10.5 × 0.4 + 14 × 0.6 = 4.2 + 8.4 = 12.6, compared to 6 decimal places.
            Assert.Equal(12.6, Conversor.GetDouble(Motor.calcularFormula("10.5*0.4+14*0.6")), 6);
            var provas = CriarCriterio("P1*0.4+P2*0.6");
            var descricoes = provas.Select(p => new ProvaCentral(p.Prova.Codigo).Get().Descricao).ToArray();
            // The formula is written with the unique prova descriptions and spaces. A formula with
            // an unclosed bracket is rejected.
            Assert.True(Motor.validarFormula(descricoes[0] + " * 0.4 + " + descricoes[1] + " * 0.6"));
            Assert.False(Motor.validarFormula("(P1+P2"));
            int cc = CriarCursoClasse(out _, out _, 1000, provas[0].CriterioAvaliacao.Codigo);
            int turma = CriarTurma(cc, Inicio, Fim).Codigo;
            var matricula = Matricular(CriarAluno(), turma);
            int matematica = CriarDisciplina(cc, "MAT"), fisica = CriarDisciplina(cc, "FIS");
            MatriculaProvaCentral.LancarNota(matricula.Codigo, provas[0], 10.5, matematica, "P1", DateTime.Today);
            MatriculaProvaCentral.LancarNota(matricula.Codigo, provas[1], 14, matematica, "P2", DateTime.Today);
            MatriculaProvaCentral.LancarNota(matricula.Codigo, provas[0], 18, fisica, "P1", DateTime.Today);
            MatriculaProvaCentral.LancarNota(matricula.Codigo, provas[1], 20, fisica, "P2", DateTime.Today);
            // For mathematics, 10.5 × 0.4 + 14 × 0.6 gives 12.6.
            Assert.Equal(12.6, Nota(matricula, provas[2], matematica, out _));
            // Lançada na própria média, a nota sai das provas da mesma disciplina.
            MatriculaProvaCentral.LancarNota(matricula.Codigo, provas[2], 0, fisica, "MT", DateTime.Today);
            // The 0 passed is ignored, and 18 × 0.4 + 20 × 0.6 = 7.2 + 12 = 19.2 is stored.
            Assert.Equal(19.2, Nota(matricula, provas[2], fisica, out _));
            // Three provas for each of two subjects gives 6 grade rows for this enrolment.
            Assert.Equal(6, Linhas(TurmaCentral.BuscarNotas(turma), "CodMatricula", matricula.Codigo).Length);
            // Period 1 lists the provas in the order they were created.
            Assert.Equal(new[] { "P1", "P2", "MT" }, Linhas(TurmaCentral.GetProvas(turma, 1)).Select(r => r["Descricao"].ToString()));
            Assert.Equal(matricula.Codigo, Conversor.GetNumero(Assert.Single(Linhas(TurmaCentral.BuscarAlunos(turma)))["Codigo"]));
        }
    }
}
