-- SyneVo: tabelas da base de dados local, geradas a partir das classes e do SQL de src/.
-- Corre em cada arranque: cria só o que falta e as linhas base só quando faltam (INSERT IGNORE).
CREATE TABLE IF NOT EXISTS Acessorios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodTipo` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Acessos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodModulo` INT, `Descricao` TEXT, `Parente` INT
);
CREATE TABLE IF NOT EXISTS Agendas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `Data` DATETIME
);
CREATE TABLE IF NOT EXISTS AgendasHorario (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAgenda` INT, `CodMedico` INT, `Data` DATETIME,
  `DataInicio` DATETIME, `status` INT
);
CREATE TABLE IF NOT EXISTS AgendasHorarioPaciente (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAgendaHorario` INT, `CodConfirmarAngenda` INT, `CodCor` INT,
  `CodDocumento` INT, `CodEstado` INT, `CodLocalizacaopaciente` INT, `CodOrigem` INT,
  `CodProcedimentoConvenio` INT, `Descricao` TEXT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS AgendasHorarioPacienteCancelado (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAgendasHorarioPaciente` INT, `Observacao` TEXT
);
CREATE TABLE IF NOT EXISTS AlunoContrato (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAluno` INT
);
CREATE TABLE IF NOT EXISTS alunos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEncarregado` INT, `CodEntidade` INT, `CodEstadoCivil` INT,
  `CodSexo` INT, `Data` DATETIME, `DataNascimento` DATETIME, `Numero` TEXT
);
CREATE TABLE IF NOT EXISTS AnoLectivo (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `DataInicio` DATETIME, `DataTermino` DATETIME, `Descricao` TEXT,
  `status` INT
);
CREATE TABLE IF NOT EXISTS Area (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `Descricao` TEXT, `Documento` INT, `Nome` TEXT,
  `Reserva` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS area_medica (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Area_Oficina (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Armazem (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `CodPonto` INT, `Descricao` TEXT, `Endereco` TEXT,
  `Padrao` INT
);
CREATE TABLE IF NOT EXISTS AtendimentoArea (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Area` TEXT, `CodArea` INT, `CodDocumento` INT, `CodTarifa` INT,
  `Desconto` DOUBLE, `Entrada` DATETIME, `Preco` DOUBLE, `Qtdade` DOUBLE, `Reserva` INT, `Retencao` DOUBLE,
  `Saida` DATETIME, `Tarifa` TEXT, `Taxa` DOUBLE, `TaxaSelo` DOUBLE, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS AtendimentoBiblioteca (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodLivro` INT, `Entrada` DATETIME, `Ocupado` INT,
  `Saida` DATETIME, `Titulo` TEXT
);
CREATE TABLE IF NOT EXISTS AtendimentoQuarto (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodQuarto` INT, `CodTarifa` INT,
  `Desconto` DOUBLE, `Entrada` DATETIME, `Migrado` INT, `Preco` DOUBLE, `Qtdade` DOUBLE, `Quarto` TEXT,
  `Retencao` DOUBLE, `Saida` DATETIME, `Tarifa` TEXT, `Taxa` DOUBLE, `TaxaSelo` DOUBLE, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS Atestado (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CID` TEXT, `CodConsulta` INT, `DataInicio` DATETIME,
  `DataTermino` DATETIME
);
CREATE TABLE IF NOT EXISTS Autores (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT
);
CREATE TABLE IF NOT EXISTS Balanco (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Bancos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Biometrico (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodTurnoDiaSemana` INT, `Data` DATETIME, `Estado` INT,
  `HoraPonto` DATETIME
);
CREATE TABLE IF NOT EXISTS BranqueamentoCapital (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `COMMENTS1` TEXT, `DATAID` TEXT, `FIRST_NAME` TEXT, `LISTED_ON` TEXT,
  `NAME_ORIGINAL_SCRIPT` TEXT, `REFERENCE_NUMBER` TEXT, `SECOND_NAME` TEXT, `THIRD_NAME` TEXT,
  `UN_LIST_TYPE` TEXT, `VERSIONNUM` TEXT
);
CREATE TABLE IF NOT EXISTS Caixas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `status` INT
);
CREATE TABLE IF NOT EXISTS Cambio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Cambio` DOUBLE, `CodMoeda` INT, `Data` DATETIME, `status` INT
);
CREATE TABLE IF NOT EXISTS Cargos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `SalarioBase` DOUBLE
);
CREATE TABLE IF NOT EXISTS CartaoCliente (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Barra` TEXT, `Descricao` TEXT, `Saldo` DOUBLE
);
CREATE TABLE IF NOT EXISTS CategoriaMovimento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodTipo` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS CategoriaMovimentoSalario (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `codCategoriaMovimento` INT, `codSalario` INT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS CategoriaProcedimento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Classes (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodTipoCurso` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Clausulas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Clausula` TEXT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS ClausulaTermos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodClausula` INT, `CodTermo` INT
);
CREATE TABLE IF NOT EXISTS CodigoCDU (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Numero` TEXT
);
CREATE TABLE IF NOT EXISTS Compromisso (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodUsuario` INT, `Data` DATETIME, `Descricao` TEXT, `Hora` DATETIME,
  `status` INT
);
CREATE TABLE IF NOT EXISTS CompromissoNotificacao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodCompromisso` INT, `Data` DATETIME, `Hora` DATETIME, `status` INT
);
CREATE TABLE IF NOT EXISTS ConfiguracaEmpresa (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Cargo` TEXT, `CodEmpresa` INT, `Dia` INT, `HoraExtra` INT, `Nome` TEXT,
  `UltimoDia` INT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoArmazem (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Alertar` INT, `CodArmazem` INT, `NaoVender` INT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoContrato (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Cargo` TEXT, `CodEmpresa` INT, `Dias` INT, `Multa` DOUBLE, `Nome` TEXT,
  `Percentual` INT, `TemMulta` INT, `UltimoDia` INT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoCopiaseguranca (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Automatico` INT, `Caminho` TEXT, `Data` DATETIME, `FecharCaixa` INT,
  `Sincronizar` INT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoEscolar (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Cabecalho` TEXT, `Cargo` TEXT, `CodEmpresa` INT, `Crescente` DOUBLE,
  `Dias` INT, `Multa` DOUBLE, `Nome` TEXT, `Obrigatorio` INT, `Percentual` INT, `TemMulta` INT, `UltimoDia` INT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoEvento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Checkout` INT, `CodEmpresa` INT, `Entrada` TEXT, `Hora` INT,
  `Saida` TEXT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoFinanceiro (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `CodMoeda` INT, `ContraMoeda` INT, `Imposto` INT,
  `NotificarCusto` INT, `RetencaoInformativa` INT, `Taxa` DOUBLE, `TaxaFormacao` DOUBLE, `TaxaRetencao` DOUBLE,
  `TaxaSelo` DOUBLE, `UsarTaxaLucro` INT, `ValorRetencao` DOUBLE
);
CREATE TABLE IF NOT EXISTS ConfiguracaoHospitalar (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `AgendamentoPago` INT, `Alertar` INT, `AlterarAgenda` INT,
  `CodEmpresa` INT, `Entrada` TEXT, `FilaDireta` INT, `Intervalo` INT, `LiberarConsulta` INT, `Saida` TEXT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoHotel (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `Entrada` TEXT, `Hora` INT, `Saida` TEXT, `Tempo` INT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoMaquina (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `A4` TEXT, `A5` INT, `Arquivo` INT, `Cabecalho` LONGBLOB,
  `CodEmpresa` INT, `CodFilial` INT, `CodIdioma` INT, `CodModelo` INT, `CPU` TEXT, `ImpressoraPadrao` INT,
  `Motherboard` TEXT, `Observacao` TEXT, `Rodape` LONGBLOB, `Secundaria` TEXT, `Ticket` TEXT, `Ticket2` INT,
  `TicketPequena` INT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoOficina (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Nota` TEXT
);
CREATE TABLE IF NOT EXISTS ConfiguracaoVenda (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Administrador` INT, `Barra` INT, `CodEmpresa` INT,
  `CodTipoDocumento` INT, `ConsumidorFinal` INT, `ImagemArtigos` INT, `ImprimirPadrao` INT, `Manual` INT,
  `NomeComercial` INT, `Nota` TEXT, `Numerario` INT, `NumeroVenda` INT, `ObrigarNomeComercial` INT,
  `PosProduto` INT, `Prazo` INT, `Qtdade` INT, `Secundaria` INT, `Seguradora` INT, `Via` INT
);
CREATE TABLE IF NOT EXISTS ConfirmarAngenda (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Consulta (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAgendasHorarioPaciente` INT, `CodDocumento` INT, `CodEntidade` INT,
  `CodEstado` INT, `CodTipoConsulta` INT, `DataInicio` DATETIME, `DataTermino` DATETIME, `Observacao` TEXT,
  `Pontuario` TEXT
);
CREATE TABLE IF NOT EXISTS ConsultaExames (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodConsulta` INT, `CodExame` INT, `CodTecnico` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS ContaBancaria (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodBanco` INT, `CodEmpresa` INT, `Descricao` TEXT, `Iban` TEXT,
  `status` INT
);
CREATE TABLE IF NOT EXISTS ContasPrincipais (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Numero` TEXT
);
CREATE TABLE IF NOT EXISTS Contratos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CaducidadeEmpresa` INT, `CaducidadeFuncionario` INT,
  `CodTipoContrato` INT, `Descricao` TEXT, `Duracao` INT, `Experiencia` INT
);
CREATE TABLE IF NOT EXISTS Contratos_Cobranca (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodPolo` INT, `CodTarifa` INT,
  `DataInicio` DATETIME, `DataTermino` DATETIME, `Indeterminado` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS ContratoSubsidio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodFuncionarioContrato` INT, `CodSubSidio` INT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS Convenio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Cores_Consultas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Fundo` TEXT, `Letra` TEXT
);
CREATE TABLE IF NOT EXISTS CriterioAvaliacao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `AprovacaoPorMedia` INT, `CodPeriodoAvaliacao` INT, `Descricao` TEXT,
  `MaiorNota` DOUBLE, `MaxNegativa` INT, `MenorNota` DOUBLE, `NotaMinimaAprovar` DOUBLE,
  `NotaMinimaRecurso` DOUBLE
);
CREATE TABLE IF NOT EXISTS CriterioAvaliacaoProvas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodCriterioAvaliacao` INT, `CodProva` INT, `Descricao` TEXT,
  `Formula` TEXT, `Periodo` INT
);
CREATE TABLE IF NOT EXISTS Curso (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS CursoClasses (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodClasse` INT, `CodCriterioAvaliacao` INT, `CodCurso` INT,
  `ValorConfirmacao` DOUBLE, `ValorMatricula` DOUBLE, `ValorMensalidade` DOUBLE
);
CREATE TABLE IF NOT EXISTS CursosClasseDisciplinas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodCursoClasse` INT, `CodDisciplina` INT
);
CREATE TABLE IF NOT EXISTS DadosPaciente (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `Descricao` TEXT, `Documento` LONGBLOB
);
CREATE TABLE IF NOT EXISTS DespesasCliente (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `Descricao` TEXT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS DiasPosologia (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS DiasSemana (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `DayOfWeak` TEXT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Disciplinas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Dispositivo (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Estado` INT, `Ip` TEXT
);
CREATE TABLE IF NOT EXISTS DocumentoMarketing (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodMarketing` INT
);
CREATE TABLE IF NOT EXISTS documentonotacredito (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `coddocumento` INT, `codnotacredito` INT
);
CREATE TABLE IF NOT EXISTS DocumentoNotaDebito (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodNotaDebito` INT
);
CREATE TABLE IF NOT EXISTS DocumentoNotaEntrega (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodNotaEntrega` INT
);
CREATE TABLE IF NOT EXISTS DocumentoObra (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodObra` INT
);
CREATE TABLE IF NOT EXISTS DocumentoObraGrafica (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodObra` INT
);
CREATE TABLE IF NOT EXISTS DocumentoPortuario (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodNavio` INT, `CodServico` INT, `Data` DATETIME,
  `Manifesto` TEXT, `Viagem` TEXT
);
CREATE TABLE IF NOT EXISTS Documentos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `Barra` LONGBLOB, `CodCambio` INT, `CodEmpresa` INT,
  `CodEntidade` INT, `CodFilial` INT, `CodModulo` INT, `CodOperacao` INT, `CodTipoDocumento` INT, `CodTurno` INT,
  `CodUsuario` INT, `ContraMoeda` TEXT, `ContraValor` DOUBLE, `Data` DATE, `DataFecho` DATETIME,
  `DataVencimento` DATETIME, `Estado` TEXT, `Facturado` INT, `Foto` LONGBLOB, `Hash` TEXT, `Hora` DATETIME,
  `LocalEntrega` TEXT, `Mesa` TEXT, `Morada` TEXT, `Nome` TEXT, `NumDocumento` TEXT, `NumeroVenda` INT,
  `Observacao` TEXT, `Pendente` INT, `PorPagar` DOUBLE, `Referencia` TEXT, `RequestID` TEXT, `Retido` DOUBLE,
  `Retificado` INT, `Sigla` TEXT, `Sincronizado` INT, `Total` DOUBLE, `Validado` TEXT, `Via` INT
);
CREATE TABLE IF NOT EXISTS DocumentoSaida (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `coddocumento` INT, `CodEntidade` INT, `codmotivo` INT, `CodPerfil` INT,
  `Nome` TEXT, `Senha` TEXT, `status` INT, `Utilizador` TEXT
);
CREATE TABLE IF NOT EXISTS DocumentoSeguradora (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodEntidadeSeguradora` INT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS DocumentosParcelas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodProduto` INT, `Esforco` DOUBLE,
  `Parcela` DOUBLE
);
CREATE TABLE IF NOT EXISTS DocumentosRequisitados (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS DuracaoPosologia (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Editoras (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT
);
CREATE TABLE IF NOT EXISTS EmailConfig (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Email` TEXT, `Hostname` TEXT, `Porta` INT, `Senha` TEXT, `status` INT,
  `Usessl` INT
);
CREATE TABLE IF NOT EXISTS Empresas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `ChavePrivada` TEXT, `ChavePublica` TEXT, `Cidade` TEXT,
  `CodEmpresa` INT, `CodEntidade` INT, `Descricao` TEXT, `Edificio` TEXT, `Email` TEXT, `EmpresaTeste` INT,
  `Estabelecimento` TEXT, `Fe` INT, `Identificador` TEXT, `LicencaTeste` INT, `Logotipo` LONGBLOB, `Nif` TEXT,
  `NomeComercial` TEXT, `Provincia` TEXT, `RazaoSocial` TEXT, `Regime` TEXT, `RegistoComercial` TEXT, `Rua` TEXT,
  `ServidorWeb` INT, `status` INT, `Telefone` TEXT
);
CREATE TABLE IF NOT EXISTS EncarregadoAluno (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAluno` INT, `CodEncarregado` INT
);
CREATE TABLE IF NOT EXISTS encarregados (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `NomeDaMae` TEXT, `NomeDoPai` TEXT, `Telefone` TEXT, `Telefone2` TEXT
);
CREATE TABLE IF NOT EXISTS Encomendas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodEstado` INT, `Contacto` TEXT, `Morada` TEXT
);
CREATE TABLE IF NOT EXISTS EntidadeCartao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodCartao` INT, `CodEntidade` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS EntidadeDocumentos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumentoRequisitado` INT, `CodEntidade` INT,
  `DataVencimento` DATETIME, `Limite` INT, `Logotipo` LONGBLOB
);
CREATE TABLE IF NOT EXISTS EntidadeEmpregadora (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `Data` DATETIME
);
CREATE TABLE IF NOT EXISTS EntidadeIndicacao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `CodIndicacao` INT
);
CREATE TABLE IF NOT EXISTS Entidades (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Cliente` INT, `CodEmpresa` INT, `CodTipoEntidade` INT,
  `Contribuinte` TEXT, `DataRegisto` DATETIME, `Foto` LONGBLOB, `Identificador` TEXT, `Nome` TEXT, `status` INT,
  `Telefone` TEXT
);
CREATE TABLE IF NOT EXISTS EntidadeSeguradora (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `CodSeguradora` INT, `Percentual` DOUBLE
);
CREATE TABLE IF NOT EXISTS EntradaLote (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntrada` INT, `DataVencimento` DATETIME, `Descricao` TEXT,
  `DiaLote` INT
);
CREATE TABLE IF NOT EXISTS Escolaridade (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Especialidades (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS EstadoAgenda (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS EstadoCivil (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS EstadoConsulta (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS EstadoEncomenda (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS EstadoObra (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS EstadoQuarto (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS EstadoReserva (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS ExameDetalhes (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodExame` INT, `Descricao` TEXT, `Intervalo` TEXT, `Unidade` TEXT
);
CREATE TABLE IF NOT EXISTS Exames (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `CodTipoExame` INT, `Descricao` TEXT, `Metodo` TEXT,
  `Preco` DOUBLE
);
CREATE TABLE IF NOT EXISTS Familia (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS FatorRh (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS FeriaDatas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodFeria` INT, `Data` DATETIME, `Mes` INT
);
CREATE TABLE IF NOT EXISTS Feriados (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodMes` INT, `Descricao` TEXT, `Dia` INT, `Mes` TEXT
);
CREATE TABLE IF NOT EXISTS Ferias (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `Antiguidade` INT, `Assiduidade` INT,
  `CodFuncionarioContrato` INT, `DataInicio` DATETIME, `DataTermino` DATETIME, `DiaDireito` INT, `Dias` INT,
  `DiasAntecipados` INT, `Falta` INT, `Gozados` INT, `Idade` INT, `Pago` DOUBLE, `PorGozar` INT, `PorMarcar` INT,
  `PorPagar` DOUBLE, `Total` DOUBLE, `TotalDias` INT
);
CREATE TABLE IF NOT EXISTS FilaEspera (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAgendasHorarioPaciente` INT, `Hora` DATETIME, `Ordem` INT
);
CREATE TABLE IF NOT EXISTS Filial (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Cidade` TEXT, `CodEmpresa` INT, `Descricao` TEXT, `Edificio` TEXT,
  `Email` TEXT, `Identificador` TEXT, `Logotipo` LONGBLOB, `Provincia` TEXT, `Rua` TEXT, `status` INT,
  `Telefone` TEXT
);
CREATE TABLE IF NOT EXISTS FimContrato (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Antiguidade` INT, `CodFuncionarioContrato` INT, `CodTermiTrabalho` INT,
  `Data` DATETIME, `DataProcessamento` DATETIME, `Pago` INT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS Folha (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `Bloqueado` INT, `CodEmpresa` INT, `DataInicio` DATETIME,
  `DataTermino` DATETIME, `Descricao` TEXT, `Fechado` INT, `Mes` INT
);
CREATE TABLE IF NOT EXISTS FormaPagamento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS FormaPagamentoContaBancaria (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodConta` INT, `CodFormaPagamento` INT, `status` INT, `Taxa` DOUBLE
);
CREATE TABLE IF NOT EXISTS FormaReembolso (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Fornecedores (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `Data` DATETIME
);
CREATE TABLE IF NOT EXISTS FuncionarioConta (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodBanco` INT, `CodConta` INT, `CodFuncionarioContrato` INT,
  `Descricao` TEXT, `Iban` TEXT
);
CREATE TABLE IF NOT EXISTS FuncionarioContrato (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodCargo` INT, `CodContrato` INT, `CodFuncionario` INT,
  `CodTurnoTrabalho` INT, `DataAdmissao` DATETIME, `DataInicio` DATETIME, `DataTermino` DATETIME,
  `SalarioBase` DOUBLE, `status` INT
);
CREATE TABLE IF NOT EXISTS Funcionarios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `CodEstadoCivil` INT, `CodGrauAcademico` INT,
  `CodInstituicaoAcademica` INT, `CodMunicipio` INT, `CodSexo` INT, `CodTipoFuncionario` INT,
  `DataNascimento` DATETIME, `DataTerminoGrauAcademico` DATETIME, `Email` TEXT, `SegurancaSocial` TEXT,
  `Telefone` TEXT, `Telefone2` TEXT
);
CREATE TABLE IF NOT EXISTS GeneroLiterarios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS GestorMensagem (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Actual` DOUBLE, `CodEmpresa` INT, `Contribuinte` TEXT,
  `Descricao` TEXT, `Qtdade` DOUBLE
);
CREATE TABLE IF NOT EXISTS Grau (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS GrauAcademicos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Horarios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDiaSemana` INT, `CodPeriodoHorarios` INT,
  `CodProfessorDisciplina` INT, `CodTurma` INT
);
CREATE TABLE IF NOT EXISTS Idiomas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Impostos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS ImpostoTaxa (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodImposto` INT, `Descricao` TEXT, `Taxa` DOUBLE
);
CREATE TABLE IF NOT EXISTS Indicacoes (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS InstituicaoAcademica (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS IsencaoIva (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS JurosMora (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodOperacao` INT, `Data` DATETIME, `Retido` DOUBLE,
  `Taxa` DOUBLE, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS LeitorBiometrico (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CustomerFinger` TEXT, `LedgerId` INT
);
CREATE TABLE IF NOT EXISTS Leitores (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `CodProfissao` INT, `Local` TEXT
);
CREATE TABLE IF NOT EXISTS LimpezaQuarto (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodQuarto` INT, `CodUsuario` INT, `Data` DATETIME,
  `Observacao` TEXT
);
CREATE TABLE IF NOT EXISTS Livros (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `Capa` LONGBLOB, `CodAutor` INT, `CodCDU` INT,
  `CodEditora` INT, `CodGenero` INT, `CodNumero` INT, `Edicao` INT, `Nota` TEXT, `Pagina` INT, `Qtdade` DOUBLE,
  `Resumo` TEXT, `Titulo` TEXT
);
CREATE TABLE IF NOT EXISTS Localizacaopaciente (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS LogUsuario (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodUsuario` INT, `DataExpiracao` DATETIME, `Senha` TEXT, `status` INT
);
CREATE TABLE IF NOT EXISTS MapaIrt (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abono_Falhas` DOUBLE, `AbonoFamilia` DOUBLE,
  `Base_Tributavel_IRT` DOUBLE, `Base_Tributavel_SegurancaSocial` DOUBLE, `Calculo_Manual` TEXT,
  `Calculo_Manual_Base_TribSegSocial` TEXT, `codSalario` INT, `Compensacao_Rescisao` DOUBLE,
  `Contribuicao_Seguranca_Social` DOUBLE, `Excesso_Subsidios_Nao_Sujeitos` DOUBLE, `Ferias` DOUBLE,
  `HoraExtra` DOUBLE, `Iliquido` DOUBLE, `IRT_Apurado` DOUBLE, `Isento_IRT` TEXT,
  `Nao_Sujeito_Seguranca_Social` TEXT, `Outros` DOUBLE, `Outros_Subsidios_Sujeitos` DOUBLE, `Premios` DOUBLE,
  `Reembolso_Despesas` DOUBLE, `SubAlimentacao` DOUBLE, `Subsidio_Atavio` DOUBLE, `Subsidio_Natal` DOUBLE,
  `Subsidio_Renda_Casa` DOUBLE, `Subsidio_Representacao` DOUBLE, `SubTransporte` DOUBLE
);
CREATE TABLE IF NOT EXISTS Marcas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Marketing (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `Data` DATETIME, `DataInicio` DATETIME,
  `DataTermino` DATETIME, `Descricao` TEXT, `status` INT
);
CREATE TABLE IF NOT EXISTS MarketingCustos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodMarketing` INT, `CodTipoCustoMarketing` INT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS MatriculaDocumentos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodMatriculaEscolar` INT, `CodRequisitosCursoClasse` INT,
  `DataVencimento` DATETIME, `Logotipo` LONGBLOB
);
CREATE TABLE IF NOT EXISTS MatriculaEscolar (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAluno` INT, `CodDocumento` INT, `CodTurma` INT, `Data` DATETIME,
  `status` INT
);
CREATE TABLE IF NOT EXISTS MatriculaProvas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `CodCritAvalProvas` INT, `CodDisciplina` INT,
  `CodMatricula` INT, `Estado` INT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS MedicamentoReceitas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodMedicamento` INT, `CodReceita` INT
);
CREATE TABLE IF NOT EXISTS Medicamentos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDiasPosologia` INT, `CodDuracaoPosologia` INT, `CodigoTuss` TEXT,
  `CodModoPosologia` INT, `CodTipoMedicamento` INT, `CodVezesPosologia` INT, `CodVia` INT, `Descricao` TEXT,
  `Observacao` TEXT, `QtdadeDia` DOUBLE, `QtdadePosologia` DOUBLE, `ValorTuss` TEXT
);
CREATE TABLE IF NOT EXISTS Medico (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodArea_Medica` INT, `CodEspecialidade` INT, `CodFuncionario` INT,
  `CodTitulo` INT, `Numero` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS MedicoConsulta (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodConsulta` INT, `CodMedico` INT
);
CREATE TABLE IF NOT EXISTS MedicoConsultaCentral (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodStockSaida` INT, `CodTecnico` INT
);
CREATE TABLE IF NOT EXISTS MedicoProcedimento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodMedico` INT, `CodProcedimento` INT, `Percentual` INT,
  `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS Mensagens (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodModulo` INT, `Descricao` TEXT, `status` INT, `Titulo` TEXT
);
CREATE TABLE IF NOT EXISTS Mensalidade (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `CodContrato` INT, `CodDocumento` INT,
  `DataVencimento` DATETIME, `Desconto` DOUBLE, `Descricao` TEXT, `Mes` INT, `Multa` DOUBLE, `status` INT,
  `Taxa` DOUBLE, `Total` DOUBLE, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS Mes (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Limite` INT, `NameOfMonth` TEXT
);
CREATE TABLE IF NOT EXISTS Mesas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `CodPonto` INT, `Documento` INT, `Lugares` INT,
  `Numero` INT, `Reserva` INT, `status` INT, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS ModeloFatura (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Modelos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodMarca` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS ModoPosologia (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Modulos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `status` INT
);
CREATE TABLE IF NOT EXISTS Moeda (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `Descricao` TEXT, `Padrao` INT
);
CREATE TABLE IF NOT EXISTS Morada (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `Descricao` TEXT, `DescricaoMorada` TEXT
);
CREATE TABLE IF NOT EXISTS MotivoSaida (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS MovimentoSalario (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `codSalario` INT, `Desconto` DOUBLE, `Descricao` TEXT, `Falta` DOUBLE,
  `Remuneracoes` DOUBLE
);
CREATE TABLE IF NOT EXISTS Municipio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProvincia` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Navio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Matricula` TEXT
);
CREATE TABLE IF NOT EXISTS NumeroDocumentoEmpresa (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `CodEmpresa` INT, `CodTipoDocumento` INT, `NumDocumento` INT
);
CREATE TABLE IF NOT EXISTS NumeroPiso (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodPiso` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS ObraAcessorio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAcessorio` INT, `CodObra` INT, `Qtdade` DOUBLE
);
CREATE TABLE IF NOT EXISTS Obras (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodEstado` INT, `CodMarca` INT,
  `DataInicio` DATETIME, `DataPrevista` DATETIME, `DataTermino` DATETIME, `Descricao` TEXT, `Observacao` TEXT
);
CREATE TABLE IF NOT EXISTS ObrasGrafica (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodEstado` INT, `DataInicio` DATETIME,
  `DataPrevista` DATETIME, `DataTermino` DATETIME, `Descricao` TEXT, `Observacao` TEXT
);
CREATE TABLE IF NOT EXISTS ObraTecnico (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodStockSaida` INT, `CodTecnico` INT
);
CREATE TABLE IF NOT EXISTS ObraViatura (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodObra` INT, `CodViatura` INT, `Kilometragem` TEXT, `Matricula` TEXT
);
CREATE TABLE IF NOT EXISTS ObraViaturaAcessorio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAcessorio` INT, `CodObraViatura` INT
);
CREATE TABLE IF NOT EXISTS Operacao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodFormaReembolso` INT, `CodPedidoCredito` INT,
  `CodSituacao` INT, `DataInicio` DATETIME, `DataReembolso` DATETIME, `Finalidade` TEXT, `Forma` TEXT,
  `Juros` INT, `Periodo` DOUBLE, `PorPagar` DOUBLE, `Taxa` DOUBLE, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS Operacoes (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `MovFin` TEXT, `Movstk` TEXT
);
CREATE TABLE IF NOT EXISTS OrigemAgendamento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS PacienteInternamento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodConsulta` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS Pacientes (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Carteira` TEXT, `CodConvenio` INT, `CodEntidade` INT,
  `CodEscolaridade` INT, `CodEstadoCivil` INT, `CodFatorRh` INT, `CodMunicipio` INT, `CodSexo` INT,
  `CodTipoSanguino` INT, `DataNascimento` DATETIME, `DataObito` DATETIME, `DataVencimento` DATETIME,
  `Email` TEXT, `EnvioEmail` INT, `EnvioMensagem` INT, `Falecido` INT, `status` INT, `Telefone` TEXT
);
CREATE TABLE IF NOT EXISTS PagamentoCaixa (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodCaixa` INT, `CodPagamento` INT
);
CREATE TABLE IF NOT EXISTS PagamentoConta (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodFormaConta` INT, `CodPagamento` INT
);
CREATE TABLE IF NOT EXISTS PagamentoEntidadeCartao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidadeCartao` INT, `CodPagamento` INT
);
CREATE TABLE IF NOT EXISTS Pagamentos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodContaPrincipal` INT, `CodDocumento` INT, `CodFormaPagamento` INT,
  `CodPlanoConta` INT, `CodTurno` INT, `ContraValor` DOUBLE, `Data` DATE, `Descricao` TEXT, `Hora` DATETIME,
  `Moeda` TEXT, `Recebido` DOUBLE, `Taxa` DOUBLE, `TemCartao` INT, `Troco` DOUBLE, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS Paises (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS ParcelasCredito (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `Data` DATETIME, `Juros` DOUBLE, `Numero` INT,
  `status` INT, `Total` DOUBLE, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS PedidoCredito (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodEntidade` INT, `CodEntidadeEmpregadora` INT,
  `CodFormaReembolso` INT, `CodReferencia` INT, `DataReembolso` DATETIME, `Estado` INT, `Finalidade` TEXT,
  `Iban` TEXT, `Juros` DOUBLE, `Observacao` TEXT, `Periodo` DOUBLE, `Taxa` DOUBLE, `Total` DOUBLE,
  `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS PedidoDocumento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodMesa` INT, `Numero` INT
);
CREATE TABLE IF NOT EXISTS Perfil (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Pos` INT
);
CREATE TABLE IF NOT EXISTS PerfilAcessos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAcesso` INT, `CodPerfil` INT
);
CREATE TABLE IF NOT EXISTS PeriodoAvaliacao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Qtdade` INT
);
CREATE TABLE IF NOT EXISTS PeriodoHorarios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodPeriodo` INT, `Descricao` TEXT, `Entrada` TEXT, `Saida` TEXT
);
CREATE TABLE IF NOT EXISTS Periodos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Pisos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodPratileira` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS PlanoContas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Conta` TEXT, `Descricao` TEXT, `Parente` INT
);
CREATE TABLE IF NOT EXISTS Polos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS PontoVendas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Pratileira (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS ProcedimentoConvenio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodConvenio` INT, `CodProcedimento` INT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS Procedimentos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodCategoria` INT, `CodigoProcedimento` TEXT, `Descricao` TEXT,
  `Duracao` DOUBLE, `Nome` TEXT
);
CREATE TABLE IF NOT EXISTS ProdutoBarra (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProduto` INT, `Foto` LONGBLOB
);
CREATE TABLE IF NOT EXISTS ProdutoComposicao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProduto` INT, `CodProdutoComposto` INT, `Qtdade` DOUBLE
);
CREATE TABLE IF NOT EXISTS Produtos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Balanca` INT, `Barra` TEXT, `CodFamilia` INT, `CodIsencaoIva` INT,
  `CodTaxa` INT, `Cozinha` INT, `Custo` DOUBLE, `Descricao` TEXT, `Dimensao` INT, `Foto` LONGBLOB,
  `Internacional` TEXT, `Interno` INT, `Kit` INT, `Lote` INT, `Orcamento` INT, `Revendedor` INT, `Serie` INT,
  `Servico` INT, `ServicoTecnico` INT, `ServicoVariavel` INT, `Tarifa` INT, `TaxaFormacao` INT
);
CREATE TABLE IF NOT EXISTS ProdutosNed (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Imprevisibilidade` DOUBLE,
  `Juros` DOUBLE, `Processamento` DOUBLE
);
CREATE TABLE IF NOT EXISTS ProdutoUnidade (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProduto` INT, `CodUnidade` INT, `ContraMoeda` DOUBLE,
  `Custo` DOUBLE, `Preco` DOUBLE, `PrecoVenda` DOUBLE, `Qtdade` DOUBLE, `status` INT
);
CREATE TABLE IF NOT EXISTS ProfessorDisciplinas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDisciplina` INT, `CodProfessor` INT
);
CREATE TABLE IF NOT EXISTS ProfessorDisciplinasTurmas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProfessorDisciplina` INT, `CodTurma` INT
);
CREATE TABLE IF NOT EXISTS Professores (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodFuncionario` INT, `CodGrau` INT, `Data` DATETIME
);
CREATE TABLE IF NOT EXISTS Profissao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Promocao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `CodTipoPromocao` INT, `DataInicio` DATETIME,
  `DataTermino` DATETIME, `Descricao` TEXT, `Qtdade` DOUBLE, `status` INT, `Taxa` DOUBLE
);
CREATE TABLE IF NOT EXISTS PromocaoProduto (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProduto` INT, `CodPromocao` INT, `StockLimitado` INT,
  `StockMax` INT, `StockMin` INT, `StockQtdade` INT
);
CREATE TABLE IF NOT EXISTS Propinas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `CodDocumento` INT, `CodMatriculaEscolar` INT,
  `DataVencimento` DATETIME, `Desconto` DOUBLE, `Descricao` TEXT, `Mes` INT, `Migrado` INT, `Multa` DOUBLE,
  `status` INT, `TemMulta` INT, `Total` DOUBLE, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS Provas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Provincia (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `CodPais` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Quartos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `CodEstado` INT, `CodTipoQuarto` INT,
  `Descricao` TEXT, `Documento` INT, `Nome` TEXT, `Reserva` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS Questionario (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Estado` INT, `TipoResposta` TEXT
);
CREATE TABLE IF NOT EXISTS QuestionarioProcedimento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProcedimento` INT, `CodQuestionario` INT, `Estado` INT
);
CREATE TABLE IF NOT EXISTS QuestionarioProduto (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProduto` INT, `CodQuestionario` INT, `Estado` INT, `Um` TEXT,
  `ValorReferencia` TEXT
);
CREATE TABLE IF NOT EXISTS Receitas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodConsulta` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS recibo (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `coddocumento` INT, `CodRecibo` INT, `Desconto` DOUBLE,
  `descricao` TEXT, `Imposto` DOUBLE, `NotaCredito` DOUBLE, `Recebido` DOUBLE, `Recuperado` DOUBLE,
  `Retido` DOUBLE, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS RendasCliente (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `Descricao` TEXT, `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS RequisitosCursoClasse (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodCursoClasse` INT, `CodDocumento` INT
);
CREATE TABLE IF NOT EXISTS ReservaArea (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Area` TEXT, `CodArea` INT, `CodDocumento` INT, `CodEstado` INT,
  `CodTarifa` INT, `Data` DATE, `Desconto` DOUBLE, `Entrada` DATETIME, `Preco` DOUBLE, `Qtdade` DOUBLE,
  `Saida` DATETIME, `Tarifa` TEXT, `Taxa` DOUBLE, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS ReservaQuarto (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodEstado` INT, `CodQuarto` INT, `CodTarifa` INT,
  `CodTarifaProduto` INT, `Data` DATE, `DataInicio` DATE, `Entrada` DATETIME, `Preco` DOUBLE,
  `Qtdade` DOUBLE, `Quarto` TEXT, `Saida` DATETIME, `Tarifa` TEXT, `Taxa` DOUBLE, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS ReservaStock (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProduto` INT, `CodUnidade` INT, `Qtdade` INT, `SaidaMaxima` INT
);
CREATE TABLE IF NOT EXISTS Resultados (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodConsulta` INT, `CodConsultaExame` INT, `CodExameDetalhe` INT,
  `CodQuestionarioProduto` INT, `CodTecnico` INT, `Observacao` TEXT, `Resposta` TEXT, `Resultado` TEXT
);
CREATE TABLE IF NOT EXISTS Sala (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Salarios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abono` DOUBLE, `CodDocumento` INT, `CodFolha` INT,
  `CodFuncionarioContrato` INT, `Desconto` DOUBLE, `DesParticular` DOUBLE, `HoraExtra` DOUBLE,
  `HoraNTrabalhada` DOUBLE, `HoraTrabalhada` DOUBLE, `Iliquido` DOUBLE, `Irt` DOUBLE, `Liquido` DOUBLE,
  `Pago` DOUBLE, `Presenca` DOUBLE, `SalarioBase` DOUBLE, `SegurancaSocial` DOUBLE,
  `SegurancaSocialEmpresa` DOUBLE, `status` INT, `TotalDesconto` DOUBLE, `TotalHora` DOUBLE,
  `TotalHorasTrabalhada` DOUBLE, `ValorHora` DOUBLE
);
CREATE TABLE IF NOT EXISTS Seguradoras (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `Data` DATETIME
);
CREATE TABLE IF NOT EXISTS Servicosportuarios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Sexo (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Situacao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Stock (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodArmazem` INT, `CodProduto` INT, `Inventario` INT,
  `Qtdade` DOUBLE, `Reserva` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS StockEntrada (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `Actual` DOUBLE, `CodDocumento` INT,
  `CodFornecedor` INT, `CodProdutoUnidade` INT, `CodStock` INT, `Custo` DOUBLE, `Descricao` TEXT,
  `PrecoCompra` DOUBLE, `Qtdade` DOUBLE, `QtdadeUnidade` DOUBLE, `Revendedor` DOUBLE, `Taxa` DOUBLE,
  `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS StockInventario (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDocumento` INT, `CodProdutoUnidade` INT, `CodStock` INT,
  `Descricao` TEXT, `Diferenca` DOUBLE, `Excesso` DOUBLE, `Observacao` TEXT, `Preco` DOUBLE, `Qtdade` DOUBLE,
  `Stock` DOUBLE, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS StockSaida (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `Barra` TEXT, `CodContaPrincipal` INT,
  `CodDocumento` INT, `CodEntrada` INT, `CodPlanoConta` INT, `CodProdutoUnidade` INT, `Custo` DOUBLE,
  `Desconto` DOUBLE, `Descricao` TEXT, `Internacional` TEXT, `Isencao` TEXT, `MotivoIsencao` TEXT,
  `Observacao` TEXT, `Pedido` INT, `Percentual` DOUBLE, `Preco` DOUBLE, `Qtdade` DOUBLE,
  `QtdadeNotaCredito` DOUBLE, `Retencao` DOUBLE, `Revendedor` DOUBLE, `Servico` INT, `Tarifa` INT, `Taxa` DOUBLE,
  `TaxaFormacao` DOUBLE, `TaxaSelo` DOUBLE, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS StockSaidaComposicao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `Barra` TEXT, `CodContaPrincipal` INT,
  `CodDocumento` INT, `CodEntrada` INT, `CodPlanoConta` INT, `CodProdutoUnidade` INT, `Custo` DOUBLE,
  `Desconto` DOUBLE, `Descricao` TEXT, `Internacional` TEXT, `Isencao` TEXT, `MotivoIsencao` TEXT,
  `Observacao` TEXT, `Pedido` INT, `Percentual` DOUBLE, `Preco` DOUBLE, `Qtdade` DOUBLE,
  `QtdadeNotaCredito` DOUBLE, `Retencao` DOUBLE, `Revendedor` DOUBLE, `Taxa` DOUBLE, `TaxaFormacao` DOUBLE,
  `TaxaSelo` DOUBLE, `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS Subsidios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Excesso` DOUBLE, `Irt` INT, `Outros` INT,
  `Padrao` INT, `SegurancaSocial` INT
);
CREATE TABLE IF NOT EXISTS TabelaIrt (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Excesso` DOUBLE, `Limite` DOUBLE, `Parcela` DOUBLE,
  `Rendimento` DOUBLE, `Taxa` DOUBLE
);
CREATE TABLE IF NOT EXISTS TarifaContrato (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodTaxa` INT, `CodTipoContrato` INT, `Descricao` TEXT,
  `PrecoVenda` DOUBLE, `ValorMatricula` DOUBLE, `ValorMensalidade` DOUBLE
);
CREATE TABLE IF NOT EXISTS TarifaProdutos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProduto` INT, `CodTipoQuarto` INT, `Qtdade` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS Tarifas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `CodTaxa` INT, `CodTipoQuarto` INT, `Descricao` TEXT,
  `Migrado` INT, `Preco` DOUBLE, `PrecoVenda` DOUBLE, `Qtdade` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS TarifasEvento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodArea` INT, `CodEmpresa` INT, `CodTaxa` INT, `Descricao` TEXT,
  `Hora` INT, `Preco` DOUBLE, `PrecoVenda` DOUBLE, `status` INT
);
CREATE TABLE IF NOT EXISTS Tecnico (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodArea_Oficina` INT, `CodFuncionario` INT
);
CREATE TABLE IF NOT EXISTS TecnicoLaboratorio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodArea_Medica` INT, `CodEspecialidade` INT, `CodFuncionario` INT,
  `CodTitulo` INT, `Numero` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS TecnicoProduto (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodProduto` INT, `CodTecnico` INT
);
CREATE TABLE IF NOT EXISTS TerminoTrabalho (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Termos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Clausula` TEXT, `CodTipoContrato` INT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoAcessorios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoConsulta (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoContrato (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoContratos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Clausula` TEXT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoCurso (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoCustoMarketing (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS tipodocumento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `Descricao` TEXT, `Fe` INT, `Financeiro` TEXT,
  `Pos` INT, `Serie` TEXT, `Stock` TEXT
);
CREATE TABLE IF NOT EXISTS tipoentidades (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoExames (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoMedicamento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoMovimentos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoPromocao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoQuarto (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoSanguino (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Titulo (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TransferenciaProduto (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodArmazem` INT, `CodDocumento` INT, `CodEntrada` INT,
  `CodProdutoUnidade` INT, `Descricao` TEXT, `Qtdade` DOUBLE
);
CREATE TABLE IF NOT EXISTS TransferenciaProdutoArmazem (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodArmazemDestino` INT, `CodArmazemOrigem` INT, `CodDocumento` INT,
  `CodEntrada` INT, `CodProdutoUnidade` INT, `Descricao` TEXT, `Qtdade` DOUBLE
);
CREATE TABLE IF NOT EXISTS Triagem (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodConsulta` INT, `CodQuestionarioProcedimento` INT, `Resposta` TEXT
);
CREATE TABLE IF NOT EXISTS TrunfoClasse (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `TrunfoA` INT, `TrunfoB` TEXT, `TrunfoC` TEXT, `TrunfoD` TEXT,
  `TrunfoE` TEXT, `TrunfoF` TEXT, `TrunfoG` TEXT, `TrunfoH` TEXT, `TrunfoI` TEXT
);
CREATE TABLE IF NOT EXISTS Turmas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `CodAnoLectivo` INT, `CodCursoClasse` INT, `CodPeriodo` INT,
  `CodSala` INT, `DataInicio` DATETIME, `DataTermino` DATETIME, `Descricao` TEXT, `Inscritos` INT, `status` INT,
  `TotalAlunos` INT
);
CREATE TABLE IF NOT EXISTS TurnoDiaSemanaSubsidio (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodContratosubsidio` INT, `CodTurnoDiaSemana` INT
);
CREATE TABLE IF NOT EXISTS TurnoMedico (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDiaSemana` INT, `CodMedico` INT, `Entrada` TEXT, `Saida` TEXT,
  `status` INT
);
CREATE TABLE IF NOT EXISTS TurnoTrabalho (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Controlar` INT, `Descricao` TEXT, `DiaRepouso` INT, `DiaTrabalho` INT,
  `Entrada` TEXT, `EscalaManual` INT, `HoraSemanal` DOUBLE, `RegimeTurno` INT, `Sabado` TEXT, `Saida` TEXT,
  `SegundaSabado` INT
);
CREATE TABLE IF NOT EXISTS TurnoTrabalhoDiaSemana (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodDiaSemana` INT, `CodFolha` INT, `CodFuncionarioContrato` INT,
  `Data` DATETIME, `Entrada` DATETIME, `HoraExtra` DOUBLE, `HoraValida` DOUBLE, `Saida` DATETIME, `status` INT,
  `Total` DOUBLE
);
CREATE TABLE IF NOT EXISTS TurnoVendedor (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abertura` DATETIME, `Ano` INT, `CodEmpresa` INT, `CodUsuario` INT,
  `Estado` TEXT, `Excesso` DOUBLE, `Fecho` DATETIME, `Informado` DOUBLE, `Inicial` TEXT, `NumeroVenda` TEXT,
  `Observacao` TEXT, `Quebra` DOUBLE, `Saldo` DOUBLE
);
CREATE TABLE IF NOT EXISTS unidades (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Abreviatura` TEXT, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS UsuarioArmazem (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodArmazem` INT, `CodUsuario` INT, `status` INT
);
CREATE TABLE IF NOT EXISTS Usuarios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `CodPerfil` INT, `Email` TEXT, `Nome` TEXT,
  `Secreto` TEXT, `Senha` TEXT, `status` INT, `Utilizador` TEXT
);
CREATE TABLE IF NOT EXISTS VersaoBd (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `UltimoAcesso` TEXT, `Versao` INT
);
CREATE TABLE IF NOT EXISTS VezesPosologia (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Via (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Viaturas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `Chassi` TEXT, `CodAcessorio` INT, `CodEntidade` INT,
  `CodModelo` INT, `CodObra` INT, `Foto` LONGBLOB, `Matricula` TEXT
);

-- Linhas que o código procura por uma descrição ou por um código fixos.
INSERT IGNORE INTO tipodocumento (codigo, Descricao, Abreviatura, Financeiro, Stock) VALUES
  (1, 'FACTURA', 'FT', 'CREDITO', 'DEBITO'),
  (2, 'FACTURA RECIBO', 'FR', 'CREDITO', 'DEBITO'),
  (3, 'RECIBO', 'RC', 'CREDITO', 'ISENTO'),
  (4, 'NOTA DE CREDITO', 'NC', 'DEBITO', 'CREDITO'),
  (5, 'PROFORMA', 'PP', 'ISENTO', 'ISENTO'),
  (6, 'ORCAMENTO', 'OR', 'ISENTO', 'ISENTO'),
  (7, 'GUIA DE REMESSA', 'GR', 'ISENTO', 'ISENTO'),
  (8, 'NOTA ENTREGA', 'NE', 'ISENTO', 'ISENTO'),
  (9, 'INVENTARIO', 'IV', 'ISENTO', 'ISENTO'),
  (10, 'COMPRA', 'CP', 'DEBITO', 'CREDITO'),
  (11, 'DEVOLUCAO AO FORNECEDOR', 'DF', 'CREDITO', 'DEBITO'),
  (12, 'PAGAMENTO FORNECEDOR', 'PG', 'DEBITO', 'ISENTO'),
  (13, 'BAIXA', 'BX', 'ISENTO', 'DEBITO'),
  (14, 'CREDITO', 'CR', 'CREDITO', 'ISENTO'),
  (15, 'TRANSFERENCIA DEBITO', 'TD', 'DEBITO', 'ISENTO'),
  (16, 'SALARIO', 'SL', 'DEBITO', 'ISENTO'),
  (17, 'MICROCREDITO', 'MC', 'CREDITO', 'ISENTO');
INSERT IGNORE INTO Modulos (codigo, Descricao, status) VALUES
  (1, 'FACTURACAO', 1),
  (2, 'RESTAURACAO', 1),
  (3, 'HOTELEIRO', 1),
  (4, 'CONTRATO', 1),
  (5, 'OFICINAS', 1),
  (6, 'ESCOLAR', 1),
  (7, 'HOSPITALAR', 1),
  (8, 'LOGISTICA', 1),
  (9, 'PORTUARIO', 1),
  (10, 'EVENTO', 1),
  (11, 'MICROCREDITO', 1),
  (12, 'LAVANDARIA', 1),
  (13, 'BIBLIOTECA', 1),
  (14, 'FLUXO CAIXA', 1),
  (15, 'GRAFICAS', 1);
INSERT IGNORE INTO Perfil (codigo, Descricao) VALUES
  (1, 'ADMINISTRADOR');
INSERT IGNORE INTO EstadoReserva (codigo, Descricao) VALUES
  (1, 'NOVA'),
  (2, 'CONFIRMADA'),
  (3, 'CHECKOUT'),
  (4, 'CANCELADA');
INSERT IGNORE INTO Situacao (codigo, Descricao) VALUES
  (1, 'NORMAL'),
  (2, 'VENCIDA'),
  (3, 'LIQUIDADA');
INSERT IGNORE INTO EstadoQuarto (codigo, Descricao) VALUES
  (1, 'LIVRE'),
  (2, 'OCUPADO');
INSERT IGNORE INTO EstadoConsulta (codigo, Descricao) VALUES
  (1, 'TRIAGEM'),
  (2, 'CONSULTÓRIO'),
  (3, 'LABORATÓRIO'),
  (4, 'RESULTADO DE LABORATÓRIO'),
  (5, 'EM ANDAMENTO');
INSERT IGNORE INTO EstadoAgenda (codigo, Descricao) VALUES
  (3, 'EM ESPERA'),
  (5, 'FINALIZADA');
INSERT IGNORE INTO TipoConsulta (codigo, Descricao) VALUES
  (1, 'CONSULTA');
INSERT IGNORE INTO Idiomas (codigo, Descricao) VALUES
  (1, 'PORTUGUÊS'),
  (2, 'INGLÊS'),
  (3, 'FRANCÊS');
INSERT IGNORE INTO DiasSemana (codigo, Descricao, DayOfWeak) VALUES
  (1, 'DOMINGO', 'Sunday'),
  (2, 'SEGUNDA-FEIRA', 'Monday'),
  (3, 'TERÇA-FEIRA', 'Tuesday'),
  (4, 'QUARTA-FEIRA', 'Wednesday'),
  (5, 'QUINTA-FEIRA', 'Thursday'),
  (6, 'SEXTA-FEIRA', 'Friday'),
  (7, 'SÁBADO', 'Saturday');
INSERT IGNORE INTO Paises (codigo, Descricao) VALUES
  (1, 'ANGOLA');
INSERT IGNORE INTO Mes (codigo, Descricao, NameOfMonth, Limite) VALUES
  (1, 'JANEIRO', 'JANUARY', 31), (2, 'FEVEREIRO', 'FEBRUARY', 29), (3, 'MARÇO', 'MARCH', 31),
  (4, 'ABRIL', 'APRIL', 30), (5, 'MAIO', 'MAY', 31), (6, 'JUNHO', 'JUNE', 30), (7, 'JULHO', 'JULY', 31),
  (8, 'AGOSTO', 'AUGUST', 31), (9, 'SETEMBRO', 'SEPTEMBER', 30), (10, 'OUTUBRO', 'OCTOBER', 31),
  (11, 'NOVEMBRO', 'NOVEMBER', 30), (12, 'DEZEMBRO', 'DECEMBER', 31);
INSERT IGNORE INTO unidades (codigo, Descricao, Abreviatura) VALUES
  (1, 'UNIDADE', 'UN');
INSERT IGNORE INTO FormaPagamento (codigo, Descricao) VALUES
  (1, 'NUMERÁRIO');
INSERT IGNORE INTO TipoPromocao (codigo, Descricao) VALUES
  (2, 'DESCONTO GERAL');
INSERT IGNORE INTO Subsidios (codigo, Descricao) VALUES
  (1, 'ALIMENTACAO'),
  (2, 'TRANSPORTE'),
  (3, 'ABONO FAMILIA'),
  (4, 'REEMBOLSO DESPESAS'),
  (5, 'ABONO FALHAS'),
  (6, 'SUBSIDIO RENDA'),
  (7, 'COMPENSACAO RESCISAO'),
  (8, 'FERIAS'),
  (9, 'HORAS EXTRAS'),
  (10, 'ATAVIO'),
  (11, 'REPRESENTACAO'),
  (12, 'PREMIOS'),
  (13, 'NATAL');
INSERT IGNORE INTO Impostos (codigo, Abreviatura, Descricao) VALUES (1, 'IVA', 'IMPOSTO SOBRE O VALOR ACRESCENTADO');
INSERT IGNORE INTO ImpostoTaxa (codigo, CodImposto, Descricao, Taxa) VALUES (1, 1, 'ISENTO', 0);
INSERT IGNORE INTO IsencaoIva (codigo, Abreviatura, Descricao) VALUES
  (1, 'M00', 'Regime Transitório'), (2, 'M02', 'Transmissão de bens e serviço não sujeita'),
  (3, 'M04', 'IVA – Regime de não sujeição'),
  (4, 'M10', 'Isento nos termos da alínea a) do nº1 do artigo 12.º do CIVA'),
  (5, 'M11', 'Isento nos termos da alínea b) do nº1 do artigo 12.º do CIVA'),
  (6, 'M12', 'Isento nos termos da alínea c) do nº1 do artigo 12.º do CIVA'),
  (7, 'M13', 'Isento nos termos da alínea d) do nº1 do artigo 12.º do CIVA'),
  (8, 'M14', 'Isento nos termos da alínea e) do nº1 do artigo 12.º do CIVA'),
  (9, 'M15', 'Isento nos termos da alínea f) do nº1 do artigo 12.º do CIVA'),
  (10, 'M16', 'Isento nos termos da alínea g) do nº1 do artigo 12.º do CIVA'),
  (11, 'M17', 'Isento nos termos da alínea h) do nº1 do artigo 12.º do CIVA'),
  (12, 'M18', 'Isento nos termos da alínea i) do nº1 do artigo 12.º do CIVA'),
  (13, 'M19', 'Isento nos termos da alínea j) do nº1 do artigo 12.º do CIVA'),
  (14, 'M20', 'Isento nos termos da alínea k) do nº1 do artigo 12.º do CIVA'),
  (15, 'M30', 'Isento nos termos da alínea a) do artigo 15.º do CIVA'),
  (16, 'M31', 'Isento nos termos da alínea b) do artigo 15.º do CIVA'),
  (17, 'M32', 'Isento nos termos da alínea c) do artigo 15.º do CIVA'),
  (18, 'M33', 'Isento nos termos da alínea d) do artigo 15.º do CIVA'),
  (19, 'M34', 'Isento nos termos da alínea e) do artigo 15.º do CIVA'),
  (20, 'M35', 'Isento nos termos da alínea f) do artigo 15.º do CIVA'),
  (21, 'M36', 'Isento nos termos da alínea g) do artigo 15.º do CIVA'),
  (22, 'M37', 'Isento nos termos da alínea h) do artigo 15.º do CIVA'),
  (23, 'M38', 'Isento nos termos da alínea i) do artigo 15.º do CIVA'),
  (24, 'M90', 'Isento nos termos da alínea a) do nº1 do artigo 16.º do CIVA'),
  (25, 'M91', 'Isento nos termos da alínea b) do nº1 do artigo 16.º do CIVA'),
  (26, 'M92', 'Isento nos termos da alínea c) do nº1 do artigo 16.º do CIVA'),
  (27, 'M93', 'Isento nos termos da alínea d) do nº1 do artigo 16.º do CIVA'),
  (28, 'M94', 'Isento nos termos da alínea e) do nº1 do artigo 16.º do CIVA');
