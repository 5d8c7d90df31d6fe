/*
 * Integration tests that drive the static Motor state against the database it connects to. They
 * cover connection defaults, schema version stamping, lookups by code and description, login and
 * password expiry, profile rights, company and per-sector configuration, backup and restore, and
 * the Iniciar.exe startup process. Many tests change process-wide state, such as Motor.Empresa,
 * the session user, Motor.ConfiguracaoMaquina or the current directory, and put it back in a
 * finally block. ComEmpresaNova wraps that pattern for company-scoped rows, and Unico makes names
 * unique so repeated runs on the same database do not collide.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NPSolucoes;
using NPSolucoesSGBD;
using SyneVo.Armazem.SyneVo;
using SyneVo.Sistema;
using Xunit;

namespace SyneVo.Tests
{
    /// <summary>Sistema: configurações, ligação, esquema, utilizadores, perfis, empresa, cópias e o arranque.</summary>
    public class SistemaTests : TesteBaseDados
    {
        /// <summary>
        /// Appends a space and the first 10 of the 32 hex digits that a new Guid gives in format
        /// "N", e.g. "BANCO 3f9a0c1b2d". Callers replace the space with '.' or '_' when the value
        /// becomes a login name or a path.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>Grava uma empresa nova, carrega-a em Motor.Empresa e, no fim, volta à empresa anterior.</summary>
        private static void ComEmpresaNova(Action<string> accao)
        {
            // Builds an 11-character NIF: '9' followed by the Guid hash, masked to a non-negative
            // int and zero-padded to 10 digits. int.MaxValue has exactly 10 digits, so a hash of
            // 12345 gives "90000012345" and the length never grows.
            string nif = "9" + (Guid.NewGuid().GetHashCode() & 0x7fffffff).ToString("D10");
            Assert.True(new EmpresaCentral { Descricao = "EMPRESA " + nif, NomeComercial = "EMPRESA " + nif, Nif = nif, Regime = NPSolucoes.Constante.Regime.RegimeGeral, status = 1 }.Inserir());
            // Saved before the switch so the finally block can reload it even when an assertion
            // inside the action throws.
            int anterior = Motor.Empresa.Codigo;
            // The new company is found by its NIF and loaded into Motor.Empresa, so company-scoped
            // lookups inside the action see a company with no rows of its own yet.
            Motor.CarregarEmpresa(Motor.GetCodigoPelaClausula(EmpresaCentral.Tabela, "nif='" + nif + "'"));
            try { accao(nif); }
            finally { Motor.CarregarEmpresa(anterior); }
        }

        /// <summary>
        /// Returns the first version row, inserting one with Versao 1 when the table is empty, so
        /// tests that rewrite the version or the last-access field always have a row to update. The
        /// row is reloaded by the value in its first column.
        /// </summary>
        private static VersaoCentral PrimeiraVersao()
        {
            if (Motor.BuscarTabela(VersaoCentral.Tabela).Rows.Count == 0)
                Assert.True(new VersaoCentral { Versao = 1 }.Inserir(false));
            return new VersaoCentral(Motor.BuscarTabela(VersaoCentral.Tabela).Rows[0][0]).Get(false);
        }

        [Fact]
        public void SemFicheirosDeConfiguracaoRunLigaAoServidorPorOmissao()
        {
            // The working directory and the synchronisation database name are saved here and
            // restored in finally, because the test changes both for the whole process.
            string pasta = Environment.CurrentDirectory, banco = Definicoes.BancoDadosBDSincronizacao;
            // A freshly created, empty temp folder becomes the working directory, so no
            // configuration files are present when Run starts.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Unico("a1").Replace(' ', '_'))).FullName;
            try
            {
                ConfiguracoesIniciais.Run();
                Assert.True(Motor.Conecta());
                Assert.Equal(NPSolucoes.Constante.SGBD.MySQL, Motor.SQLBBD());
                Assert.Equal(NPSolucoes.Constante.SGBD.SQlServerRemoto, Motor.SQLBBDREMOTO());
                // With no files, the server name stays empty and the pairing is MySQL locally and
                // SQL Server remotely.
                Assert.Equal("", Motor.ServidorBD());
                // getDateString must equal today's date as formatted by GetDataMysql, which shows
                // that a date query works on the default connection.
                Assert.Equal(Motor.GetDataMysql(Motor.getDataActual()), Motor.getDateString());
            }
            finally
            {
                // Puts back the directory, the synchroniser settings with the saved database name,
                // and MySQL as the remote server, so later tests connect as before.
                Environment.CurrentDirectory = pasta;
                Motor.ServidorBDSincronizador("", "", banco);
                Motor.ServidorBDRemoto(NPSolucoes.Constante.SGBD.MySQL);
            }
        }

        [Fact]
        public void ActualizarVersaoBDCarimbaAVersaoDaAplicacao()
        {
            // Stores a version 6 ahead of App.VersaoBD and checks that GetVersaoBD reads it into
            // Motor.VersaoBd. ActualizarVersaoBD must then write App.VersaoBD back, even though
            // the stored number goes down.
            VersaoCentral versao = PrimeiraVersao();
            versao.Versao = App.VersaoBD + 6;
            Assert.True(versao.Actulizar(false));
            Assert.True(Motor.GetVersaoBD());
            Assert.Equal(App.VersaoBD + 6, Motor.VersaoBd);
            Motor.ActualizarVersaoBD();
            Assert.Equal(App.VersaoBD, PrimeiraVersao().Versao);
            // Cross-checks two ways of counting the version table after the stamp.
            Assert.Equal(Motor.BuscarTabela(VersaoCentral.Tabela).Rows.Count, Controller.ContaRegisto(VersaoCentral.Tabela));
        }

        [Fact]
        public void CodigoEDescricaoDeUmBancoDaoIdaEVolta()
        {
            string nome = Unico("BANCO");
            Assert.True(new BancoCentral { Descricao = nome }.Inserir());
            // The lookup must give a positive code, because 0 is what it returns when nothing
            // matches, as the assert after the delete shows. The same row is then resolved through
            // both the Buscar and Get variants.
            int codigo = Motor.BuscarCodigoPelaDescricao(BancoCentral.Tabela, nome);
            Assert.True(codigo > 0);
            Assert.Equal(nome, Motor.BuscarDescricaoPorCodigo(BancoCentral.Tabela, codigo));
            Assert.Equal(nome, Motor.GetDescricaoPorCodigo(BancoCentral.Tabela, codigo));
            Assert.Equal(codigo, Motor.GetCodigoPelaDescricao(BancoCentral.Tabela, nome));
            // Substring(6) drops "BANCO " and keeps only the 10-digit suffix, so a search by that
            // fragment must still find exactly this one row.
            Assert.Single(Motor.BuscarTabelaByDescricao(BancoCentral.Tabela, "descricao", nome.Substring(6)).Rows);
            // Delete() and BuscarByCriterio() return delegates that are then called with the table
            // and with the criterion from CriterioCodigo for this one code.
            Assert.True(Motor.Delete()(BancoCentral.Tabela, Motor.CriterioCodigo(codigo.ToString())));
            Assert.Empty(Motor.BuscarByCriterio()(BancoCentral.Tabela, Motor.CriterioCodigo(codigo.ToString())).Rows);
            Assert.Equal(0, Motor.BuscarCodigoPelaDescricao(BancoCentral.Tabela, nome));
            // Pure helper checks: accented letters come back as plain letters, and an address
            // whose domain has no dot is rejected.
            Assert.Equal("Joao Agua", Motor.RetirarCaracteresEspeciais("João Água"));
            Assert.True(Motor.validarEmail("geral@empresa.co.ao"));
            Assert.False(Motor.validarEmail("geral@empresa"));
        }

        [Fact]
        public void LoginDeUmUtilizadorGravadoDefineOUtilizadorDaSessao()
        {
            // The space becomes a dot so the login name has none, e.g. "u.3f9a0c1b2d".
            string nome = Unico("u").Replace(' ', '.');
            // Senha is stored already encrypted with criptografar(..., true), while login is given
            // the plain text.
            var utilizador = new UsuarioCentral { Utilizador = nome, Nome = "TESTE " + nome, Senha = Criptografia.criptografar("s3nha", true) };
            // Profile code 1 is the one the session later reports as ADMINISTRADOR.
            utilizador.Perfil.Codigo = 1;
            int codigo = utilizador.Inserir();
            Assert.True(codigo > 0);
            try
            {
                // login() returns a delegate whose result is cast to KeyValuePair<bool, string>;
                // Key is the success flag. The wrong password is tried before the right one.
                Assert.False(((System.Collections.Generic.KeyValuePair<bool, string>)UsuarioCentral.login()(nome, "outra")).Key);
                Assert.True(((System.Collections.Generic.KeyValuePair<bool, string>)UsuarioCentral.login()(nome, "s3nha")).Key);
                // A successful login leaves the user's code and profile name in Motor's session
                // fields.
                Assert.Equal(codigo, Motor.UtilizadorCodigo);
                Assert.Equal("ADMINISTRADOR", Motor.UtilizadorPerfil);
                // The second argument is a code to compare against: with 0 the name is reported as
                // taken, and with the user's own code it is not.
                Assert.True(UsuarioCentral.VerificarNome(nome, 0));
                Assert.False(UsuarioCentral.VerificarNome(nome, codigo));
                Assert.Single(UsuarioCentral.BuscarListaUtilizadores(nome).Rows);
                Assert.False(UsuarioCentral.TemDocumentoPendente(codigo));
                var saida = new DocumentoSaidaCentral();
                // EntrarnoSistema fills Codigo on the new exit document, and reloading by that
                // code shows the user name was recorded.
                Assert.True(saida.EntrarnoSistema(nome, "s3nha"));
                Assert.Equal(nome, new DocumentoSaidaCentral(saida.Codigo).Get(0).Utilizador);
            }
            finally { UsuarioCentral.login()("admin", "admin"); }
        }

        [Fact]
        public void RegistoDeSenhaExpiradoOntemObrigaATrocarASenha()
        {
            string nome = Unico("u").Replace(' ', '.');
            Assert.True(new UsuarioCentral { Utilizador = nome, Nome = "TESTE A5", Senha = Criptografia.criptografar("s3nha", true) }.Inserir() > 0);
            UsuarioCentral.login()(nome, "s3nha");
            try
            {
                // Just after creation, with no password log row for the user, both checks return
                // true.
                Assert.True(UsuarioCentral.VerificarSenha());
                Assert.True(UsuarioCentral.RepositorSenha());
                // A log row dated tomorrow makes VerificarSenha false. Moving the same row to
                // yesterday turns it true again, which means a password change is required.
                var log = new LogUsuarioCentral { Senha = Criptografia.criptografar("s3nha", true), Data = DateTime.Now.AddDays(1) };
                Assert.True(log.Inserir());
                Assert.False(UsuarioCentral.VerificarSenha());
                log.Data = DateTime.Now.AddDays(-1);
                Assert.True(log.Actualizar());
                Assert.True(UsuarioCentral.VerificarSenha());
                // Only the date part is compared, because Data came from DateTime.Now and carries
                // a time of day.
                Assert.Equal(DateTime.Today.AddDays(-1), new LogUsuarioCentral(log.Codigo).Get(0).Data.Date);
            }
            finally { UsuarioCentral.login()("admin", "admin"); }
        }

        [Fact]
        public void DireitoDadoAUmPerfilPassaTemAcesso()
        {
            string descricao = Unico("CAIXA");
            Assert.True(new PerfilCentral { Descricao = descricao }.Inserir(false));
            // The profile is reloaded by its unique description so that perfil.Codigo holds the
            // stored code.
            var perfil = new PerfilCentral(Motor.BuscarCodigoPelaDescricao(PerfilCentral.Tabela, descricao)).Get();
            Assert.Equal(descricao, perfil.Descricao);
            // Module 1 is selected before GravarAcessos writes the access entries that GetParente
            // then looks up.
            Motor.Modulo = 1;
            Acessos.GravarAcessos();
            // GetParente gives the parent entry of the point-of-sale group. Granting that single
            // code gives the profile child rights such as Abrir_Caixa and Fechar_Caixa, as the
            // asserts below show.
            int posto = AcessoCentral.GetParente(Acessos.POSTOVENDA);
            Assert.True(posto > 0);
            Assert.False(AcessoCentral.TemAcesso(Acessos.POSTOVENDA, Acessos.Abrir_Caixa, perfil.Codigo));
            PerfilAcessoCentral.Check(perfil.Codigo, posto, true);
            // Dar o mesmo direito outra vez não deixa uma linha que sobreviva à retirada.
            PerfilAcessoCentral.Check(perfil.Codigo, posto, true);
            Assert.True(AcessoCentral.TemAcesso(Acessos.POSTOVENDA, Acessos.Abrir_Caixa, perfil.Codigo));
            Assert.True(PerfilAcessoCentral.Checked(perfil.Codigo, posto));
            var utilizador = new UsuarioCentral { Utilizador = Unico("u").Replace(' ', '.'), Nome = "TESTE A6", Senha = Criptografia.criptografar("s3nha", true) };
            utilizador.Perfil.Codigo = perfil.Codigo;
            Assert.True(utilizador.Inserir() > 0);
            // VerificarAcesso takes the login name and the plain password plus the right to check.
            // Fechar_Caixa is reached only through the parent posto that was granted.
            Assert.True(UsuarioCentral.VerificarAcesso(utilizador.Utilizador, "s3nha", Acessos.POSTOVENDA, Acessos.Fechar_Caixa));
            Assert.True(UsuarioCentral.VerificarPerfil(perfil.Codigo));
            PerfilAcessoCentral.Check(perfil.Codigo, posto, false);
            // A single revoke after the double grant is enough to make TemAcesso false.
            Assert.False(AcessoCentral.TemAcesso(Acessos.POSTOVENDA, Acessos.Abrir_Caixa, perfil.Codigo));
            Assert.True(perfil.Eliminar());
            // After Eliminar, loading the old code yields an object with Codigo 0, which is how a
            // missing row shows up.
            Assert.Equal(0, new PerfilCentral(perfil.Codigo).Get().Codigo);
        }

        [Fact]
        public void CarregarEmpresaGravadaPreencheMotorEmpresa()
        {
            ComEmpresaNova(nif =>
            {
                Assert.Equal(nif, Motor.Empresa.Nif);
                // A newly inserted company comes back with identifier "T".
                Assert.Equal("T", Motor.Empresa.Identificador);
                Assert.False(Motor.NaoTemEmpresa());
                // VerificarNif is true when a NIF is free: the new company's NIF is taken, while
                // an unused one passes.
                Assert.False(EmpresaCentral.VerificarNif(nif));
                Assert.True(EmpresaCentral.VerificarNif("5000000000"));
                string identificador = Unico("F");
                // The branch is inserted while the new company is loaded, and its Empresa must
                // resolve to that company's NIF.
                Assert.True(new FilialCentral { Descricao = "FILIAL", Identificador = identificador, status = 1 }.Inserir());
                Assert.True(FilialCentral.VerificarIdentificador(identificador, 0));
                var filial = new FilialCentral(Motor.GetCodigoPelaClausula(FilialCentral.Tabela, "Identificador='" + identificador + "'")).Get(1);
                Assert.Equal(nif, filial.Empresa.Nif);
            });
            // The module row is inserted after ComEmpresaNova has reloaded the previous company.
            string modulo = Unico("MODULO");
            Assert.True(new ModuloCentral { Descricao = modulo, Status = 1 }.Inserir());
            Assert.Equal(modulo, new ModuloCentral(Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, modulo)).Get().Descricao);
        }

        [Fact]
        public void ComOIdioma2ODicionarioDaRotulosEmIngles()
        {
            // The whole machine configuration is saved and restored in finally, because switching
            // Idioma changes Dicionario output for every later test.
            ConfiguracaoMaquinaCentral anterior = Motor.ConfiguracaoMaquina;
            try
            {
                var maquina = new ConfiguracaoMaquinaCentral().Get();
                // Idioma code 2 is the language whose description is "INGLÊS". The saved
                // configuration is reloaded and assigned to Motor so that Dicionario uses it.
                maquina.Idioma.Codigo = 2;
                maquina.Ticket = "TICKET";
                Assert.True(maquina.Inserir() > 0);
                Motor.ConfiguracaoMaquina = new ConfiguracaoMaquinaCentral().Get();
                Assert.Equal("INGLÊS", Motor.ConfiguracaoMaquina.Idioma.Get().Descricao);
                Assert.Equal("Password", Dicionario.Idioma("Senha"));
                // Text with no dictionary entry comes back unchanged.
                Assert.Equal("Texto sem tradução", Dicionario.Idioma("Texto sem tradução"));
                Assert.True(new ModeloFaturaCentral { Descricao = Unico("MODELO") }.Inserir());
            }
            finally { Motor.ConfiguracaoMaquina = anterior; }
        }

        [Fact]
        public void GetCodigoConfiguracaoEnpresaAchaAConfiguracaoDeVendaGravada()
        {
            ComEmpresaNova(nif =>
            {
                // A new company has no sales configuration yet, so the lookup gives 0.
                Assert.Equal(0, ConfiguracaoVendaCentral.GetCodigoConfiguracaoEnpresa());
                int codigo = new ConfiguracaoVendaCentral { Nota = "NOTA " + nif, Via = 2 }.Inserir();
                Assert.True(codigo > 0);
                Assert.Equal(codigo, ConfiguracaoVendaCentral.GetCodigoConfiguracaoEnpresa());
                // Get(0) on a default object loads the current company's row, which Via 2
                // confirms.
                Assert.Equal(2, new ConfiguracaoVendaCentral().Get(0).Via);
            });
        }

        [Fact]
        public void CadaSectorGuardaASuaConfiguracao()
        {
            ComEmpresaNova(nif =>
            {
                // Each sector's Inserir returns the new code, and that code must equal what the
                // sector's own lookup finds for the current company. Taxa 14 and Dias 5 are then
                // read back to confirm that values survive the round trip.
                Assert.Equal(new ConfiguracaoEmpresaCentral { Nome = nif }.Inserir(), ConfiguracaoEmpresaCentral.GetCodigoConfiguracaoEnpresa());
                Assert.Equal(new ConfiguracaoFinanceiraCentral { Taxa = 14 }.Inserir(), ConfiguracaoFinanceiraCentral.GetCodigoConfiguracaoEnpresa());
                Assert.Equal(new ConfiguracaoHoteleiraCentral { Entrada = "12:00", Saida = "11:00" }.Inserir(), ConfiguracaoHoteleiraCentral.GetCodigoConfiguracaoEnpresa());
                Assert.Equal(new ConfiguracoesHospitalarCentral { Intervalo = 30 }.Inserir(), ConfiguracoesHospitalarCentral.GetCodigoConfiguracaoEnpresa());
                Assert.Equal(new ConfiguracaoEventoCentral { Hora = 2 }.Inserir(), ConfiguracaoEventoCentral.GetCodigoConfiguracaoEnpresa());
                Assert.Equal(new ConfiguracoesEscolarCentral { Dias = 5 }.Inserir(), ConfiguracoesEscolarCentral.GetCodigoConfiguracaoEnpresa());
                var contrato = new ConfiguracoesContratoCentral { Dias = 10 };
                Assert.Equal(contrato.Inserir(), ConfiguracoesContratoCentral.GetCodigoConfiguracaoEmpresa());
                Assert.Equal(14.0, new ConfiguracaoFinanceiraCentral().Get(0).Taxa);
                Assert.Equal(5, new ConfiguracoesEscolarCentral().Get(0).Dias);
            });
            // These inserts run after the previous company has been reloaded.
            int oficina = new ConfiguracaoOficinaCentral { Nota = "NOTA OFICINA" }.Inserir();
            Assert.True(oficina > 0);
            // Numa base de dados que não se chama trunfo.
            string endereco = Unico("geral").Replace(' ', '.') + "@empresa.ao";
            int email = new EmailConfigCentral { Hostname = "smtp.empresa.ao", Email = endereco, Porta = 587 }.Inserir();
            Assert.Equal(endereco, new EmailConfigCentral(email).Get().Email);
            string armazem = Unico("ARMAZEM");
            Assert.True(new ArmazemCentral { Descricao = armazem }.Inserir());
            var regra = new ConfiguracaoArmazemCentral { Alertar = 1, NaoVender = 1 };
            // The rule points at the warehouse by the code of its unique description. The search
            // by that code must then return exactly this one rule.
            regra.Armazem.Codigo = Motor.BuscarCodigoPelaDescricao(ArmazemCentral.Tabela, armazem);
            Assert.True(regra.Inserir());
            Assert.Single(ConfiguracaoArmazemCentral.BuscarConfiguracaoArmazemArmazem(regra.Armazem.Codigo).Rows);
        }

        [Fact]
        public void RestauroDeUmaCopiaRepoeUmaLinhaApagadaDepois()
        {
            // The backup settings are loaded, pointed at a unique .sql file in the temp folder,
            // marked automatic and saved. BackupAutomarico is then given the path read back from
            // the stored row.
            var copia = new ConfiguracaoCopiaSegurancaCentral().Get();
            copia.Caminho = Path.Combine(Path.GetTempPath(), Unico("synevo").Replace(' ', '_') + ".sql");
            copia.Automatico = 1;
            Assert.True(copia.Inserir() > 0);
            string nome = Unico("BANCO");
            Assert.True(new BancoCentral { Descricao = nome }.Inserir());
            Motor.BackupAutomarico(new ConfiguracaoCopiaSegurancaCentral().Get().Caminho);
            Assert.True(File.Exists(copia.Caminho));
            // The bank row is deleted after the backup was written, so only the restore can bring
            // it back.
            Assert.True(Motor.Delete()(BancoCentral.Tabela, "descricao='" + nome + "'"));
            Assert.Equal(0, Motor.BuscarCodigoPelaDescricao(BancoCentral.Tabela, nome));
            Assert.True(Motor.Restauro(copia.Caminho));
            Assert.True(Motor.BuscarCodigoPelaDescricao(BancoCentral.Tabela, nome) > 0);
            // The backup file is removed from the temp folder once the restore has been checked.
            File.Delete(copia.Caminho);
        }

        [Fact]
        public void Licenca_VerificarUltimoAcessoRecusaORelogioAtrasado()
        {
            VersaoCentral versao = PrimeiraVersao();
            // UltimoAcesso holds an encrypted MySQL datetime text. A last access dated tomorrow
            // means the clock is behind it, which VerificarUltimoAcesso refuses; a date of
            // yesterday passes.
            versao.UltimoAcesso = Criptografia.criptografar(Motor.GetDataTimeMysql(DateTime.Now.AddDays(1)), true);
            Assert.True(versao.Actulizar(false));
            Assert.False(VersaoCentral.VerificarUltimoAcesso());
            versao.UltimoAcesso = Criptografia.criptografar(Motor.GetDataTimeMysql(DateTime.Now.AddDays(-1)), true);
            Assert.True(versao.Actulizar(false));
            Assert.True(VersaoCentral.VerificarUltimoAcesso());
        }

        [Fact]
        public void Motor_CalcularExpressaoSubtraiDaEsquerdaParaADireita()
        {
            // "5-3-1" gives 1, so subtraction runs left to right: (5-3)-1 and not 5-(3-1)=3.
            // "5-3*2" gives -1, so * binds tighter, and "4.5-2" shows a dot is read as the decimal
            // separator.
            Assert.Equal(1.0, (double)Motor.calcularExpressao("5-3-1"));
            Assert.Equal(-1.0, (double)Motor.calcularExpressao("5-3*2"));
            Assert.Equal(2.5, (double)Motor.calcularExpressao("4.5-2"));
        }

        /// <summary>
        /// Runs Iniciar.exe under mono from the test's base folder with the given arguments and
        /// working directory. It returns the exit code together with stdout and stderr joined.
        /// </summary>
        private static int Iniciar(string pasta, string argumentos, out string saida)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Iniciar.exe") + "\" " + argumentos)
            {
                WorkingDirectory = pasta, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            using (var p = Process.Start(info))
            {
                // Both streams are read asynchronously before waiting, so a child that fills one
                // pipe cannot block while the test waits for it to exit.
                var saidaNormal = p.StandardOutput.ReadToEndAsync();
                var erros = p.StandardError.ReadToEndAsync();
                // Waits up to 180000 ms (three minutes) and then kills the child. If it still has
                // not exited, -1 is returned in place of an exit code.
                if (!p.WaitForExit(180000)) p.Kill();
                saida = saidaNormal.Result + erros.Result;
                return p.HasExited ? p.ExitCode : -1;
            }
        }

        [Fact]
        public void Inicio_EntraComOAdministradorERecusaUmaSenhaErrada()
        {
            // A separate database, named after the test database plus "_inicio", is dropped first
            // so the first run starts from nothing.
            string banco = Definicoes.BancoDadosNome + "_inicio";
            Motor.Conexao.Update("DROP DATABASE IF EXISTS " + banco);
            string pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Unico("inicio").Replace(' ', '_'))).FullName;
            // The database name is written encrypted into the working folder under the file name
            // that Motor.ConfiguracaoServidor.BancoDados gives, which directs Iniciar.exe to that
            // database.
            File.WriteAllText(Path.Combine(pasta, Motor.ConfiguracaoServidor.BancoDados), Criptografia.criptografar(banco, true));
            // The first run, with admin/admin, must create its way through the empty database,
            // exit 0, and report the administrator and no company.
            Assert.Equal(0, Iniciar(pasta, "admin admin", out string saida));
            Assert.Contains("Utilizador: ADMINISTRADOR (admin)", saida);
            Assert.Contains("Nenhuma empresa registada.", saida);
            // A second run on the now existing database must also exit 0. The IsencaoIva table,
            // qualified with the database name, has rows afterwards.
            Assert.Equal(0, Iniciar(pasta, "admin admin", out saida));
            Assert.NotEmpty(Motor.Conexao.Select("SELECT codigo FROM " + banco + "." + NPSolucoes.Constante.Tabela.IsencaoIva).Rows);
            // A wrong password must give a non-zero exit code and the message that asks the user
            // to check the data.
            Assert.NotEqual(0, Iniciar(pasta, "admin errada", out saida));
            Assert.Contains("Verifique os dados inseridos", saida);
            // Um último acesso amanhã: o relógio foi atrasado.
            string amanha = Criptografia.criptografar(Motor.GetDataTimeMysql(DateTime.Now.AddDays(1)), true);
            // Writes the value into every version row of the startup database (codigo>0),
            // qualified with the database name.
            Assert.True(Motor.Conexao.Update(banco + "." + VersaoCentral.Tabela, new[] { VersaoCentral.Campos.UltimoAcesso }, new object[] { amanha }, "codigo>0"));
            Assert.NotEqual(0, Iniciar(pasta, "admin admin", out saida));
            // With the clock check failing, the run stops before any login line is printed.
            Assert.DoesNotContain("Utilizador:", saida);
        }
    }
}
