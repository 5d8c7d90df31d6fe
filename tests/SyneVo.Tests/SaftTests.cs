/*
 * Tests the SAF-T audit file, the AGT signatures and the parsing of AGT replies against the
 * database. Each test builds its own data through Venda and Servico, which open a till shift if
 * needed, insert a customer, a new family, tax rate and service with stock, and close a document.
 * It then generates the file, or one section of it, for the current month and checks values traced
 * from those inputs. Signing tests put a throw-away RSA key, encoded by ChavePkcs1 and Der, into
 * the static SaftMotor key fields and verify with its public half. Dispose puts the installation
 * key back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using ConsultaBI;
using NPSolucoes;
using NPSolucoes.Constante;
using Xunit;

namespace SyneVo.Tests
{
    /// <summary>SAF-T (AO) e AGT: o ficheiro de auditoria, as assinaturas, as respostas da AGT e a consulta do BI.</summary>
    public class SaftTests : TesteBaseDados, IDisposable
    {
        /// <summary>Cada teste que põe uma chave descartável deixa a da instalação.</summary>
        public void Dispose()
        {
            // Both static keys are reset, because some tests replace only the AGT key and one
            // replaces only the electronic-invoicing key. xUnit calls this after every test, so a
            // changed key never leaks into the next test.
            SaftMotor.ChavePrivadaAGT = SaftMotor.ChavePrivadaFaturacaoElectronica = Motor.ChavePrivada;
        }

        /// <summary>
        /// This is the first day of the current month. For example, on the 15th, 1 - 15 = -14 days
        /// back gives the 1st. It is the start of the period that every test queries, up to today.
        /// </summary>
        private static readonly DateTime InicioMes = DateTime.Today.AddDays(1 - DateTime.Today.Day);

        /// <summary>
        /// Adds the first 8 hex digits of a new GUID in upper case, so each name is new in a
        /// database that still holds rows from earlier runs. Lookups by name then match only this
        /// test's row.
        /// </summary>
        private static string Unico(string prefixo)
        {
            return prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        /// <summary>
        /// Um documento fechado como numa venda: turno aberto, cliente com morada, um serviço da família dada
        /// (taxa em %, 0 = isento), 2 unidades a 100 antes do imposto.
        /// </summary>
        private static DocumentoCentral Venda(string tipo, string cliente, string servico = null, double taxa = 0)
        {
            // The shift is opened only when none is open, so tests that run one after another
            // reuse the same shift.
            if (!Motor.VerificarTurnoAberto())
            {
                TurnoVendedorCentral.AberturaCaixa();
                Assert.True(Motor.VerificarTurnoAberto());
            }
            int codCliente = new EntidadeCentral { Nome = cliente, Contribuinte = "NIF " + cliente, Cliente = 1 }.Inserir();
            Assert.True(new MoradaCentral { Descricao = "Rua de " + cliente, Entidade = { Codigo = codCliente } }.Inserir());
            // The service gets tax rate taxa and a price of 100 before tax.
            var (stock, unidade) = Servico(servico ?? Unico("SERVICO"), taxa, 100);

            var doc = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(tipo).Codigo, codCliente);
            Assert.True(doc.Codigo > 0);
            // Two units are sold at a price that includes the tax. With taxa 14 this is 114 each,
            // so 228 in all.
            doc.LancarSaidaStock(stock, unidade, 2, 0, false, false, 100 * (1 + taxa / 100), false, "", 0, 1);
            // The total passed in is also gross, 200 * 1.14 = 228 for taxa 14. For an exempt
            // service it is plain 200.
            DocumentoCentral.FecharDocumento(doc.Codigo, 200 * (1 + taxa / 100), "Rua de " + cliente, "");
            // A new object is read by code after closing, so the test sees the document as stored,
            // not the one filled before closing.
            return new DocumentoCentral(doc.Codigo).Get(1);
        }

        /// <summary>Um serviço de uma família nova, com a taxa dada e o preço antes do imposto, e 10 em stock.</summary>
        private static (StockCentral, ProdutoUnidadeCentral) Servico(string servico, double taxa, double preco)
        {
            string familia = Unico("FAMILIA"), iva = Unico("IVA");
            Assert.True(new FamiliaCentral { Descricao = familia }.Inserir());
            Assert.True(new TaxaImpostoCentral { Descricao = iva, Taxa = taxa }.Inserir());
            var produto = new ProdutoCentral { Descricao = servico, Servico = 1 };
            // Inserir here only reports success, so the new family's code is read back by its
            // unique description. The tax code on the next line is read the same way.
            produto.familia.Codigo = Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(FamiliaCentral.Tabela, "Descricao='" + familia + "'").Rows[0][0]);
            produto.Taxa.Codigo = Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(TaxaImpostoCentral.Tabela, "Descricao='" + iva + "'").Rows[0][0]);
            Assert.True(produto.Inserir() > 0);
            Assert.True(new ProdutoUnidadeCentral { Produto = { Codigo = produto.Codigo }, Unidade = { Codigo = 1 }, PrecoVenda = preco }.Inserir());
            var unidade = new ProdutoUnidadeCentral().GetProdutoUnidadePadrao(1, produto.Codigo);
            Assert.True(new StockCentral { Produto = { Codigo = produto.Codigo } }.Inserir());
            // The stock row is read back instead of being built locally, so it carries the code
            // the database gave it.
            var stock = new StockCentral(Motor.Carrega.Codigo).Get(2);
            // Ten units enter at cost 50. Each sale takes two, so there is enough stock for the
            // document to close.
            Assert.True(new StockEntradaCentral { Stock = { Codigo = stock.Codigo }, ProdutoUnidade = { Codigo = unidade.Codigo }, Qtdade = 10, Actual = 10, Custo = 50 }.Inserir());
            return (stock, unidade);
        }

        private static string Xml<T>(T objecto)
        {
            using (var escrita = new MemoryStream())
            {
                // The serialized form is returned as text, so tests can parse it with XDocument
                // and match elements by LocalName, whatever namespace the contract adds.
                new DataContractSerializer(typeof(T)).WriteObject(escrita, objecto);
                return Encoding.UTF8.GetString(escrita.ToArray());
            }
        }

        /// <summary>A chave privada em base64 de DER PKCS#1, como a instalação a guarda.</summary>
        private static string ChavePkcs1(RSAParameters p)
        {
            // DER integers are signed, so a value whose first byte is 0x80 or more gets a leading
            // zero byte. Otherwise it would read as negative.
            Func<byte[], byte[]> inteiro = v => Der(0x02, v[0] >= 0x80 ? new byte[] { 0 }.Concat(v).ToArray() : v);
            // The PKCS#1 private key is a sequence of nine integers: version 0, then modulus,
            // public exponent, private exponent, both primes, both CRT exponents and the CRT
            // coefficient, in this order.
            byte[] corpo = new[] { new byte[] { 0 }, p.Modulus, p.Exponent, p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ }.SelectMany(inteiro).ToArray();
            return Convert.ToBase64String(Der(0x30, corpo));
        }

        private static byte[] Der(byte etiqueta, byte[] v)
        {
            // Short form is used below 128 bytes. Otherwise 0x81 is followed by one length byte,
            // or 0x82 by two. For example, a 1024-bit modulus of 128 bytes with a padding zero is
            // 129 bytes, giving 0x81 0x81. The whole key body is several hundred bytes and takes
            // the 0x82 form. Lengths of 65536 or more are not handled.
            byte[] tamanho = v.Length < 0x80 ? new[] { (byte)v.Length } : v.Length < 0x100 ? new byte[] { 0x81, (byte)v.Length } : new byte[] { 0x82, (byte)(v.Length >> 8), (byte)v.Length };
            return new[] { etiqueta }.Concat(tamanho).Concat(v).ToArray();
        }

        [Fact]
        public void AuditFileDoPeriodoListaOClienteDaFactura()
        {
            string cliente = Unico("CLIENTE SAFT");
            DocumentoCentral factura = Venda(TipoDocumentos.FACTURA, cliente);
            Assert.Equal(Estado.Fechado, factura.Estado);

            var ficheiro = new AuditFileF(InicioMes, DateTime.Today);
            XDocument xml = XDocument.Parse(Xml(ficheiro));
            // The customer is found by its code among CustomerID elements. Single fails if the
            // code shows up under no AGTCustomer record or under more than one.
            XElement registo = xml.Descendants().Where(e => e.Name.LocalName == "CustomerID" && e.Value == factura.Entidade.Codigo.ToString()).Select(e => e.Parent).Single(e => e.Name.LocalName == "AGTCustomer");
            string Campo(string nome) => registo.Descendants().First(e => e.Name.LocalName == nome).Value;
            Assert.Equal(cliente, Campo("CompanyName"));
            Assert.Equal("Rua de " + cliente, Campo("AddressDetail"));
            Assert.Equal("NIF " + cliente, Campo("CustomerTaxID"));
            Assert.Equal(Motor.Empresa.Nif, ficheiro.Header.TaxRegistrationNumber);
        }

        [Fact]
        public void ProdutosDoPeriodoSemSeparadorDeUnidadeEComTaxas()
        {
            // The name holds a unit-separator character before a suffix. Its first 16 characters
            // are "SERVICO " plus the 8-character unique part, which match before and after the
            // separator is stripped.
            string servico = Unico("SERVICO") + "\u001FLOTE";
            Venda(TipoDocumentos.FACTURA, Unico("CLIENTE PRODUTO"), servico, 7);

            AGTProduct produto = AGTProduct.GerarProdutos(InicioMes, DateTime.Today).Single(p => p.ProductDescription.StartsWith(servico.Substring(0, 16)));
            // The product description in the file is expected to keep the suffix with only the
            // separator character removed.
            Assert.Equal(servico.Replace("\u001F", ""), produto.ProductDescription);
            Assert.Equal("S", produto.ProductType);
            Assert.Equal(produto.ProductCode, produto.ProductNumberCode);
            XDocument xml = XDocument.Parse(Xml(new AuditFileF(InicioMes, DateTime.Today)));
            // The 7 % rate of this service must show up as a tax percentage written without
            // decimals.
            Assert.Contains(xml.Descendants().Where(e => e.Name.LocalName == "TaxPercentage"), e => e.Value == "7");
        }

        [Fact]
        public void DocumentosDeTrabalhoTrazemAProformaComLinhasDesde1()
        {
            // Both documents are sold with a 14 % rate: net 200, tax 28, gross 228. Only the
            // proforma should count as a working document.
            DocumentoCentral proforma = Venda(TipoDocumentos.PROFORMA, Unico("CLIENTE PROFORMA"), null, 14);
            DocumentoCentral factura = Venda(TipoDocumentos.FACTURA, Unico("CLIENTE FACTURA"), null, 14);

            WorkDocument[] documentos = WorkingDocuments.GerarDocumentos(InicioMes, DateTime.Today).WorkDocument1;
            WorkDocument trabalho = documentos.Single(w => w.DocumentNumber == proforma.NumDocumento);
            Assert.DoesNotContain(documentos, w => w.DocumentNumber == factura.NumDocumento);
            Assert.Equal("PF", trabalho.WorkType);
            Assert.Equal(proforma.Entidade.Codigo.ToString(), trabalho.CustomerID);
            Assert.Equal(1, Assert.Single(trabalho.Line1).LineNumber);
            Assert.Equal("NOR", trabalho.Line1[0].Tax.TaxCode);
            // A base do imposto da linha é o valor líquido, não a taxa.
            Assert.Equal(200, trabalho.Line1[0].TaxBase);
            Assert.Equal("200.00", trabalho.DocumentTotals.NetTotal);
            Assert.Equal("28.00", trabalho.DocumentTotals.TaxPayable);
            Assert.Equal("228.00", trabalho.DocumentTotals.GrossTotal);
        }

        [Fact]
        public void PagamentosTrazemORecibo()
        {
            DocumentoCentral factura = Venda(TipoDocumentos.FACTURA, Unico("CLIENTE RECIBO"));
            // The first receipt pays 200 and is linked to the invoice afterwards through
            // GravarDocumentoRecibo.
            var recibo = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(TipoDocumentos.RECIBO).Codigo, factura.Entidade.Codigo);
            Assert.True(recibo.EfectuarPagamento(1, "Pagamento", 200, 200, 0, 0, 1, "AOA"));
            DocumentoCentral.FecharDocumento(recibo.Codigo, 200, "", "");
            DocumentoCentral.GravarDocumentoRecibo(factura.Codigo, recibo.Codigo);
            recibo = new DocumentoCentral(recibo.Codigo).Get(1);
            // A second receipt of 50 is closed without a link to the invoice. It still falls in
            // the period, so the check that every payment has one line also covers it.
            var segundo = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(TipoDocumentos.RECIBO).Codigo, factura.Entidade.Codigo);
            Assert.True(segundo.EfectuarPagamento(1, "Pagamento", 50, 50, 0, 0, 1, "AOA"));
            DocumentoCentral.FecharDocumento(segundo.Codigo, 50, "", "");

            Payments pagamentos = Payments.GerarPagamentos(InicioMes, DateTime.Today);
            PaymentF pagamento = pagamentos.Payment1.Single(p => p.PaymentRefNo == recibo.NumDocumento);
            Assert.Equal("RC", pagamento.PaymentType);
            Assert.Equal("NU", pagamento.PaymentMethod.PaymentMechanism);
            // The amount is the 200 paid on the linked receipt, not the second one.
            Assert.Equal(200, pagamento.PaymentMethod.PaymentAmount);
            Assert.Equal("200.00", Assert.Single(pagamento.Line).CreditAmount);
            Assert.Equal(factura.Entidade.Codigo.ToString(), pagamento.CustomerID);
            Assert.Equal(pagamentos.Payment1.Length, pagamentos.NumberOfEntries);
            // A única linha de cada recibo é a sua linha 1.
            Assert.All(pagamentos.Payment1, p => Assert.Equal(1, Assert.Single(p.Line).LineNumber));
        }

        [Fact]
        public void FacturasDoPeriodoVemNasSalesInvoicesComLinhasETotais()
        {
            // A fresh 1024-bit key signs the invoices, so the Hash compared below comes from this
            // test's key.
            using (var rsa = new RSACryptoServiceProvider(1024))
                SaftMotor.ChavePrivadaAGT = ChavePkcs1(rsa.ExportParameters(true));
            AbrirTurno();
            var a = Servico(Unico("SERVICO A"), 14, 100);
            var b = Servico(Unico("SERVICO B"), 0, 50);
            DocumentoCentral Factura(double total, params ((StockCentral, ProdutoUnidadeCentral), double)[] linhas)
            {
                var doc = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(TipoDocumentos.FACTURA).Codigo, new EntidadeCentral { Nome = Unico("CLIENTE"), Cliente = 1 }.Inserir());
                foreach (var ((stock, unidade), qtdade) in linhas)
                    doc.LancarSaidaStock(stock, unidade, qtdade, 0, false, false, unidade.PrecoVenda * (1 + stock.Produto.Taxa.Taxa / 100), false, "", 0, 1);
                DocumentoCentral.FecharDocumento(doc.Codigo, total, "", "");
                return new DocumentoCentral(doc.Codigo).Get(1);
            }
            // x is 2 × 114 + 50 = 278: net 250, tax 28. y is 3 × 114 = 342: net 300, tax 42.
            DocumentoCentral x = Factura(278, (a, 2), (b, 1)), y = Factura(342, (a, 3));

            XDocument xml = XDocument.Parse(Xml(new AuditFileF(InicioMes, DateTime.Today)));
            // The source-document sections must appear in exactly this order and with no others.
            Assert.Equal(new[] { "SalesInvoices", "WorkingDocuments", "Payments" }, xml.Descendants().Single(e => e.Name.LocalName == "SourceDocumentsF").Elements().Select(e => e.Name.LocalName));
            SalesInvoices vendas = SalesInvoices.GerarFacturas(InicioMes, DateTime.Today);
            Assert.Equal(vendas.Invoice1.Length, vendas.NumberOfEntries);
            InvoiceF fx = vendas.Invoice1.Single(f => f.InvoiceNo == x.NumDocumento), fy = vendas.Invoice1.Single(f => f.InvoiceNo == y.NumDocumento);
            Assert.Equal(new[] { "FT", x.Entidade.Codigo.ToString(), x.Hash }, new[] { fx.InvoiceType, fx.CustomerID, fx.Hash });
            Assert.NotEmpty(fx.Hash);
            Assert.Equal(new[] { "2.00", "1.00" }, fx.Line1.Select(l => l.Quantity));
            Assert.Equal(new[] { "200.00", "50.00" }, fx.Line1.Select(l => l.CreditAmount));
            Assert.Equal(new[] { "NOR", "ISE" }, fx.Line1.Select(l => l.Tax.TaxCode));
            Assert.Equal("M00", fx.Line1[1].TaxExemptionCode);
            Assert.Equal(new[] { "28.00", "250.00", "278.00" }, new[] { fx.DocumentTotals.TaxPayable, fx.DocumentTotals.NetTotal, fx.DocumentTotals.GrossTotal });
            Assert.Equal(y.Entidade.Codigo.ToString(), fy.CustomerID);
            Assert.Equal(new[] { "42.00", "300.00", "342.00" }, new[] { fy.DocumentTotals.TaxPayable, fy.DocumentTotals.NetTotal, fy.DocumentTotals.GrossTotal });
            // The previous month's range ends the day before InicioMes, so an invoice closed this
            // month must not appear in it.
            Assert.DoesNotContain(SalesInvoices.GerarFacturas(InicioMes.AddMonths(-1), InicioMes.AddDays(-1)).Invoice1, f => f.InvoiceNo == x.NumDocumento);
        }

        [Fact]
        public void CriarHashVerificaComAChavePublica()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                SaftMotor.ChavePrivadaAGT = ChavePkcs1(rsa.ExportParameters(true));
                // The amount 1234.5 is expected in the signed text with two decimals, as 1234.50.
                // Fields are joined by semicolons in the order date, time, number, amount,
                // previous hash.
                string hash = InvoiceF.CriarHash("2025-03-07", "2025-03-07T14:05:09", "FT A/1", 1234.5, "ANTERIOR");
                byte[] texto = Encoding.UTF8.GetBytes("2025-03-07;2025-03-07T14:05:09;FT A/1;1234.50;ANTERIOR");
                // RSACryptoServiceProvider verifies a PKCS#1 v1.5 signature over SHA-1, so only
                // the public half of the same key is needed.
                Assert.True(rsa.VerifyData(texto, "SHA1", Convert.FromBase64String(hash)));
            }
        }

        [Fact]
        public void FecharDocumentoEncadeiaOHashDaFacturaAnterior()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                SaftMotor.ChavePrivadaAGT = ChavePkcs1(rsa.ExportParameters(true));
                DocumentoCentral primeira = Venda(TipoDocumentos.FACTURA, Unico("CLIENTE HASH"));
                DocumentoCentral segunda = Venda(TipoDocumentos.FACTURA, Unico("CLIENTE HASH"));

                // The previous hash for the second invoice is the one stored on the first invoice
                // of the same document type.
                Assert.Equal(primeira.Hash, DocumentoCentral.GetUltimoHash(segunda.TipoDocumento.Codigo, segunda.Codigo));
                // The signed text of the second invoice ends with the first invoice's hash. That
                // is the link in the chain: changing the earlier hash breaks this verification.
                string texto = Conversor.FormatoData(segunda.Data) + ";" + SaftMotor.FormatData(segunda.Hora) + ";" + segunda.NumDocumento + ";200.00;" + primeira.Hash;
                Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes(texto), "SHA1", Convert.FromBase64String(segunda.Hash)));
            }
            // Sem uma chave válida não há assinatura.
            Dispose();
            // Dispose is called directly here to put the installation key back in the middle of
            // the test. xUnit calls it again at the end.
            Assert.Null(InvoiceF.CriarHash("2025-03-07", "2025-03-07T14:05:09", "FT A/1", 10, ""));
        }

        [Fact]
        public void AssinaturasDaFaturacaoElectronicaVerificamComAChavePublica()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                SaftMotor.ChavePrivadaFaturacaoElectronica = ChavePkcs1(rsa.ExportParameters(true));
                // The electronic-invoicing key signs the same text layout as the AGT hash but with
                // SHA-256. An empty previous hash leaves a trailing semicolon.
                string hash = InvoiceF.CriarHashFaturacaoElectronica("2025-03-07", "2025-03-07T14:05:09", "FT A/1", 1234.5, "");
                Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes("2025-03-07;2025-03-07T14:05:09;FT A/1;1234.50;"), "SHA256", Convert.FromBase64String(hash)));

                string[] jws = JwsAssinaturas.GerarAssinaturaDoSoftware().Split('.');
                // This decodes base64url. Take a segment of 22 characters: (4 - 22 % 4) % 4 = 2,
                // so it is padded with two '=' to 24 before the normal base64 decode.
                Func<string, byte[]> base64Url = t => Convert.FromBase64String(t.Replace('-', '+').Replace('_', '/').PadRight(t.Length + (4 - t.Length % 4) % 4, '='));
                Assert.Equal("{\"alg\":\"RS256\",\"typ\":\"JWT\"}", Encoding.UTF8.GetString(base64Url(jws[0])));
                // The JWS signature covers the header and payload segments exactly as encoded,
                // joined by a dot.
                Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes(jws[0] + "." + jws[1]), "SHA256", base64Url(jws[2])));
                // The second software signature is a plain base64 SHA-256 signature over a fixed
                // semicolon-separated text.
                Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes("Trunfo;2.0.0;FE/49/AGT/2025"), "SHA256", Convert.FromBase64String(JwsAssinaturas.GerarAssinaturaSoftware())));
            }
        }

        [Fact]
        public void RespostasDaAGTTrazemOsNumeros()
        {
            string json = "{\"statusResult\":{\"documentResultCount\":2,\"resultEntryList\":[" +
                "{\"documentEntryResult\":{\"id\":\"1\",\"documentType\":\"FT\",\"documentNo\":\"FT A/1\",\"documentDate\":\"2025-03-07\",\"documentStatus\":\"V\",\"netTotal\":\"200.00\"}}," +
                "{\"documentEntryResult\":{\"id\":\"2\",\"documentType\":\"FT\",\"documentNo\":\"FT A/2\",\"documentDate\":\"2025-03-08\",\"documentStatus\":\"V\",\"netTotal\":\"50.00\"}}]}," +
                "\"retorno\":{\"resultCode\":\"0\"}}";
            var resposta = Conversor.ConverteJSonParaObject<AGT.Interfaces.ListarFacturas.ResponseListarFacturas>(json);
            // statusResult and resultEntryList stay untyped after the first parse and are turned
            // into their classes one level at a time with ToObject.
            var estado = resposta.statusResult.ToObject<AGT.Interfaces.ListarFacturas.StatusResult>();
            var entradas = estado.resultEntryList.ToObject<List<AGT.Interfaces.ListarFacturas.ResultEntryList>>();
            Assert.Equal(2, estado.documentResultCount);
            Assert.Equal(new[] { "FT A/1", "FT A/2" }, entradas.Select(e => e.documentEntryResult.documentNo));
            Assert.Equal("50.00", entradas[1].documentEntryResult.netTotal);
            // retorno is read by key, so the result code comes out as a string, not a typed field.
            Assert.Equal("0", (string)resposta.retorno["resultCode"]);

            // O contribuinte guarda os campos que não tem em ExtraFields (System.Text.Json).
            var contribuinte = System.Text.Json.JsonSerializer.Deserialize<AGT.Interfaces.ConsultarDocumento.ResponseConsultarDocumento>(
                "{\"ObterContribuinte\":{\"mensagem\":\"OK\",\"contribuinte\":{\"numeroNIF\":\"5000000000\",\"nome\":\"EMPRESA\",\"morada\":\"LUANDA\"}}}").ObterContribuinte.contribuinte;
            Assert.Equal("5000000000", contribuinte.numeroNIF);
            // The address has no property of its own, so it comes back as a JSON element and is
            // read with GetString.
            Assert.Equal("LUANDA", contribuinte.ExtraFields["morada"].GetString());
        }

        [Fact]
        public void GetEntidadeDevolveAPessoaDoRegistoESemServicoNull()
        {
            // The lookup service is started only for this test. The finally block stops it even
            // when an assertion fails.
            ServicoConsultaBI.Iniciar();
            try
            {
                var pessoa = Assert.Single(AGTCentral.GetEntidade("000000002BE002"));
                Assert.Equal("CARLOS", pessoa.FIRST_NAME);
                Assert.Equal("DOMINGOS NETO", pessoa.LAST_NAME);
                Assert.Equal("BENGUELA", pessoa.BIRTH_PROVINCE_NAME);
                // With the service running, an unknown number gives an empty result, not null.
                Assert.Empty(AGTCentral.GetEntidade("999999999XX999"));
            }
            finally
            {
                ServicoConsultaBI.Parar();
            }
            // With the service stopped, the lookup returns null, which keeps this case apart from
            // "no such person".
            Assert.Null(AGTCentral.GetEntidade("000000002BE002"));
        }
    }
}
