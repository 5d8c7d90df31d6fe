-- SyneVo: tabelas da base de dados central, geradas a partir das classes remotas de src/.
-- Corre em cada arranque: cria só o que falta; as linhas base são de BdGeradorRemoto.
CREATE TABLE IF NOT EXISTS Agendamento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEmpresa` INT, `CodEntidade` INT, `CodEstado` INT, `CodForma` INT,
  `CodServico` INT, `Contacto` INT, `Data` DATETIME, `DataAgendamento` DATETIME DEFAULT CURRENT_TIMESTAMP,
  `Descricao` TEXT, `Hora` TEXT, `Local` TEXT
);
CREATE TABLE IF NOT EXISTS AgendamentoTecnico (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAgendamento` INT, `CodTecnico` INT,
  `Data` DATETIME DEFAULT CURRENT_TIMESTAMP, `Fim` TEXT, `Inicio` TEXT, `Observacao` TEXT
);
CREATE TABLE IF NOT EXISTS Anuncios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Data` DATE, `Foto` LONGBLOB, `status` INT
);
CREATE TABLE IF NOT EXISTS CancelarAgendamento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodAgendamento` INT, `CodEntidade` INT,
  `Data` DATETIME DEFAULT CURRENT_TIMESTAMP, `Motivo` TEXT
);
CREATE TABLE IF NOT EXISTS CertificacaoActivas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `Cidade` TEXT, `CodCertificacao` INT, `CodEmpresa` INT,
  `data` DATETIME DEFAULT CURRENT_TIMESTAMP, `Descricao` TEXT, `Edificio` TEXT, `Email` TEXT, `Provincia` TEXT,
  `Rua` TEXT, `Telefone` TEXT, `TrunfoA` TEXT, `TrunfoB` TEXT, `TrunfoC` TEXT, `TrunfoD` TEXT, `TrunfoE` TEXT,
  `TrunfoF` TEXT, `TrunfoG` TEXT, `TrunfoH` TEXT, `TrunfoI` TEXT, `Vencimento` DATETIME
);
CREATE TABLE IF NOT EXISTS CertificacaoTrunfo (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Ano` INT, `CodEntidade` INT, `CodLicenca` INT, `CodModulo` INT,
  `CodReferencia` INT, `Data` DATETIME, `Descricao` TEXT, `Empresa` INT, `Preco` DOUBLE, `status` INT
);
CREATE TABLE IF NOT EXISTS Empresas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `CodProvincia` INT, `Descricao` TEXT,
  `Endereco` TEXT, `Nif` TEXT, `Telefone` TEXT
);
CREATE TABLE IF NOT EXISTS Entidades (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Bloqueado` INT, `CodEmpresa` INT, `CodProvincia` INT,
  `Contribuinte` TEXT, `Email` TEXT, `Foto` LONGBLOB, `Mensal` INT, `Morada` TEXT, `Nome` TEXT, `Oficial` INT,
  `Pacote` INT, `Parceiro` INT, `Representante` INT, `status` INT, `Telefone1` TEXT, `Telefone2` TEXT
);
CREATE TABLE IF NOT EXISTS Estado (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Forma (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS FormaPagamento (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Entidade` TEXT, `Referencia` TEXT
);
CREATE TABLE IF NOT EXISTS GestorMensagem (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Actual` DOUBLE, `Contribuinte` TEXT, `Descricao` TEXT, `Qtdade` DOUBLE
);
CREATE TABLE IF NOT EXISTS Grau (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Licencas (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Numero` INT, `Preco` DOUBLE, `Qtdade` DOUBLE,
  `status` INT
);
CREATE TABLE IF NOT EXISTS Mensagens (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodModulo` INT, `Descricao` TEXT, `status` INT, `Titulo` TEXT
);
CREATE TABLE IF NOT EXISTS Modulos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `status` INT
);
CREATE TABLE IF NOT EXISTS Pacotes (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Quantidade` INT
);
CREATE TABLE IF NOT EXISTS Pendentes (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `Data` DATETIME, `Descricao` TEXT, `status` INT,
  `Valor` DOUBLE
);
CREATE TABLE IF NOT EXISTS Perfil (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `Pos` INT
);
CREATE TABLE IF NOT EXISTS Precos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodLicenca` INT, `CodModulo` INT, `Preco` DOUBLE, `Quantidade` INT
);
CREATE TABLE IF NOT EXISTS Provincia (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Referencias (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT, `status` INT
);
CREATE TABLE IF NOT EXISTS Servicos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Solicitacao (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodigoUsuario` INT, `ContactoEmpresa` TEXT,
  `Data` DATE DEFAULT (CURRENT_DATE), `Email` TEXT, `Empresa` TEXT, `Nif` TEXT, `Numero` TEXT, `Pago` INT,
  `status` INT, `Usuario` TEXT
);
CREATE TABLE IF NOT EXISTS SolicitacaoTrocaParceiro (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Aprovado` INT, `Central` INT, `CodEmpresa` INT, `CodEntidade` INT,
  `Data` DATETIME
);
CREATE TABLE IF NOT EXISTS Tecnico (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodArea_Oficina` INT, `CodFuncionario` INT
);
CREATE TABLE IF NOT EXISTS Tecnicos (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `Livre` INT, `Morada` TEXT, `Nome` TEXT,
  `status` INT, `Telefone` TEXT
);
CREATE TABLE IF NOT EXISTS TipoEntrega (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS TipoPost (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `Descricao` TEXT
);
CREATE TABLE IF NOT EXISTS Usuarios (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `CodEntidade` INT, `CodPerfil` INT, `Email` TEXT, `Nome` TEXT,
  `Secreto` TEXT, `Senha` TEXT, `status` INT, `Utilizador` TEXT
);
CREATE TABLE IF NOT EXISTS VersaoBd (
  codigo INT AUTO_INCREMENT PRIMARY KEY, `UltimoAcesso` TEXT, `Versao` INT
);
