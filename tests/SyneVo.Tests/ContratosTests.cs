/*
 * Integration tests for contracts, workshop jobs, print jobs and laundry jobs in the local
 * database, reached through Motor and the Central entity classes. Helpers build a chain of rows:
 * an invoice document for a new client after opening a shift, a contract type with a tariff and a
 * site, a job with a new state, a vehicle with brand and model, a technician with a workshop area,
 * and a technical-service line on the document. Tests use Unico names, so they check that their
 * own code is present in a list or count the change against the value before the insert.
 */
using System;
using System.Data;
using System.Linq;
using SyneVo.Funcionarios;
using SyneVo.Lavandaria;
using SyneVo.Oficina;
using Xunit;

namespace SyneVo.Tests
{
    /// <summary>Contratos, oficina, gráficas e lavandaria: contratos e cláusulas, obras, viaturas, técnicos.</summary>
    public class ContratosTests : TesteBaseDados
    {

        /// <summary>
        /// True when any row's first column holds codigo. Every list checked with it must therefore
        /// put the key in column 0.
        /// </summary>
        private static bool Lista(DataTable dt, int codigo) => dt.Rows.Cast<DataRow>().Any(r => NPSolucoes.Conversor.GetNumero(r[0]) == codigo);

        /// <summary>
        /// Local lookup of a code by description. It finds only the first match, so callers pass
        /// Unico descriptions.
        /// </summary>
        private static int Codigo(string tabela, string descricao) => Motor.BuscarCodigoPelaDescricao(tabela, descricao);

        private static DocumentoCentral Documento(string cliente)
        {
            // The shift is opened before the document is created. The document is a FACTURA for a
            // new entity named after the client, so lists that join client names can find it.
            AbrirTurno();
            int entidade = new EntidadeCentral { Nome = cliente }.Inserir();
            var documento = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.FACTURA).Codigo, entidade);
            Assert.True(documento.Codigo > 0);
            return documento;
        }

        /// <summary>
        /// Creates a uniquely named contract type and returns its code.
        /// </summary>
        private static int TipoContrato()
        {
            string descricao = Unico("AVENCA");
            Assert.True(new TipoContratosCentral { Descricao = descricao }.Inserir());
            return Codigo(TipoContratosCentral.Tabela, descricao);
        }

        /// <summary>Contrato do documento com uma tarifa do tipo dado e um polo.</summary>
        private static Contratos_Central Contrato(DocumentoCentral documento, int tipo, int status = 1)
        {
            // The tariff has an enrolment fee of 500, a monthly fee of 2000 and a sale price of
            // 2280. Each contract gets a new tariff and a new site, so two contracts of the same
            // type share only the type.
            int tarifa = new TarifaContratoCentral { Descricao = Unico("MENSAL"), TipoContratos = { Codigo = tipo }, ValorMatricula = 500, ValorMensalidade = 2000, PrecoVenda = 2280 }.Inserir();
            string polo = Unico("POLO");
            Assert.True(new PoloCentral { Descricao = polo }.Inserir());
            var contrato = new Contratos_Central { Tarifa = { Codigo = tarifa }, Documento = { Codigo = documento.Codigo }, Polo = { Codigo = Codigo(PoloCentral.Tabela, polo) }, DataInicio = DateTime.Today, Status = status };
            // Codigo is stored back on the object, so a later Inserir on it updates this row
            // instead of adding one.
            contrato.Codigo = contrato.Inserir();
            Assert.True(contrato.Codigo > 0);
            return contrato;
        }

        /// <summary>
        /// Inserts a job state and returns its code, looked up by description.
        /// </summary>
        private static int EstadoObra(string descricao)
        {
            Assert.True(new EstadoObraCentral { Descricao = descricao }.Inserir());
            return Codigo(EstadoObraCentral.Tabela, descricao);
        }

        private static ObraCentral Obra(DocumentoCentral documento, DateTime prevista)
        {
            // A job on the document with a new state, a start date of today and the given planned
            // end date. No DataTermino is set, so the job counts as unfinished.
            var obra = new ObraCentral { Documento = { Codigo = documento.Codigo }, Estado = { Codigo = EstadoObra(Unico("EM CURSO")) }, Descricao = Unico("REVISAO"), DataInicio = DateTime.Today, DataPrevia = prevista };
            Assert.True(obra.Inserir() > 0);
            return obra;
        }

        /// <summary>
        /// Creates a new brand and model, then a 2020 vehicle for the owner. Its code is taken from
        /// column 0 of BuscarEntidade, the search the tests check.
        /// </summary>
        private static int Viatura(int dono, string matricula, string chassi = "")
        {
            string marca = Unico("MARCA");
            Assert.True(new MarcaCentral { Descricao = marca }.Inserir());
            int modelo = new ModeloCentral { Descricao = Unico("MODELO"), Marca = { Codigo = Codigo(MarcaCentral.Tabela, marca) } }.Inserir();
            Assert.True(new ViaturaCentral { Entidade = { Codigo = dono }, Modelo = { Codigo = modelo }, Matricula = matricula, Chassi = chassi, Ano = 2020 }.Inserir());
            return NPSolucoes.Conversor.GetNumero(ViaturaCentral.BuscarEntidade(dono, matricula).Rows[0][0]);
        }

        /// <summary>
        /// Links a job to a vehicle code with a fixed plate and a mileage of 120000, and returns
        /// the new link's code. Tests pass 0 when no real vehicle is needed.
        /// </summary>
        private static int ObraViatura(ObraCentral obra, int viatura) =>
            new ObraViaturaCentral { Obra = { Codigo = obra.Codigo }, Viatura = { Codigo = viatura }, Matricula = "LD-00-00-AA", Kilometragem = "120000" }.Inserir();

        private static int Tecnico()
        {
            // The chain is entity, then employee, then a new workshop area, then technician. The
            // returned technician code is the one ObraTecnico and TecnicoProdutoCentral link to.
            int funcionario = new FuncionarioCentral { Entidade = { Codigo = new EntidadeCentral { Nome = Unico("TECNICO") }.Inserir() } }.Inserir();
            string area = Unico("MECANICA");
            Assert.True(new AreaOficinaCentral { Descricao = area }.Inserir());
            int tecnico = new TecnicoCentral { Funcionario = { Codigo = funcionario }, areaOficina = { Codigo = Codigo(AreaOficinaCentral.Tabela, area) } }.Inserir();
            Assert.True(tecnico > 0);
            return tecnico;
        }

        /// <summary>Um serviço técnico com uma linha no documento; devolve o produto e a linha.</summary>
        private static (int, int) LinhaServico(DocumentoCentral documento)
        {
            // A product marked as a service and a technical service, with unit 1 priced at 1000.
            // Inserir(false) on the stock exit adds a line to the document.
            int produto = new ProdutoCentral { Descricao = Unico("MAO DE OBRA"), Servico = 1, ServicoTecnico = 1 }.Inserir();
            Assert.True(new ProdutoUnidadeCentral { Produto = { Codigo = produto }, Unidade = { Codigo = 1 }, Qtdade = 1, Preco = 1000, PrecoVenda = 1000 }.Inserir());
            string descricao = Unico("MAO DE OBRA");
            Assert.True(new StockSaidaCentral { Documento = { Codigo = documento.Codigo }, ProdutoUnidade = { Codigo = ProdutoUnidadeCentral.GetByProdutoUnidade(produto, 1) }, Descricao = descricao, Qtdade = 1, Preco = 1000, Total = 1000 }.Inserir(false));
            // The line is found by its unique description, because the document may already hold
            // other lines.
            var linha = StockSaidaCentral.GetByDocumento(documento.Codigo).Rows.Cast<DataRow>().First(r => r["Descricao"].ToString() == descricao);
            return (produto, NPSolucoes.Conversor.GetNumero(linha["codigo"]));
        }

        [Fact]
        public void BuscarEntidadesContratoListaOContratoGravado()
        {
            string cliente = Unico("CLIENTE");
            // BuscarEntidadesContrato searches by client name and must return the new contract's
            // code in column 0.
            var contrato = Contrato(Documento(cliente), TipoContrato());
            Assert.True(Lista(Contratos_Central.BuscarEntidadesContrato(cliente), contrato.Codigo));
        }

        [Fact]
        public void OsDoisTermosDeUmTipoDeContratoSaoListadosPorGetClausulas()
        {
            int tipo = TipoContrato();
            Assert.True(new TermosCentral { Clausula = "PRIMEIRA", Descricao = "DO OBJECTO", TipoContratos = { Codigo = tipo } }.Inserir());
            Assert.True(new TermosCentral { Clausula = "SEGUNDA", Descricao = "DO PRAZO", TipoContratos = { Codigo = tipo } }.Inserir());
            DataTable clausulas = new TipoContratosCentral(tipo).GetClausulas();
            // select * junta tipocontratos e termos: as colunas repetidas do termo levam o sufixo 1.
            Assert.Equal(new[] { "DO OBJECTO", "DO PRAZO" }, clausulas.Rows.Cast<DataRow>().Select(r => r["Descricao1"].ToString()).OrderBy(t => t));
        }

        [Fact]
        public void TotalObrasAtrasadasContaAObraPorAcabarPrevistaParaOntem()
        {
            var documento = Documento(Unico("CLIENTE"));
            // Only the change in the count is checked. A job planned for yesterday, unfinished and
            // linked to vehicle 0, raises the count by exactly 1.
            int antes = DocumentoCentral.TotalObrasAtrasadas();
            var obra = Obra(documento, DateTime.Today.AddDays(-1));
            Assert.True(ObraViatura(obra, 0) > 0);
            Assert.Equal(antes + 1, DocumentoCentral.TotalObrasAtrasadas());
        }

        [Fact]
        public void ViaturaListadaPorBuscarEntidadeDoDonoEMatricula()
        {
            int dono = new EntidadeCentral { Nome = Unico("DONO") }.Inserir();
            string matricula = Unico("LD");
            int viatura = Viatura(dono, matricula);
            Assert.True(viatura > 0);
            Assert.True(Lista(ViaturaCentral.BuscarEntidade(dono, matricula), viatura));
            // An unknown plate for the same owner gives an empty table.
            Assert.Equal(0, ViaturaCentral.BuscarEntidade(dono, "NAO EXISTE").Rows.Count);
        }

        [Fact]
        public void TecnicoNumaLinhaListadoPorBuscarTecnicoDoDocumento()
        {
            var documento = Documento(Unico("CLIENTE"));
            var (_, linha) = LinhaServico(documento);
            int tecnico = Tecnico();
            // The technician is linked to the document's service line. BuscarTecnico, given only
            // the document code, must return that technician.
            Assert.True(new ObraTecnico { Tecnico = { Codigo = tecnico }, stockSaida = { Codigo = linha } }.Inserir());
            Assert.True(Lista(ObraTecnico.BuscarTecnico(documento.Codigo), tecnico));
        }

        [Fact]
        public void TrabalhoGraficoDevolvidoPorGetDadosObraDoDocumento()
        {
            var documento = Documento(Unico("CLIENTE"));
            string descricao = Unico("CARTAZES A3");
            // The print job's planned date is two days ahead. GetDadosObra returns that planned
            // date in its Data column.
            Assert.True(new ObraGraficoCentral { Documento = { Codigo = documento.Codigo }, Descricao = descricao, DataInicio = DateTime.Today, DataPrevia = DateTime.Today.AddDays(2) }.Inserir() > 0);
            DataTable dados = ObraGraficoCentral.GetDadosObra(documento.Codigo);
            Assert.Single(dados.Rows);
            Assert.Equal(descricao, dados.Rows[0]["Descricao"].ToString());
            Assert.Equal(DateTime.Today.AddDays(2), NPSolucoes.Conversor.GetDateTime(dados.Rows[0]["Data"]));
        }

        [Fact]
        public void ContratoCarregaTarifaEPoloActualizaSemDuplicarEInactivoSaiDaLista()
        {
            string cliente = Unico("CLIENTE");
            var documento = Documento(cliente);
            int tipo = TipoContrato();
            var contrato = Contrato(documento, tipo);
            // Get(1) loads the tariff with its type, the site and the document's client name.
            // PrecoVenda is compared to 2280 to two decimal places.
            var lido = new Contratos_Central(contrato.Codigo).Get(1);
            Assert.Equal(2280, lido.Tarifa.PrecoVenda, 2);
            Assert.Equal(new TipoContratosCentral(tipo).Get().Descricao, lido.Tarifa.TipoContratos.Descricao);
            Assert.StartsWith("POLO", lido.Polo.Descricao);
            Assert.Equal(cliente, lido.Documento.Nome);
            Assert.True(Lista(TarifaContratoCentral.BuscarTarifaEmpresa(lido.Tarifa.Descricao), lido.Tarifa.Codigo));

            // The printable contract has one row for this document, and its Criterio column
            // carries the contract type's description.
            DataTable imprimir = Contratos_Central.BuscarContratoImprimir(documento.Codigo);
            Assert.Single(imprimir.Rows);
            Assert.Equal(lido.Tarifa.TipoContratos.Descricao, imprimir.Rows[0]["Criterio"].ToString());
            Assert.True(lido.Pagamento());

            // Gravar de novo (Codigo > 0) actualiza a mesma linha; inactivo, sai da lista.
            lido.Status = 0;
            Assert.True(lido.Inserir() > 0);
            // Still one contract row for the document, which confirms the second Inserir updated
            // the row and did not add one.
            Assert.Single(Motor.BuscarTabela_com_Criterio(Contratos_Central.Tabela, "coddocumento=" + documento.Codigo).Rows);
            Assert.False(Lista(Contratos_Central.BuscarEntidadesContrato(cliente), contrato.Codigo));
        }

        [Fact]
        public void MensalidadesAbertasAteAoLimiteEPagasPeloDocumento()
        {
            var documento = Documento(Unico("CLIENTE"));
            var contrato = Contrato(documento, TipoContrato());
            double antes = MensalidadeCentral.GetTotalFacturado();
            // Months 1 and 2 are open with no document. Month 3 has status 1 and is tied to the
            // document.
            for (int mes = 1; mes <= 3; mes++)
                Assert.True(new MensalidadeCentral { Contrato = { Codigo = contrato.Codigo }, Mes = mes, Ano = 2025, Descricao = "MES " + mes, Valor = 2000, Total = 2000, dataVencimento = new DateTime(2025, mes, 10), Status = mes == 3 ? 1 : 0, Documento = { Codigo = mes == 3 ? documento.Codigo : 0 } }.Inserir());
            // The second argument caps the number of rows. A cap of 5 returns the two open months,
            // a cap of 1 returns one, and the paid month is never among them.
            Assert.Equal(2, MensalidadeCentral.BuscarMensalidade(contrato.Codigo, 5).Rows.Count);
            Assert.Single(MensalidadeCentral.BuscarMensalidade(contrato.Codigo, 1).Rows);
            // BuscarMes returns the month paid by the document, which is month 3 with a due date
            // of 10 March 2025.
            DataTable pagas = MensalidadeCentral.BuscarMes(documento.Codigo);
            Assert.Single(pagas.Rows);
            var paga = new MensalidadeCentral(pagas.Rows[0][0]).Get(1);
            Assert.Equal(new DateTime(2025, 3, 10), paga.dataVencimento);
            Assert.Equal(contrato.Codigo, paga.Contrato.Codigo);
            Assert.Equal(documento.Codigo, paga.Documento.Codigo);
            // The invoiced total grows by 3 × 2000 = 6000, so open and paid months both count
            // towards it.
            Assert.Equal(antes + 6000, MensalidadeCentral.GetTotalFacturado(), 2);
        }

        [Fact]
        public void ClausulasParaImprimirLigacaoAosTermosETermosApagadosPorTipo()
        {
            int tipo = TipoContrato();
            Assert.True(new TermosCentral { Clausula = "PRIMEIRA", Descricao = "DO OBJECTO", TipoContratos = { Codigo = tipo } }.Inserir());
            var documento = Documento(Unico("CLIENTE"));
            // Dois contratos do mesmo tipo não repetem a cláusula.
            Contrato(documento, tipo);
            Contrato(documento, tipo);
            DataTable imprimir = Contratos_Central.BuscarClausulaImprimir(documento.Codigo);
            Assert.Single(imprimir.Rows);
            Assert.Equal("PRIMEIRA", imprimir.Rows[0]["Tipo"].ToString());

            // The term is read back, renamed and saved again with Inserir. The clause-term link
            // made next must show the new description through its Termos object.
            var termo = new TermosCentral(Motor.BuscarTabela_com_Criterio(TermosCentral.Tabela, "codtipocontrato=" + tipo).Rows[0][0]).Get(0);
            termo.Descricao = "DO OBJECTO E FIM";
            Assert.True(termo.Inserir());
            string clausula = Unico("CONFIDENCIALIDADE");
            Assert.True(new ClausulaCentral { Clausula = clausula, Descricao = "SIGILO" }.Inserir());
            // The new clause is looked up by its unique clause text, because Codigo searches by
            // description.
            int codClausula = NPSolucoes.Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(ClausulaCentral.Tabela, "clausula='" + clausula + "'").Rows[0][0]);
            Assert.True(new ClausulaTermosCentral { Termos = { Codigo = termo.Codigo }, Clausulas = { Codigo = codClausula } }.Inserir());
            var ligacao = new ClausulaTermosCentral(Motor.BuscarTabela_com_Criterio(ClausulaTermosCentral.Tabela, "codtermo=" + termo.Codigo).Rows[0][0]).Get(0);
            Assert.Equal("DO OBJECTO E FIM", ligacao.Termos.Descricao);
            Assert.Equal(new TipoContratosCentral(tipo).Get().Descricao, ligacao.Termos.TipoContratos.Descricao);
            Assert.Equal("SIGILO", ligacao.Clausulas.Descricao);

            // EliminarPorTipoContrato removes every term of the type, and GetClausulas then
            // returns no rows.
            Assert.True(new TermosCentral { TipoContratos = { Codigo = tipo } }.EliminarPorTipoContrato());
            Assert.Equal(0, new TipoContratosCentral(tipo).GetClausulas().Rows.Count);
        }

        [Fact]
        public void ObraDeHojeEPendenteAcabadaDeixaDeSerAtrasadaELigadaAoDocumento()
        {
            var documento = Documento(Unico("CLIENTE"));
            // Both totals are read before the inserts, so the test checks only the changes this
            // test causes.
            int pendentes = DocumentoCentral.TotalObrasPendentes(), atrasadas = DocumentoCentral.TotalObrasAtrasadas();
            // One job is planned for three days ahead and one for two days ago. Both are
            // unfinished, so pending goes up by 2 and late goes up by 1.
            var hoje = Obra(documento, DateTime.Today.AddDays(3));
            var atrasada = Obra(documento, DateTime.Today.AddDays(-2));
            ObraViatura(hoje, 0);
            ObraViatura(atrasada, 0);
            Assert.Equal(pendentes + 2, DocumentoCentral.TotalObrasPendentes());
            Assert.Equal(atrasadas + 1, DocumentoCentral.TotalObrasAtrasadas());
            // Setting DataTermino to today and saving again updates the row, and Inserir returns
            // 1. The late total drops back to its earlier value.
            atrasada.DataTermino = DateTime.Today;
            Assert.Equal(1, atrasada.Inserir());
            Assert.Equal(atrasadas, DocumentoCentral.TotalObrasAtrasadas());

            string estado = Unico("PRONTA");
            hoje.Estado.Codigo = EstadoObra(estado);
            // Actualizar saves the new state. Get(1) returns it with the planned date and the
            // client name unchanged.
            Assert.True(hoje.Actualizar());
            var lida = new ObraCentral(hoje.Codigo).Get(1);
            Assert.Equal(estado, lida.Estado.Descricao);
            Assert.Equal(DateTime.Today.AddDays(3), lida.DataPrevia);
            Assert.Equal(documento.Nome, lida.Documento.Nome);

            Assert.True(new DocumentoObraCentral { Documento = { Codigo = documento.Codigo }, Obra = { Codigo = hoje.Codigo } }.Inserir());
            // BuscarCodObraPorCodDoc returns the linked job's code, or 0 for a document with no
            // link.
            Assert.Equal(hoje.Codigo, DocumentoObraCentral.BuscarCodObraPorCodDoc(documento.Codigo));
            Assert.Equal(0, DocumentoObraCentral.BuscarCodObraPorCodDoc(-1));
        }

        [Fact]
        public void ObraDeLavandariaListaAsPecasEAObraSemPecas()
        {
            var documento = Documento(Unico("CLIENTE"));
            var obra = Obra(documento, DateTime.Today.AddDays(1));
            // Two jobs on one document, with three shirts on the first only. The piece list has
            // one row, and the job data has two rows, so the job without pieces is still listed.
            var semPecas = Obra(documento, DateTime.Today.AddDays(1));
            string tipo = Unico("ROUPA");
            Assert.True(new TipoAcessorioCentral { Descricao = tipo }.Inserir());
            string peca = Unico("CAMISA");
            Assert.True(new AcessorioCentral { Descricao = peca, Tipo = { Codigo = Codigo(TipoAcessorioCentral.Tabela, tipo) } }.Inserir());
            Assert.True(new ObraAcessorio { Obra = { Codigo = obra.Codigo }, Acessorio = { Codigo = Codigo(AcessorioCentral.Tabela, peca) }, Qtdade = 3 }.Inserir());

            DataTable pecas = ObraCentral.GetAcessorioObraLavandaria(documento.Codigo);
            Assert.Single(pecas.Rows);
            Assert.Equal(peca, pecas.Rows[0]["Descricao"].ToString());
            // The quantity is compared as a double to two decimal places.
            Assert.Equal(3, NPSolucoes.Conversor.GetDouble(pecas.Rows[0]["qtdade"]), 2);
            DataTable dados = ObraCentral.GetDadosObraLavandaria(documento.Codigo);
            Assert.Equal(2, dados.Rows.Count);
            Assert.Equal(peca, dados.Rows.Cast<DataRow>().Single(r => NPSolucoes.Conversor.GetNumero(r["codigo"]) == obra.Codigo)["acessorio"].ToString());
            // Both BuscarAcessorio searches take a description and return the matching code in
            // column 0.
            Assert.True(Lista(AcessorioCentral.BuscarAcessorio(peca), Codigo(AcessorioCentral.Tabela, peca)));
            Assert.True(Lista(TipoAcessorioCentral.BuscarAcessorio(tipo), Codigo(TipoAcessorioCentral.Tabela, tipo)));
        }

        [Fact]
        public void ViaturaEAObraDaViaturaCarregamOsSeusCamposEAsPecasDaEntrada()
        {
            int dono = new EntidadeCentral { Nome = Unico("DONO") }.Inserir();
            string matricula = Unico("LD");
            int codigo = Viatura(dono, matricula, "CHASSI-123");
            // Get(1) reads back the plate, chassis, model, year and owner that Viatura stored.
            var viatura = new ViaturaCentral(codigo).Get(1);
            Assert.Equal(matricula, viatura.Matricula);
            Assert.Equal("CHASSI-123", viatura.Chassi);
            Assert.True(viatura.Modelo.Codigo > 0);
            Assert.Equal(2020, viatura.Ano);
            Assert.Equal(dono, viatura.Entidade.Codigo);

            var documento = Documento(Unico("CLIENTE"));
            var obra = Obra(documento, DateTime.Today.AddDays(1));
            // The link to the real vehicle is read back with the job's code, the vehicle's code
            // and the mileage 120000.
            int obraViatura = ObraViatura(obra, codigo);
            var lida = new ObraViaturaCentral(obraViatura).Get(0);
            Assert.Equal(obra.Codigo, lida.Obra.Codigo);
            Assert.Equal(codigo, lida.Viatura.Codigo);
            Assert.Equal("120000", lida.Kilometragem);

            // Duas peças de tipos diferentes: cada tipo enche a coluna do seu nome, mesmo sem peças do primeiro tipo.
            foreach (string descricao in new[] { "EXTERIOR", "INTERIOR" })
            {
                Assert.True(new TipoAcessorioCentral { Descricao = descricao }.Inserir());
                Assert.True(new AcessorioCentral { Descricao = "PECA " + descricao, Tipo = { Codigo = Codigo(TipoAcessorioCentral.Tabela, descricao) } }.Inserir());
                Assert.True(new ObraViaturaAcessorio { Acessorio = { Codigo = Codigo(AcessorioCentral.Tabela, "PECA " + descricao) }, ObraViatura = { Codigo = obraViatura } }.Inserir());
            }
            // GetAcessorioObra returns one row per document, with one column per piece type. The
            // ACESSORIOS and DIVERSOS columns stay empty here.
            DataRow pecas = ObraCentral.GetAcessorioObra(documento.Codigo).Rows[0];
            Assert.Equal("", pecas["ACESSORIOS"].ToString());
            Assert.StartsWith("PECA EXTERIOR", pecas["EXTERIOR"].ToString());
            Assert.StartsWith("PECA INTERIOR", pecas["INTERIOR"].ToString());
            Assert.Equal("", pecas["DIVERSOS"].ToString());

            // The job data shows the vehicle's chassis in Criterio and the plate stored on the job
            // link, not the vehicle's own plate.
            DataTable dados = ObraCentral.GetDadosObra(documento.Codigo);
            Assert.Single(dados.Rows);
            Assert.Equal("CHASSI-123", dados.Rows[0]["Criterio"].ToString());
            Assert.Equal("LD-00-00-AA", dados.Rows[0]["Matricula"].ToString());

            // Só as obras de documentos fechados entram na lista de obras.
            Assert.False(Lista(ObraCentral.BuscarObra(), obra.Codigo));
            documento.Estado = NPSolucoes.Constante.Estado.Fechado;
            Assert.True(documento.Actualizar());
            Assert.True(Lista(ObraCentral.BuscarObra(), obra.Codigo));
        }

        [Fact]
        public void TecnicoVerificadoNaLinhaEliminadoSoDessaLinhaEServicoSemTecnicoContado()
        {
            var documento = Documento(Unico("CLIENTE"));
            var (produto, linha) = LinhaServico(documento);
            var (_, outra) = LinhaServico(documento);
            int tecnico = Tecnico();
            foreach (int l in new[] { linha, outra })
                Assert.True(new ObraTecnico { Tecnico = { Codigo = tecnico }, stockSaida = { Codigo = l } }.Inserir());
            // VerificarTecnico returns 1 when the technician is on that line and 0 otherwise.
            Assert.Equal(1, ObraTecnico.VerificarTecnico(linha, tecnico));
            Assert.Equal(0, ObraTecnico.VerificarTecnico(linha, tecnico + 1000));
            var ligacao = new ObraTecnico(Motor.BuscarTabela_com_Criterio(ObraTecnico.Tabela, "codstocksaida=" + linha).Rows[0][0]).Get(0);
            Assert.Equal(tecnico, ligacao.Tecnico.Codigo);
            Assert.Equal(linha, ligacao.stockSaida.Codigo);
            // Deleting one link removes the technician from that line only. The other line still
            // has the technician.
            Assert.True(ligacao.Eliminar());
            Assert.Equal(0, ObraTecnico.VerificarTecnico(linha, tecnico));
            Assert.Equal(1, ObraTecnico.VerificarTecnico(outra, tecnico));

            // Get(1) loads the workshop area. GetByCodTecnico finds the technician by employee
            // code, and BuscarTecnicos searches by the employee code given as text.
            var lido = new TecnicoCentral(tecnico).Get(1);
            Assert.StartsWith("MECANICA", lido.areaOficina.Descricao);
            Assert.Equal(tecnico, new TecnicoCentral().GetByCodTecnico(0, lido.Funcionario.Codigo).Codigo);
            Assert.True(Lista(TecnicoCentral.BuscarTecnicos(lido.Funcionario.Codigo.ToString()), tecnico));

            // Um serviço técnico no stock da empresa sem técnico conta; com técnico, deixa de contar.
            if (ArmazemCentral.GetArmazemPadrao() == 0)
                Assert.True(new ArmazemCentral { Descricao = Unico("ARMAZEM"), Empresa = { Codigo = Motor.Empresa.Codigo } }.Inserir());
            // Stock of a technical-service product with no technician raises Totalservicostecnicos
            // by 1. Linking a technician to the product brings the total back.
            int antes = DocumentoCentral.Totalservicostecnicos();
            Assert.True(new StockCentral { Armazem = { Codigo = ArmazemCentral.GetArmazemPadrao() }, Produto = { Codigo = produto } }.Inserir());
            Assert.Equal(antes + 1, DocumentoCentral.Totalservicostecnicos());
            Assert.True(new TecnicoProdutoCentral { Tecnico = { Codigo = tecnico }, Produto = { Codigo = produto } }.Inserir() > 0);
            Assert.Equal(antes, DocumentoCentral.Totalservicostecnicos());
            // BuscarListaTecnicosServico reads the product from the shared
            // Motor.Carrega.CodigoProduto, so it must be set first. The empty argument then lists
            // the product's technician.
            Motor.Carrega.CodigoProduto = produto.ToString();
            Assert.True(Lista(TecnicoCentral.BuscarListaTecnicosServico(""), tecnico));
        }

        [Fact]
        public void TrabalhoGraficoCarregaEstadoEDocumentoEAchaSePeloDocumento()
        {
            var documento = Documento(Unico("CLIENTE"));
            string estado = Unico("EM IMPRESSAO");
            var obra = new ObraGraficoCentral { Documento = { Codigo = documento.Codigo }, Descricao = Unico("FOLHETOS"), Estado = { Codigo = EstadoObra(estado) }, DataPrevia = DateTime.Today.AddDays(1) };
            Assert.True(obra.Inserir() > 0);
            // Get(1) loads the state and the client. Saving the loaded job with Inserir updates it
            // and returns 1, and the observation is read back with Get(0).
            var lida = new ObraGraficoCentral(obra.Codigo).Get(1);
            Assert.Equal(estado, lida.Estado.Descricao);
            Assert.Equal(documento.Nome, lida.Documento.Nome);
            lida.Observacao = "FRENTE E VERSO";
            Assert.Equal(1, lida.Inserir());
            Assert.Equal("FRENTE E VERSO", new ObraGraficoCentral(obra.Codigo).Get(0).Observacao);

            // Uma obra da oficina no mesmo documento não é a obra gráfica do documento.
            Assert.True(new DocumentoObraCentral { Documento = { Codigo = documento.Codigo }, Obra = { Codigo = Obra(documento, DateTime.Today).Codigo } }.Inserir());
            Assert.True(new DocumentoObraGraficaCentral { Documento = { Codigo = documento.Codigo }, Obra = { Codigo = obra.Codigo } }.Inserir());
            // With both a workshop link and a print link on the document, the print lookup returns
            // the print job's code.
            Assert.Equal(obra.Codigo, DocumentoObraGraficaCentral.BuscarCodObraPorCodDoc(documento.Codigo));
        }
    }
}
