
/*
 * Defines data-contract classes for an export of company header data, customers, invoices,
 * payments and totals, and fills some of them from the database for a date range. Header reads
 * company data from Motor and takes the period from its constructor. MasterFilesF collects
 * customers, products and the tax table, and Payments.GerarPagamentos turns closed receipts into
 * payment records with their totals. InvoiceF and JwsAssinaturas build semicolon-joined or JWS
 * strings and sign them through RsaSha1Criptogafia with keys held by SaftMotor or Motor.Empresa.
 * Field initializers run on every construction, so any default that reads the current date or
 * Motor state reflects the moment the object is created.
 */
using Microsoft.SqlServer.Server;
using NPSolucoes;
using NPSolucoes.Constante;
using NPSolucoes.Licenca;

using NPSolucoesSGBD;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SyneVo
{
    /// <summary>
    /// Totals for one payment record, with amounts kept as strings that GerarPagamentos fills
    /// through Conversor.GetDoubleAssinatura. Currency and Settlement carry no DataMember
    /// attribute, so DataContractSerializer leaves them out of the output even though
    /// GerarPagamentos sets values on them.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class DocumentTotalsPay
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public string TaxPayable = "0";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public string NetTotal = "0";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public string GrossTotal = "0";
        public CurrencyF Currency = new CurrencyF();
        public SettlementPay Settlement = new SettlementPay();
    }


    /// <summary>
    /// Same three serialized totals as DocumentTotalsPay but without a Settlement. Its Currency is
    /// also not a data member.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class DocumentTotalsW
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public string TaxPayable = "0";

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public string NetTotal = "0";

        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public string GrossTotal = "0";

        public CurrencyF Currency = new CurrencyF();
    }


    /// <summary>
    /// Export header whose defaults are read from Motor.Empresa and other Motor values each time an
    /// instance is built. Either constructor then overwrites some or all of those defaults.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class Header
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public string AuditFileVersion = "1.01_01";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public string CompanyID = Motor.Empresa.Registo;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public string TaxRegistrationNumber = Motor.Empresa.Nif;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
        public string TaxAccountingBasis = "F";
        /// <summary>
        /// An empty or null company description becomes "XX"; any other value has its special
        /// characters removed by Motor.RetirarCaracteresEspeciais.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
        public string CompanyName = string.IsNullOrEmpty(Motor.Empresa.Descricao) ? "XX" : Motor.RetirarCaracteresEspeciais(Motor.Empresa.Descricao);
        [System.Runtime.Serialization.DataMemberAttribute(Order = 6)]
        public string BusinessName = string.IsNullOrEmpty(Motor.Empresa.NomeComercial) ? "XX" : Motor.RetirarCaracteresEspeciais(Motor.Empresa.NomeComercial);
        [System.Runtime.Serialization.DataMemberAttribute(Order = 7)]
        public CompanyAddress CompanyAddress = new CompanyAddress();
        /// <summary>
        /// FiscalYear defaults to the clock; the period constructor sets it from the start date.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 8)]
        public int FiscalYear = DateTime.Now.Year;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 9)]
        public string StartDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order = 10)]
        public string EndDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order = 11)]
        public string CurrencyCode = Motor.CurrentCodMoeda;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 12)]
        public string DateCreated = Conversor.FormatoData(Motor.getDataActual());
        [System.Runtime.Serialization.DataMemberAttribute(Order = 13)]
        public string TaxEntity = "Global";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 14)]
        public string ProductCompanyTaxID = Motor.NIFObleTec;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 15)]
        public string SoftwareValidationNumber = Motor.CodigoValidacaoSoftwarefaturaElectronica;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 16)]
        public string ProductID = Motor.Trunfo;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 17)]
        public string ProductVersion = "1";
        /// <summary>
        /// Not a data member, so it never appears in the serialized header whatever value it holds.
        /// </summary>
        public string HeaderComment = "sem comentários";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 18)]
        public string Telephone = Motor.Empresa.Telefone;
        /// <summary>
        /// Fax has no DataMember, which is why Order 19 is skipped between Telephone and Email.
        /// </summary>
        public string Fax = "";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 20)]
        public string Email = Motor.Empresa.Email;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 21)]
        public string Website = "";

        /// <summary>
        /// Initializers run before this body, so only the period dates and FiscalYear are set from arguments here;
        /// everything else comes from Motor.
        /// </summary>
        public Header(DateTime inicio, DateTime fim)
        {
            StartDate = Conversor.FormatoData(inicio);
            EndDate = Conversor.FormatoData(fim);
            FiscalYear = inicio.Year;
        }

        /// <summary>
        /// Copies every argument over its initializer, after those initializers have already read
        /// Motor. Null arguments are stored as they are, so a null CompanyAddress stays null.
        /// </summary>
        public Header(string AuditFileVersion,string CompanyID,string TaxRegistrationNumber,string TaxAccountingBasis,
           string CompanyName,string BusinessName,CompanyAddress CompanyAddress,int FiscalYear,string StartDate,
           string EndDate,string CurrencyCode,string DateCreated,string TaxEntity,string ProductCompanyTaxID,
           string SoftwareValidationNumber,string ProductID,string ProductVersion,string HeaderComment,
           string Telephone,string Fax,string Email,string Website)
        {
            this.AuditFileVersion = AuditFileVersion;
            this.CompanyID = CompanyID;
            this.TaxRegistrationNumber = TaxRegistrationNumber;
            this.TaxAccountingBasis = TaxAccountingBasis;
            this.CompanyName = CompanyName;
            this.BusinessName = BusinessName;
            this.CompanyAddress = CompanyAddress;
            this.FiscalYear = FiscalYear;
            this.StartDate = StartDate;
            this.EndDate = EndDate;
            this.CurrencyCode = CurrencyCode;
            this.DateCreated = DateCreated;
            this.TaxEntity = TaxEntity;
            this.ProductCompanyTaxID = ProductCompanyTaxID;
            this.SoftwareValidationNumber = SoftwareValidationNumber;
            this.ProductID = ProductID;
            this.ProductVersion = ProductVersion;
            this.HeaderComment = HeaderComment;
            this.Telephone = Telephone;
            this.Fax = Fax;
            this.Email = Email;
            this.Website = Website;
        }
    }


    /// <summary>
    /// One sales document in the export. Its defaults take the current date from
    /// Motor.getDataActual and the user from SaftMotor, and its static methods build the signature
    /// strings for a document.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class InvoiceF
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public string InvoiceNo = "-";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public DocumentStatus DocumentStatus = new DocumentStatus();
        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public string Hash = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCpVjCI12wQKAXOcajGVHU2iOqDhqseBygi5JrFclCgT/yE8gUax9Mw9wW/Q/uMJ/L4KSZ12qOfJ55WS/vzQrNd35Xv2uPIjibtwJKZWvB5Uge0FS5Qq6/1DnG2RvRgmFCbI++pDMRPNYyG/Z6QIWipYiUvDFCqid98Oprx3U0GrwIDAQAB";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
        public string HashControl = "1";
        /// <summary>
        /// Month number without zero padding: a current date in March gives "3", in November "11".
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
        public string Period = Motor.getDataActual().Month.ToString();
        [System.Runtime.Serialization.DataMemberAttribute(Order = 6)]
        public string InvoiceDate = SaftMotor.GetFormatoData(Motor.getDataActual());
        [System.Runtime.Serialization.DataMemberAttribute(Order = 7)]
        public string InvoiceType = "FT";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 8)]
        public SpecialRegimes SpecialRegimes = new SpecialRegimes();
        [System.Runtime.Serialization.DataMemberAttribute(Order = 9)]
        public string SourceID = SaftMotor.UtilizadorCodigo;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 10)]
        public int EACCode = 0;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 11)]
        public string SystemEntryDate = SaftMotor.FormatData(Motor.getDataActual());

        /// <summary>
        /// TransactionID, SupplierID, ShipTo and ShipFrom have no DataMember, so they are not
        /// serialized. No member in this class uses Order 13 or 14.
        /// </summary>
        public string TransactionID = "-";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 12)]
        public string CustomerID = "-";

        public string SupplierID = "-";

        public ShipTo ShipTo = new ShipTo();

        public ShipFrom ShipFrom = new ShipFrom();

        /// <summary>
        /// Starts as an empty array, so an invoice whose lines are never assigned serializes with
        /// no Line elements.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 15)]
        public Line[] Line1 = new Line[0];

        [System.Runtime.Serialization.DataMemberAttribute(Order = 16)]
        public DocumentTotalsF DocumentTotals = new DocumentTotalsF();

        /// <summary>
        /// MovementEndTime, MovementStartTime, WithholdingTax and Codigo are not data members and
        /// stay out of the serialized invoice.
        /// </summary>
        public string MovementEndTime = SaftMotor.FormatData(Motor.getDataActual());

        public string MovementStartTime = SaftMotor.FormatData(Motor.getDataActual());

        public WithholdingTax WithholdingTax = new WithholdingTax();


        public int Codigo { get; set; }

        /// <summary>
        /// Names of the columns that carry invoice data. They are public static and not readonly,
        /// so any code can reassign them.
        /// </summary>
        public class Campos
        {
            public static string Codigo = "Codigo";
            public static string InvoiceDate = "InvoiceDate";
            public static string SystemEntryDate = "SystemEntryDate";
            public static string InvoiceNo = "InvoiceNo";
            public static string GrossTotal = "GrossTotal";
            public static string Hash = "Hash";
        }

        public InvoiceF()
        {
        }

        public InvoiceF(object Codigo)
        {
            // Conversor.GetNumero converts the incoming object, such as a database cell, to the
            // int key.
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Builds "InvoiceDate;SystemEntryDate;InvoiceNo;gross;UltimoHash" and signs it with
        /// SaftMotor.ChavePrivadaFaturacaoElectronica. Because UltimoHash is the last field, the
        /// result depends on the value the caller passes from the previous document. Gross is
        /// formatted with "N2" (two decimals, culture group separators), then spaces are removed
        /// before GetDoubleAssinatura. For example, 1234.5 becomes "1 234,50" and then "1234,50"
        /// under a culture that groups with spaces. Any exception is swallowed and the method
        /// returns null, so callers must handle null.
        /// </summary>
        static public string CriarHashFaturacaoElectronica(string InvoiceDate, string SystemEntryDate, string InvoiceNo, double GrossTotal, string UltimoHash)
        {
            try
            {
                return RsaSha1Criptogafia.AssinaturaFaturacaoElectronica(InvoiceDate + ";" + SystemEntryDate + ";" + InvoiceNo + ";" + Conversor.GetDoubleAssinatura(GrossTotal.ToString("N2").Replace(" ", "")) + ";" + UltimoHash, SaftMotor.ChavePrivadaFaturacaoElectronica);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Signs "Nif;document number" with the company's own private key from Motor.Empresa rather
        /// than a SaftMotor key. It returns null if the signing throws.
        /// </summary>
        static public string CriarJwsSignature(string NumemroDocumento)
        {
            try
            {
                return RsaSha1Criptogafia.AssinaturaFaturacaoElectronica(Motor.Empresa.Nif+ ";" + NumemroDocumento, Motor.Empresa.ChavePrivada);
            }
            catch (Exception)
            {
            }
            return null;
            
        }

        /// <summary>
        /// Builds the same five-field payload as CriarHashFaturacaoElectronica, including the same
        /// N2 formatting of the gross total. It signs with RsaSha1Criptogafia.Assinatura and
        /// SaftMotor.ChavePrivadaAGT instead. It returns null on any exception.
        /// </summary>
        static public string CriarHash(string InvoiceDate, string SystemEntryDate, string InvoiceNo, double GrossTotal, string UltimoHash)
        {
            try
            {
                return RsaSha1Criptogafia.Assinatura(InvoiceDate + ";" + SystemEntryDate + ";" + InvoiceNo + ";" + Conversor.GetDoubleAssinatura(GrossTotal.ToString("N2").Replace(" ", "")) + ";" + UltimoHash, SaftMotor.ChavePrivadaAGT);
            }
            catch (Exception)
            {
            }
            return null;
        }
    }


    /// <summary>
    /// Produces signatures over a fixed set of three product values: product contract, version and
    /// validation number. It offers either a plain semicolon-joined form or a compact JWS form.
    /// </summary>
    public class JwsAssinaturas
    {
        /// <summary>
        /// Joins the three fixed values with semicolons and signs the text with the
        /// electronic-invoicing key. SignatureBase64 stays null if any step throws.
        /// </summary>
        public static string GerarAssinaturaSoftware()
        {
            string SignatureBase64 = null;
            try
            {
                string productContract = "Trunfo";
                string productVersion = "2.0.0";
                string softwareValidationNumber = "FE/49/AGT/2025";

                string headerUnsigned = productContract + ";"  + productVersion + ";" + softwareValidationNumber;

               SignatureBase64 = RsaSha1Criptogafia.AssinaturaFaturacaoElectronica(headerUnsigned, SaftMotor.ChavePrivadaFaturacaoElectronica);
            }
            catch (Exception)
            {
            }

            return SignatureBase64;
        }

        /// <summary>
        /// Builds a compact JWS of the form header.payload.signature. Each segment is
        /// base64url-encoded with the padding removed, and the signature covers the UTF-8 bytes of
        /// "header.payload". Unlike GerarAssinaturaSoftware, this method catches nothing, so a
        /// signing or file error reaches the caller.
        /// </summary>
        public static string GerarAssinaturaDoSoftware()
        {
            var header = new { alg = "RS256", typ = "JWT" };
            // System.Text.Json writes anonymous-type properties in declaration order and without
            // indentation, giving {"alg":"RS256","typ":"JWT"}. The signature depends on these
            // exact bytes.
            var headerJson = System.Text.Json.JsonSerializer.Serialize(header, new System.Text.Json.JsonSerializerOptions { WriteIndented = false });
            var encodedHeader = ToBase64Url(System.Text.Encoding.UTF8.GetBytes(headerJson));

            // The payload property names are serialized exactly as declared, because the default
            // options apply no naming policy.
            var payloadJson = System.Text.Json.JsonSerializer.Serialize(new { productContract = "Trunfo", productVersion = "2.0.0", softwareValidationNumber = "FE/49/AGT/2025" },
            new System.Text.Json.JsonSerializerOptions { WriteIndented = false });
            var encodedPayload = ToBase64Url(System.Text.Encoding.UTF8.GetBytes(payloadJson));

            // 3. Sinal: Header.Payload
            string signingInput = $"{encodedHeader}.{encodedPayload}";
            // AssinaturaFaturacaoElectronicaOficial returns raw bytes, which are base64url-encoded
            // here like the other two segments.
            var signature = ToBase64Url(RsaSha1Criptogafia.AssinaturaFaturacaoElectronicaOficial(
                System.Text.Encoding.UTF8.GetBytes(signingInput),
               SaftMotor.ChavePrivadaFaturacaoElectronica
            ));

            // 4. Monta JWT completo
            string jws = $"{encodedHeader}.{encodedPayload}.{signature}";
            // Hands the finished token to Directorio.txt_AdicionaTexto under the name
            // assinatura.json before returning it.
            NPSolucoes.Directorio.txt_AdicionaTexto("assinatura.json", jws);

            return jws;
        }

        /// <summary>
        /// Converts standard Base64 to the URL-safe alphabet and drops "=" padding. For example,
        /// bytes FB FF give "+/8=", which becomes "-_8".
        /// </summary>
        private static string ToBase64Url(byte[] input)
        {
            return Convert.ToBase64String(input)
                .Replace("+", "-")
                .Replace("/", "_")
                .TrimEnd('=');
        }
    }

    /// <summary>
    /// One line of an invoice. Most fields are strings so that amounts keep the text produced by
    /// the formatting helpers.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class Line
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public int LineNumber = 65;

        public OrderReferences OrderReferences = new OrderReferences() ;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public string ProductCode = "ProductCode";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public string ProductDescription = "ProductDescription";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
        public string Quantity = "0";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
        public string UnitOfMeasure = "Unidade";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 6)]
        public string UnitPrice = "0";
        /// <summary>
        /// new DateTime() is the minimum DateTime value, so this default applies until a caller
        /// sets a real tax point date.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 7)]
        public string TaxPointDate = SaftMotor.FormatData(new DateTime());
        [System.Runtime.Serialization.DataMemberAttribute(Order = 8)]
        public References References = new References();
        [System.Runtime.Serialization.DataMemberAttribute(Order = 9)]
        public string Description = "-";
        /// <summary>
        /// DebitAmount and CreditAmount share Order 10, and with EmitDefaultValue false a null
        /// value is omitted. Normally only the one that is set appears. If both are set,
        /// DataContractSerializer orders members with the same Order alphabetically, putting
        /// CreditAmount first.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)]
        public string DebitAmount;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)]
        public string CreditAmount;
        /// <summary>
        /// TaxBase, OrderReferences, SettlementAmount, CustomsInformation and ProductSerialNumber
        /// have no DataMember and are not serialized.
        /// </summary>
        public int TaxBase;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 11)]
        public Tax Tax = new Tax();
        /// <summary>
        /// The exemption reason and code are emitted only when non-null, so taxed lines can leave
        /// them unset.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 12)]
        public string TaxExemptionReason;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 13)]
        public string TaxExemptionCode;
        public double SettlementAmount = 3545;

        public CustomsInformation CustomsInformation = new CustomsInformation();

        public ProductSerialNumber[] ProductSerialNumber = new ProductSerialNumber[0];
    }

    /// <summary>
    /// The single line of a receipt in GerarPagamentos, pointing back to the receipt through
    /// SourceDocumentID.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class LinePay
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public int LineNumber = 65;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public SourceDocumentID SourceDocumentID = new SourceDocumentID();
        /// <summary>
        /// GerarPagamentos sets only one of these two, and only when the row amount is above zero.
        /// A zero or negative amount therefore leaves both null, and neither is emitted.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string DebitAmount;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public string CreditAmount;

        /// <summary>
        /// Tax, TaxExemptionReason, TaxExemptionCode and SettlementAmount are not data members.
        /// </summary>
        public Tax Tax = new Tax();

        public string TaxExemptionReason = "-";

        public string TaxExemptionCode = "-";

        public double SettlementAmount = 3545;
    }

    /// <summary>
    /// Master data for the export period. Its constructor queries customers, products and taxes for
    /// the same dates.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class MasterFilesF
    {
        /// <summary>
        /// Private, but DataContractSerializer still serializes it because it carries DataMember.
        /// Order 2 is not used in this class.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        List<AGTCustomer> Customer1 = new List<AGTCustomer>();
        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public AGTProduct[] Product1 = new AGTProduct[0];
        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
        public TaxTable TaxTable = new TaxTable();

        public MasterFilesF(DateTime inicio,DateTime fim)
        {
            // Three separate database reads run in sequence. An exception in GerarClientes is
            // caught inside it, so product and tax loading still run afterwards.
            GerarClientes(inicio, fim);
            Product1 = AGTProduct.GerarProdutos(inicio, fim);
            TaxTable = SyneVo.TaxTable.GerarTaxas(inicio, fim);
        }

        

        /// <summary>
        /// Adds one AGTCustomer per entity that has closed documents dated within the range. The
        /// query excludes types whose stock is CREDITO or whose Financeiro is DEBITO, as well as
        /// the INVENTARIO, DEVOLUCAO_AO_FORNECEDOR and BAIXA types. Grouping by entity code, name
        /// and Contribuinte keeps an entity from being repeated for each document.
        /// </summary>
        public void GerarClientes(DateTime inicio,DateTime fim)
        {
            try
            {
                string q = "select entidades.codigo, entidades.nome, entidades.Contribuinte, count(Documentos.Codigo) as Documentos from Documentos";
                q += " join entidades on documentos.codentidade = entidades.codigo join Tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                // Each excluded type code is looked up by description through TipoDocumentoCentral
                // every time the query is built.
                q += " where Tipodocumento.stock <> 'CREDITO' AND Tipodocumento.Financeiro <> 'DEBITO' and Tipodocumento.codigo<> " + TipoDocumentoCentral.GetByDescricao(TipoDocumentos.INVENTARIO).Codigo.ToString();
                q += " AND Tipodocumento.codigo <> " + TipoDocumentoCentral.GetByDescricao(TipoDocumentos.DEVOLUCAO_AO_FORNECEDOR).Codigo.ToString() + " and Tipodocumento.codigo<> " + TipoDocumentoCentral.GetByDescricao(TipoDocumentos.BAIXA).Codigo.ToString() + " AND Documentos.Estado = 'FECHADO'";
                q += " and documentos.data between '" + Motor.GetDataMysql(inicio.ToString()) + "' and '" + Motor.GetDataMysql(fim.ToString()) + "'";
                q += " group by entidades.codigo, entidades.nome, entidades.Contribuinte";

                // Motor.Conexao.Select returns an object that is cast to DataTable; a different
                // return type fails the cast and ends up in the catch.
                DataTable dt = (DataTable)Motor.Conexao.Select(q);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    AGTCustomer c = new AGTCustomer();

                    c.CompanyName = Motor.RetirarCaracteresEspeciais(dt.Rows[i]["nome"].ToString());
                    string morada = "Morada do Cliente";
                    // Only the first address row's Descricao is used. An entity with no address
                    // keeps the text "Morada do Cliente".
                    DataTable dtMoradas = MoradaCentral.BuscarMorada(Conversor.GetNumero(dt.Rows[i]["codigo"]));
                    if (dtMoradas.Rows.Count > 0)
                    {
                        morada = Motor.RetirarCaracteresEspeciais(dtMoradas.Rows[0]["Descricao"].ToString());
                    }
                    // Billing and shipping addresses receive the same text.
                    c.BillingAddress = new BillingAddress(morada);
                    c.ShipToAddress = new ShipToAddress(morada);

                    // The billing city is taken from the company's Provincia, not from the
                    // customer's record.
                    c.BillingAddress.City = Motor.Empresa.Provincia;
                    c.CustomerID = dt.Rows[i]["codigo"].ToString();
                    c.Contact = dt.Rows[i]["nome"].ToString();
                    c.CustomerTaxID = dt.Rows[i]["Contribuinte"].ToString();
                    // Exact, case-sensitive match. Any other spelling of the final-consumer text
                    // passes through as the tax ID.
                    if (c.CustomerTaxID == "CONSUMIDOR FINAL")
                    {
                        c.CustomerTaxID = Motor.NifGenerico;
                    }

                    Customer1.Add(c);
                }
            }
            catch (Exception ex)
            {
               // Customers added before the exception stay in Customer1, so a failure midway
               // yields a partial list along with the message box.
               MessageBox.Show("Erro ao Gerar clientes \n" + ex);
            }
        }
    }

    /// <summary>
    /// The fields have no Order, so DataContractSerializer sorts them alphabetically, writing
    /// OrderDate before OriginatingON.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class OrderReferences
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public string OriginatingON = "OriginatingON";
        [System.Runtime.Serialization.DataMemberAttribute]
        public string OrderDate = SaftMotor.FormatData(Motor.getDataActual());
    }

    /// <summary>
    /// With no Order values, the members serialize alphabetically as PaymentAmount, PaymentDate,
    /// PaymentMechanism.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class Payment
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public string PaymentMechanism = "NU";
        [System.Runtime.Serialization.DataMemberAttribute]
        public double PaymentAmount = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public string PaymentDate = SaftMotor.FormatData(Motor.getDataActual());
    }

    /// <summary>
    /// One receipt in the export. GerarPagamentos overwrites nearly every default from the query
    /// row and the loaded document.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class PaymentF
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public string PaymentRefNo = "-";
        /// <summary>
        /// Description and TransactionID are not data members, so the description set by
        /// GerarPagamentos is not serialized.
        /// </summary>
        public string Description = "-";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public string Period = Motor.getDataActual().Month.ToString();
        /// <summary>
        /// The minimum DateTime value is the default until GerarPagamentos sets the row's date.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public string TransactionDate = SaftMotor.FormatData(new DateTime());
        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
        public string PaymentType = "RC";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
        public DocumentStatusPay DocumentStatus = new DocumentStatusPay();
        [System.Runtime.Serialization.DataMemberAttribute(Order = 6)]
        public PaymentMethod PaymentMethod = new PaymentMethod();
        [System.Runtime.Serialization.DataMemberAttribute(Order = 7)]
        public string SourceID = Motor.UtilizadorCodigo.ToString();
        [System.Runtime.Serialization.DataMemberAttribute(Order = 8)]
        public string SystemEntryDate = SaftMotor.FormatData(Motor.getDataActual());

        public string TransactionID = "-";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 9)]
        public string CustomerID = "-";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 10)]
        public LinePay[] Line = new LinePay[0];
        [System.Runtime.Serialization.DataMemberAttribute(Order = 11)]
        public DocumentTotalsPay DocumentTotals = new DocumentTotalsPay();

        public WithholdingTax WithholdingTax = new WithholdingTax();

    }

    /// <summary>
    /// Payment mechanism, amount and date of a receipt. GerarPagamentos replaces all three defaults
    /// for every row.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class PaymentMethod
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public string PaymentMechanism = "PR";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public double PaymentAmount = 20000;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public string PaymentDate = SaftMotor.FormatData(Motor.getDataActual());
    }

    /// <summary>
    /// Receipt section of the export, with the entry count and credit and debit totals kept as
    /// formatted strings.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class Payments
    {
        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
        public int NumberOfEntries = 0;
        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public string TotalDebit = "0";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public string TotalCredit = "0";
        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
        public PaymentF[] Payment1 = new PaymentF[0];

        /// <summary>
        /// Reads closed RECIBO documents dated in the range, summing payment values per document,
        /// description, method, date, time and related fields. Rows are ordered by time, and each
        /// row becomes one PaymentF with exactly one LinePay. It returns the filled object only
        /// when rows exist; no rows, or an exception after its message box, yields a fresh empty
        /// Payments.
        /// </summary>
        public static Payments GerarPagamentos(DateTime inicio, DateTime fim)
        {
            Payments listaPagamentos = new Payments();
            List<PaymentF> list = new List<PaymentF>();
            try
            { 
            string q = "select documentos.numdocumento, pagamentos.codformapagamento, documentos.estado, documentos.codEntidade, pagamentos.data, pagamentos.hora, tipodocumento.Financeiro, Pagamentos.descricao,Pagamentos.CodDocumento, sum(Pagamentos.Valor) as Valor, Pagamentos.codFormaPagamento from pagamentos";
            q += " join documentos on documentos.codigo = pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.CodtipoDocumento";
            q += " where documentos.estado like 'FECHADO' and documentos.codTipoDocumento="+TipoDocumentoCentral.GetByDescricao(TipoDocumentos.RECIBO).Codigo;
            q += " and documentos.data between '" + Motor.GetDataMysql(inicio.ToShortDateString())+"' and '"+ Motor.GetDataMysql(fim.ToShortDateString())+"'";
            q += " group by pagamentos.coddocumento, pagamentos.descricao, Pagamentos.codFormaPagamento, pagamentos.data, documentos.numdocumento, documentos.Estado,  pagamentos.hora, tipodocumento.Financeiro, documentos.codEntidade";
            q += " order by pagamentos.hora asc";

            DataTable dt = (DataTable)Motor.Conexao.Select(q);

            // Makes every column writable before the rows are read.
            foreach (DataColumn colum in dt.Columns)
            {
                colum.ReadOnly = false;
            }

            if (dt.Rows.Count > 0)
            {
                double totalDebito = 0;
                double totalCredito = 0;


                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    PaymentF pag = new PaymentF();
                    pag.PaymentRefNo = dt.Rows[i]["numdocumento"].ToString();
                    // Loads the receipt's document to get its type description and user, which
                    // supply PaymentType, PaymentStatus and both SourceID values.
                    DocumentoCentral d = new DocumentoCentral(dt.Rows[i]["CodDocumento"]).Get(1);

                    pag.PaymentType = SaftMotor.GetPaymentType(d.TipoDocumento.Descricao);
                    pag.Description = dt.Rows[i]["Descricao"].ToString();
                    pag.DocumentStatus.PaymentStatus = SaftMotor.GetInvoiceStatus(dt.Rows[i]["Estado"].ToString(), d.TipoDocumento.Descricao);
                    // The status date and SystemEntryDate both come from the Hora column, while
                    // Period and TransactionDate come from Data.
                    pag.DocumentStatus.PaymentStatusDate = SaftMotor.FormatData(Conversor.GetDateTime(dt.Rows[i]["Hora"].ToString()));
                    pag.DocumentStatus.SourceID = d.Usuario.Codigo.ToString();
                    pag.Period = Conversor.GetDateTime(dt.Rows[i]["Data"]).Month.ToString();
                    pag.SourceID = d.Usuario.Codigo.ToString();
                    pag.SystemEntryDate = SaftMotor.FormatData(Conversor.GetDateTime(dt.Rows[i]["Hora"].ToString()));
                    pag.CustomerID = dt.Rows[i]["CodEntidade"].ToString();
                    pag.TransactionDate = Conversor.FormatoData(Conversor.GetDateTime(dt.Rows[i]["Data"]));
                    double DiferencaCambio = 0;
                    List<LinePay> line = new List<LinePay>();
                    // taxaRetencao and DiferencaCambio stay 0 throughout this loop. As a result,
                    // line amounts and totals equal the summed Valor, and TaxPayable and
                    // SettlementAmount come out as 0.
                    double taxaRetencao = 0;
                    double total = 0;

                    LinePay lin = new LinePay();
                    // There is one LinePay per row, the only line of its receipt.
                    lin.LineNumber = 1;
                    lin.SourceDocumentID.OriginatingON = dt.Rows[i]["numdocumento"].ToString();
                    lin.SourceDocumentID.InvoiceDate = Conversor.FormatoData(Conversor.GetDateTime(dt.Rows[i]["Data"].ToString()));
                    total = Conversor.GetDouble(dt.Rows[i]["Valor"]);

                    // Rows whose type has Financeiro CREDITO add to the credit total, and every
                    // other row adds to debit. For example, a 100 CREDITO row and a 50 row of
                    // another kind give TotalCredit 100 and TotalDebit 50. Negative values still
                    // change the totals even though the line then gets no amount.
                    if (dt.Rows[i]["Financeiro"].ToString() == "CREDITO")
                    {
                        totalCredito += Conversor.GetDouble(Conversor.GetDouble(dt.Rows[i]["Valor"]) - taxaRetencao);
                        if (Conversor.GetDouble(dt.Rows[i]["Valor"]) > 0)
                        {
                            lin.CreditAmount = Conversor.GetDoubleAssinatura(Conversor.GetDouble(dt.Rows[i]["Valor"]) - taxaRetencao);
                        }
                    }
                    else
                    {
                        totalDebito += Conversor.GetDouble(dt.Rows[i]["Valor"]) - taxaRetencao;
                        if (Conversor.GetDouble(dt.Rows[i]["Valor"]) > 0)
                        {
                            lin.DebitAmount = Conversor.GetDoubleAssinatura(Conversor.GetDouble(dt.Rows[i]["Valor"]) - taxaRetencao);
                        }
                    }


                    line.Add(lin);

                    pag.Line = line.ToArray();

                    pag.DocumentTotals.GrossTotal = Conversor.GetDoubleAssinatura(dt.Rows[i]["Valor"]);
                    pag.DocumentTotals.NetTotal = Conversor.GetDoubleAssinatura(total);

                    // Reparses the formatted GrossTotal string rather than reusing the raw value,
                    // so CurrencyAmount holds the number after formatting.
                    pag.DocumentTotals.Currency.CurrencyAmount = Conversor.GetDouble(pag.DocumentTotals.GrossTotal);

                    pag.DocumentTotals.Settlement.SettlementAmount = DiferencaCambio;
                    pag.PaymentMethod.PaymentAmount = Conversor.GetDouble(dt.Rows[i]["Valor"]);
                    // FormaPagamentoCentral loads the payment method by code, and
                    // SaftMotor.PaymentMechanism maps its description to the mechanism code.
                    pag.PaymentMethod.PaymentMechanism = SaftMotor.PaymentMechanism(new FormaPagamentoCentral(dt.Rows[i]["codformapagamento"]).Get().Descricao);
                    pag.PaymentMethod.PaymentDate = Conversor.FormatoData(Conversor.GetDateTime(dt.Rows[i]["Data"].ToString()));
                    pag.DocumentTotals.TaxPayable = Conversor.GetDoubleAssinatura(taxaRetencao);
                    list.Add(pag);
                }


                // Equals the number of grouped rows, which is also the number of PaymentF entries,
                // since each row yields exactly one.
                listaPagamentos.NumberOfEntries = dt.Rows.Count;
                listaPagamentos.TotalCredit = Conversor.GetDoubleAssinatura(totalCredito);
                listaPagamentos.TotalDebit = Conversor.GetDoubleAssinatura(totalDebito);
                listaPagamentos.Payment1 = list.ToArray();

                return listaPagamentos;
            }
            }
            catch (Exception ex)
            {
                // Shows only the exception message, then falls through to return an empty
                // Payments. Receipts built before the failure are discarded.
                MessageBox.Show("Payments: " + ex.Message);
            }
            return new Payments();
        }

    }

    /// <summary>
    /// A product serial number whose fixed default text is serialized unless replaced.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class ProductSerialNumber
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public string SerialNumber = "cetvestvsytrbube4ye4564534534534";
    }

    /// <summary>
    /// Reference and Reason are omitted when null, so an unfilled References serializes as an empty
    /// element.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class References
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string Reference;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string Reason;
    }
}
