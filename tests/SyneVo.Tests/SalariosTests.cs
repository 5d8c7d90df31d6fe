/*
 * Database-backed tests of HR and payroll, built on the TesteBaseDados base. Private helpers
 * create the rows a test needs: an employee with a 2026 contract, subsidies on that contract, a
 * shift, the current month's payroll sheet, scheduled work days and a salary with one movement.
 * Order matters. FolhaDoMes must supply a sheet before days are scheduled on it, and GravarTurno
 * is called twice per day, first with the entry time and then with the exit time, before the
 * salary figures are read back. The static flag tabelaIrt is shared by every test in the class, so
 * the IRT brackets are inserted once per process.
 */
using System;
using System.Data;
using System.Linq;
using SyneVo.Rh;
using Xunit;
using Subsidio = NPSolucoes.Constante.Subsidio;

namespace SyneVo.Tests
{
    /// <summary>RH e salários: funcionários, contratos, subsídios, folhas, IRT, férias, turnos e biometria.</summary>
    public class SalariosTests : TesteBaseDados
    {
        /// <summary>
        /// Static because xUnit builds a new instance per test; it is set before the inserts run,
        /// so a failed insert is not retried by later tests.
        /// </summary>
        private static bool tabelaIrt;


        private static int CodigoDe(string tabela, string descricao) => Motor.GetCodigoPelaDescricao(tabela, descricao);


        /// <summary>
        /// Inserts an entity, an employee pointing to it and a contract running from 2026-01-01 to
        /// 2026-12-31. Shift, contract model and job position stay at code 0 unless passed. The
        /// returned contract carries the employee code used by most assertions.
        /// </summary>
        private static FuncionarioContratoCentral Contratar(double salario, int codTurno = 0, int codContrato = 0, int codCargo = 0)
        {
            var funcionario = new FuncionarioCentral();
            // The entity's Inserir returns the new code, which is assigned straight to the
            // employee's entity link.
            funcionario.Entidade.Codigo = new EntidadeCentral { Nome = Unico("FUNCIONARIO") }.Inserir();
            Assert.True(funcionario.Inserir() > 0);
            var contrato = new FuncionarioContratoCentral { SalarioBase = salario, DataInicio = new DateTime(2026, 1, 1), DataTermino = new DateTime(2026, 12, 31) };
            contrato.Funcionario.Codigo = funcionario.Codigo;
            contrato.Turno.Codigo = codTurno;
            contrato.Contrato.Codigo = codContrato;
            contrato.Cargo.Codigo = codCargo;
            Assert.True(contrato.Inserir() > 0);
            return contrato;
        }

        /// <summary>
        /// The subsidy is found by its description, so it must already exist. The value returned by
        /// Inserir is used by callers as the contract-subsidy code (see the
        /// TurnoDiaSemanaSubsidioCentral link below).
        /// </summary>
        private static int Subsidiar(FuncionarioContratoCentral contrato, string subsidio, double valor)
        {
            var linha = new ContratoSubsidioCentral { Valor = valor };
            linha.FuncionarioContrato.Codigo = contrato.Codigo;
            linha.Subsidio.Codigo = CodigoDe(SubsidioCentral.Tabela, subsidio);
            return linha.Inserir();
        }

        /// <summary>
        /// The shift runs 08:00 to 16:00 with 40 weekly hours. Its Inserir only returns a bool, so
        /// the code is looked up afterwards by the description.
        /// </summary>
        private static int NovoTurno()
        {
            string descricao = Unico("TURNO");
            Assert.True(new TurnoTrabalhoCentral { Descricao = descricao, Entrada = "08:00", Saida = "16:00", HoraSemanal = 40, Controlar = 1 }.Inserir());
            return CodigoDe(TurnoTrabalhoCentral.Tabela, descricao);
        }

        /// <summary>
        /// GerarFolhaSalario ensures the year's sheets exist; the current month's code is then
        /// found from Motor.getDataActual, not from the machine clock.
        /// </summary>
        private static int FolhaDoMes()
        {
            Motor.GerarFolhaSalario();
            DateTime hoje = Motor.getDataActual();
            return FolhaCentral.GetCodigoFolha(hoje.Year, hoje.Month);
        }

        /// <summary>
        /// Stores one scheduled day on a sheet with both Total and HoraValida set to the given
        /// hours. The stored row is read back so the caller gets its code.
        /// </summary>
        private static TurnoTrabalhoDiasCentral Escalar(FuncionarioContratoCentral contrato, int codFolha, DateTime data, double horas = 0)
        {
            var dia = new TurnoTrabalhoDiasCentral { Data = data.Date, Total = horas, HoraValida = horas };
            dia.funcionarioContrato.Codigo = contrato.Codigo;
            dia.Folha.Codigo = codFolha;
            // DayOfWeek counts Sunday as 0, so this stores Sunday as 1 through Saturday as 7.
            dia.DiaSemana.Codigo = (int)data.DayOfWeek + 1;
            Assert.True(dia.Inserir() > 0);
            return new TurnoTrabalhoDiasCentral(dia.Codigo).Get(1);
        }

        /// <summary>
        /// Deletes every sheet of the current company for the given year, so sheet-generation tests
        /// start from none.
        /// </summary>
        private static void ApagarFolhas(int ano) => Motor.Conexao.Delete(FolhaCentral.Tabela, "codempresa=" + Motor.Empresa.Codigo + " and Ano=" + ano);

        private static int TipoMovimento(string descricao)
        {
            // The type is only inserted when the lookup returns 0, so repeated calls with
            // "CREDITO" or "DEBITO" reuse one row.
            if (CodigoDe(TipoMovimentoCentral.Tabela, descricao) == 0) Assert.True(new TipoMovimentoCentral { Descricao = descricao }.Inserir());
            return CodigoDe(TipoMovimentoCentral.Tabela, descricao);
        }

        /// <summary>Escalões por ordem crescente (GetIRT toma o de maior código com Rendimento até ao valor).</summary>
        /// <summary>Grava o salário de 104000 do contrato na folha, com um movimento do tipo dado; devolve o código do salário.</summary>
        private static int SalarioComMovimento(FuncionarioContratoCentral contrato, int codFolha, string tipo, string categoria, double valor)
        {
            // The base is fixed at 104000 whatever the contract says. TotalHora comes from the
            // hours scheduled for this contract on the sheet, so days must be scheduled before
            // this call. A new category of the given movement type is created for each call.
            var salario = new SalarioCentral { SalarioBase = 104000, TotalHora = TurnoTrabalhoDiasCentral.GetTotalHoras(codFolha, contrato.Codigo) };
            salario.funcionarioContrato.Codigo = contrato.Codigo;
            salario.Folha.Codigo = codFolha;
            Assert.True(salario.Inserir());
            int codSalario = SalarioCentral.GetCodSalario(codFolha, contrato.Codigo);
            var movimento = new CategoriaMovimentoSalarioCentral { Valor = valor };
            movimento.Categoria.Codigo = new CategoriaMovimentoCentral { Descricao = categoria, Tipo = { Codigo = TipoMovimento(tipo) } }.Inserir();
            movimento.Salario.Codigo = codSalario;
            movimento.Inserir();
            return codSalario;
        }

        private static void RegistarTabelaIrt()
        {
            if (tabelaIrt) return;
            tabelaIrt = true;
            // Three brackets. For example, 200000 falls in the last: 16% × (200000 − 150000) +
            // 12500 = 20500. 100000 falls in the middle: 10% × (100000 − 70000) + 3000 = 6000.
            Assert.True(new TabelaIRTCentral { Rendimento = 0, Limite = 70000, Taxa = 0, Parcela = 0, Excesso = 0 }.Inserir());
            Assert.True(new TabelaIRTCentral { Rendimento = 70000, Limite = 150000, Taxa = 10, Parcela = 3000, Excesso = 70000 }.Inserir());
            Assert.True(new TabelaIRTCentral { Rendimento = 150000, Limite = 0, Taxa = 16, Parcela = 12500, Excesso = 150000 }.Inserir());
        }

        [Fact]
        public void FuncionarioComContaBancariaTemConta()
        {
            var contrato = Contratar(100000);
            string numero = Unico("CONTA"), iban = Unico("AO06");
            var conta = new FuncionarioContaCentral { Descricao = numero, Iban = iban };
            conta.FuncionarioContrato.Codigo = contrato.Codigo;
            Assert.True(conta.Inserir());
            // TemConta takes the employee code, while the account was linked through the contract.
            Assert.True(FuncionarioContaCentral.TemConta(contrato.Funcionario.Codigo) > 0);
            Assert.Equal(0, FuncionarioContaCentral.TemConta(Contratar(100000).Funcionario.Codigo));
            // O mesmo número de conta ou IBAN noutra conta é recusado.
            Assert.True(FuncionarioContaCentral.VerificarNumerodaconta(numero, 0));
            Assert.True(FuncionarioContaCentral.VerificarIban(iban, 0));
            Assert.False(FuncionarioContaCentral.VerificarIban(Unico("AO06"), 0));
        }

        [Fact]
        public void FuncionarioPorEntidadeEGrausEInstituicoesDaEmpresa()
        {
            var contrato = Contratar(100000);
            // BuscarCodFuncionario takes the entity code as text and must return the employee
            // linked to it, or 0 for an entity without one.
            int entidade = new FuncionarioCentral(contrato.Funcionario.Codigo).Get(0).Entidade.Codigo;
            Assert.Equal(contrato.Funcionario.Codigo, FuncionarioCentral.BuscarCodFuncionario(entidade.ToString()));
            Assert.Equal(0, FuncionarioCentral.BuscarCodFuncionario(new EntidadeCentral { Nome = Unico("SEM FUNCIONARIO") }.Inserir().ToString()));

            string grau = Unico("LICENCIATURA"), instituicao = Unico("UNIVERSIDADE");
            int codGrau = new GrauAcademicosCentral { Descricao = grau }.Inserir();
            int codInstituicao = new InstituicaoAcademicaCentral { Descricao = instituicao }.Inserir();
            Assert.Equal(grau, new GrauAcademicosCentral(codGrau).Get(0).Descricao);
            Assert.Equal(instituicao, new InstituicaoAcademicaCentral(codInstituicao).Get(0).Descricao);
            // Column 0 of the single row found by the description holds the code.
            Assert.Equal(codGrau, Convert.ToInt32(Assert.Single(Linhas(GrauAcademicosCentral.BuscarGrauAcademicos(grau)))[0]));
            Assert.Equal(codInstituicao, Convert.ToInt32(Assert.Single(Linhas(InstituicaoAcademicaCentral.BuscarInstituicaoAcademica(instituicao)))[0]));
        }

        [Fact]
        public void ContratoDaTemContratoEGetByFuncionarioDevolveO()
        {
            string tipo = Unico("TERMO CERTO"), modelo = Unico("CONTRATO"), cargo = Unico("CONTABILISTA");
            Assert.True(new TipoContratoCentral { Descricao = tipo }.Inserir());
            var contratoModelo = new ContratoCentral { Descricao = modelo, Duracao = 12, Experiencia = 3, AvisoEmpresa = 30, AvisoFuncionario = 15 };
            contratoModelo.TipoContrato.Codigo = CodigoDe(TipoContratoCentral.Tabela, tipo);
            Assert.True(contratoModelo.Inserir());
            Assert.True(new CargoCentral { Descricao = cargo, SalarioBase = 150000 }.Inserir());
            var contrato = Contratar(150000, 0, CodigoDe(ContratoCentral.Tabela, modelo), CodigoDe(CargoCentral.Tabela, cargo));

            Assert.True(FuncionarioCentral.TemContrato(contrato.Funcionario.Codigo));
            // GetByFuncionario must fill the linked contract model, its type and the job position,
            // not just the contract code.
            var lido = FuncionarioContratoCentral.GetByFuncionario(1, contrato.Funcionario.Codigo);
            Assert.Equal(contrato.Codigo, lido.Codigo);
            Assert.Equal(3, lido.Contrato.Experiencia);
            Assert.Equal(tipo, lido.Contrato.TipoContrato.Descricao);
            Assert.Equal(cargo, lido.Cargo.Descricao);
            Assert.Equal(tipo, Assert.Single(Linhas(FuncionarioContratoCentral.BuscarContratos(contrato.Funcionario.Codigo)))["Tipo"]);
            // Aviso prévio: o fim do contrato menos os dias de aviso de cada parte.
            var aviso = Linhas(FuncionarioContratoCentral.BuscarAvisoPrevio()).Single(r => Convert.ToInt32(r["codigo"]) == contrato.Codigo);
            // 2026-12-31 minus the company's 30 days of notice gives 2026-12-01; minus the
            // employee's 15 days gives 2026-12-16.
            Assert.Equal(new DateTime(2026, 12, 1), Convert.ToDateTime(aviso["caducidadeempresa"]));
            Assert.Equal(new DateTime(2026, 12, 16), Convert.ToDateTime(aviso["caducidadefuncionario"]));
            string nome = new EntidadeCentral(new FuncionarioCentral(contrato.Funcionario.Codigo).Get(0).Entidade.Codigo).Get(0).Nome;
            Assert.Single(Linhas(FuncionarioCentral.BuscarFuncionario(nome, "Com Contrato")));
            Assert.Empty(Linhas(FuncionarioCentral.BuscarFuncionario(nome, "Sem Contrato")));
        }

        [Fact]
        public void FimDeContratoFicaNoHistoricoComOMotivo()
        {
            string cargo = Unico("MOTORISTA"), motivo = Unico("DESPEDIMENTO");
            Assert.True(new CargoCentral { Descricao = cargo }.Inserir());
            var contrato = Contratar(90000, 0, 0, CodigoDe(CargoCentral.Tabela, cargo));
            var fim = new FimContratoCentral { Data = new DateTime(2026, 6, 30), Valor = 45000, Antiguidade = 2 };
            fim.FuncionarioContrato.Codigo = contrato.Codigo;
            fim.TerminoTrabalho.Codigo = new TerminoTrabalhoCentral { Descricao = motivo }.Inserir();
            Assert.True(fim.Inserir() > 0);
            // Setting status to 0 and updating is what ends the contract; Actualizar is expected
            // to report 1.
            contrato.status = 0;
            Assert.Equal(1, contrato.Actualizar());

            Assert.False(FuncionarioCentral.TemContrato(contrato.Funcionario.Codigo));
            Assert.True(FuncionarioCentral.SemContrato(contrato.Funcionario.Codigo));
            Assert.Equal(0, FuncionarioCentral.GetCodContrato(contrato.Funcionario.Codigo));
            var historico = Linhas(FuncionarioContratoCentral.BuscarHistoricoContratosTerminados()).Single(r => r["Motivo"].ToString() == motivo);
            Assert.Equal(cargo, historico["Descricao"]);
            // The history row's Codigo is the FimContratoCentral record, which still holds the
            // 45000 value.
            Assert.Equal(45000, new FimContratoCentral(historico["Codigo"]).Get(1).Valor);
            // Sem contrato até ter um novo activo, apesar do que terminou.
            string nome = new EntidadeCentral(new FuncionarioCentral(contrato.Funcionario.Codigo).Get(0).Entidade.Codigo).Get(0).Nome;
            Assert.Single(Linhas(FuncionarioCentral.BuscarFuncionario(nome, "Sem Contrato")));
            var novo = new FuncionarioContratoCentral { SalarioBase = 90000, DataInicio = new DateTime(2026, 7, 1), DataTermino = new DateTime(2026, 12, 31) };
            novo.Funcionario.Codigo = contrato.Funcionario.Codigo;
            // The new contract gets no explicit status, yet it is enough to take the employee off
            // the "Sem Contrato" list.
            Assert.True(novo.Inserir() > 0);
            Assert.Empty(Linhas(FuncionarioCentral.BuscarFuncionario(nome, "Sem Contrato")));
        }

        [Fact]
        public void BuscarSubsidioPagosListaSoOSubsidioComValor()
        {
            var contrato = Contratar(100000);
            int alimentacao = Subsidiar(contrato, Subsidio.Alimentacao, 20000);
            // A subsidy stored with value 0 still counts as a contract subsidy but not as a paid
            // one.
            Assert.True(Subsidiar(contrato, Subsidio.Transporte, 0) > 0);
            Assert.Equal(Subsidio.Alimentacao, Assert.Single(Linhas(ContratoSubsidioCentral.BuscarSubsidioPagos(contrato.Codigo)))["Descricao"]);
            Assert.Equal(2, ContratoSubsidioCentral.BuscarSubsidio(contrato.Codigo).Rows.Count);
            Assert.Single(Linhas(FuncionarioContratoCentral.CarregarSubsidioContrato(contrato.Codigo)));
            // As horas dum dia ligado ao subsídio são as que este não remunera.
            var dia = Escalar(contrato, FolhaDoMes(), Motor.getDataActual(), 8);
            var ligacao = new TurnoDiaSemanaSubsidioCentral();
            ligacao.Turno.Codigo = dia.Codigo;
            ligacao.ContratoSubsidio.Codigo = alimentacao;
            Assert.True(ligacao.Inserir());
            // All 8 scheduled hours of the day are returned because the day is linked to the
            // alimentação subsidy.
            Assert.Equal(8, TurnoDiaSemanaSubsidioCentral.GetTotalHoraNaoRemonerada(dia, alimentacao));
        }

        [Fact]
        public void GerarFolhaSalarioCriaOMesActualDesbloqueado()
        {
            DateTime hoje = Motor.getDataActual();
            ApagarFolhas(hoje.Year);
            Motor.GerarFolhaSalario();
            // The second call must add nothing: the count below only holds if generation skips
            // months that already exist.
            Motor.GerarFolhaSalario();
            var folhas = Linhas(Motor.BuscarTabela_com_Criterio(FolhaCentral.Tabela, "codempresa=" + Motor.Empresa.Codigo + " and Ano=" + hoje.Year));
            // Sheets run from the current month to December; for example, in May, 13 − 5 = 8
            // sheets, and every month after May is blocked.
            Assert.Equal(13 - hoje.Month, folhas.Length);
            Assert.All(folhas.Where(r => Convert.ToInt32(r["Mes"]) > hoje.Month), r => Assert.Equal(1, Convert.ToInt32(r["Bloqueado"])));

            var folha = new FolhaCentral(FolhaCentral.GetCodigoFolha(hoje.Year, hoje.Month)).Get();
            Assert.Equal(hoje.Month, folha.Mes);
            Assert.Equal(0, folha.Bloqueada);
            Assert.Equal(new DateTime(hoje.Year, hoje.Month, 1), folha.DataInico);
            Assert.Equal(new DateTime(hoje.Year, hoje.Month, DateTime.DaysInMonth(hoje.Year, hoje.Month)), folha.DataTermino);
            // Bloqueada, AbrirFolhaSalario volta a abri-la; fechada, lista-se entre as fechadas.
            folha.Bloqueada = 1;
            Assert.True(folha.Actualizar());
            // A sessão de outra empresa não a abre.
            NaOutraEmpresa(Motor.AbrirFolhaSalario);
            Assert.Equal(1, new FolhaCentral(folha.Codigo).Get().Bloqueada);
            Motor.AbrirFolhaSalario();
            Assert.Equal(0, new FolhaCentral(folha.Codigo).Get().Bloqueada);
            // A closed sheet appears in the closed list and no longer appears in the scheduling
            // list.
            Assert.True(FolhaCentral.FecharFolhaSalario(folha.Codigo));
            Assert.Contains(Linhas(FolhaCentral.BuscarFolhaFechada()), r => Convert.ToInt32(r["codigo"]) == folha.Codigo);
            Assert.DoesNotContain(Linhas(FolhaCentral.BuscarFolhaEscala()), r => Convert.ToInt32(r["codigo"]) == folha.Codigo);
        }

        [Fact]
        public void ComDiaDeFechoAFolhaComecaNoDiaSeguinteAoFechoDoMesAnterior()
        {
            DateTime hoje = Motor.getDataActual();
            // The values are saved first and restored in finally so later tests see the company's
            // own closing day and sheets built with it.
            var configuracao = Motor.ConfiguracoesEmpresa;
            int ultimoDia = configuracao.UltimoDia, dia = configuracao.Dia;
            ApagarFolhas(hoje.Year);
            configuracao.UltimoDia = 1;
            configuracao.Dia = 30;
            try
            {
                Motor.GerarFolhaSalario();
                var folha = new FolhaCentral(FolhaCentral.GetCodigoFolha(hoje.Year, hoje.Month)).Get();
                DateTime anterior = new DateTime(hoje.Year, hoje.Month, 1).AddMonths(-1);
                // The sheet starts the day after the previous month's closing day. For March 2026:
                // 1 February + min(30, 28) days = 1 March, and it ends on 30 March. For April: 1
                // March + 30 days = 31 March, and it ends on 30 April.
                Assert.Equal(anterior.AddDays(Math.Min(30, DateTime.DaysInMonth(anterior.Year, anterior.Month))), folha.DataInico);
                Assert.Equal(new DateTime(hoje.Year, hoje.Month, Math.Min(30, DateTime.DaysInMonth(hoje.Year, hoje.Month))), folha.DataTermino);
            }
            finally
            {
                configuracao.UltimoDia = ultimoDia;
                configuracao.Dia = dia;
                ApagarFolhas(hoje.Year);
            }
        }

        [Fact]
        public void EscalaoDe16PorCentoAcimaDe150000Da20500()
        {
            RegistarTabelaIrt();
            Assert.Equal(20500, Motor.GetIRT(200000), 2);
            Assert.Equal(6000, Motor.GetIRT(100000), 2);
            Assert.Equal(0, Motor.GetIRT(50000), 2);
            Assert.Equal(600, Motor.GetValorHora(104000, 40), 6);
            // Zero weekly hours gives 0, not a division error.
            Assert.Equal(0, Motor.GetValorHora(104000, 0));
        }

        [Fact]
        public void CategoriaDeMovimentoGuardaOCodigoDaSuaLinha()
        {
            int credito = TipoMovimento("CREDITO"), debito = TipoMovimento("DEBITO");
            var salario = new SalarioCentral { SalarioBase = 50000 };
            salario.funcionarioContrato.Codigo = Contratar(50000).Codigo;
            salario.Folha.Codigo = FolhaDoMes();
            Assert.True(salario.Inserir());
            int codSalario = SalarioCentral.GetCodSalario(salario.Folha.Codigo, salario.funcionarioContrato.Codigo);
            foreach (var (descricao, tipo, valor) in new[] { (Unico("BONUS"), credito, 5000.0), (Unico("ADIANTAMENTO"), debito, 8000.0) })
            {
                var categoria = new CategoriaMovimentoCentral { Descricao = descricao };
                categoria.Tipo.Codigo = tipo;
                int codigo = categoria.Inserir();
                // The code returned by Inserir must match the one found by description. The next
                // lines also use categoria.Codigo, so the insert must set it on the object as
                // well.
                Assert.Equal(CodigoDe(CategoriaMovimentoCentral.Tabela, descricao), codigo);
                var movimento = new CategoriaMovimentoSalarioCentral { Valor = valor };
                movimento.Categoria.Codigo = categoria.Codigo;
                movimento.Salario.Codigo = codSalario;
                Assert.Equal(descricao, new CategoriaMovimentoSalarioCentral(movimento.Inserir()).Get(1).Categoria.Descricao);
            }
            var outros = Linhas(CategoriaMovimentoSalarioCentral.BuscarOutroMovimentos(codSalario));
            // Both types are listed; the rows are sorted before comparing because their order is
            // not asserted.
            Assert.Equal(new[] { "CREDITO", "DEBITO" }, outros.Select(r => r["Tipo"].ToString()).OrderBy(t => t));
        }

        [Fact]
        public void FolhaDoMesCalculaVencimentoSegurancaSocialEIrtDoContrato()
        {
            RegistarTabelaIrt();
            string isento = Unico("SUBSIDIO ISENTO");
            Assert.True(new SubsidioCentral { Descricao = isento, Irt = 0, Excesso = 30000 }.Inserir());
            // Isento, só o que passa do excesso é tributado; sem isenção, tributa-se tudo.
            string tributado = Unico("SUBSIDIO TRIBUTADO");
            Assert.True(new SubsidioCentral { Descricao = tributado, Irt = 1, Excesso = 30000 }.Inserir());
            // The array is double[]. The exempt subsidy (Irt 0) gives 0 at 20000, under the 30000
            // excess, and 52000 − 30000 = 22000 above it. The taxed subsidy (Irt 1) gives the
            // whole 10000.
            Assert.Equal(new[] { 0, 22000, 10000.0 }, new[] { MovimentoSalarioCentral.GetExcessoIRT(isento, 20000), MovimentoSalarioCentral.GetExcessoIRT(isento, 52000), MovimentoSalarioCentral.GetExcessoIRT(tributado, 10000) });
            var contrato = Contratar(104000, NovoTurno());
            Subsidiar(contrato, Subsidio.Alimentacao, 20800);
            Subsidiar(contrato, isento, 52000);
            int codFolha = FolhaDoMes();
            DateTime hoje = Motor.getDataActual().Date;
            var dia = Escalar(contrato, codFolha, hoje);
            // The second day is scheduled but never clocked, so it becomes the 8 h absence behind
            // the deductions below.
            Escalar(contrato, codFolha, hoje.AddDays(1));
            int codSalario = SalarioComMovimento(contrato, codFolha, "CREDITO", Unico("BONUS"), 6000);

            // Um dia de 8 h trabalhado e outro em falta.
            SalarioCentral.GravarTurno(hoje.AddHours(8), dia);
            SalarioCentral.GravarTurno(hoje.AddHours(16), dia);

            // Hora: 104000 / 40 x 12 / 52 = 600; falta 8 h = 4800. Subsídios: alimentação 20800
            // (120/h, falta 960) e isento até 30000 52000 (300/h, falta 2400); bónus 6000.
            // Ilíquido 182800; abono 182800 - 8160 = 174640; SS 3% = 5239,2 (empresa 8% = 13971,2).
            // Matéria colectável: 99200 + 19840 + (49600 - 30000) + 6000 - 5239,2 = 139400,8;
            // IRT 10% x (139400,8 - 70000) + 3000 = 9940,08. Descontos 8160 + 5239,2 + 9940,08.
            var s = new SalarioCentral(codSalario).Get(0);
            Assert.Equal(16, s.TotalHora);
            Assert.Equal(8, s.HoraTrabalhada, 6);
            Assert.Equal(600, s.ValorHora, 6);
            Assert.Equal(4800, s.Desconto, 2);
            Assert.Equal(182800, s.Iliquido, 2);
            Assert.Equal(174640, s.Abono, 2);
            Assert.Equal(5239.2, s.SegurancaSocial, 2);
            Assert.Equal(13971.2, s.SegurancaSocialEmpresa, 2);
            // 139400,8 lies between 70000 and 150000, so the 10% bracket with the 3000 parcel
            // applies.
            Assert.Equal(9940.08, s.Irt, 2);
            Assert.Equal(23339.28, s.TotalDesconto, 2);
            // 8160 + 5239,2 + 9940,08 = 23339,28, and 182800 − 23339,28 = 159460,72.
            Assert.Equal(159460.72, s.Liquido, 2);
            var mapa = new MapaIrtCentral(Motor.BuscarTabela_com_Criterio(MapaIrtCentral.Tabela, "codSalario=" + codSalario).Rows[0][0]).Get(0);
            // 20800 less the 960 lost to the absence.
            Assert.Equal(19840, mapa.SubAlimentacao, 2);
            Assert.Equal(139400.8, mapa.Base_Tributavel_IRT, 2);
            Assert.Equal(9940.08, mapa.IRT_Apurado, 2);
        }

        [Fact]
        public void AdiantamentoEntraNoTotalDeDescontosENoLiquido()
        {
            RegistarTabelaIrt();
            var contrato = Contratar(104000, NovoTurno());
            int codFolha = FolhaDoMes();
            DateTime hoje = Motor.getDataActual().Date;
            var dia = Escalar(contrato, codFolha, hoje);
            // Only one day is scheduled and it is fully worked, so there is no absence deduction
            // here.
            int codSalario = SalarioComMovimento(contrato, codFolha, "DEBITO", Unico("ADIANTAMENTO"), 3000);
            SalarioCentral.GravarTurno(hoje.AddHours(8), dia);
            SalarioCentral.GravarTurno(hoje.AddHours(16), dia);

            // Ilíquido 104000 sem faltas; SS 3% x (104000 - 3000) = 3030;
            // IRT 10% x (104000 - 3030 - 70000) + 3000 = 6097; descontos 3030 + 6097 + 3000.
            var s = new SalarioCentral(codSalario).Get(0);
            Assert.Equal(12127, s.TotalDesconto, 2);
            // 3030 + 6097 + 3000 = 12127, and 104000 − 12127 = 91873.
            Assert.Equal(91873, s.Liquido, 2);
        }

        [Fact]
        public void FeriadoA11DeNovembroEFeriadoEConta()
        {
            // The holiday's year comes from the machine clock, not from Motor.getDataActual.
            int ano = DateTime.Now.Year;
            var feriado = new FeriadosCentral { Descricao = "DIA DA INDEPENDENCIA", Dia = 11 };
            feriado.Mes.Codigo = 11;
            Assert.True(feriado.Inserir());
            DateTime dia = new DateTime(ano, 11, 11);
            Assert.True(Motor.IsFeriado(dia));
            Assert.False(Motor.IsFeriado(dia.AddDays(1)));
            // The holiday is stored by day and month only, so the same date next year also
            // matches.
            Assert.True(Motor.IsFeriado(dia.AddYears(1)));
            // Uma semana tem dois dias de fim de semana, mais o feriado se cair num dia útil.
            int fimDeSemana = dia.DayOfWeek == DayOfWeek.Saturday || dia.DayOfWeek == DayOfWeek.Sunday ? 0 : 1;
            Assert.Equal(2 + fimDeSemana, Motor.GetDiasNaoUteis(dia.AddDays(-3), 7));
            // Outro feriado no mesmo dia é recusado.
            Assert.True(FeriadosCentral.Verificar(0, "NOVEMBRO", 11));
            Assert.False(FeriadosCentral.Verificar(0, "NOVEMBRO", 12));
        }

        [Fact]
        public void FeriasMarcadasNumDiaDaoTemFeria()
        {
            string cargo = Unico("SECRETARIA");
            Assert.True(new CargoCentral { Descricao = cargo }.Inserir());
            var contrato = Contratar(100000, 0, 0, CodigoDe(CargoCentral.Tabela, cargo));
            var feria = new FeriaCentral { Ano = 2026, DiaDireito = 22, Dias = 2, TotalDias = 22, Datainicio = new DateTime(2026, 8, 3), DataTermino = new DateTime(2026, 8, 4) };
            feria.FuncionarioContrato.Codigo = contrato.Codigo;
            int codigo = feria.Inserir();
            var marcado = new FeriaDataCentral { Data = new DateTime(2026, 8, 3), Mes = 8 };
            marcado.Feria.Codigo = codigo;
            Assert.True(marcado.Inserir() > 0);
            // 3 August is marked and gives 1; 5 August has no marked date and gives 0.
            Assert.Equal(1, Motor.TemFeria(codigo, new DateTime(2026, 8, 3)));
            Assert.Equal(0, Motor.TemFeria(codigo, new DateTime(2026, 8, 5)));
            Assert.Equal(codigo, FeriaCentral.GetCodigoFeriaAno(contrato.Codigo, 2026));
            Assert.Equal(22, new FeriaCentral(codigo).Get(0).TotalDias);
            // As férias e os anos listam-se só na empresa do funcionário.
            Assert.Contains(Linhas(FeriaCentral.BuscarFerias(2026)), r => Convert.ToInt32(r["Codigo"]) == codigo);
            Assert.Contains(Linhas(FeriaCentral.BuscarAnos()), r => Convert.ToInt32(r["Ano"]) == 2026);
            // NaOutraEmpresa runs the lookups as another company, which must see neither the
            // holidays nor the year.
            NaOutraEmpresa(() =>
            {
                Assert.Empty(Linhas(FeriaCentral.BuscarFerias(2026)));
                Assert.Empty(Linhas(FeriaCentral.BuscarAnos()));
            });
        }

        [Fact]
        public void GravarTurnoDasOitoAsDezasseisDaAoDiaOitoHoras()
        {
            var contrato = Contratar(104000, NovoTurno());
            int codFolha = FolhaDoMes();
            DateTime hoje = Motor.getDataActual().Date;
            var dia = Escalar(contrato, codFolha, hoje);
            SalarioCentral.GravarTurno(hoje.AddHours(8), dia);
            // 08:00 to 16:00 matches the 8-hour shift, so all 8 hours are regular and none is
            // extra.
            SalarioCentral.GravarTurno(hoje.AddHours(16), dia);
            var gravado = new TurnoTrabalhoDiasCentral(dia.Codigo).Get(0);
            Assert.Equal(8, gravado.Total, 6);
            Assert.Equal(0, gravado.HoraExtra, 6);
            Assert.Equal(hoje.AddHours(8), gravado.Entrada);
            Assert.Equal(hoje.AddHours(16), gravado.Saida);
            // Saindo às 18:00, as horas além do turno são extra.
            var outro = Escalar(contrato, codFolha, hoje.AddDays(1));
            SalarioCentral.GravarTurno(hoje.AddDays(1).AddHours(8), outro);
            // 08:00 to 18:00 gives 10 hours: 8 valid within the shift and 2 extra.
            SalarioCentral.GravarTurno(hoje.AddDays(1).AddHours(18), outro);
            gravado = new TurnoTrabalhoDiasCentral(outro.Codigo).Get(0);
            Assert.Equal(8, gravado.HoraValida, 6);
            Assert.Equal(2, gravado.HoraExtra, 6);
        }

        [Fact]
        public void ImpressaoDigitalGuardadaVemEmGetListaBiometrico()
        {
            string digital = Unico("RGlnaXRhbA");
            // The fingerprint text is stored as given and must come back unchanged in the list.
            Assert.True(new LeitorBiometricoCentral { LedgerId = 7, CustomerFinger = digital }.Inserir());
            Assert.Contains(Linhas(LeitorBiometricoCentral.GetListaBiometrico()), r => r["CustomerFinger"].ToString() == digital);
            Assert.True(new DispositivoCentral { Descricao = Unico("LEITOR ENTRADA"), Ip = "192.168.1.20" }.Inserir());
            var ponto = new BiometricoCentral { Data = DateTime.Today, Hora = DateTime.Now };
            // The clocking record points to a scheduled day, so the helpers create a contract, the
            // current sheet and a day for today first.
            ponto.Turno.Codigo = Escalar(Contratar(100000), FolhaDoMes(), DateTime.Today).Codigo;
            Assert.True(ponto.Inserir());
        }
    }
}
