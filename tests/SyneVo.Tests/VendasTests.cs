/*
 * Integration tests that drive the sales and finance code against the database that TesteBaseDados
 * provides, asserting stored results rather than mocking anything. Private helpers build each
 * fixture: a client, a product with its tax rate, sale unit, warehouse, stock and an entry of 10
 * units at cost 60, a document with one line, closing it, and paying it in cash. Every name passes
 * through Unico, so each test finds its own rows by description without colliding with data left
 * by earlier runs. Most helpers first make sure a cash shift is open, because document creation is
 * refused without one. Tests that change global Motor or SaftMotor settings restore them in
 * finally blocks so later tests see the original configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using NPSolucoes;
using SyneVo.Contabilidade;
using SyneVo.Entidades;
using Xunit;
using TD = NPSolucoes.Constante.TipoDocumentos;

namespace SyneVo.Tests
{
    /// <summary>Vendas e Finanças: documentos, linhas, fecho, pagamentos, caixas, mapas e contas.</summary>
    public class VendasTests : TesteBaseDados
    {
        /// <summary>
        /// Appends a 32-hex-digit GUID ("N" format has no hyphens). Lookups such as
        /// BuscarCodigoPelaDescricao only return the right row while descriptions are unique.
        /// </summary>
        private static string Unico(string nome) => nome + " " + Guid.NewGuid().ToString("N");
        private static int Tipo(string descricao) => TipoDocumentoCentral.GetByDescricao(descricao).Codigo;
        /// <summary>
        /// Returns column 0 of the first matching row. With no match, Rows[0] throws and the test
        /// fails there. The criterion is appended to the query as given, so text values must carry
        /// their own quotes, as at the isencao lookup.
        /// </summary>
        private static int Codigo(string tabela, string criterio) => Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(tabela, criterio).Rows[0][0]);
        private static DataRow[] Linhas(int documento) => StockSaidaCentral.GetByDocumento(documento).Rows.Cast<DataRow>().ToArray();
        /// <summary>
        /// Single() demands exactly one sale line. The merging tests rely on this to prove that
        /// repeated launches were folded into one line instead of adding new ones.
        /// </summary>
        private static double Linha(int documento, string campo) => Conversor.GetDouble(Linhas(documento).Single()[campo]);
        /// <summary>
        /// Reloads the stock entry of this stock, taking the first match, so tests can read Actual,
        /// the units still available from that entry.
        /// </summary>
        private static StockEntradaCentral Entrada(StockCentral stock) => new StockEntradaCentral(Codigo(StockEntradaCentral.Tabela, "codstock=" + stock.Codigo)).Get(0);

        /// <summary>
        /// Opens a cash shift only when none is open, then always loads the open shift into Motor.
        /// Document creation returns code 0 when there is no open shift (see the test that sets
        /// CodigoTurnoAberto to -1).
        /// </summary>
        private static void AbrirTurno()
        {
            if (!Motor.VerificarTurnoAberto()) TurnoVendedorCentral.AberturaCaixa();
            Motor.CarregarTurno();
        }

        private static int Cliente(string nome)
        {
            // The returned code must be greater than 3, so a failed insert that yields 0 or
            // another small code stops the test at this point.
            int codigo = new EntidadeCentral { Nome = Unico(nome), Cliente = 1 }.Inserir();
            Assert.True(codigo > 3);
            return codigo;
        }

        /// <summary>Um produto a 100 sem IVA, com a taxa dada, unidade de venda, stock e uma entrada de 10 a custo 60.</summary>
        private static (StockCentral stock, ProdutoUnidadeCentral unidade) Produto(double taxa, int isencao = 0, int cozinha = 0)
        {
            // Each Inserir here returns a bool, not a code. Every piece is therefore found again
            // by the unique name before it is linked to the next one: tax, rate, product, unit,
            // warehouse, stock, entry.
            string nome = Unico("PRODUTO");
            Assert.True(new ImpostoCental { Descricao = nome, Abreviatura = "IVA" }.Inserir());
            var imposto = new TaxaImpostoCentral { Descricao = nome, Taxa = taxa };
            imposto.Imposto.Codigo = Motor.BuscarCodigoPelaDescricao(ImpostoCental.Tabela, nome);
            Assert.True(imposto.Inserir());
            var produto = new ProdutoCentral { Descricao = nome, CodIsencaoIva = isencao, Cozinha = cozinha };
            produto.Taxa.Codigo = Motor.BuscarCodigoPelaDescricao(TaxaImpostoCentral.Tabela, nome);
            Assert.True(produto.Inserir() > 0);
            // Sale price includes tax: with taxa 14, PrecoVenda = 100 × 1.14 = 114. Preco stays
            // 100, which is the amount the lines and the VAT map report as the net value.
            var unidade = new ProdutoUnidadeCentral { Qtdade = 1, Preco = 100, PrecoVenda = 100 * (1 + taxa / 100) };
            unidade.Produto.Codigo = produto.Codigo;
            unidade.Unidade.Codigo = 1;
            Assert.True(unidade.Inserir());
            var armazem = new ArmazemCentral { Descricao = nome };
            armazem.Empresa.Codigo = Motor.Empresa.Codigo;
            Assert.True(armazem.Inserir());
            var stock = new StockCentral();
            stock.Produto.Codigo = produto.Codigo;
            stock.Armazem.Codigo = Motor.BuscarCodigoPelaDescricao(ArmazemCentral.Tabela, nome);
            Assert.True(stock.Inserir());
            var entrada = new StockEntradaCentral { Descricao = nome, Qtdade = 10, Actual = 10, Custo = 60 };
            // The stock code is read from Motor.Carrega directly after stock.Inserir, so no other
            // insert may run between the two.
            entrada.Stock.Codigo = Conversor.GetNumero(Motor.Carrega.Codigo);
            // The product has exactly one sale unit at this point, so filtering by codproduto
            // finds the unit inserted above.
            entrada.ProdutoUnidade.Codigo = Codigo(ProdutoUnidadeCentral.Tabela, "codproduto=" + produto.Codigo);
            Assert.True(entrada.Inserir());
            // The entry records 10 units with 10 still available at cost 60. AumetarStock adds the
            // same 10 to the stock quantity, so later sales can take from both.
            StockCentral.AumetarStock(entrada.Stock.Codigo, 10);
            return (new StockCentral(entrada.Stock.Codigo).Get(1), new ProdutoUnidadeCentral(entrada.ProdutoUnidade.Codigo).Get(1));
        }

        private static DocumentoCentral NovoDocumento(string tipo, int cliente)
        {
            AbrirTurno();
            // Criar signals refusal by returning a document with Codigo 0, which this assertion
            // turns into a test failure.
            DocumentoCentral doc = DocumentoCentral.Criar(Tipo(tipo), cliente);
            Assert.True(doc.Codigo > 0);
            return doc;
        }

        /// <summary>Um documento com 'qtdade' unidades a 100 sem IVA e IVA de 'taxa'%.</summary>
        private static DocumentoCentral ComLinha(string tipo, int cliente, double qtdade, double taxa = 14)
        {
            var doc = NovoDocumento(tipo, cliente);
            var (stock, unidade) = Produto(taxa);
            // The unit price passed is PrecoVenda, so with 2 units at taxa 14 the line nets 200
            // and carries 28 of tax.
            doc.LancarSaidaStock(stock, "", unidade, qtdade, 0, false, false, unidade.PrecoVenda, false, 0, 0, 0);
            return doc;
        }

        private static DocumentoCentral Fechar(DocumentoCentral doc, double total)
        {
            // The bool that FecharDocumento returns is ignored here. The reload with Get(1) picks
            // up the state, number, hash and QR image that closing stores.
            DocumentoCentral.FecharDocumento(doc.Codigo, total, "MORADA", "");
            return new DocumentoCentral(doc.Codigo).Get(1);
        }

        /// <summary>
        /// Payment method code 1 with "NUMERARIO". The amount due equals the amount handed over, so
        /// no change is recorded, and the currency is AOA.
        /// </summary>
        private static bool PagarNumerario(DocumentoCentral doc, double valor) => doc.EfectuarPagamento(1, "NUMERARIO", valor, valor, 0, 0, 0, "AOA");

        /// <summary>
        /// Marks each document as fully outstanding (PorPagar = Total). Receipts, receivables and
        /// per-client outstanding totals in the tests below count only what this sets.
        /// </summary>
        private static void PorPagar(params DocumentoCentral[] documentos)
        {
            foreach (var f in documentos)
            {
                // Reloads the stored row and updates that, rather than the caller's copy, so
                // fields written by closing are kept.
                var d = new DocumentoCentral(f.Codigo).Get(0);
                d.PorPagar = d.Total;
                Assert.True(d.Actualizar());
            }
        }

        /// <summary>Chave RSA descartável, em DER PKCS#1 base64, como a instalação a daria.</summary>
        private static string ChaveDescartavel(out RSAParameters publica)
        {
            // Generates a throwaway 1024-bit key and returns its private half as a PKCS#1
            // RSAPrivateKey (DER, base64). The public half goes out so tests can verify the hashes
            // it signs.
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                var p = rsa.ExportParameters(true);
                publica = rsa.ExportParameters(false);
                // DER tag-length-value: lengths under 128 take one byte, under 256 take 0x81 plus
                // one byte, otherwise 0x82 plus two big-endian bytes. A 129-byte modulus becomes
                // 02 81 81 followed by the bytes, and the whole key sequence needs the 0x82 form.
                byte[] Der(byte etiqueta, byte[] v) => new[] { etiqueta }.Concat(v.Length < 128 ? new[] { (byte)v.Length }
                    : v.Length < 256 ? new byte[] { 0x81, (byte)v.Length } : new byte[] { 0x82, (byte)(v.Length >> 8), (byte)v.Length }).Concat(v).ToArray();
                // A leading byte of 0x80 or more would read as a negative DER INTEGER, so a zero
                // byte is prepended. A 128-byte modulus with its top bit set is stored as 129
                // bytes.
                byte[] Inteiro(byte[] v) => Der(0x02, v[0] >= 0x80 ? new byte[] { 0 }.Concat(v).ToArray() : v);
                // The SEQUENCE holds version 0 (encoded 02 01 00) followed by the modulus,
                // exponents, primes and CRT values in the PKCS#1 order.
                return Convert.ToBase64String(Der(0x30, new[] { new byte[] { 0 }, p.Modulus, p.Exponent, p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ }.SelectMany(Inteiro).ToArray()));
            }
        }

        [Fact]
        public void CriarComTurnoAbertoDevolveDocumentoAberto()
        {
            int cliente = Cliente("C1");
            DocumentoCentral lido = new DocumentoCentral(NovoDocumento(TD.FACTURA, cliente).Codigo).Get(1);
            Assert.Equal(NPSolucoes.Constante.Estado.Aberto, lido.Estado);
            Assert.Equal(cliente, lido.Entidade.Codigo);
            Assert.Equal(TD.FACTURA, lido.TipoDocumento.Descricao);
            // Uma venda deixada pendente continua pendente depois de lhe juntar uma observação.
            lido.Pendente = 1;
            Assert.True(lido.Actualizar());
            DocumentoCentral.AdicionarObservacao(lido.Codigo, "ENTREGAR AMANHA");
            lido = new DocumentoCentral(lido.Codigo).Get(0);
            Assert.Equal(1, lido.Pendente);
            Assert.Equal("ENTREGAR AMANHA", lido.Observacao);
        }

        [Fact]
        public void DuasUnidadesA100Com14PorCentoDao200E28()
        {
            var doc = ComLinha(TD.FACTURA, Cliente("C2"), 2);
            Assert.Equal(200, DocumentoCentral.GetTotalIliquido(doc.Codigo), 2);
            Assert.Equal(28, DocumentoCentral.GetTotalImposto(doc.Codigo), 2);
        }

        [Fact]
        public void DuasFacturasFechadasComChaveDescartavelTerminamEm1E2ComHash()
        {
            // Both private keys are saved and then replaced with the disposable one, so closing
            // signs with a key whose public half is known. The finally block puts the saved keys
            // back even when an assertion fails.
            string agt = SaftMotor.ChavePrivadaAGT, fe = SaftMotor.ChavePrivadaFaturacaoElectronica;
            SaftMotor.ChavePrivadaAGT = SaftMotor.ChavePrivadaFaturacaoElectronica = ChaveDescartavel(out var publica);
            try
            {
                // Um tipo novo começa a sua numeração: a primeira fica /1 e a seguinte /2.
                string descricao = Unico("FACTURA C3");
                // A newly inserted type has no documents yet, which is why the first closed
                // document of this series ends in C3/1 and the next in C3/2.
                Assert.True(new TipoDocumentoCentral { Descricao = descricao, Serie = "C3", Abreviatura = "FT", Financeiro = "CREDITO" }.Inserir());
                var tipo = TipoDocumentoCentral.GetByDescricao(descricao);
                Assert.Equal(new[] { "C3", "FT", "CREDITO" }, new[] { tipo.Serie, tipo.Abreviatura, tipo.Financeiro });
                int cliente = Cliente("C3");
                var d1 = Fechar(NovoDocumento(descricao, cliente), 114);
                var d2 = Fechar(NovoDocumento(descricao, cliente), 228);
                Assert.Equal(NPSolucoes.Constante.Estado.Fechado, d1.Estado);
                Assert.EndsWith("C3/1", d1.NumDocumento);
                Assert.EndsWith("C3/2", d2.NumDocumento);
                // O segundo hash assina a data, a hora, o número, o total e o hash anterior.
                string texto = Conversor.FormatoData(d2.Data) + ";" + SaftMotor.FormatData(d2.Hora) + ";" + d2.NumDocumento + ";228.00;" + d1.Hash;
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.ImportParameters(publica);
                    // RSACryptoServiceProvider.VerifyData with "SHA1" checks a PKCS#1 v1.5 SHA-1
                    // signature of the UTF-8 bytes against the stored base64 hash.
                    Assert.True(rsa.VerifyData(System.Text.Encoding.UTF8.GetBytes(texto), "SHA1", Convert.FromBase64String(d2.Hash)));
                }
                Assert.Equal(1, DocumentoCentral.RetornoNumeroDocumento(d2.NumDocumento).Rows.Count);
                // The barcode is the current year followed by the given code zero-padded to eight
                // digits: "123" gives year + "00000123".
                Assert.Equal(DateTime.Now.Year + "00000123", DocumentoCentral.CodBarraFactura("123"));
                // O QR guardado aponta a consulta da AGT pelo emissor e pelo documento.
                var qr = new ZXing.BarcodeReader().Decode((System.Drawing.Bitmap)d2.Barra);
                // The link carries the company NIF as issuer and the document number with each
                // space written as %20.
                Assert.Equal("https://quiosqueagt.minfin.gov.ao/facturacao-eletronica/consultar-fe?emissor=" + Motor.Empresa.Nif + "&document=" + d2.NumDocumento.Replace(" ", "%20"), qr?.Text);
                // O fecho diz se correu bem: um documento apagado entretanto não fica fechado.
                Assert.True(DocumentoCentral.FecharDocumento(NovoDocumento(descricao, cliente).Codigo, 114, "MORADA", ""));
                var apagado = NovoDocumento(descricao, cliente);
                // The document is deleted while still open, so the close that follows has no row
                // to close and must report false.
                Assert.True(apagado.Eliminar());
                Assert.False(DocumentoCentral.FecharDocumento(apagado.Codigo, 114, "MORADA", ""));
            }
            finally
            {
                SaftMotor.ChavePrivadaAGT = agt;
                SaftMotor.ChavePrivadaFaturacaoElectronica = fe;
            }
        }

        [Fact]
        public void CreditarUmaDeDuasUnidadesA100PoeUmaLinhaDe100NaNota()
        {
            int cliente = Cliente("C4");
            var factura = Fechar(ComLinha(TD.FACTURA, cliente, 2), 228);
            var nota = NovoDocumento(TD.NOTA_DE_CREDITO, cliente);
            // GetProdutoNotaCredito lists the invoice lines that can be credited. Crediting 1 of
            // the 2 units gives a net line of 100, tax excluded.
            nota.LancarSaidaStockNotaCredito(new StockSaidaCentral(StockSaidaCentral.GetProdutoNotaCredito(factura.Codigo).Rows[0]["codigo"]).Get(1), 1);
            Assert.Equal(100, Linha(nota.Codigo, "Total"), 2);
            // A nota de crédito é um débito: o dinheiro devolvido sai do turno.
            double antes = TurnoVendedorCentral.SaldoTurno(Motor.CodigoTurnoAberto);
            Assert.True(PagarNumerario(Fechar(nota, 114), 114));
            Assert.Equal(antes - 114, TurnoVendedorCentral.SaldoTurno(Motor.CodigoTurnoAberto), 2);
            // A nota de débito fica ligada ao documento de origem.
            var ligacao = new DocumentoNotaDebitoCentral { CodNotaDebito = NovoDocumento(TD.FACTURA, cliente).Codigo };
            ligacao.Documento.Codigo = factura.Codigo;
            Assert.True(ligacao.Inserir());
            Assert.Equal(ligacao.CodNotaDebito, DocumentoNotaDebitoCentral.GetDocumentoOriginal(factura.Codigo));
            // A nota de crédito ligada à factura conta no NotaCredito dos seus recibos.
            var credito = new DocumentoNotaCreditoCentral { CodNotaCredito = nota.Codigo };
            credito.Documento.Codigo = factura.Codigo;
            Assert.True(credito.Inserir());
            Assert.Equal(nota.Codigo, DocumentoNotaCreditoCentral.GetDocumentoOriginal(factura.Codigo));
            // GetNotaCredito on the invoice sums linked credit notes: the one closed at 114.
            Assert.Equal(114, DocumentoCentral.GetNotaCredito(factura.Codigo), 2);
        }

        [Fact]
        public void NotificacoesContamProformaFechadaQueVenceNoProximoMes()
        {
            // The count is taken before the proforma exists, so it rises by exactly one no matter
            // what other data the database holds.
            int antes = DocumentoCentral.TotalProformaOrcamentoNotificacoes();
            int prazo = Motor.ConfiguracaoPostoVenda.Prazo;
            // Prazo is forced to 30 so the closed proforma falls due inside the period the
            // notifications count. The finally block restores it even if creation or closing
            // fails.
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
        }

        [Fact]
        public void Pagar4200Com5000EmNumerarioRegistaTroco800()
        {
            var doc = Fechar(ComLinha(TD.Factura_Recibo, Cliente("C6"), 2), 4200);
            // 5000 handed over for 4200 due leaves change of 5000 − 4200 = 800. That change is
            // stored on the payment together with the current shift.
            Assert.True(doc.EfectuarPagamento(1, "NUMERARIO", 4200, 5000, 0, 0, 0, "AOA"));
            DataRow pagamento = PagamentoCentral.GetByDocumento(doc.Codigo).Rows.Cast<DataRow>().Single();
            Assert.Equal(800, Conversor.GetDouble(pagamento["Troco"]), 2);
            Assert.Equal(Motor.CodigoTurnoAberto, Conversor.GetNumero(pagamento["CodTurno"]));
            var lido = new PagamentoCentral(pagamento["codigo"]).Get(0);
            Assert.Equal(DateTime.Today, lido.Data.Date);
            // Hora is a full DateTime, so only its date part is compared with today.
            Assert.Equal(DateTime.Today, lido.Hora.Date);
        }

        [Fact]
        public void AberturaDeCaixaEPagamentoDe50DaoSaldoNumerario50()
        {
            // Any open shift is closed first with 0 counted, so the new shift starts empty and its
            // balances equal exactly what this test pays in.
            if (Motor.VerificarTurnoAberto()) Assert.True(TurnoVendedorCentral.FechodeCaixa(0, Motor.CodigoTurnoAberto, "C7"));
            var turno = TurnoVendedorCentral.AberturaCaixa();
            Assert.True(Motor.VerificarTurnoAberto());
            Assert.Equal(turno.Codigo, Motor.CodigoTurnoAberto);
            Assert.True(PagarNumerario(Fechar(ComLinha(TD.Factura_Recibo, Cliente("C7"), 1), 50), 50));
            // The single 50 cash payment is both the cash balance and the full balance of the new
            // shift.
            Assert.Equal(50, TurnoVendedorCentral.SaldoTurnoNumerario(turno.Codigo), 2);
            Assert.Equal(50, TurnoVendedorCentral.SaldoTurno(turno.Codigo), 2);
        }

        [Fact]
        public void TransferenciaDe30NumaFacturaFechadaDaSaldoBancario30()
        {
            string nome = Unico("TRANSFERENCIA");
            Assert.True(new FormaPagamentoCentral { Descricao = nome }.Inserir());
            var formaConta = new FormaPagamentoContaCentral();
            formaConta.FormaPagamento.Codigo = Motor.BuscarCodigoPelaDescricao(FormaPagamentoCentral.Tabela, nome);
            // ContaBancariaCentral.Inserir returns the new account code, unlike the bool-returning
            // inserts, so it is assigned directly.
            formaConta.ContaBancaria.Codigo = new ContaBancariaCentral { Descricao = nome, Iban = nome }.Inserir();
            Assert.True(formaConta.Inserir());
            // The link row between payment method and account is found through the account code,
            // which Unico made unique.
            int codFormaConta = Codigo(FormaPagamentoContaCentral.Tabela, "codconta=" + formaConta.ContaBancaria.Codigo);
            var doc = Fechar(ComLinha(TD.FACTURA, Cliente("C8"), 1), 30);
            // This overload takes the link code, so the payment is booked against that bank
            // account.
            Assert.True(doc.EfectuarPagamento(formaConta.FormaPagamento.Codigo, nome, 30, 30, codFormaConta, 0, 0, "AOA"));
            Assert.Equal(30, FormaPagamentoCentral.BuscarSaldoBancarioFormaConta(codFormaConta), 2);
            // Uma transferência de 5 num documento ainda aberto não conta em nenhum saldo da conta.
            Assert.True(new CaixaCentral { Descricao = nome }.Inserir());
            int caixa = Motor.BuscarCodigoPelaDescricao(CaixaCentral.Tabela, nome), conta = formaConta.ContaBancaria.Codigo;
            // This document is never closed. Its payment of 5 must stay out of every account
            // balance below.
            var aberto = ComLinha(TD.FACTURA, Cliente("C8"), 1);
            Assert.True(aberto.EfectuarPagamento(formaConta.FormaPagamento.Codigo, nome, 5, 5, codFormaConta, 0, 0, "AOA"));
            foreach (var d in new[] { doc, aberto })
                Assert.True(new PagamentoCaixaCentral { Pagamento = { Codigo = Codigo(PagamentoCentral.Tabela, "coddocumento=" + d.Codigo) }, Caixa = { Codigo = caixa } }.Inserir());
            Assert.Equal(30, FormaPagamentoCentral.BuscarSaldoBancarioConta(conta), 2);
            // Both the account total and the total for this caixa stay at 30, which shows the
            // payment on the open document is excluded.
            Assert.Equal(30, FormaPagamentoCentral.BuscarSaldoBancarioContaCaixa(conta, caixa), 2);
        }

        [Fact]
        public void FacturaDeHojeDe100A14PorCentoDa14NoMapaDeIva()
        {
            // Com o câmbio da moeda configurada, a factura tem também o cabeçalho impresso.
            int moedaAntes = Motor.ConfiguracaoFinanceira.Moeda.Codigo;
            var cambio = new CambioCentral { Cambio = 1, Data = DateTime.Today };
            cambio.Moeda.Codigo = new MoedaCentral { Descricao = Unico("KWANZA"), Abreviatura = "AOA" }.Inserir();
            Assert.True(cambio.Inserir() > 0);
            Motor.ConfiguracaoFinanceira.Moeda.Codigo = cambio.Moeda.Codigo;
            DocumentoCentral doc;
            try { doc = Fechar(ComLinha(TD.FACTURA, Cliente("C9"), 1), 114); }
            finally { Motor.ConfiguracaoFinanceira.Moeda.Codigo = moedaAntes; }
            // The map covers today to tomorrow and can hold other rows. Single with the document
            // number picks this invoice's row: 14 of VAT on a net base of 100.
            DataRow linha = FinanceiroCentral.MapadeIva(DateTime.Today, DateTime.Today.AddDays(1)).Rows.Cast<DataRow>()
                .Single(r => r["numdocumento"].ToString() == doc.NumDocumento);
            Assert.Equal(14, Conversor.GetDouble(linha["Valor"]), 2);
            Assert.Equal(100, Conversor.GetDouble(linha["Total"]), 2);
            Assert.Equal(14, Conversor.GetDouble(Motor.ResumodeImposto(doc.Codigo).Rows[0]["Valor"]), 2);
            Assert.Equal("AOA", Motor.CabecalhoRelatorio(doc.Codigo).Rows.Cast<DataRow>().Single()["ContraMoeda"].ToString());
            // Only requires Motor.ValorExtenso to be non-empty after building the header. Its text
            // is not checked.
            Assert.False(string.IsNullOrEmpty(Motor.ValorExtenso));
        }

        [Fact]
        public void FacturasDe100E50ComUmaPagaDeixam50PorPagar()
        {
            int cliente = Cliente("C10");
            var f1 = Fechar(ComLinha(TD.FACTURA, cliente, 1), 100);
            // Both invoices (100 and 50) are marked outstanding, so the client owes 150 before any
            // receipt is applied.
            PorPagar(f1, Fechar(ComLinha(TD.FACTURA, cliente, 1), 50));
            var recibo = Fechar(NovoDocumento(TD.RECIBO, cliente), 100);
            Assert.True(PagarNumerario(recibo, 100));
            // Applying the 100 receipt to f1 returns the amount applied, 100, leaving 150 − 100 =
            // 50 outstanding for the client.
            Assert.Equal(100, DocumentoCentral.GravarDocumentoRecibo(f1.Codigo, recibo.Codigo), 2);
            Assert.Equal(50, DocumentoCentral.GetTotalPorPagarEntidade(cliente), 2);
            Assert.Equal(150, DocumentoCentral.GetTotalDocumentoEntidade(cliente), 2);
            Assert.Equal(100, DocumentoCentral.Recuperado(f1.Codigo), 2);
            Assert.Single(DocumentoCentral.DetalheRecibo(recibo.Codigo).Rows);
        }

        [Fact]
        public void GravarAcessosSemeiaAsClassesComCadaContaSobADoSeuNumero()
        {
            // Seeds the chart of accounts. The checks below then go through every stored account,
            // not only the new ones.
            PlanoContas.GravarAcessos();
            var classes = PlanoContaCentral.GetListaPrincipais().Select(p => p.Conta).ToList();
            Assert.Contains("12", classes);
            Assert.Contains("88", classes);
            var contas = Motor.BuscarTabela(PlanoContaCentral.Tabela).Rows.Cast<DataRow>()
                .ToDictionary(r => Conversor.GetNumero(r["Codigo"]), r => (conta: r["Conta"].ToString(), parente: Conversor.GetNumero(r["Parente"])));
            var numeros = contas.Values.Select(c => c.conta).ToList();
            // No account number may be stored twice.
            Assert.Empty(numeros.GroupBy(n => n).Where(g => g.Count() > 1).Select(g => g.Key));
            foreach (var (conta, parente) in contas.Values)
            {
                // A top-level account (Parente 0) has no dot in its number.
                if (parente == 0) { Assert.DoesNotContain(".", conta); continue; }
                // acima is the number without its last segment: "31.1.2" gives "31.1".
                string pai = contas[parente].conta, acima = conta.Substring(0, conta.LastIndexOf('.'));
                Assert.True(conta.StartsWith(pai + "."), conta + " sob " + pai);
                // Uma conta de dois ou três níveis fica logo sob a do nível acima, quando esta existe.
                if (conta.Count(ch => ch == '.') <= 2 && numeros.Contains(acima)) Assert.True(pai == acima, conta + " sob " + pai);
            }
        }

        [Fact]
        public void NomeDaListaGuardadoEDevolvidoPorBuscar()
        {
            string nome = Unico("LISTADO");
            // The entry is found again by its unique first name, so other rows returned by Buscar
            // do not affect the check.
            Assert.True(new BranqueamentoCapitalCentral { FIRST_NAME = nome, REFERENCE_NUMBER = "QDi.001" }.Inserir());
            Assert.Contains(BranqueamentoCapitalCentral.Buscar().Rows.Cast<DataRow>(), r => r["FIRST_NAME"].ToString() == nome);
        }

        [Fact]
        public void Criar_RecusaSeAHoraDoUltimoEstaDepoisDeAgoraSemTurnoOuSemSerieFe()
        {
            AbrirTurno();
            // A document dated and timed tomorrow makes the latest document lie in the future.
            // Creation is then refused (code 0) both with and without the third argument.
            var futuro = new DocumentoCentral { Data = DateTime.Now.AddDays(1), Hora = DateTime.Now.AddDays(1), Estado = NPSolucoes.Constante.Estado.Aberto };
            futuro.TipoDocumento.Codigo = Tipo(TD.FACTURA);
            Assert.True(futuro.Inserir());
            try
            {
                Assert.Equal(0, DocumentoCentral.Criar(Tipo(TD.FACTURA), 0).Codigo);
                Assert.Equal(0, DocumentoCentral.Criar(Tipo(TD.FACTURA), 0, 1).Codigo);
            }
            finally { Assert.True(futuro.Eliminar()); }
            Assert.True(DocumentoCentral.Criar(Tipo(TD.FACTURA), 0, 1).Codigo > 0);
            // Nem sem turno aberto, nem sem série num tipo com facturação electrónica.
            int turno = Motor.CodigoTurnoAberto, fe = Motor.Empresa.Fe;
            // −1 stands for no open shift here. The real code is restored straight after the
            // refusal is checked.
            Motor.CodigoTurnoAberto = -1;
            Assert.Equal(0, DocumentoCentral.Criar(Tipo(TD.FACTURA), 0).Codigo);
            Motor.CodigoTurnoAberto = turno;
            string descricao = Unico("FACTURA FE");
            // The type has Fe = 1 but no series. With company Fe also 1, creation is refused and a
            // message naming the type is recorded.
            Assert.True(new TipoDocumentoCentral { Descricao = descricao, Fe = 1 }.Inserir());
            Motor.Empresa.Fe = 1;
            try { Assert.Equal(0, DocumentoCentral.Criar(Tipo(descricao), 0).Codigo); }
            finally { Motor.Empresa.Fe = fe; }
            // BaseDados.Mensagens is shared, so it is read under a lock on the collection itself.
            lock (BaseDados.Mensagens) Assert.Contains(descricao, BaseDados.Mensagens);
            Assert.True(DocumentoCentral.Criar(Tipo(descricao), 0).Codigo > 0);
        }

        [Fact]
        public void LancarSaidaStock_JuntaALinhaETiraDoStockSoOQueEntra()
        {
            var doc = NovoDocumento(TD.FACTURA, Cliente("LINHAS"));
            var (stock, unidade) = Produto(14);
            // Two launches of 3 and 2 fold into one line of 5, and the entry falls from 10 to 5.
            foreach (double qtdade in new[] { 3.0, 2.0 }) doc.LancarSaidaStock(stock, "", unidade, qtdade, 0, false, false, 114, false, 0, 0, 0);
            Assert.Equal(5, Linha(doc.Codigo, "Qtdade"));
            Assert.Equal(5, Entrada(stock).Actual);
            // Sem stock bastante (a caixa de mensagem fecha-se sem "Não"), a linha fica com o que havia.
            doc.LancarSaidaStock(stock, "", unidade, 10, 0, false, false, 114, false, 0, 0, 0);
            Assert.Equal(10, Linha(doc.Codigo, "Qtdade"));
            Assert.Equal(0, Entrada(stock).Actual);
            // As outras formas, a do hotel também, juntam igualmente e só tiram o que se acrescenta.
            foreach (bool hotel in new[] { false, true })
            {
                var outro = NovoDocumento(TD.FACTURA, Cliente("LINHAS"));
                var (stock2, unidade2) = Produto(14);
                foreach (double qtdade in new[] { 2.0, 1.0 })
                    if (hotel) outro.LancarSaidaStockHotel(stock2, unidade2, qtdade, 0, false, false, 114, false, "", 0, 0);
                    else outro.LancarSaidaStock(stock2, unidade2, qtdade, 0, false, false, 114, false, "", 0, 0);
                // Whether the hotel form or the other overload is used, 2 + 1 merge into a line of
                // 3 and the entry falls from 10 to 7.
                Assert.Equal(3, Linha(outro.Codigo, "Qtdade"));
                Assert.Equal(7, Entrada(stock2).Actual);
            }
        }

        [Fact]
        public void LinhasCopiadas_LevamAIsencaoEAMarcaDeCozinha()
        {
            string motivo = Unico("Isento nos termos da alínea");
            // The exemption row is inserted with M02 as abbreviation and a unique description, so
            // it can be found again by that description.
            Assert.True(Motor.Conexao.Insert(NPSolucoes.Constante.Tabela.IsencaoIva, new List<string> { "Abreviatura", "Descricao" }, new List<object> { "M02", motivo }));
            int cliente = Cliente("ISENTO");
            var factura = NovoDocumento(TD.FACTURA, cliente);
            // Rate 0 plus that exemption, looked up through a quoted text criterion.
            var (stock, unidade) = Produto(0, Codigo(NPSolucoes.Constante.Tabela.IsencaoIva, "Descricao='" + motivo + "'"));
            factura.LancarSaidaStock(stock, "", unidade, 2, 0, false, false, 100, false, 0, 0, 0);
            var nota = NovoDocumento(TD.NOTA_DE_CREDITO, cliente);
            nota.LancarSaidaStockNotaCredito(new StockSaidaCentral(Linhas(factura.Codigo).Single()["Codigo"]).Get(1), 1);
            // Copying one unit into the credit note keeps the exemption code and its text on the
            // new line.
            Assert.Equal("M02", Linhas(nota.Codigo).Single()["MotivoIsencao"].ToString());
            Assert.Equal(motivo, Linhas(nota.Codigo).Single()["Isencao"].ToString());
            // Uma linha de produto de cozinha copiada para outro documento fica como pedido.
            var (cozinha, unidadeCozinha) = Produto(14, 0, 1);
            var origem = NovoDocumento(TD.FACTURA, cliente);
            origem.LancarSaidaStock(cozinha, unidadeCozinha, 1, 0, false, false, 114, false, "", 0, 0);
            var copia = NovoDocumento(TD.FACTURA, cliente);
            // The copy keeps the kitchen product's line as an order (Pedido 1) and takes one more
            // unit. The entry goes 10 → 9 from the source line and → 8 from the copy.
            copia.LancarSaidaStockDocumento(new StockSaidaCentral(Linhas(origem.Codigo).Single()["Codigo"]).Get(1), false);
            Assert.Equal(1, Linha(copia.Codigo, "Pedido"));
            Assert.Equal(8, Entrada(cozinha).Actual);
        }

        [Fact]
        public void DescontoGeral_AceitaTotalComCasasDecimais()
        {
            // Promotion type 2 is the general discount checked here: 7 % from a total of 100.25,
            // active (status 1) for ten days. A total of 150.5 gets 7 and 0.5 gets nothing.
            var promocao = new PromocaoCentral { Descricao = Unico("GERAL"), Qtdade = 100.25, Taxa = 7, DataInicio = DateTime.Today, DataTermino = DateTime.Today.AddDays(10), status = 1 };
            promocao.Tipo.Codigo = 2;
            Assert.True(promocao.Inserir());
            Assert.Equal(7, DocumentoCentral.DescontoGeralPromocao(150.5));
            Assert.True(DocumentoCentral.TemDescontoTotal(150.5));
            Assert.False(DocumentoCentral.TemDescontoTotal(0.5));
            // De dois escalões atingidos vale o maior; um desactivado não conta.
            foreach (var (apartir, taxa) in new[] { (10000.0, 5.0), (50000.0, 10.0), (60000.0, 20.0) })
            {
                var escalao = new PromocaoCentral { Descricao = Unico("GERAL"), Qtdade = apartir, Taxa = taxa, DataInicio = DateTime.Today, DataTermino = DateTime.Today.AddDays(10) };
                escalao.Tipo.Codigo = 2;
                Assert.True(escalao.Inserir());
            }
            // Only the 60000 tier is switched off. At 70000 the active tiers reached are 7 %, 5 %
            // and 10 %, and the largest, 10, is returned.
            Assert.True(new PromocaoCentral { Codigo = Codigo(PromocaoCentral.Tabela, "qtdade=60000"), status = 0 }.Actualizar());
            Assert.Equal(10, DocumentoCentral.DescontoGeralPromocao(70000));
        }

        [Fact]
        public void NumeroDocumentoEmpresa_GetLeOContadorDoSeuCodigo()
        {
            // Two new types with series S, each starting its own counter.
            var tipos = new[] { Unico("TIPO A"), Unico("TIPO B") }.Select(t =>
            {
                Assert.True(new TipoDocumentoCentral { Descricao = t, Serie = "S" }.Inserir());
                return TipoDocumentoCentral.GetByDescricao(t);
            }).ToArray();
            // Each type's first number this year is 1, and a second request for type B gives 2.
            // The counter row of B then stores 2.
            foreach (var t in tipos) Assert.Equal(1, NumeroDocumentoEmpresaCentral.GetProximoDocumento(t, DateTime.Now.Year));
            Assert.Equal(2, NumeroDocumentoEmpresaCentral.GetProximoDocumento(tipos[1], DateTime.Now.Year));
            var contador = new NumeroDocumentoEmpresaCentral(Codigo(NumeroDocumentoEmpresaCentral.Tabela, "codtipodocumento=" + tipos[1].Codigo)).Get(0);
            Assert.Equal(tipos[1].Codigo, contador.TipoDocumento.Codigo);
            Assert.Equal(2, contador.NumDocumento);
            // O contador de outro ano fica nesse ano e avança.
            int anterior = DateTime.Now.Year - 1, primeiro = NumeroDocumentoEmpresaCentral.GetProximoDocumento(tipos[0], anterior);
            Assert.Equal(primeiro + 1, NumeroDocumentoEmpresaCentral.GetProximoDocumento(tipos[0], anterior));
            // Pedidos ao mesmo tempo recebem números diferentes.
            var numeros = new int[20];
            // Type A already used 1 this year, so 20 concurrent requests must yield 2 to 21, each
            // exactly once. Each task writes to its own array slot.
            System.Threading.Tasks.Parallel.For(0, numeros.Length, i => numeros[i] = NumeroDocumentoEmpresaCentral.GetProximoDocumento(tipos[0], DateTime.Now.Year));
            Assert.Equal(Enumerable.Range(2, numeros.Length), numeros.OrderBy(n => n));
        }

        [Fact]
        public void Turno_FechoRegistaQuebraEListaOsMovimentos()
        {
            // Any open shift is closed first so the movements and the break measured below come
            // only from this sale.
            if (Motor.VerificarTurnoAberto()) Assert.True(TurnoVendedorCentral.FechodeCaixa(0, Motor.CodigoTurnoAberto, ""));
            var turno = TurnoVendedorCentral.AberturaCaixa();
            Motor.CarregarTurno();
            var venda = ComLinha(TD.Factura_Recibo, Cliente("TURNO"), 1);
            // Outra linha: 3 unidades a 100 com 10 % de promoção descontam 30.
            var (stock, unidade) = Produto(14);
            Assert.True(new PromocaoCentral { Descricao = stock.Produto.Descricao, Qtdade = 1, Taxa = 10, DataInicio = DateTime.Today.AddDays(-1), DataTermino = DateTime.Today.AddDays(10) }.Inserir());
            // The promotion applies only once it is linked to the product through
            // PromocaoProdutoCentral.
            Assert.True(new PromocaoProdutoCentral { Promocao = { Codigo = Codigo(PromocaoCentral.Tabela, "descricao='" + stock.Produto.Descricao + "'") }, Produto = { Codigo = stock.Produto.Codigo } }.Inserir());
            venda.LancarSaidaStock(stock, "", unidade, 3, 0, false, false, 114, false, 0, 0, 0);
            Assert.True(PagarNumerario(Fechar(venda, 421.8), 421.8));
            DataTable movimentos = TurnoVendedorCentral.BuscarMovimentos(turno.Codigo);
            DataRow movimento = Linhas(movimentos).Single(r => r["descricao"].ToString() != stock.Produto.Descricao);
            Assert.Equal(114, Conversor.GetDouble(movimento["Total"]), 2);
            Assert.Equal(1, Conversor.GetDouble(movimento["Qtdade"]), 2);
            foreach (DataTable linhas in new[] { movimentos, TurnoVendedorCentral.BuscarProdutosVendidos(turno.Codigo) })
            {
                DataRow promovida = Linhas(linhas).Single(r => r["descricao"].ToString() == stock.Produto.Descricao);
                Assert.Equal(30, Conversor.GetDouble(promovida["Desconto"]), 2);
                Assert.Equal(307.8, Conversor.GetDouble(promovida["Total"]), 2);
            }
            // 407.8 counted against the 421.8 taken records a break of 421.8 − 407.8 = 14, and the
            // shift ends closed.
            Assert.True(TurnoVendedorCentral.FechodeCaixa(407.8, turno.Codigo, "FALTAM 14"));
            var fechado = new TurnoVendedorCentral(turno.Codigo).Get(0);
            Assert.Equal(14, fechado.Quebra, 2);
            Assert.False(Motor.VerificarTurnoAberto());
        }

        [Fact]
        public void OutraEmpresa_MetricasDeClientesLucroEMargem()
        {
            // The body runs in another company, so the exact counts below (two sales, two
            // receivables) see only the data created here.
            NaOutraEmpresa(() =>
            {
                var facturas = new List<DocumentoCentral>();
                foreach (double total in new[] { 100.0, 50.0 })
                {
                    var entidade = new EntidadeCentral(Cliente("ANTIGO")).Get(0);
                    // Both clients are backdated two years. The result of Actualizar is not
                    // asserted.
                    entidade.DataRegisto = DateTime.Today.AddYears(-2);
                    entidade.Actualizar();
                    facturas.Add(Fechar(ComLinha(TD.FACTURA, entidade.Codigo, 1), total));
                }
                Assert.Equal(2, DocumentoCentral.GetNumeroVenda());
                Assert.Equal(150, DocumentoCentral.GetValorMedioCompra(), 2);
                // Os dois clientes registados há dois anos somam quatro anos; cada um dos outros, de hoje, menos de um dia.
                Assert.InRange(DocumentoCentral.DuracaoMediaCliente() * DocumentoCentral.GetNumeroDistintoCliente(), 4, 4 + DocumentoCentral.GetNumeroDistintoCliente() / 365.0);
                // The lifetime value is expected to be 75 × purchase frequency × mean client
                // duration.
                Assert.Equal(75 * DocumentoCentral.GetFrequenciaCompra() * DocumentoCentral.DuracaoMediaCliente(), DocumentoCentral.GetLTV(), 6);
                // Lucro e margem das linhas vendidas: 2 × (100 - 60) sobre 2 × 100.
                Assert.Equal(80, FinanceiroCentral.GetLucroLiquido(), 2);
                Assert.Equal(40, FinanceiroCentral.GetMargemLucroLiquido(), 2);
                // Uma segunda unidade de venda do produto não conta a entrada duas vezes.
                var (stock, unidade) = Produto(14);
                var caixa = new ProdutoUnidadeCentral { Qtdade = 10, Preco = 900, PrecoVenda = 1026 };
                caixa.Produto.Codigo = stock.Produto.Codigo;
                caixa.Unidade.Codigo = 1;
                Assert.True(caixa.Inserir());
                // Three products, each with an entry of 10 units at margin 40, give 3 × 40 × 10 =
                // 1200. The new 10-unit sale unit must not count the entry a second time.
                Assert.Equal(3 * (100 - 60) * 10, FinanceiroCentral.GetLucroBruto(), 2);
                // Contas a receber: as duas facturas por pagar, só desta empresa.
                PorPagar(facturas.ToArray());
                Assert.Equal(2, DocumentoCentral.TotalContaReceber());
                // Os pagamentos de hoje, feitos a uma hora do dia, contam no saldo de hoje; os de débito, na saída do dia.
                Assert.True(PagarNumerario(facturas[0], 100));
                Assert.True(PagarNumerario(Fechar(NovoDocumento(TD.NOTA_DE_CREDITO, facturas[0].Entidade.Codigo), 30), 30));
                Assert.Equal(30, FinanceiroCentral.GetTotalSaidaData(DateTime.Today), 2);
                // The 100 received minus the 30 paid out on the credit note leaves a balance of 70
                // for the day.
                Assert.Equal(70, FinanceiroCentral.GetSaldoContabilistico(DateTime.Today), 2);
                // O saldo da entidade só conta documentos fechados: um aberto de 50 fica de fora.
                var aberto = NovoDocumento(TD.FACTURA, facturas[0].Entidade.Codigo);
                aberto.Total = 50;
                Assert.True(aberto.Actualizar());
                // The open document's 50 is left out even though its Total was set, so the
                // entity's balance stays 70.
                Assert.Equal(70, FinanceiroCentral.GetSaldoContabilisticoFornecedor(DateTime.Today, facturas[0].Entidade.Codigo, aberto.Codigo), 2);
            });
        }

        [Fact]
        public void Pagamentos_ComCartaoERecibosDeVariasFacturas()
        {
            int cliente = Cliente("CARTAO");
            var cartao = new CartaoEntidadeCentral();
            cartao.Entidade.Codigo = cliente;
            Assert.True(cartao.Inserir());
            // Inserir returns bool, so the card code is found by the client before the card is
            // passed to the payment.
            cartao.Codigo = Codigo(CartaoEntidadeCentral.Tabela, "codentidade=" + cliente);
            // This overload takes the card and has no link-code argument. The card payment is then
            // listed once for the client today.
            Assert.True(Fechar(ComLinha(TD.Factura_Recibo, cliente, 1), 114).EfectuarPagamento(1, "CARTAO", 114, 114, 0, 0, "AOA", cartao));
            Assert.Single(PagamentoCentral.GetPagamentoEntidadeCartao(DateTime.Today, DateTime.Today.AddDays(1), cliente).Rows);
            // Um recibo reparte o valor recebido por duas facturas.
            var f1 = Fechar(ComLinha(TD.FACTURA, cliente, 1), 100);
            var f2 = Fechar(ComLinha(TD.FACTURA, cliente, 1), 60);
            // The card-paid invoice was never marked outstanding, so only 100 + 60 = 160 is owed
            // before the receipt.
            PorPagar(f1, f2);
            var recibo = Fechar(NovoDocumento(TD.RECIBO, cliente), 130);
            Assert.True(PagarNumerario(recibo, 130));
            DocumentoCentral.GravarDocumentoReciboMultiplos(f1.Codigo, recibo.Codigo, 100);
            // The 130 receipt is split 100 to f1 and 30 to f2, leaving 160 − 130 = 30 outstanding
            // and two detail rows.
            DocumentoCentral.GravarDocumentoReciboMultiplos(f2.Codigo, recibo.Codigo, 30);
            Assert.Equal(30, DocumentoCentral.GetTotalPorPagarEntidade(cliente), 2);
            Assert.Equal(2, DocumentoCentral.DetalheRecibo(recibo.Codigo).Rows.Count);
        }
    }
}
