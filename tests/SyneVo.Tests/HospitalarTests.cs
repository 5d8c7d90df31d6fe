/*
 * Runs the hospital module against the database: patients, doctors and schedules, bookings and the
 * waiting queue, the consultation through its states, triage and lab answers, exams and results,
 * prescriptions, certificates, procedure prices and insurers. Helpers build the chain a
 * consultation needs: entity to patient; entity to employee to doctor; agenda to time slot; open
 * shift to invoice document to booking to consultation. Tipo<T> fills any lookup table through
 * reflection. Como temporarily sets Motor.UtilizadorCodigo, which is static, for queries that
 * depend on the logged-in user, and restores it afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using SyneVo.Entidades;
using SyneVo.Hospitalar;
using Xunit;

namespace SyneVo.Tests
{
    /// <summary>
    /// Hospitalar: pacientes, médicos e agendas, marcações e fila de espera, o percurso da consulta
    /// (triagem, consultório, laboratório, resultados), exames, receitas, atestados e preços.
    /// </summary>
    public class HospitalarTests : TesteBaseDados
    {
        /// <summary>
        /// Static, so it keeps counting across the tests of this class. Medico increments it for
        /// each doctor it creates, and a date is also offset by it.
        /// </summary>
        private static int numeroMedico;


        /// <summary>
        /// Compares the first column of each row with the code.
        /// </summary>
        private static bool Lista(DataTable dt, int codigo) => dt.Rows.Cast<DataRow>().Any(r => NPSolucoes.Conversor.GetNumero(r[0]) == codigo);

        /// <summary>
        /// Single throws when no row or more than one row has the code.
        /// </summary>
        private static DataRow Linha(DataTable dt, int codigo) => dt.Rows.Cast<DataRow>().Single(r => NPSolucoes.Conversor.GetNumero(r[0]) == codigo);

        /// <summary>Grava uma linha nova numa tabela de descrições (Descricao, Inserir, Tabela) e devolve o seu código.</summary>
        private static int Tipo<T>(string nome) where T : new()
        {
            string descricao = Unico(nome);
            var linha = new T();
            // T must have a settable Descricao property, a parameterless Inserir returning bool
            // and a static Tabela field. A missing member makes reflection return null and the
            // call throw.
            typeof(T).GetProperty("Descricao").SetValue(linha, descricao);
            Assert.True((bool)typeof(T).GetMethod("Inserir").Invoke(linha, null));
            // The code is read back by the description passed through Unico.
            return Motor.BuscarCodigoPelaDescricao((string)typeof(T).GetField("Tabela").GetValue(null), descricao);
        }

        private static int Entidade(string nome) => new EntidadeCentral { Nome = Unico(nome) }.Inserir();

        private static string Nome(int entidade) => new EntidadeCentral(entidade).Get(0).Nome;

        private static PacienteCentral Paciente()
        {
            var paciente = new PacienteCentral { Telefone = "923000000" };
            // A patient is keyed by an entity. Its type fields each get a new lookup row.
            paciente.Entidade.Codigo = Entidade("PACIENTE");
            paciente.Sexo.Codigo = Tipo<SexoCentral>("FEMININO");
            paciente.Convenio.Codigo = Tipo<ConvenioCentral>("SEGURO");
            paciente.TipoSanguino.Codigo = Tipo<TipoSanguinoCentral>("O");
            Assert.True(paciente.Inserir());
            // The patient's code is its entity's code. Tests pass paciente.Codigo wherever an
            // entity code is needed, for example to Nome.
            paciente.Codigo = paciente.Entidade.Codigo;
            return paciente;
        }

        private static MedicoCentral Medico()
        {
            var funcionario = new FuncionarioCentral();
            funcionario.Entidade.Codigo = Entidade("MEDICO");
            // The doctor hangs off an employee, which in turn hangs off an entity.
            Assert.True(funcionario.Inserir() > 0);
            // Each doctor gets the next number from the shared counter.
            var medico = new MedicoCentral { Numero = ++numeroMedico };
            medico.Funcionario.Codigo = funcionario.Codigo;
            medico.Especialidade.Codigo = Tipo<EspecialidadeCentral>("CLINICA GERAL");
            // For doctors, Inserir returns the new code.
            medico.Codigo = medico.Inserir();
            Assert.True(medico.Codigo > 0);
            return medico;
        }

        /// <summary>
        /// Goes from doctor to employee to entity.
        /// </summary>
        private static int EntidadeDoMedico(MedicoCentral medico) => new FuncionarioCentral(medico.Funcionario.Codigo).Get(0).Entidade.Codigo;

        /// <summary>Um utilizador com a entidade do médico.</summary>
        private static int Utilizador(MedicoCentral medico)
        {
            // The login name has spaces replaced with dots. The password is passed through
            // Criptografia.criptografar.
            var utilizador = new UsuarioCentral { Utilizador = Unico("medico").Replace(' ', '.'), Nome = "MEDICO", Senha = NPSolucoes.Criptografia.criptografar("segredo", true) };
            utilizador.Perfil.Codigo = 1;
            // Linking the user to the doctor's entity is what lets GetCodigoMedico and
            // GetCodigoTecnicoLaboratorio find the doctor while this user is the one logged in.
            utilizador.Entidade.Codigo = EntidadeDoMedico(medico);
            int codigo = utilizador.Inserir();
            Assert.True(codigo > 0);
            return codigo;
        }

        /// <summary>Corre a acção com o utilizador dado como o que entrou, e repõe o de antes.</summary>
        private static T Como<T>(int utilizador, Func<T> accao)
        {
            // The finally block restores the previous user even when the action throws, so later
            // tests are not run as this user.
            int antes = Motor.UtilizadorCodigo;
            Motor.UtilizadorCodigo = utilizador;
            try { return accao(); }
            finally { Motor.UtilizadorCodigo = antes; }
        }

        private static AgendaHorarioCentral Horario(MedicoCentral medico, DateTime hora)
        {
            // Data holds the full time of the slot. DataInicio and the agenda use only the date
            // part.
            var horario = new AgendaHorarioCentral { Data = hora, DataInicio = hora.Date };
            // Each slot gets its own new agenda row.
            horario.Agenda.Codigo = new AgendaCentral { Data = hora.Date }.Inserir();
            horario.Medico.Codigo = medico.Codigo;
            Assert.True(horario.Inserir() > 0);
            return horario;
        }

        private static DocumentoCentral Documento(int paciente)
        {
            // The shift is opened before the invoice document is created for the patient.
            AbrirTurno();
            var documento = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.FACTURA).Codigo, paciente);
            Assert.True(documento.Codigo > 0);
            return documento;
        }

        private static AgendasHorarioPacienteCentral Marcacao(AgendaHorarioCentral horario, int documento)
        {
            // The booking is returned unsaved, so callers can set more fields before calling
            // Inserir.
            var marcacao = new AgendasHorarioPacienteCentral { Descricao = "CONSULTA", Valor = 5000 };
            marcacao.AgendaHorario.Codigo = horario.Codigo;
            marcacao.Documento.Codigo = documento;
            return marcacao;
        }

        private static ConsultaCentral Consulta(AgendasHorarioPacienteCentral marcacao, int estado)
        {
            var consulta = new ConsultaCentral { DataInicio = DateTime.Now, Observacao = "DORES DE CABECA" };
            consulta.Estado.Codigo = estado;
            // AgendaHorario holds the booking's code, not the time slot's. GetConsultaPorAgenda
            // later finds the consultation through a booking built from this code.
            consulta.AgendaHorario.Codigo = marcacao.Codigo;
            consulta.Documento.Codigo = marcacao.Documento.Codigo;
            // Consultation type 1, which is later read back with the description CONSULTA.
            consulta.TipoConsulta.Codigo = 1;
            Assert.True(consulta.Inserir());
            return consulta;
        }

        /// <summary>Um paciente marcado hoje com um médico novo, e a sua consulta no estado dado.</summary>
        private static (ConsultaCentral, MedicoCentral, int) Consulta(int estado)
        {
            var medico = Medico();
            int paciente = Paciente().Codigo;
            // A 9:00 slot today, with a new doctor, patient and invoice document.
            var marcacao = Marcacao(Horario(medico, DateTime.Today.AddHours(9)), Documento(paciente).Codigo);
            Assert.True(marcacao.Inserir());
            return (Consulta(marcacao, estado), medico, paciente);
        }

        private static int Procedimento(string nome)
        {
            // CodigoProcedimento comes from Unico with the spaces removed.
            var procedimento = new ProcedimentoCentral { Nome = Unico(nome), Descricao = nome, CodigoProcedimento = Unico("P").Replace(" ", ""), Duracao = 30 };
            procedimento.Categoria.Codigo = Tipo<CategoriaCentral>("CONSULTAS");
            Assert.True(procedimento.Inserir() > 0);
            return procedimento.Codigo;
        }

        /// <summary>Uma pergunta ligada a um procedimento e a resposta dada na triagem da consulta.</summary>
        private static (ProcedimentoCentral, QuestionarioProcedimentoCentral, TriagemCentral) Triar(int consulta, string resposta)
        {
            // Each call creates a new procedure, question and link, so triages from different
            // calls never share a question.
            var ligacao = new QuestionarioProcedimentoCentral();
            ligacao.Procedimento.Codigo = Procedimento("CONSULTA DE CLINICA GERAL");
            ligacao.Questionario.Codigo = new QuestionarioCentral { Descricao = Unico("PERGUNTA"), TipoResposta = "TEXTO" }.Inserir();
            Assert.True(ligacao.Inserir() > 0);
            var triagem = new TriagemCentral { Resposta = resposta };
            triagem.QuestionarioProcedimento.Codigo = ligacao.Codigo;
            triagem.consulta.Codigo = consulta;
            Assert.True(triagem.Inserir() > 0);
            // The procedure is returned built from its code only. The test calls
            // BuscarQuestionario on it.
            return (new ProcedimentoCentral(ligacao.Procedimento.Codigo), ligacao, triagem);
        }

        private static (ExameCentral, ConsultaExameCentral) Pedir(int consulta)
        {
            // A new exam priced 3500 with its own exam type.
            var exame = new ExameCentral { Descricao = Unico("HEMOGRAMA"), Abreviatura = "HG", Metodo = "AUTOMATICO", Preco = 3500 };
            exame.TipoExame.Codigo = Tipo<TipoExameCentral>("HEMATOLOGIA");
            Assert.True(exame.Inserir() > 0);
            var pedido = new ConsultaExameCentral();
            pedido.Exame.Codigo = exame.Codigo;
            pedido.Consulta.Codigo = consulta;
            Assert.True(pedido.Inserir() > 0);
            return (exame, pedido);
        }

        [Fact]
        public void PacienteComTipoSanguineoEListadoPorBuscarPaciente()
        {
            var paciente = Paciente();
            Assert.True(Lista(PacienteCentral.BuscarPaciente(Nome(paciente.Codigo)), paciente.Codigo));
            var lido = new PacienteCentral(paciente.Codigo).Get(1);
            // The blood type description starts with the name given to Tipo.
            Assert.StartsWith("O ", lido.TipoSanguino.Descricao);
            lido.Telefone = "912345678";
            Assert.True(lido.Actualizar());
            Assert.Equal("912345678", new PacienteCentral(paciente.Codigo).Get(0).Telefone);
        }

        [Fact]
        public void DocumentoDigitalizadoDoPacienteVoltaComAImagem()
        {
            // A 4×3 bitmap stands in as the scanned document.
            var dados = new DadosPacienteCentral { Descricao = Unico("BILHETE"), Documento = new Bitmap(4, 3) };
            dados.Paciente.Codigo = Paciente().Codigo;
            Assert.True(dados.Inserir() > 0);
            var lido = new DadosPacienteCentral(dados.Codigo).Get(0);
            Assert.Equal(dados.Paciente.Codigo, lido.Paciente.Codigo);
            // The image width survives the save and the read.
            Assert.Equal(4, lido.Documento.Width);
        }

        [Fact]
        public void GetCodigoMedicoDevolveOMedicoDoUtilizador()
        {
            var medico = Medico();
            // GetCodigoMedico runs as the user linked to the doctor's entity.
            Assert.Equal(medico.Codigo, Como(Utilizador(medico), MedicoCentral.GetCodigoMedico));
        }

        [Fact]
        public void NumeroRepetidoEAssinaladoETecnicoDoUtilizadorEEncontrado()
        {
            var medico = Medico();
            // Without excluding any code, the doctor's number is reported as used.
            Assert.True(MedicoCentral.verificarmedico(medico.Numero.ToString(), 0) > 0);
            // Excluding the doctor's own code, the doctor's number is not reported.
            Assert.Equal(0, MedicoCentral.verificarmedico(medico.Numero.ToString(), medico.Codigo));
            Assert.True(Lista(MedicoCentral.BuscarListamedicos(Nome(EntidadeDoMedico(medico))), medico.Codigo));
            // The technician is put on the same employee as the doctor, so the same user also
            // resolves to the technician's code.
            var tecnico = new TecnicoLaboratorioCentral { Numero = 7 };
            tecnico.Funcionario.Codigo = medico.Funcionario.Codigo;
            tecnico.Especialidade.Codigo = medico.Especialidade.Codigo;
            int codigo = tecnico.Inserir();
            Assert.True(codigo > 0);
            Assert.Equal(codigo, Como(Utilizador(medico), TecnicoLaboratorioCentral.GetCodigoTecnicoLaboratorio));
        }

        [Fact]
        public void BuscarAgendaListaOHorarioDoMedico()
        {
            var medico = Medico();
            var horario = Horario(medico, DateTime.Today.AddDays(1).AddHours(10));
            Assert.True(Lista(AgendaHorarioCentral.BuscarAgenda(horario.Agenda.Codigo, medico.Codigo), horario.Codigo));
        }

        [Fact]
        public void TurnoAceitaHorasAteASaidaEAgendaDoDiaEEncontrada()
        {
            var medico = Medico();
            // A shift from 08:00 to 17:00 on day code 2.
            var turno = new TurnoMedicoCentral { entrada = "08:00", saida = "17:00" };
            turno.dia.Codigo = 2;
            turno.medico.Codigo = medico.Codigo;
            Assert.True(turno.Inserir() > 0);
            Assert.Equal(turno.Codigo, TurnoMedicoCentral.BuscarCodigoTurnoMedico(medico.Codigo, 2));
            // 16:30 falls inside the shift and 18:00 falls after it ends.
            Assert.True(turno.Verificar(DateTime.Today.AddHours(16.5)));
            Assert.False(turno.Verificar(DateTime.Today.AddHours(18)));
            // A future date shifted by the doctor counter, so this agenda's date varies with how
            // many doctors this class has created.
            var dia = new DateTime(2031, 1, 1).AddDays(numeroMedico);
            var horario = Horario(medico, dia.AddHours(9));
            Assert.True(AgendaCentral.VerificarAgenda(horario.Agenda.Codigo, medico.Codigo));
            // The agenda is found by the date as yyyy-MM-dd, which expects no other agenda on that
            // date.
            Assert.Equal(horario.Agenda.Codigo, AgendaCentral.GetCodAgenda(dia.ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void MarcacaoTornaTemMarcacaoVerdadeiro()
        {
            var horario = Horario(Medico(), DateTime.Today.AddHours(11));
            // The slot counts as booked only after the booking is saved.
            Assert.False(AgendasHorarioPacienteCentral.TemMarcacao(horario.Codigo));
            Assert.True(Marcacao(horario, Documento(Paciente().Codigo).Codigo).Inserir());
            Assert.True(AgendasHorarioPacienteCentral.TemMarcacao(horario.Codigo));
        }

        /// <summary>Uma marcação por confirmar, com origem, entra na fila; outra no mesmo dia é recusada.</summary>
        [Fact]
        public void MarcacaoMostraAOrigemEntraNaFilaERepetidaNoDiaERecusada()
        {
            var medico = Medico();
            int paciente = Paciente().Codigo;
            var documento = Documento(paciente);
            // The procedure price under the SEGURO agreement is 5000.
            var preco = new ProcedimentoConvenioCentral { Valor = 5000 };
            preco.Procedimento.Codigo = Procedimento("CONSULTA");
            preco.Convenio.Codigo = Tipo<ConvenioCentral>("SEGURO");
            Assert.True(preco.Inserir() > 0);
            var horario = Horario(medico, DateTime.Today.AddHours(8));
            var marcacao = Marcacao(horario, documento.Codigo);
            marcacao.ProcedimentoConvenio.Codigo = preco.Codigo;
            // Booking state 3 is shown as EM ESPERA.
            marcacao.Estado.Codigo = 3;
            marcacao.Origem.Codigo = Tipo<OrigemAgendamentoCentral>("TELEFONE");
            Assert.True(marcacao.Inserir());
            DataRow linha = AgendasHorarioPacienteCentral.GetMarcacaoConsulta(documento.Codigo).Rows.Cast<DataRow>().Single();
            // The Outros column carries the description of the booking's origin.
            Assert.Equal(new OrigemAgendamentoCentral(marcacao.Origem.Codigo).Get().Descricao, linha["Outros"]);
            Assert.Equal("EM ESPERA", linha["Estado"]);

            // GetNumeroAgendamento gives the number the next queue entry gets: this entry takes
            // ordem and the counter then reads ordem + 1.
            int ordem = FilaEsperaCentral.GetNumeroAgendamento();
            var fila = new FilaEsperaCentral { Hora = DateTime.Now };
            fila.Agendamento.Codigo = marcacao.Codigo;
            Assert.True(fila.Inserir());
            Assert.Equal(ordem + 1, FilaEsperaCentral.GetNumeroAgendamento());
            Assert.Contains(FilaEsperaCentral.GetFilaEspera(true).Rows.Cast<DataRow>(), r => r["Nome"].ToString() == documento.Nome && NPSolucoes.Conversor.GetNumero(r["Ordem"]) == ordem);
            // TemMarcacaoNaoFinalizada takes the patient code as a string.
            Assert.True(new AgendasHorarioPacienteCentral().TemMarcacaoNaoFinalizada(paciente.ToString()));

            // Outra marcação no mesmo dia é recusada, ainda antes de começar a consulta.
            Assert.False(AgendasHorarioPacienteCentral.GetMarcacaoConsultaValida(medico.Codigo, preco.Codigo, paciente, horario));
            var consulta = Consulta(marcacao, 2);
            // The total of 5000 is the booking's Valor.
            Assert.Equal(5000.0, ConsultaCentral.MostrarDados(documento.Codigo).Rows.Cast<DataRow>().Single()["Total"]);
            Assert.False(AgendasHorarioPacienteCentral.GetMarcacaoConsultaValida(medico.Codigo, preco.Codigo, paciente, horario));
            // The same patient and procedure a week later are accepted.
            Assert.True(AgendasHorarioPacienteCentral.GetMarcacaoConsultaValida(medico.Codigo, preco.Codigo, paciente, Horario(medico, DateTime.Today.AddDays(7))));
            // Setting both the booking and the consultation to state 5 finalises the booking.
            marcacao.Estado.Codigo = consulta.Estado.Codigo = 5;
            Assert.True(marcacao.Actualizar() && consulta.Actualizar());
            Assert.False(new AgendasHorarioPacienteCentral().TemMarcacaoNaoFinalizada(paciente.ToString()));
            // A cancellation record is tied to the booking by its code.
            var cancelada = new AgendasHorarioPacienteCanceladoCentral { Observacao = "DESISTIU" };
            cancelada.Agendamento.Codigo = marcacao.Codigo;
            Assert.True(cancelada.Inserir());
        }

        [Fact]
        public void ConsultaNoEstado1EListadaPorGetConsultaTriagem()
        {
            // A consultation in state 1 is waiting for triage.
            var (consulta, _, _) = Consulta(1);
            Assert.True(Lista(ConsultaCentral.GetConsultaTriagem(), consulta.Codigo));
        }

        /// <summary>O percurso da consulta: cada estado põe-na na fila que lhe corresponde e tira-a das outras.</summary>
        [Fact]
        public void ConsultaPercorreOsEstadosEApareceNaFilaDeCadaUm()
        {
            var (consulta, medico, paciente) = Consulta(1);
            int utilizador = Utilizador(medico);
            // The consultation room list depends on the logged-in user, so it is read through Como
            // each time.
            Func<DataTable> consultorio = () => Como(utilizador, ConsultaCentral.GetConsultaConsultorio);
            // Each step saves the new state before the lists are read again.
            Action<int> passar = estado => { consulta.Estado.Codigo = estado; Assert.True(consulta.Actualizar()); };

            Assert.False(Lista(consultorio(), consulta.Codigo));
            passar(2);
            // In state 2 the consultation shows in the room list as CONSULTÓRIO and leaves triage.
            Assert.Equal("CONSULTÓRIO", Linha(consultorio(), consulta.Codigo)["Estado"]);
            Assert.False(Lista(ConsultaCentral.GetConsultaTriagem(), consulta.Codigo));
            passar(3);
            // State 3 moves the consultation to the lab list and out of the room.
            Assert.True(Lista(ConsultaCentral.GetConsultaLaboratorio(), consulta.Codigo));
            Assert.False(Lista(consultorio(), consulta.Codigo));
            passar(4);
            // In state 4 it appears among the lab results, both overall and for the patient, and
            // is back in the room list with the state RESULTADO DE LABORATÓRIO.
            Assert.True(Lista(ConsultaCentral.GetConsultaLaboratorioResultado(), consulta.Codigo));
            Assert.True(Lista(ConsultaCentral.GetConsultaLaboratorioResultado(paciente), consulta.Codigo));
            Assert.Equal("RESULTADO DE LABORATÓRIO", Linha(consultorio(), consulta.Codigo)["Estado"]);
            Assert.False(Lista(ConsultaCentral.GetConsultaLaboratorio(), consulta.Codigo));
            passar(5);
            // State 5 lists it as in progress and takes it out of the lab results.
            Assert.True(Lista(ConsultaCentral.GetConsultasEmAndamento(), consulta.Codigo));
            Assert.False(Lista(ConsultaCentral.GetConsultaLaboratorioResultado(), consulta.Codigo));

            // The consultation is looked up through a booking built from the code in
            // AgendaHorario.
            var lida = ConsultaCentral.GetConsultaPorAgenda(new AgendasHorarioPacienteCentral(consulta.AgendaHorario.Codigo));
            Assert.Equal(consulta.Codigo, lida.Codigo);
            Assert.Equal("EM ANDAMENTO", lida.Estado.Descricao);
            Assert.Equal("CONSULTA", lida.TipoConsulta.Descricao);
            // The end date was never set, so it reads back as DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, lida.DataTermino);
            Assert.True(Lista(ConsultaCentral.GetConsultaHistorico(paciente, 0), consulta.Codigo));
            // The second argument leaves that consultation out of the history.
            Assert.False(Lista(ConsultaCentral.GetConsultaHistorico(paciente, consulta.Codigo), consulta.Codigo));
        }

        [Fact]
        public void PacienteInternadoSaiDoConsultorioEMedicoFicaLigadoAConsulta()
        {
            var (consulta, medico, paciente) = Consulta(2);
            int utilizador = Utilizador(medico);
            Assert.True(Lista(Como(utilizador, ConsultaCentral.GetConsultaConsultorio), consulta.Codigo));
            // An internment with status 0 takes the consultation out of the doctor's room list and
            // shows it among the patients waiting for internment.
            var internamento = new PacienteInternamentoCentral { status = 0 };
            internamento.Consulta.Codigo = consulta.Codigo;
            Assert.True(internamento.Inserir() > 0);
            Assert.False(Lista(Como(utilizador, ConsultaCentral.GetConsultaConsultorio), consulta.Codigo));
            Assert.True(Lista(PacienteInternamentoCentral.BuscaPacientesPorInternar(Nome(paciente)), internamento.Codigo));

            var ligacao = new MedicoConsultaCentral();
            ligacao.medico.Codigo = medico.Codigo;
            ligacao.consulta.Codigo = consulta.Codigo;
            Assert.True(ligacao.Inserir());
            // The link row is found by the consultation's code.
            int codigo = NPSolucoes.Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(MedicoConsultaCentral.Tabela, "CodConsulta=" + consulta.Codigo).Rows[0][0]);
            // Get(1) loads the linked doctor, so its number can be compared.
            Assert.Equal(medico.Numero, new MedicoConsultaCentral(codigo).Get(1).medico.Numero);
        }

        [Fact]
        public void BuscarRespostaDevolveARespostaDaTriagem()
        {
            var (consulta, _, _) = Consulta(1);
            var (_, ligacao, _) = Triar(consulta.Codigo, "SIM");
            // The answer is looked up by the question link and the consultation.
            Assert.Equal("SIM", TriagemCentral.BuscarResposta(ligacao.Codigo, consulta.Codigo));
        }

        [Fact]
        public void QuestionariosDoProcedimentoEDoProdutoEResultadoDaTriagem()
        {
            var (consulta, _, paciente) = Consulta(1);
            var (procedimento, ligacao, triagem) = Triar(consulta.Codigo, "18");
            Assert.Contains(ligacao.Questionario.Codigo, procedimento.BuscarQuestionario());
            Assert.Equal("18", Linha(TriagemCentral.BuscarResultadoTriagem(consulta.Codigo), triagem.Codigo)["Resposta"]);
            // Removing the link leaves the procedure with no questions.
            Assert.True(ligacao.EliminarPorQuestionario());
            Assert.Empty(procedimento.BuscarQuestionario());

            var analise = new QuestionarioAnaliseCentral { Descricao = Unico("GLICEMIA"), TipoResposta = "NUMERO" };
            Assert.True(analise.Inserir() > 0);
            // Servico = 1 marks the product as a service.
            var produto = new ProdutoCentral { Descricao = Unico("ANALISE AO SANGUE"), Servico = 1 };
            Assert.True(produto.Inserir() > 0);
            // The reference range and the unit of measure are attached to the link between the
            // question and the product.
            var analiseProduto = new QuestionarioProdutoCentral { ValorReferencia = "70-110", Um = "mg/dL" };
            analiseProduto.Produto.Codigo = produto.Codigo;
            analiseProduto.Questionario.Codigo = analise.Codigo;
            Assert.True(analiseProduto.Inserir() > 0);
            Assert.Equal(new[] { analise.Codigo }, produto.BuscarQuestionario());
            Assert.Equal(analise.Descricao, Linha(produto.BuscarQuestionarioprocedimento(), analise.Codigo)["Descricao"]);
            Assert.True(Lista(QuestionarioAnaliseCentral.BuscarQuestionatio(analise.Descricao), analise.Codigo));
            // A resposta da análise na consulta aparece na busca pelo nome do paciente.
            Assert.True(Motor.Conexao.Insert(ResultadosCentral.Tabela, new[] { "CodConsulta", "CodQuestionarioProduto", "Resposta" }, new object[] { consulta.Codigo, analiseProduto.Codigo, "95" }));
            Assert.Equal("95", Assert.Single(Linhas(ConsultaExameCentral.BuscarTriagem(Nome(paciente))))["Resposta"]);
        }

        [Fact]
        public void TriagemEQuestionariosPeloPacienteSoDaoAsSuasConsultas()
        {
            var (consulta, _, paciente) = Consulta(1);
            // The second consultation belongs to another patient, so searches by the first patient
            // must return one row only.
            var (outra, _, _) = Consulta(1);
            var (_, ligacao, triagem) = Triar(consulta.Codigo, "SIM");
            Triar(outra.Codigo, "NAO");
            // The search by patient name returns only this patient's triage.
            Assert.Equal(triagem.Codigo, NPSolucoes.Conversor.GetNumero(Assert.Single(Linhas(TriagemCentral.BuscarTriagem(Nome(paciente))))[0]));
            Assert.Equal(ligacao.Questionario.Codigo, NPSolucoes.Conversor.GetNumero(Assert.Single(Linhas(QuestionarioCentral.BuscarQuestionatioTriagem(paciente)))[0]));
            Assert.Equal(ligacao.Questionario.Codigo, NPSolucoes.Conversor.GetNumero(Assert.Single(Linhas(QuestionarioAnaliseCentral.BuscarQuestionatioTriagem(paciente)))[0]));
        }

        [Fact]
        public void GetExamesListaOExamePedido()
        {
            var (consulta, _, _) = Consulta(3);
            var (exame, pedido) = Pedir(consulta.Codigo);
            // The request row carries the exam's description.
            Assert.Equal(exame.Descricao, Linha(ConsultaExameCentral.GetExames(consulta.Codigo), pedido.Codigo)["Descricao"]);
        }

        [Fact]
        public void ResultadoDoExameFicaNoPedidoQueSaiDosPendentes()
        {
            var (consulta, _, _) = Consulta(3);
            var (exame, pedido) = Pedir(consulta.Codigo);
            var detalhe = new ExameDetalheCentral { Descricao = "HEMOGLOBINA", Unidade = "g/dL", Intervalo = "12-16" };
            detalhe.Exame.Codigo = exame.Codigo;
            Assert.True(detalhe.Inserir() > 0);
            Assert.True(Lista(ExameDetalheCentral.BuscarExameDetalhes(exame.Codigo), detalhe.Codigo));
            Assert.True(Lista(ConsultaExameCentral.GetExamesLancarlaboratorio(consulta.Codigo), pedido.Codigo));
            var resultado = new ResultadosCentral { Resultado = "13,5" };
            resultado.ExameDetalhe.Codigo = detalhe.Codigo;
            // The result's Consulta holds the exam request's code, not the consultation's.
            resultado.Consulta.Codigo = pedido.Codigo;
            Assert.True(resultado.Inserir() > 0);
            Assert.Equal("13,5", Linha(ResultadosCentral.GetResultadoConsulta(pedido.Codigo), resultado.Codigo)["Resultado"]);
            // status 1 closes the request. Actualizar here returns 1 rather than a bool, and the
            // request leaves the pending list.
            pedido.status = 1;
            Assert.Equal(1, pedido.Actualizar());
            Assert.False(Lista(ConsultaExameCentral.GetExamesLancarlaboratorio(consulta.Codigo), pedido.Codigo));
        }

        [Fact]
        public void BuscarPrescricaoDevolveAPosologia()
        {
            var (consulta, _, _) = Consulta(2);
            // 2 per dose, for 5 days.
            var medicamento = new MedicamentoCentral { Descricao = Unico("PARACETAMOL"), QtdadePosologia = 2, Qtdadedia = 5 };
            medicamento.Via.Codigo = Tipo<ViaCentral>("ORAL");
            medicamento.ModoPosologia.Codigo = Tipo<ModoPosologiaCentral>("TOMAR");
            medicamento.TipoMedicamento.Codigo = Tipo<TipoMedicamentoCentral>("COMPRIMIDOS");
            medicamento.VezesPosologia.Codigo = Tipo<VezesPosologiaCentral>("DE 8 EM 8 HORAS");
            medicamento.DuracaoPosologia.Codigo = Tipo<DuracaoPosologiaCentral>("DURANTE");
            medicamento.DiasPosologia.Codigo = Tipo<DiasPosologiaCentral>("DIAS");
            // Inserir returns a bool here, so the code is found by the description.
            Assert.True(medicamento.Inserir());
            int codigo = Motor.BuscarCodigoPelaDescricao(MedicamentoCentral.Tabela, medicamento.Descricao);
            var receita = new ReceitasCentral { Descricao = Unico("RECEITA") };
            receita.Consulta.Codigo = consulta.Codigo;
            Assert.True(receita.Inserir() > 0);
            Assert.True(Lista(ReceitasCentral.BuscaMedicamento(consulta.Codigo), receita.Codigo));
            var prescrito = new MedicamentoReceitaCentral();
            prescrito.Medicamento.Codigo = codigo;
            prescrito.Receitas.Codigo = receita.Codigo;
            Assert.True(prescrito.Inserir());
            // The prescription row is picked by the medicine's code. Its nome column holds the
            // full dosage text.
            string posologia = Linha(MedicamentoReceitaCentral.BuscarPrescricao(receita.Codigo), codigo)["nome"].ToString();
            // Each word group given to the lookups, plus the two quantities, must appear in order,
            // each followed by one more word.
            Assert.Matches(@"^TOMAR \S+ 2 COMPRIMIDOS \S+ DE 8 EM 8 HORAS \S+ DURANTE \S+ 5 DIAS \S+$", posologia);
            Assert.True(MedicamentoCentral.VerificarDescricao(0, medicamento.Descricao));
            // Excluding its own code, the description is not reported as repeated.
            Assert.False(MedicamentoCentral.VerificarDescricao(codigo, medicamento.Descricao));
        }

        [Fact]
        public void AtestadoEListadoComOCidPorBuscarAtestado()
        {
            var (consulta, _, _) = Consulta(2);
            var atestado = new AtestadoCentral { CID = "J11", DataInicio = DateTime.Today, DataTermino = DateTime.Today.AddDays(3) };
            atestado.consulta.Codigo = consulta.Codigo;
            Assert.True(atestado.Inserir() > 0);
            // The Descricao column of the certificate list holds the CID.
            Assert.Equal("J11", Linha(AtestadoCentral.BuscarAtestado(consulta.Codigo), atestado.Codigo)["Descricao"]);
        }

        [Fact]
        public void BuscarValoProcedimentoConvenioDevolveOPrecoDoConvenio()
        {
            int procedimento = Procedimento("RAIO X");
            int convenio = Tipo<ConvenioCentral>("SEGURO");
            var preco = new ProcedimentoConvenioCentral { Valor = 8000 };
            preco.Procedimento.Codigo = procedimento;
            preco.Convenio.Codigo = convenio;
            Assert.True(preco.Inserir() > 0);
            // The price is read by the procedure and agreement pair.
            Assert.Equal(8000, ProcedimentoConvenioCentral.BuscarValoProcedimentoConvenio(procedimento, convenio));
        }

        [Fact]
        public void ProcedimentoPeloNomeCodigoRepetidoPrecoDoMedicoEEliminar()
        {
            var procedimento = new ProcedimentoCentral { Nome = Unico("ECOGRAFIA"), CodigoProcedimento = Unico("E").Replace(" ", "") };
            Assert.True(procedimento.Inserir() > 0);
            Assert.True(Lista(ProcedimentoCentral.Buscar(procedimento.Nome), procedimento.Codigo));
            // An unsaved procedure with the same code is reported as a repeat. The saved one is
            // not reported against itself.
            Assert.True(new ProcedimentoCentral { CodigoProcedimento = procedimento.CodigoProcedimento }.VerificarCodigoBarra());
            Assert.False(procedimento.VerificarCodigoBarra());
            int convenio = Tipo<ConvenioCentral>("SEGURO");
            var preco = new ProcedimentoConvenioCentral { Valor = 12000 };
            preco.Procedimento.Codigo = procedimento.Codigo;
            preco.Convenio.Codigo = convenio;
            Assert.True(preco.Inserir() > 0);
            var medico = Medico();
            var honorario = new MedicoProcedimentoCentral { Valor = 3000 };
            honorario.Medico.Codigo = medico.Codigo;
            honorario.Procedimento.Codigo = procedimento.Codigo;
            Assert.True(honorario.Inserir());
            // The doctor's list shows the agreement price of 12000 on the price row, not the
            // doctor's fee of 3000.
            Assert.Equal(12000.0, Linha(MedicoProcedimentoCentral.BuscarProcedimentoMedicoConvenio(medico.Codigo, convenio), preco.Codigo)["Valor"]);
            Assert.True(procedimento.Eliminar());
            // After Eliminar, reading by the old code gives an empty object with code 0.
            Assert.Equal(0, new ProcedimentoCentral(procedimento.Codigo).Get(0).Codigo);
            // The agreement price of the deleted procedure reads as 0.
            Assert.Equal(0, ProcedimentoConvenioCentral.BuscarValoProcedimentoConvenio(procedimento.Codigo, convenio));
        }

        [Fact]
        public void SeguradoraActualizaASuaLinhaEAssegurado()
        {
            // Two insurers, each keyed by its own entity's code.
            var seguradoras = Enumerable.Range(0, 2).Select(_ => new SeguradoraCentral { Codigo = Entidade("SEGURADORA") }).ToList();
            seguradoras.ForEach(s => Assert.True(s.Inserir()));
            var data = new DateTime(2020, 5, 1);
            seguradoras[1].Data = data;
            Assert.True(seguradoras[1].Actualizar());
            Assert.Equal(data, new SeguradoraCentral(seguradoras[1].Codigo).Get(0).Data);
            // Only the second insurer's row changes.
            Assert.NotEqual(data, new SeguradoraCentral(seguradoras[0].Codigo).Get(0).Data);
            Assert.True(Lista(SeguradoraCentral.BuscarEntidade(Nome(seguradoras[1].Codigo)), seguradoras[1].Codigo));
            int paciente = Paciente().Codigo;
            // The patient is covered at 80% by the second insurer.
            var assegurado = new EntidadeSeguradoraCentral { Percentual = 80 };
            assegurado.Entidade.Codigo = paciente;
            assegurado.Seguradora.Codigo = seguradoras[1].Codigo;
            Assert.True(assegurado.Inserir());
            Assert.True(EntidadeSeguradoraCentral.Assegurado(paciente));
            Assert.Equal(seguradoras[1].Codigo, EntidadeSeguradoraCentral.BuscarSeguradoraCliente(paciente));
        }
    }
}
