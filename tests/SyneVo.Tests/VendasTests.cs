using System;
using System.Data;
using System.Linq;
using NPSolucoes;
using SyneVo.Contabilidade;
using Xunit;
using TD = NPSolucoes.Constante.TipoDocumentos;

namespace SyneVo.Tests
{
    /// <summary>Vendas e Finanças: documentos, linhas, fecho, pagamentos, caixas, mapas e contas.</summary>
    public class VendasTests : TesteBaseDados
    {
        private static int Tipo(string descricao) => TipoDocumentoCentral.GetByDescricao(descricao).Codigo;

        private static void AbrirTurno()
        {
            if (!Motor.VerificarTurnoAberto()) TurnoVendedorCentral.AberturaCaixa();
            Motor.CarregarTurno();
        }

        private static int Cliente(string nome)
        {
            int codigo = new EntidadeCentral { Nome = nome + " " + Guid.NewGuid().ToString("N"), Cliente = 1 }.Inserir();
            Assert.True(codigo > 3);
            return codigo;
        }

        /// <summary>Um produto a 100 sem IVA, com a taxa dada, unidade de venda, stock e uma entrada de 10.</summary>
        private static (StockCentral stock, ProdutoUnidadeCentral unidade) Produto(double taxa, int isencao = 0, int cozinha = 0)
        {
            string nome = "PRODUTO " + Guid.NewGuid().ToString("N");
            Assert.True(new ImpostoCental { Descricao = nome, Abreviatura = "IVA" }.Inserir());
            var imposto = new TaxaImpostoCentral { Descricao = nome, Taxa = taxa };
            imposto.Imposto.Codigo = Motor.BuscarCodigoPelaDescricao(ImpostoCental.Tabela, nome);
            Assert.True(imposto.Inserir());
            var produto = new ProdutoCentral { Descricao = nome, CodIsencaoIva = isencao, Cozinha = cozinha };
            produto.Taxa.Codigo = Motor.BuscarCodigoPelaDescricao(TaxaImpostoCentral.Tabela, nome);
            Assert.True(produto.Inserir() > 0);
            var unidade = new ProdutoUnidadeCentral { Qtdade = 1, PrecoVenda = 100 * (1 + taxa / 100) };
            unidade.Produto.Codigo = produto.Codigo;
            unidade.Unidade.Codigo = 1;
            Assert.True(unidade.Inserir());
            unidade.Codigo = Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(ProdutoUnidadeCentral.Tabela, "codproduto=" + produto.Codigo).Rows[0][0]);
            var armazem = new ArmazemCentral { Descricao = nome };
            armazem.Empresa.Codigo = Motor.Empresa.Codigo;
            Assert.True(armazem.Inserir());
            var stock = new StockCentral();
            stock.Produto.Codigo = produto.Codigo;
            stock.Armazem.Codigo = Motor.BuscarCodigoPelaDescricao(ArmazemCentral.Tabela, nome);
            Assert.True(stock.Inserir());
            stock.Codigo = Conversor.GetNumero(Motor.Carrega.Codigo);
            var entrada = new StockEntradaCentral { Descricao = nome, Qtdade = 10, Actual = 10, Custo = 60 };
            entrada.Stock.Codigo = stock.Codigo;
            entrada.ProdutoUnidade.Codigo = unidade.Codigo;
            Assert.True(entrada.Inserir());
            StockCentral.AumetarStock(stock.Codigo, 10);
            return (new StockCentral(stock.Codigo).Get(1), new ProdutoUnidadeCentral(unidade.Codigo).Get(1));
        }

        private static StockEntradaCentral Entrada(StockCentral stock) =>
            new StockEntradaCentral(Motor.BuscarTabela_com_Criterio(StockEntradaCentral.Tabela, "codstock=" + stock.Codigo).Rows[0][0]).Get(0);

        private static DataRow[] Linhas(int documento) => StockSaidaCentral.GetByDocumento(documento).Rows.Cast<DataRow>().ToArray();

        private static DocumentoCentral NovoDocumento(string tipo, int cliente)
        {
            AbrirTurno();
            DocumentoCentral doc = DocumentoCentral.Criar(Tipo(tipo), cliente);
            Assert.True(doc.Codigo > 0);
            return doc;
        }

        /// <summary>Uma factura com 'qtdade' unidades a 100 (sem IVA) e IVA de 'taxa'%.</summary>
        private static DocumentoCentral DocumentoComLinha(string tipo, int cliente, double qtdade, double taxa = 14)
        {
            var doc = NovoDocumento(tipo, cliente);
            var (stock, unidade) = Produto(taxa);
            doc.LancarSaidaStock(stock, "", unidade, qtdade, 0, false, false, unidade.PrecoVenda, false, 0, 0, 0);
            return doc;
        }


        /// <summary>Chave RSA descartável, em DER PKCS#1 base64, como a instalação a daria.</summary>
        private static string ChaveDescartavel(out System.Security.Cryptography.RSAParameters publica)
        {
            using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider(1024))
            {
                var p = rsa.ExportParameters(true);
                publica = rsa.ExportParameters(false);
                byte[] Der(byte etiqueta, byte[] conteudo)
                {
                    var t = conteudo.Length < 128 ? new byte[] { (byte)conteudo.Length }
                        : conteudo.Length < 256 ? new byte[] { 0x81, (byte)conteudo.Length } : new byte[] { 0x82, (byte)(conteudo.Length >> 8), (byte)conteudo.Length };
                    return new[] { etiqueta }.Concat(t).Concat(conteudo).ToArray();
                }
                byte[] Inteiro(byte[] v) => Der(0x02, v[0] >= 0x80 ? new byte[] { 0 }.Concat(v).ToArray() : v);
                var corpo = new[] { new byte[] { 0 }, p.Modulus, p.Exponent, p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ }.SelectMany(Inteiro).ToArray();
                return Convert.ToBase64String(Der(0x30, corpo));
            }
        }

        private static DocumentoCentral Fechar(DocumentoCentral doc, double total)
        {
            DocumentoCentral.FecharDocumento(doc.Codigo, total, "MORADA", "");
            return new DocumentoCentral(doc.Codigo).Get(1);
        }

        [Fact]
        public void C1_CriarComTurnoAbertoDevolveDocumentoAberto()
        {
            int cliente = Cliente("C1");
            DocumentoCentral doc = NovoDocumento(TD.FACTURA, cliente);
            DocumentoCentral lido = new DocumentoCentral(doc.Codigo).Get(1);
            Assert.Equal(NPSolucoes.Constante.Estado.Aberto, lido.Estado);
            Assert.Equal(cliente, lido.Entidade.Codigo);
            Assert.Equal(TD.FACTURA, lido.TipoDocumento.Descricao);
        }

        [Fact]
        public void C2_DuasUnidadesA100Com14PorCentoDao200E28()
        {
            var doc = DocumentoComLinha(TD.FACTURA, Cliente("C2"), 2);
            Assert.Equal(200, DocumentoCentral.GetTotalIliquido(doc.Codigo), 2);
            Assert.Equal(28, DocumentoCentral.GetTotalImposto(doc.Codigo), 2);
        }
    
        [Fact]
        public void C3_DuasFacturasFechadasComChaveDescartavelTerminamEm1E2ComHash()
        {
            string chave = ChaveDescartavel(out var publica);
            string agt = SaftMotor.ChavePrivadaAGT, fe = SaftMotor.ChavePrivadaFaturacaoElectronica;
            SaftMotor.ChavePrivadaAGT = SaftMotor.ChavePrivadaFaturacaoElectronica = chave;
            try
            {
                // Um tipo novo começa a sua numeração: a primeira fica /1 e a seguinte /2.
                string descricao = "FACTURA C3 " + Guid.NewGuid().ToString("N");
                Assert.True(new TipoDocumentoCentral { Descricao = descricao, Serie = "C3" }.Inserir());
                int cliente = Cliente("C3");
                var d1 = Fechar(NovoDocumento(descricao, cliente), 114);
                var d2 = Fechar(NovoDocumento(descricao, cliente), 228);
                Assert.Equal(NPSolucoes.Constante.Estado.Fechado, d1.Estado);
                Assert.EndsWith("C3/1", d1.NumDocumento);
                Assert.EndsWith("C3/2", d2.NumDocumento);
                Assert.False(string.IsNullOrEmpty(d1.Hash));
                // O segundo hash assina a data, a hora, o número, o total e o hash anterior.
                string texto = Conversor.FormatoData(d2.Data) + ";" + SaftMotor.FormatData(d2.Hora) + ";" + d2.NumDocumento + ";228.00;" + d1.Hash;
                using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider())
                {
                    rsa.ImportParameters(publica);
                    Assert.True(rsa.VerifyData(System.Text.Encoding.UTF8.GetBytes(texto), "SHA1", Convert.FromBase64String(d2.Hash)));
                }
                Assert.Equal(1, DocumentoCentral.RetornoNumeroDocumento(d2.NumDocumento).Rows.Count);
                // O QR guardado aponta a consulta da AGT pelo emissor e pelo documento.
                Assert.NotNull(d2.Barra);
                var lido = new ZXing.BarcodeReader().Decode((System.Drawing.Bitmap)d2.Barra);
                Assert.Equal("https://quiosqueagt.minfin.gov.ao/facturacao-eletronica/consultar-fe?emissor=" + Motor.Empresa.Nif + "&document=" + d2.NumDocumento.Replace(" ", "%20"), lido?.Text);
            }
            finally
            {
                SaftMotor.ChavePrivadaAGT = agt;
                SaftMotor.ChavePrivadaFaturacaoElectronica = fe;
            }
        }
    
        [Fact]
        public void C4_CreditarUmaDeDuasUnidadesA100PoeUmaLinhaDe100NaNota()
        {
            int cliente = Cliente("C4");
            var factura = Fechar(DocumentoComLinha(TD.FACTURA, cliente, 2), 228);
            int linha = Conversor.GetNumero(StockSaidaCentral.GetProdutoNotaCredito(factura.Codigo).Rows[0]["codigo"]);
            var nota = NovoDocumento(TD.NOTA_DE_CREDITO, cliente);
            nota.LancarSaidaStockNotaCredito(new StockSaidaCentral(linha).Get(1), 1);
            var linhaNota = Linhas(nota.Codigo).Single();
            Assert.Equal(100, Conversor.GetDouble(linhaNota["Total"]), 2);
            Assert.Equal(1, Conversor.GetDouble(linhaNota["Qtdade"]), 2);
            Assert.Equal(100, DocumentoCentral.GetTotalIliquido(nota.Codigo), 2);
            // A nota de débito fica ligada ao documento de origem.
            var debito = NovoDocumento(TD.FACTURA, cliente);
            var ligacao = new DocumentoNotaDebitoCentral { CodNotaDebito = debito.Codigo };
            ligacao.Documento.Codigo = factura.Codigo;
            Assert.True(ligacao.Inserir());
            Assert.Equal(debito.Codigo, DocumentoNotaDebitoCentral.GetDocumentoOriginal(factura.Codigo));
        }

        [Fact]
        public void C5_NotificacoesContamProformaFechadaQueVenceNoProximoMes()
        {
            int antes = DocumentoCentral.TotalProformaOrcamentoNotificacoes();
            int prazo = Motor.ConfiguracaoPostoVenda.Prazo;
            Motor.ConfiguracaoPostoVenda.Prazo = 30;
            try
            {
                AbrirTurno();
                var proforma = DocumentoCentral.Criar(Tipo(TD.PROFORMA), Cliente("C5"), 0, true);
                Assert.True(proforma.Codigo > 0);
                Fechar(proforma, 114);
            }
            finally { Motor.ConfiguracaoPostoVenda.Prazo = prazo; }
            Assert.Equal(antes + 1, DocumentoCentral.TotalProformaOrcamentoNotificacoes());
            Assert.Equal(antes + 1, DocumentoCentral.MostrarProformaOrcamentoNotificacao().Rows.Count);
            Assert.True(DocumentoCentral.GetTotalDocumentosProformaOrcamentoFacturado(false) >= 1);
        }

        [Fact]
        public void C6_Pagar4200Com5000EmNumerarioRegistaTroco800()
        {
            var doc = Fechar(DocumentoComLinha(TD.Factura_Recibo, Cliente("C6"), 2), 4200);
            Assert.True(doc.EfectuarPagamento(1, "NUMERARIO", 4200, 5000, 0, 0, 0, "AOA"));
            DataRow pagamento = PagamentoCentral.GetByDocumento(doc.Codigo).Rows.Cast<DataRow>().Single();
            Assert.Equal(800, Conversor.GetDouble(pagamento["Troco"]), 2);
            Assert.Equal(Motor.CodigoTurnoAberto, Conversor.GetNumero(pagamento["CodTurno"]));
            Assert.Equal(4200, PagamentoCentral.GetValorReciboActual(doc.Codigo), 2);
        }

        [Fact]
        public void C7_AberturaDeCaixaEPagamentoDe50DaoSaldoNumerario50()
        {
            if (Motor.VerificarTurnoAberto()) Assert.True(TurnoVendedorCentral.FechodeCaixa(0, Motor.CodigoTurnoAberto, "C7"));
            var turno = TurnoVendedorCentral.AberturaCaixa();
            Assert.True(turno.Codigo > 0);
            Assert.True(Motor.VerificarTurnoAberto());
            Assert.Equal(turno.Codigo, Motor.CodigoTurnoAberto);
            var doc = Fechar(DocumentoComLinha(TD.Factura_Recibo, Cliente("C7"), 1), 50);
            Assert.True(doc.EfectuarPagamento(1, "NUMERARIO", 50, 50, 0, 0, 0, "AOA"));
            Assert.Equal(50, TurnoVendedorCentral.SaldoTurnoNumerario(turno.Codigo), 2);
            Assert.Equal(50, TurnoVendedorCentral.SaldoTurno(turno.Codigo), 2);
            Assert.Single(PagamentoCentral.PagamentosRecebido(turno.Codigo).Rows);
        }

        [Fact]
        public void C8_TransferenciaDe30NumaFacturaFechadaDaSaldoBancario30()
        {
            string nome = "TRANSFERENCIA " + Guid.NewGuid().ToString("N");
            Assert.True(new FormaPagamentoCentral { Descricao = nome }.Inserir());
            int forma = Motor.BuscarCodigoPelaDescricao(FormaPagamentoCentral.Tabela, nome);
            int conta = new ContaBancariaCentral { Descricao = nome, Iban = "AO06" + Guid.NewGuid().ToString("N").Substring(0, 21) }.Inserir();
            Assert.True(conta > 0);
            var formaConta = new FormaPagamentoContaCentral();
            formaConta.ContaBancaria.Codigo = conta;
            formaConta.FormaPagamento.Codigo = forma;
            Assert.True(formaConta.Inserir());
            int codFormaConta = Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(FormaPagamentoContaCentral.Tabela, "codconta=" + conta).Rows[0][0]);
            var doc = Fechar(DocumentoComLinha(TD.FACTURA, Cliente("C8"), 1), 30);
            Assert.True(doc.EfectuarPagamento(forma, nome, 30, 30, codFormaConta, 0, 0, "AOA"));
            Assert.Equal(30, FormaPagamentoCentral.BuscarSaldoBancarioFormaConta(codFormaConta), 2);
            Assert.Equal(30, FormaPagamentoCentral.BuscarSaldoBancarioConta(conta), 2);
            Assert.Single(PagamentoCentral.GetPagamentoContaBancaria(conta, DateTime.Today, DateTime.Today.AddDays(1)).Rows);
        }

        [Fact]
        public void C9_FacturaDeHojeDe100A14PorCentoDa14NoMapaDeIva()
        {
            var doc = Fechar(DocumentoComLinha(TD.FACTURA, Cliente("C9"), 1), 114);
            DataRow linha = FinanceiroCentral.MapadeIva(DateTime.Today, DateTime.Today.AddDays(1)).Rows.Cast<DataRow>()
                .Single(r => r["numdocumento"].ToString() == doc.NumDocumento);
            Assert.Equal(14, Conversor.GetDouble(linha["Valor"]), 2);
            Assert.Equal(100, Conversor.GetDouble(linha["Total"]), 2);
        }

        [Fact]
        public void C10_FacturasDe100E50ComUmaPagaDeixam50PorPagar()
        {
            int cliente = Cliente("C10");
            var f1 = Fechar(DocumentoComLinha(TD.FACTURA, cliente, 1), 100);
            var f2 = Fechar(DocumentoComLinha(TD.FACTURA, cliente, 1), 50);
            foreach (var f in new[] { f1, f2 })
            {
                var d = new DocumentoCentral(f.Codigo).Get(0);
                d.PorPagar = d.Total;
                Assert.True(d.Actualizar());
            }
            var recibo = Fechar(NovoDocumento(TD.RECIBO, cliente), 100);
            Assert.True(recibo.EfectuarPagamento(1, "NUMERARIO", 100, 100, 0, 0, 0, "AOA"));
            Assert.Equal(100, DocumentoCentral.GravarDocumentoRecibo(f1.Codigo, recibo.Codigo), 2);
            Assert.Equal(50, DocumentoCentral.GetTotalPorPagarEntidade(cliente), 2);
            Assert.Equal(150, DocumentoCentral.GetTotalDocumentoEntidade(cliente), 2);
            Assert.Equal(2, DocumentoCentral.GetNumeroDocumentos(cliente));
            Assert.Equal(100, DocumentoCentral.Recuperado(f1.Codigo), 2);
            Assert.Single(DocumentoCentral.DetalheRecibo(recibo.Codigo).Rows);
            Assert.True(DocumentoCentral.TemFacturas());
        }

        [Fact]
        public void C11_GravarAcessosSemeiaAsClassesDoPlanoDeContas()
        {
            PlanoContas.GravarAcessos();
            var classes = PlanoContaCentral.GetListaPrincipais().Select(p => p.Conta).ToList();
            Assert.Contains("12", classes);
            Assert.Contains("31", classes);
            Assert.Contains("88", classes);
            Assert.DoesNotContain(classes, c => c.Contains("."));
        }

        [Fact]
        public void C12_NomeDaListaGuardadoEDevolvidoPorBuscar()
        {
            string nome = "LISTADO " + Guid.NewGuid().ToString("N");
            Assert.True(new BranqueamentoCapitalCentral { FIRST_NAME = nome, REFERENCE_NUMBER = "QDi.001", UN_LIST_TYPE = "Al-Qaida" }.Inserir());
            Assert.Contains(BranqueamentoCapitalCentral.Buscar().Rows.Cast<DataRow>(), r => r["FIRST_NAME"].ToString() == nome);
        }
    
        [Fact]
        public void PlanoDeContas_CadaContaFicaSobAContaDoSeuNumeroSemRepetir()
        {
            PlanoContas.GravarAcessos();
            var contas = Motor.BuscarTabela(PlanoContaCentral.Tabela).Rows.Cast<DataRow>()
                .ToDictionary(r => Conversor.GetNumero(r["Codigo"]), r => (conta: r["Conta"].ToString(), parente: Conversor.GetNumero(r["Parente"])));
            var numeros = contas.Values.Select(c => c.conta).ToList();
            Assert.Empty(numeros.GroupBy(n => n).Where(g => g.Count() > 1).Select(g => g.Key));
            foreach (var (conta, parente) in contas.Values)
            {
                if (parente == 0) { Assert.DoesNotContain(".", conta); continue; }
                string pai = contas[parente].conta;
                Assert.True(conta.StartsWith(pai + "."), conta + " sob " + pai);
                // Uma conta de dois ou três níveis fica logo sob a do nível acima, quando esta existe.
                string acima = conta.Substring(0, conta.LastIndexOf('.'));
                if (conta.Count(ch => ch == '.') <= 2 && numeros.Contains(acima)) Assert.True(pai == acima, conta + " sob " + pai);
            }
        }
    }
}
