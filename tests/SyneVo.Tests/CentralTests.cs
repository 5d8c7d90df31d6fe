/*
 * Integration tests for the remote central database, reached through the Motor methods whose names
 * end in Remoto and through the Central entity classes. The constructor seeds the remote database
 * once per test process and logs in as admin before every test. Tests create their own rows with
 * Unico names so that they do not collide with seeded rows or earlier runs. Helpers create
 * partners, log in as a partner, find codes by description and take the newest matching row. A
 * partner login changes Motor's remote-user state, and the next test's constructor resets it to
 * admin.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using NPSolucoes;
using SyneVo.Escolar;
using SyneVo.Remoto;
using NPSolucoes.Sistema;
using SyneVo.Sistema;
using Xunit;
using Modulos = NPSolucoes.Constante.Modulos;
using Tabela = NPSolucoes.Constante.Tabela;

namespace SyneVo.Tests
{
    /// <summary>
    /// Central remota: a base de dados do fornecedor (aqui <c>&lt;bd&gt;_remoto</c>): licenças,
    /// parceiros, anúncios, agendamentos de técnicos, serviço de mensagens e compromissos.
    /// </summary>
    public class CentralTests : TesteBaseDados
    {
        /// <summary>
        /// Static, so the seeding in the constructor runs for the first test instance only, even
        /// though xUnit builds a new instance for each test.
        /// </summary>
        private static bool semeada;

        /// <summary>
        /// Seeding happens once, but the admin login repeats for every test because some tests log
        /// in as a partner and leave Motor's remote user set to that partner.
        /// </summary>
        public CentralTests()
        {
            if (!semeada) BdGeradorRemoto.Executar();
            semeada = true;
            Assert.True(UsuarioCentral.loginNP("admin", "admin"));
        }


        /// <summary>
        /// Looks up a code by description in the remote tables. Tests use it both for seeded rows,
        /// such as LUANDA or MENSAL, and for rows they have just inserted under a Unico
        /// description.
        /// </summary>
        private static int Codigo(string tabela, string descricao) => Motor.GetCodigoPelaDescricaoRemoto(tabela, descricao);


        /// <summary>
        /// Returns the highest codigo among rows that match criterio, which is the row most
        /// recently inserted by the calling test. Rows[0] throws if nothing matches, and criterio
        /// is pasted into the SQL text as it stands.
        /// </summary>
        private static int Ultimo(string tabela, string criterio) =>
            Conversor.GetNumero(Motor.BuscarTabela_com_CriterioRemoto(tabela, criterio + " order by codigo desc").Rows[0]["codigo"]);

        /// <summary>
        /// Creates a partner entity (Parceiro = 1) with a unique NIF in the seeded province LUANDA,
        /// and returns its code. Inserir returns the new code, so the assertion catches a failed
        /// insert.
        /// </summary>
        private static int Parceiro(string nome)
        {
            var entidade = new EntidadeRemotaCentral { Nome = nome, Contribuinte = Unico("NIF"), Telefone1 = "923000000", Parceiro = 1 };
            entidade.Provincia.Codigo = Codigo(Tabela.Provincia, "LUANDA");
            int codigo = entidade.Inserir();
            Assert.True(codigo > 0);
            return codigo;
        }

        /// <summary>
        /// Creates a user with the PARCEIROS profile tied to the given partner, then logs in as
        /// that user. After this call, Motor's remote user, profile and entity are the partner's
        /// until the next test's constructor logs admin back in.
        /// </summary>
        private static void EntrarComoParceiro(int codParceiro)
        {
            // Spaces in the Unico value are turned into dots so the login is a single token.
            string login = Unico("parceiro").Replace(" ", ".");
            // The password is stored encrypted, while loginNP takes the plain text "segredo". The
            // login only succeeds if loginNP encrypts the same way.
            var utilizador = new UsuarioRemotoCentral { Utilizador = login, Nome = login, Senha = Criptografia.criptografar("segredo", true) };
            utilizador.Perfil.Codigo = Codigo(PerfilCentral.Tabela, NPSolucoes.Constante.Perfil.PARCEIROS);
            utilizador.Entidade.Codigo = codParceiro;
            Assert.True(utilizador.Inserir() > 0);
            Assert.True(UsuarioCentral.loginNP(login, "segredo"));
        }

        [Fact]
        public void CriarTabelasRemotaESemearDuasVezes()
        {
            // Creating the tables and seeding twice checks that seeding does not duplicate rows.
            // Exactly ten licences carry the seeded descriptions, and FORMAÇÃO appears once.
            Controller.CriarTabelasRemota();
            BdGeradorRemoto.Executar();
            BdGeradorRemoto.Executar();
            string[] semeadas = { "SEMANAL", "QUINZINAL", "MENSAL", "TRIMESTRAL", "SEMESTRAL", "ANUAL", "PACOTE 10", "PACOTE 30", "PACOTE 50", "PACOTE 100" };
            Assert.Equal(10, Linhas(Motor.BuscarTabelaRemoto(LicencaCentral.Tabela)).Count(r => semeadas.Contains(r["Descricao"].ToString())));
            // Cada serviço semeado aparece uma vez.
            Assert.Single(Motor.BuscarTabela_com_CriterioRemoto(Tabela.Servicos, "descricao='FORMAÇÃO'").Rows);
        }

        [Fact]
        public void LigacaoVersaoEDescricoesDaCentral()
        {
            // ConectaRemoto(false) must open the central connection, and the central must report
            // MySQL as its engine.
            Assert.True(Motor.ConectaRemoto(false));
            Assert.Equal(NPSolucoes.Constante.SGBD.MySQL, Motor.SQLBBDREMOTO());
            Assert.True(Motor.VerificarInternet());
            // "SELECT GETDATE()" só corre em SQL Server: na central MariaDB não há data.
            Assert.Equal(default(DateTime), Motor.getDataActualRemoto());

            // The stored version is forced to 99, then ActualizarVersaoBDRemota and
            // GetVersaoBDRemoto are called. The test expects Motor.VersaoBdRemoto to come back
            // equal to App.VersaoBDRemoto, not 99.
            var versao = new VersaoCentral(1).Get(true);
            versao.Versao = 99;
            Assert.True(versao.Actulizar(true));
            Motor.ActualizarVersaoBDRemota();
            Motor.GetVersaoBDRemoto();
            Assert.Equal(App.VersaoBDRemoto, Motor.VersaoBdRemoto);

            // BuscarCodigoPelaDescricaoRemota and GetCodigoPelaDescricaoRemoto must agree on the
            // seeded AGENDADO state.
            int agendado = Motor.BuscarCodigoPelaDescricaoRemota(Tabela.Estado, "AGENDADO");
            Assert.True(agendado > 0);
            Assert.Equal(agendado, Codigo(Tabela.Estado, "AGENDADO"));
            Assert.Equal("AGENDADO", new EstadoRemotoCentral(agendado).Get().Descricao);
            Assert.Equal(Modulos.Hoteleiro, new ModuloCentral(Codigo(ModuloCentral.Tabela, Modulos.Hoteleiro)).GetRemoto().Descricao);

            // The province and the form get Unico descriptions so that each run inserts a new row
            // and reads that same row back by code.
            var provincia = new ProvinciaRemotaCentral { Descricao = Unico("PROVINCIA") };
            Assert.True(provincia.Inserir());
            Assert.Equal(provincia.Descricao, new ProvinciaRemotaCentral(provincia.Codigo).Get().Descricao);
            string forma = Unico("PRESENCIAL");
            Assert.True(new FormaRemotaCentral { Descricao = forma }.Inserir());
            Assert.Equal(forma, new FormaRemotaCentral(Codigo(Tabela.Forma, forma)).Get().Descricao);
        }

        [Fact]
        public void PrecoMensalLidoDeVolta()
        {
            // A price of 50000 for the seeded MENSAL licence and the Facturacao module. Other runs
            // may leave rows with the same price, so Ultimo picks the newest one.
            var preco = new PrecoRemotoCentral { Preco = 50000, Quantidade = 1 };
            preco.Licenca.Codigo = Codigo(LicencaCentral.Tabela, "MENSAL");
            preco.Modulo.Codigo = Codigo(ModuloCentral.Tabela, Modulos.Facturacao);
            Assert.True(preco.Inserir());
            // Get(1) fills the linked Licenca and Modulo objects. MENSAL comes back with Qtdade 30
            // from the seed data.
            var lido = new PrecoRemotoCentral(Ultimo(PrecoRemotoCentral.Tabela, "preco=50000")).Get(1);
            Assert.Equal(50000, lido.Preco);
            Assert.Equal("MENSAL", lido.Licenca.Descricao);
            Assert.Equal(30, lido.Licenca.Qtdade);
            Assert.Equal(Modulos.Facturacao, lido.Modulo.Descricao);
        }

        [Fact]
        public void LicencaReferenciaEFormaDePagamento()
        {
            // Status is written as 0 but read back as 1, so Inserir on these tables stores an
            // active status whatever the caller set. The ReferenciaCentral check below pins the
            // same behaviour.
            var licenca = new LicencaCentral { Descricao = Unico("BIMESTRAL"), Qtdade = 60, Preco = 1000, Status = 0 };
            Assert.True(licenca.Inserir());
            var lida = new LicencaCentral(Codigo(LicencaCentral.Tabela, licenca.Descricao)).Get();
            Assert.Equal(60, lida.Qtdade);
            Assert.Equal(1, lida.Status);

            var referencia = new ReferenciaCentral { Descricao = Unico("REF"), Status = 0 };
            Assert.True(referencia.Inserir());
            Assert.Equal(1, new ReferenciaCentral(Codigo(ReferenciaCentral.Tabela, referencia.Descricao)).Get().Status);

            // Reads the seeded form of payment PAGAMENTO POR REFERÊNCIA and checks its Entidade
            // and Referencia fields against fixed strings.
            var porReferencia = new FormaPagamentoRemotoCentral(Codigo(FormaPagamentoRemotoCentral.Tabela, "PAGAMENTO POR REFERÊNCIA")).Get();
            Assert.Equal("00000", porReferencia.Entidade);
            Assert.Equal("000000000", porReferencia.Referencia);
        }

        [Fact]
        public void ChaveInventadaERecusadaESemActivacaoNestaMaquina()
        {
            // VerificarLicenca returns 0 for a key string that was never issued. With no
            // activation stored for this machine, both lookups of its own licence return empty
            // tables.
            Assert.Equal(0, LicencaCentral.VerificarLicenca("123456123456789000011"));
            Assert.Empty(CertificacaoActivaCental.RecuperarMinhaLinceca().Rows);
            Assert.Empty(CertificacaoActivaCental.RecuperarMinhaLincecaEmpresa().Rows);
        }

        [Fact]
        public void CertificacaoEActivacoesDoParceiro()
        {
            int parceiro = Parceiro(Unico("PARCEIRO K3"));
            var referencia = new ReferenciaCentral { Descricao = Unico("REF") };
            Assert.True(referencia.Inserir());
            // A certification for the current module (Motor.Modulo) on the MENSAL licence, tied to
            // a new reference and a new partner. Get(1) below loads the related licence and
            // reference descriptions.
            var certificacao = new CertificacaoCentral { Descricao = Unico("CERTIFICADO"), Ano = 2026, Preco = 1000 };
            certificacao.Modulo.Codigo = Motor.Modulo;
            certificacao.Licenca.Codigo = Codigo(LicencaCentral.Tabela, "MENSAL");
            certificacao.Referencia.Codigo = Codigo(ReferenciaCentral.Tabela, referencia.Descricao);
            certificacao.Entidade.Codigo = parceiro;
            Assert.True(certificacao.Inserir());
            int codigo = Codigo(CertificacaoCentral.Tabela, certificacao.Descricao);
            var lida = new CertificacaoCentral(codigo).Get(1);
            Assert.Equal("MENSAL", lida.Licenca.Descricao);
            Assert.Equal(referencia.Descricao, lida.Referencia.Descricao);
            Assert.Equal(1, lida.status);

            string maquina = Unico("MAQUINA");
            // Two activations of the same certification, each with a unique TrunfoB. The second
            // has Vencimento ten days ahead, which puts it in the renewal lists checked at the
            // end.
            var activa = new CertificacaoActivaCental { Descricao = "LOJA K3", Provincia = "LUANDA", TrunfoB = maquina };
            activa.certifica.Codigo = codigo;
            Assert.True(activa.Inserir());
            var renovar = new CertificacaoActivaCental { Descricao = "LOJA K3 RENOVAR", TrunfoB = Unico("MAQUINA"), Vencimento = DateTime.Today.AddDays(10) };
            renovar.certifica.Codigo = codigo;
            Assert.True(renovar.Inserir());
            // Ultimo on trunfob finds the first activation's code, because its machine value is
            // unique.
            int codActiva = Ultimo(CertificacaoActivaCental.Tabela, "trunfob='" + maquina + "'");
            Assert.Equal(maquina, new CertificacaoActivaCental(codActiva).Get().TrunfoB);

            // The partner owns one certification and has two activations. The date window from
            // yesterday to tomorrow returns both, because both were inserted today. The total
            // across all partners is only bounded below, since earlier tests and runs also add
            // activations.
            Assert.Contains(Linhas(LicencaCentral.GetLicencaValidas(parceiro)), r => Conversor.GetNumero(r[0]) == codigo);
            Assert.Single(LicencaCentral.GetLicencaValidasParceiro(parceiro).Rows);
            Assert.Equal(1, LicencaCentral.getTotalLicencaParceiro(parceiro));
            Assert.Equal(2, LicencaCentral.getLicencaActivadasParceiro(parceiro));
            Assert.True(LicencaCentral.getTotalLicencaActivadasParceiro() >= 2);
            Assert.Equal(2, LicencaCentral.getLicencaActivadas(parceiro, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1)).Rows.Count);
            Assert.Contains(Linhas(LicencaCentral.getLicencaActivadas(parceiro)), r => r["Descricao"].ToString() == "LOJA K3");
            Assert.Contains(Linhas(LicencaCentral.getLicencaActivadasRenovar()), r => Conversor.GetNumero(r["codigo"]) == codActiva);
            Assert.Contains(Linhas(LicencaCentral.GetLicencasPorRenovar()), r => r["Descricao"].ToString() == "LOJA K3 RENOVAR");
        }

        [Fact]
        public void SemLinhaTrunfoClasseNaoHaDias()
        {
            // With no TrunfoClasse row for the module, MostrarDias and TotalDiaLicenca both return
            // 0 instead of failing.
            Assert.Equal(0, TrunfoClasseCentral.MostrarDias(Motor.Modulo));
            Assert.Equal(0, TrunfoClasseCentral.TotalDiaLicenca(Motor.Modulo));
        }

        [Fact]
        public void LinhaDeOutroNifNaoContaDias()
        {
            // Inserts a row for the module with TrunfoB as the encrypted 999999999 and TrunfoE as
            // the encrypted 30. The day counts must stay at 0 for this row.
            var linha = new TrunfoClasseCentral { TrunfoA = Motor.Modulo, TrunfoB = "999999999".Encriptar(false), TrunfoE = "30".Encriptar(false) };
            Assert.True(linha.Inserir());
            // The row is read back with the local BuscarTabela_com_Criterio, not the remote
            // variant, and matched on the encrypted TrunfoB stored in it.
            int codigo = Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(TrunfoClasseCentral.Tabela, "trunfob='" + linha.TrunfoB + "' order by codigo desc").Rows[0]["codigo"]);
            Assert.Equal(linha.TrunfoE, new TrunfoClasseCentral(codigo).Get().TrunfoE);
            Assert.Equal(0, TrunfoClasseCentral.MostrarDias(Motor.Modulo));
            Assert.Equal(0, TrunfoClasseCentral.TotalDiaLicenca(Motor.Modulo));
        }

        [Fact]
        public void AdministradorEntraNaCentral()
        {
            // The seeded admin user maps to the ADMINISTRADOR profile with code 1 and to an entity
            // named ADMINISTRADOR. A wrong password makes loginNP return false.
            Assert.True(UsuarioCentral.loginNP("admin", "admin"));
            Assert.Equal(NPSolucoes.Constante.Perfil.ADMINISTRADOR, Motor.UtilizadorPerfilRemoto);
            Assert.Equal(1, Motor.UtizadorCodPerfilRemoto);
            Assert.Equal("ADMINISTRADOR", Motor.UtilizadorRemoto.entidadeRemota.Nome);
            Assert.False(UsuarioCentral.loginNP("admin", "errada"));
        }

        [Fact]
        public void ParceiroEmpresaPerfilEGrauNaCentral()
        {
            string nome = Unico("PARCEIRO K5");
            int parceiro = Parceiro(nome);
            // Get(0) reads the partner back with status 1, although Parceiro never set a status.
            // ListarParceiro takes a raw SQL condition.
            var entidade = new EntidadeRemotaCentral(parceiro).Get(0);
            Assert.Equal(nome, entidade.Nome);
            Assert.Equal(1, entidade.status);
            Assert.Single(EntidadeRemotaCentral.ListarParceiro("Entidades.Codigo=" + parceiro).Rows);

            // The company gets the local company's NIF, and BuscarCodEmpresaRemota is expected to
            // return this company's code. ListarEmpresas joins the province name into the
            // Provincia column.
            var empresa = new EmpresaRemotoCentral { Nif = Motor.Empresa.Nif, Descricao = Unico("EMPRESA K5"), CodEntidade = parceiro, CodProvincia = Codigo(Tabela.Provincia, "LUANDA") };
            int codEmpresa = empresa.Inserir();
            Assert.Equal(empresa.Descricao, new EmpresaRemotoCentral(codEmpresa).Get(0).Descricao);
            Assert.Equal(codEmpresa, EmpresaRemotoCentral.BuscarCodEmpresaRemota());
            Assert.Equal("LUANDA", EmpresaRemotoCentral.ListarEmpresas(" where Empresas.Codigo=" + codEmpresa).Rows[0]["Provincia"]);

            // From here on, Motor's remote-user fields describe the partner's user. Their code
            // feeds the UsuarioRemotoCentral and UsuarioCentral lookups below.
            EntrarComoParceiro(parceiro);
            Assert.Equal(parceiro, Motor.UtilizadorCodEntidadeRemoto);
            Assert.Equal(NPSolucoes.Constante.Perfil.PARCEIROS, Motor.UtilizadorPerfilRemoto);
            int codUtilizador = Motor.UtilizadorCodigoRemoto;
            Assert.Equal(Motor.UtilizadorLoginRemoto, new UsuarioRemotoCentral(codUtilizador).Get(0).Utilizador);
            Assert.Equal(codUtilizador, new UsuarioRemotoCentral().GetByCodEntidade(0, parceiro).Codigo);
            // GetRemoto(0) loads the central row. ActualizarRemoto returns a positive count, and
            // GetRemoto(1) shows the new name.
            var remoto = new UsuarioCentral(codUtilizador).GetRemoto(0);
            remoto.Nome = "NOME NOVO";
            Assert.True(remoto.ActualizarRemoto() > 0);
            Assert.Equal("NOME NOVO", new UsuarioCentral(codUtilizador).GetRemoto(1).Nome);

            var perfil = new PerfilCentral { Descricao = Unico("PERFIL") };
            // Inserir(true) writes the profile and the grade to the central database. GetRemoto
            // reads them back from there.
            Assert.True(perfil.Inserir(true));
            Assert.Equal(perfil.Descricao, new PerfilCentral(Codigo(PerfilCentral.Tabela, perfil.Descricao)).GetRemoto().Descricao);
            var grau = new GrauCentral { Descricao = Unico("GRAU") };
            Assert.True(grau.Inserir(true));
            var remota = new GrauCentral(Codigo(GrauCentral.Tabela, grau.Descricao)).GetRemoto();
            Assert.Equal(grau.Descricao, remota.Descricao);
            // Gravar de novo no central muda a linha do central.
            remota.Descricao = Unico("GRAU");
            Assert.True(remota.Inserir(true));
            Assert.Equal(remota.Descricao, new GrauCentral(remota.Codigo).GetRemoto().Descricao);
        }

        [Fact]
        public void DividasAbertasDoParceiroSomam()
        {
            // Two open debts of 100 and 50 and one debt of 30 with status 1.
            // BuscarPendentePorParceiro sums only the open ones, 100 + 50 = 150, and
            // BuscarPendentes lists those two rows.
            int parceiro = Parceiro(Unico("PARCEIRO K6"));
            foreach (double valor in new[] { 100.0, 50.0 })
            {
                var divida = new PendenteParceitoCentral { Descricao = "MENSALIDADE", Valor = valor, Data = DateTime.Today };
                divida.Entidade.Codigo = parceiro;
                Assert.True(divida.Inserir() > 0);
            }
            var paga = new PendenteParceitoCentral { Descricao = "PAGA", Valor = 30, status = 1 };
            paga.Entidade.Codigo = parceiro;
            Assert.True(paga.Inserir() > 0);
            Assert.Equal(150, PendenteParceitoCentral.BuscarPendentePorParceiro(parceiro));
            Assert.Equal(2, PendenteParceitoCentral.BuscarPendentes(parceiro).Rows.Count);
        }

        [Fact]
        public void SolicitacoesDeAcessoEDeTrocaDeParceiro()
        {
            string numero = Unico("PEDIDO");
            // A request keyed by a unique Numero and carrying user code 7. VerificarSolicitacoes
            // must then report that requests exist, and BuscarCodigoUsuario must return 7 for that
            // number.
            var pedido = new SolicitacaoCentral { Empresa = Motor.Empresa.Descricao, Nif = Motor.Empresa.Nif, Numero = numero, Usuario = "SUPORTE", CodigoUsuario = 7, status = 0, Pago = 1 };
            Assert.True(pedido.Inserir());
            Assert.True(SolicitacaoCentral.VerificarSolicitacoes());
            Assert.Contains(numero, SolicitacaoCentral.BuscarListaSolicitacoes());
            Assert.Equal(7, SolicitacaoCentral.BuscarCodigoUsuario(numero));
            // Read back by code, Pago is 0 even though 1 was written. After Actualizar, the number
            // no longer appears in BuscarListaSolicitacoes.
            var lido = new SolicitacaoCentral(SolicitacaoCentral.BuscarCodigoSolicitacao(numero)).Get(0);
            Assert.Equal(0, lido.Pago);
            lido.status = 0;
            Assert.True(lido.Actualizar());
            Assert.DoesNotContain(numero, SolicitacaoCentral.BuscarListaSolicitacoes());

            string nome = Unico("PARCEIRO NOVO");
            // A partner-change request for a new partner and a new company. It is found in
            // BuscarSolitacao by the partner's unique name, which must match exactly one row.
            var troca = new SolicitacaoTrocaParceiroCentral { Data = DateTime.Today, Aprovado = 1 };
            troca.Entidade.Codigo = Parceiro(nome);
            troca.Empresa.Codigo = new EmpresaRemotoCentral { Nif = Unico("NIF"), Descricao = Unico("EMPRESA K6") }.Inserir();
            Assert.True(troca.Inserir() > 0);
            DataRow linha = Linhas(SolicitacaoTrocaParceiroCentral.BuscarSolitacao()).Single(r => r["Nome"].ToString() == nome);
            // Aprovado reads back as 0 though 1 was written. Setting Central to 1 and calling
            // Actualizar removes the request from BuscarSolitacao.
            var lida = new SolicitacaoTrocaParceiroCentral(linha["Codigo"]).Get(0);
            Assert.Equal(0, lida.Aprovado);
            lida.Central = 1;
            Assert.True(lida.Actualizar() > 0);
            Assert.DoesNotContain(Linhas(SolicitacaoTrocaParceiroCentral.BuscarSolitacao()), r => r["Nome"].ToString() == nome);
        }

        [Fact]
        public void AnuncioDeHojeVemComAImagem()
        {
            // A 4×3 ad dated now and a 2×2 ad dated yesterday. VerAnuncio must return only rows
            // dated today, so the last row is expected to be the 4-pixel-wide image stored here,
            // with status 1.
            var foto = new Bitmap(4, 3);
            foto.SetPixel(0, 0, Color.Red);
            Assert.True(new AnuncioRemotoCentral { Foto = foto, Data = DateTime.Now }.Inserir());
            Assert.True(new AnuncioRemotoCentral { Foto = new Bitmap(2, 2), Data = DateTime.Now.AddDays(-1) }.Inserir());
            DataRow[] hoje = Linhas(AnuncioRemotoCentral.VerAnuncio());
            Assert.NotEmpty(hoje);
            Assert.All(hoje, r => Assert.Equal(DateTime.Today, Conversor.GetDate(r["Data"])));
            var lido = new AnuncioRemotoCentral(hoje.Last()["codigo"]).Get();
            Assert.Equal(4, lido.Foto.Width);
            Assert.Equal(1, lido.status);
        }

        /// <summary>
        /// Creates a scheduled job for a seeded service on the given date, with a new form and a
        /// new company. Both carry unique names, and the job's code is returned.
        /// </summary>
        private static int Agendar(string servico, DateTime data)
        {
            string forma = Unico("REMOTA");
            Assert.True(new FormaRemotaCentral { Descricao = forma }.Inserir());
            var agendamento = new AgendamentoRemotoCentral { Descricao = "INSTALAR O SYNEVO", Local = "LUANDA", Hora = "10:00", Contacto = 923000000, Data = data };
            agendamento.Empresa.Codigo = new EmpresaRemotoCentral { Nif = Unico("NIF"), Descricao = Unico("EMPRESA K8") }.Inserir();
            agendamento.Servico.Codigo = Codigo(Tabela.Servicos, servico);
            agendamento.Forma.Codigo = Codigo(Tabela.Forma, forma);
            int codigo = agendamento.Inserir();
            Assert.True(codigo > 0);
            return codigo;
        }

        [Fact]
        public void TecnicoMarcadoListadoNoAgendamento()
        {
            // A technician is booked from 10:00 to 12:00 on a new job. ListarAgendamentoTecnicos
            // for that job must return exactly that one technician.
            var tecnico = new TecnicoRemotoCentral { Nome = Unico("TECNICO"), Telefone = "923111111", Morada = "LUANDA" };
            int codTecnico = tecnico.Inserir();
            int codAgendamento = Agendar("INSTALAÇÃO", DateTime.Today);
            var marcacao = new AgendamentoTecnicoCentral { Inicio = "10:00", Fim = "12:00" };
            marcacao.Tecnico.Codigo = codTecnico;
            marcacao.Agendamento.Codigo = codAgendamento;
            Assert.True(marcacao.Inserir() > 0);
            Assert.Equal(tecnico.Nome, AgendamentoTecnicoCentral.ListarAgendamentoTecnicos(codAgendamento).Rows.Cast<DataRow>().Single()["Nome"]);
        }

        [Fact]
        public void AgendamentoDoParceiroLidoListadoECancelado()
        {
            string nome = Unico("PARCEIRO K8");
            int parceiro = Parceiro(nome);
            // Logged in as the partner, new technicians, jobs and cancellations take the partner's
            // entity. That is why the Parceiro column, agendamento.Entidade and the cancellation's
            // Entidade all resolve to this partner.
            EntrarComoParceiro(parceiro);
            var tecnico = new TecnicoRemotoCentral { Nome = Unico("TECNICO"), Telefone = "923111111" };
            int codTecnico = tecnico.Inserir();
            var carregado = new TecnicoRemotoCentral(codTecnico).Get(0);
            Assert.Equal(new[] { tecnico.Nome, "923111111" }, new[] { carregado.Nome, carregado.Telefone });
            Assert.Equal(nome, TecnicoRemotoCentral.ListarTecnicos(" and Tecnicos.Codigo=" + codTecnico).Rows[0]["Parceiro"]);
            // A technician with no booking yet appears in ListarTecnicosLivres.
            Assert.Contains(Linhas(TecnicoRemotoCentral.ListarTecnicosLivres()), r => Conversor.GetNumero(r["Codigo"]) == codTecnico);

            int codAgendamento = Agendar("FORMAÇÃO", DateTime.Today);
            var marcacao = new AgendamentoTecnicoCentral { Inicio = "10:00", Fim = "12:00", Observacao = "LEVAR O PORTATIL" };
            marcacao.Tecnico.Codigo = codTecnico;
            marcacao.Agendamento.Codigo = codAgendamento;
            int codMarcacao = marcacao.Inserir();
            Assert.Equal(tecnico.Nome, new AgendamentoTecnicoCentral(codMarcacao).Get(1).Tecnico.Nome);

            // A new job starts in the seeded AGENDADO state, and Get(1) loads its state, service
            // and partner descriptions.
            var agendamento = new AgendamentoRemotoCentral(codAgendamento).Get(1);
            Assert.Equal("AGENDADO", agendamento.Estado.Descricao);
            Assert.Equal("FORMAÇÃO", agendamento.Servico.Descricao);
            Assert.Equal(nome, agendamento.Entidade.Nome);
            Assert.Equal("AGENDADO", AgendamentoRemotoCentral.ListarAgendamento(" where Agendamento.Codigo=" + codAgendamento).Rows[0]["Estado"]);
            Assert.Contains(Linhas(AgendamentoRemotoCentral.ListarAgendamentoAgendados()), r => Conversor.GetNumero(r["Codigo"]) == codAgendamento);

            // The cancellation stores the motive, the logged-in partner and today's date. It does
            // not change the job's state: the job leaves ListarAgendamentoAgendados only after its
            // state is set to CANCELADO and Actualizar returns the job's code.
            var cancelamento = new CancelarAgendamentoCentral { Motivo = "CLIENTE AUSENTE" };
            cancelamento.Agendamento.Codigo = codAgendamento;
            int codCancelamento = cancelamento.Inserir();
            var lido = new CancelarAgendamentoCentral(codCancelamento).Get(0);
            Assert.Equal("CLIENTE AUSENTE", lido.Motivo);
            Assert.Equal(parceiro, lido.Entidade.Codigo);
            Assert.Equal(DateTime.Today, lido.Data.Date);
            agendamento.Estado.Codigo = Codigo(Tabela.Estado, "CANCELADO");
            Assert.Equal(codAgendamento, agendamento.Actualizar());
            Assert.DoesNotContain(Linhas(AgendamentoRemotoCentral.ListarAgendamentoAgendados()), r => Conversor.GetNumero(r["Codigo"]) == codAgendamento);
        }

        [Fact]
        public void TecnicoDaOficinaActualizadoNaCentral()
        {
            // Funcionario code 5 and area code 2 are written as plain numbers. After
            // ActualizarRemoto, 5 is read back from the central row's CodFuncionario.
            var tecnico = new SyneVo.Funcionarios.TecnicoCentral();
            tecnico.Funcionario.Codigo = 5;
            tecnico.areaOficina.Codigo = 2;
            tecnico.Codigo = tecnico.Inserir();
            // Nenhuma classe cria a linha central do técnico da oficina: só ActualizarRemoto a escreve.
            Assert.True(Motor.conexaoRemota.Insert(Tabela.Tecnico, new[] { "codigo" }, new object[] { tecnico.Codigo }));
            Assert.Equal(1, tecnico.ActualizarRemoto());
            Assert.Equal(5, Conversor.GetNumero(Motor.BuscarTabela_com_CriterioRemoto(Tabela.Tecnico, "codigo=" + tecnico.Codigo).Rows[0]["CodFuncionario"]));
        }

        [Fact]
        public void AderirAoServicoDeMensagens()
        {
            // Before joining, TemGestorCliente is false. AderirServicoMensagem creates the record
            // that makes it true.
            Assert.False(EmpresaCentral.TemGestorCliente());
            Assert.True(EmpresaCentral.AderirServicoMensagem());
            Assert.True(EmpresaCentral.TemGestorCliente());
        }

        [Fact]
        public void QuotaDeMensagensComecaAZeroEActualiza()
        {
            // Qtdade is written as 500 but read back as 0. A second Inserir on the loaded object,
            // which has a Codigo, updates the row so Qtdade reads 100.
            var gestor = new GestorMensagemCentral { Descricao = Unico("CLIENTE SMS"), Contribuinte = Unico("NIF"), Qtdade = 500 };
            Assert.True(gestor.Inserir());
            var lido = new GestorMensagemCentral(Ultimo(GestorMensagemCentral.Tabela, "contribuinte='" + gestor.Contribuinte + "'")).Get();
            Assert.Equal(0, lido.Qtdade);
            lido.Qtdade = 100;
            lido.Actual = 10;
            Assert.True(lido.Inserir());
            Assert.Equal(100, new GestorMensagemCentral(lido.Codigo).Get().Qtdade);
        }

        [Fact]
        public void CompromissoDeAmanhaListado()
        {
            // A commitment for tomorrow at 10:00 must appear in GetCompromissos.
            var compromisso = new CompromissoCentral { Data = DateTime.Today.AddDays(1), Hora = DateTime.Today.AddDays(1).AddHours(10), Descricao = Unico("REUNIAO") };
            Assert.True(compromisso.Inserir());
            Assert.Contains(Linhas(CompromissoCentral.GetCompromissos()), r => r["Descricao"].ToString() == compromisso.Descricao);
        }

        [Fact]
        public void LembretesEMensagensDoSistema()
        {
            // A commitment dated yesterday must not appear in GetCompromissos, so the list covers
            // only dates from today on.
            var passado = new CompromissoCentral { Data = DateTime.Today.AddDays(-1), Descricao = Unico("ONTEM") };
            Assert.True(passado.Inserir());
            Assert.DoesNotContain(Linhas(CompromissoCentral.GetCompromissos()), r => r["Descricao"].ToString() == passado.Descricao);

            var compromisso = new CompromissoCentral { Data = DateTime.Today.AddDays(1), Descricao = Unico("VISITA") };
            Assert.True(compromisso.Inserir());
            // A reminder for today, one hour in the past, for tomorrow's commitment. It makes the
            // commitment's description appear in GetAgendaNotificacao, and deleting the reminder
            // removes it again.
            var lembrete = new CompromissoNotificacaoCentral { Data = DateTime.Today, Hora = DateTime.Now.AddHours(-1) };
            lembrete.Compromisso.Codigo = compromisso.Codigo;
            Assert.True(lembrete.Inserir());
            Assert.Equal(compromisso.Descricao, new CompromissoNotificacaoCentral(lembrete.Codigo).Get(1).Compromisso.Descricao);
            Assert.Single(CompromissoNotificacaoCentral.GetCompromissoNotificacao(compromisso.Codigo).Rows);
            Assert.Contains(Linhas(DocumentoCentral.GetAgendaNotificacao()), r => r["Descricao"].ToString() == compromisso.Descricao);
            Assert.True(lembrete.Eliminar());
            Assert.DoesNotContain(Linhas(DocumentoCentral.GetAgendaNotificacao()), r => r["Descricao"].ToString() == compromisso.Descricao);

            // Only messages with Status 1 are returned by BuscarMensagem for the Facturacao
            // module, and the Status 0 message is left out.
            var mensagem = new MensagemCentral { Titulo = "AVISO", Descricao = Unico("ACTUALIZE O SYNEVO"), Status = 1 };
            Assert.True(mensagem.Inserir());
            var inactiva = new MensagemCentral { Titulo = "AVISO", Descricao = Unico("ANTIGA"), Status = 0 };
            Assert.True(inactiva.Inserir());
            DataRow[] activas = Linhas(MensagemCentral.BuscarMensagem(Modulos.Facturacao));
            Assert.Contains(activas, r => r["Descricao"].ToString() == mensagem.Descricao);
            Assert.DoesNotContain(activas, r => r["Descricao"].ToString() == inactiva.Descricao);
        }
    }
}
