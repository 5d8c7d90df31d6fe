/*
 * Data-contract classes describing the parts of an audit file (customers, products, addresses,
 * currency, document lines, taxes, statuses and totals) under the root AuditFileF.
 * DataContractSerializer writes only fields marked DataMember, in their Order, so unmarked fields
 * are in-memory values that never reach the output. Many field initializers read Motor.Empresa,
 * SaftMotor or the current date, so those values are captured each time an instance is built.
 * AuditFileF's constructor builds its three parts from one date range, while GerarClientes and
 * GerarProdutos query the database for customer and product arrays.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;


namespace SyneVo
{
    #region Móiduls
    /// <summary>
    /// Only AddressDetail and Country are serialized; the other fields keep their placeholder
    /// defaults unless a constructor overwrites them.
    /// </summary>
    [DataContract(Name = "Address")]
    public class Address
    {
        public string BuildingNumber = "XX";
        public string StreetName = "XX"; //Nome da Via
        [DataMember(Name = "AddressDetail", Order = 1)]
        public string AddressDetail = "Morada do Cliente";
        public string City = "AO";
        public string PostalCode = "XX";
        public string Province = "Cunene";//nome da província
        [DataMember(Name = "Country", Order = 2)]
        public string Country = SaftMotor.Country();
        public Address()
        {


        }
        public Address(string BuildingNumber, string StreetName, string AddressDetail, string City, string PostalCode,
            string Province, string Country)
        {
            this.BuildingNumber = BuildingNumber;
            this.StreetName = StreetName;
            this.AddressDetail = AddressDetail;
            this.City = City;
            this.PostalCode = PostalCode;
            this.Province = Province;
            this.Country = Country;


        }

        /// <summary>
        /// Sets only the detail line; every other field keeps its initializer value.
        /// </summary>
        public Address(string AddressDetail)
        {
            this.AddressDetail = AddressDetail;


        }
    }

    /// <summary>
    /// Serialized members are CustomerID, AccountID, CustomerTaxID, CompanyName, BillingAddress and
    /// SelfBillingIndicator. The gaps in their Order numbers do not change the output, since the
    /// serializer only sorts by Order.
    /// </summary>
    [DataContract(Name = "AGTCustomer")]
    public class AGTCustomer
    {
        [DataMember(Name = "CustomerID", Order = 1)]
        public string CustomerID = "ID único do cliente";
        [DataMember(Name = "AccountID", Order = 2)]
        public string AccountID = "Desconhecido"; //ID da conta de controle 
        [DataMember(Name = "CustomerTaxID", Order = 3)]
        public string CustomerTaxID = "XX";

        [DataMember(Name = "CompanyName", Order = 4)]
        public string CompanyName = "XX";
        public string Contact = "XX";//Nome do Cliente para contacto
        [DataMember(Name = "BillingAddress", Order = 6)]
        public BillingAddress BillingAddress = new BillingAddress();
        public ShipToAddress ShipToAddress = new ShipToAddress();
        public string Telephone = "XX";
        public string Fax = "XX";
        public string Email = "XX";
        public string Website = "XX";
        [DataMember(Name = "SelfBillingIndicator", Order = 12)]
        public int SelfBillingIndicator = 0;// esta variável deve ser sempre como 0 

        public AGTCustomer()
        {
        }

        /// <summary>
        /// Builds one customer per entity that has closed documents in the range, within the
        /// current Motor.Modulo area, whose operation moves stock as DEBITO and finance as CREDITO.
        /// Grouping by CodEntidade merges an entity's documents into one row. On any error a
        /// message box appears and the customers built so far are returned.
        /// </summary>
        public static AGTCustomer[] GerarClientes(DateTime inicio, DateTime fim)
        {
            List<AGTCustomer> Clientes = new List<AGTCustomer>();

            try
            {
                string SelectSQL = "select entidades.codigo, Documentos.nome,  entidades.Identificador,  entidades.Contribuinte, count(Documentos.codigo) from entidades ";
                SelectSQL += " join Documentos on Documentos.CodEntidade = entidades.codigo join Operacoes on Operacoes.codigo= Documentos.CodOperacao where documentos.DataFecho between '" + SaftMotor.FormatData(inicio) +
                    "' and '" + SaftMotor.FormatData(fim) + "' and Operacoes.Movstk='DEBITO' and Operacoes.MovFin='CREDITO' and documentos.Area like '" +
                    Motor.Modulo + "' and Documentos.Estado='FECHADO'";

                SelectSQL += " group by Documentos.CodEntidade order by documentos.DataFecho desc";


                DataTable Dt = (DataTable)Motor.Conexao.Select(SelectSQL);
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    AGTCustomer Cliente = new AGTCustomer();
                    // The name comes from the Documentos row of the group, not from the entity
                    // table, and is reused as Contact.
                    Cliente.CompanyName = Dt.Rows[i]["nome"].ToString();
                    // Only the entity's first Morada row is used; with none, the default addresses
                    // and their placeholder detail remain.
                    DataTable moradaDta = Motor.BuscarTabela_com_Criterio("Morada", "CodEntidade=" + Conversor.GetNumero(Dt.Rows[i]["codigo"].ToString()));
                    if (moradaDta.Rows.Count > 0)
                    {
                        Cliente.BillingAddress = new BillingAddress(moradaDta.Rows[0]["DescricaoMorada"].ToString());
                        Cliente.ShipToAddress = new ShipToAddress(moradaDta.Rows[0]["DescricaoMorada"].ToString());
                    }
                    // City is overwritten with the company's province even when no address row was
                    // found.
                    Cliente.BillingAddress.City = Motor.Empresa.Provincia;
                    Cliente.CustomerID = Dt.Rows[i]["codigo"].ToString();
                    Cliente.Contact = Dt.Rows[i]["nome"].ToString();
                    Cliente.CustomerTaxID = Dt.Rows[i]["Contribuinte"].ToString();
                    // A missing tax number, which a DBNull cell turns into an empty string, falls
                    // back to Motor.NifGenerico.
                    if (string.IsNullOrEmpty(Cliente.CustomerTaxID))
                    {
                        Cliente.CustomerTaxID = Motor.NifGenerico;
                    }
                    Clientes.Add(Cliente);

                }



            }
            catch (Exception ex)
            {

                System.Windows.Forms.MessageBox.Show("Erro ao Gerar clientes \n" + ex);
            }


            return Clientes.ToArray();
        }


    }

    /// <summary>
    /// ProductType starts as P and GerarProdutos switches it to S for services. CustomsDetails and
    /// UNNumber are not serialized.
    /// </summary>
    [DataContract(Name = "AGTProduct")]
    public class AGTProduct
    {
        [DataMember(Name = "ProductType", Order = 1)]
        public string ProductType = "P";
        [DataMember(Name = "ProductCode", Order = 2)]
        public string ProductCode = "XXXXX";
        [DataMember(Name = "ProductGroup", Order = 3)]
        public string ProductGroup = "XXX";
        [DataMember(Name = "ProductDescription", Order = 4)]

        public string ProductDescription = "XXX";
        [DataMember(Name = "ProductNumberCode", Order = 5)]
        public string ProductNumberCode = "XXX";
        public string CustomsDetails = "-";
        public string UNNumber = "GR";//Barra

        public AGTProduct()
        {

        }

        /// <summary>
        /// Lists each product that left stock on a closed document dated in the range. It skips
        /// document types whose stock movement is CREDITO or financial movement is DEBITO, and the
        /// BAIXA type. Grouping by the product columns gives one row per product, however many
        /// exits it had.
        /// </summary>
        public static AGTProduct[] GerarProdutos(DateTime inicio, DateTime fim)
        {
            List<AGTProduct> produtos = new List<AGTProduct>();

            try
            {
                string SelectSql1 = "select produtos.codigo, Produtos.barra, Produtos.descricao, familia.descricao as familia, produtos.Servico from stocksaida";
                SelectSql1 += " join stockentrada on stockentrada.codigo = stocksaida.codentrada join stock on stock.codigo = stockentrada.codstock";
                SelectSql1 += " join produtos on produtos.codigo = stock.codproduto join familia on familia.codigo = produtos.codfamilia";
                SelectSql1 += " join documentos on documentos.codigo = stocksaida.coddocumento join Tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                SelectSql1 += " where Tipodocumento.stock <> 'CREDITO' AND Tipodocumento.Financeiro <> 'DEBITO' AND Documentos.Estado = 'FECHADO' and Tipodocumento.codigo<> " + TipoDocumentoCentral.GetByDescricao(Constante.TipoDocumentos.BAIXA).Codigo;
                // Both ends go through culture-dependent ToShortDateString before
                // Motor.GetDataMysql formats them; between includes both dates.
                SelectSql1 += " and documentos.data between '" + Motor.GetDataMysql(inicio.ToShortDateString()) + "' and '" + Motor.GetDataMysql(fim.ToShortDateString()) + "'";
                SelectSql1 += " group by produtos.codigo, Produtos.barra, Produtos.descricao, familia.descricao, Produtos.Servico";


                DataTable Dt = (DataTable)Motor.Conexao.Select(SelectSql1);
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    AGTProduct Produto = new AGTProduct();
                    // Any Servico value other than 1 keeps the default P.
                    if (Conversor.GetNumero(Dt.Rows[i]["Servico"]) == 1)
                    {
                        Produto.ProductType = "S";
                    }
                    Produto.ProductCode = Dt.Rows[i]["codigo"].ToString();
                    string Descricao = Motor.RetirarCaracteresEspeciais(Dt.Rows[i]["descricao"].ToString());
                    // After RetirarCaracteresEspeciais, removes the U+001F control character both
                    // as escaped character-reference text and as the raw character.
                    Descricao = Descricao.Replace("&#x1F;", "");
                    Descricao = Descricao.Replace("\u001F", "");
                    Produto.ProductDescription = Descricao;
                    Produto.ProductGroup = Dt.Rows[i]["familia"].ToString();
                    // A blank or whitespace barcode falls back to ProductCode; otherwise the
                    // untrimmed barcode is kept. Example: barra "  " with codigo 12 gives
                    // ProductNumberCode 12, while UNNumber still receives the spaces.
                    Produto.ProductNumberCode = String.IsNullOrEmpty(Dt.Rows[i]["barra"].ToString().Trim()) ? Produto.ProductCode : Dt.Rows[i]["barra"].ToString();
                    Produto.UNNumber = Dt.Rows[i]["barra"].ToString();

                    produtos.Add(Produto);

                }



            }
            catch (Exception ex)
            {

                System.Windows.Forms.MessageBox.Show("Erro ao Gerar produtos \n" + ex);
            }


            return produtos.ToArray();
        }


    }

    /// <summary>
    /// Root of the serialized document. Its three members have no Order, so the serializer writes
    /// them by name, which here gives Header, MasterFiles, SourceDocumentsF.
    /// </summary>
    [DataContract(Name = "AuditFileF")]
    public class AuditFileF
    {
        [DataMember(Name = "Header")]
        public Header Header;

        [DataMember(Name = "MasterFiles")]
        public MasterFilesF MasterFiles;

        [DataMember(Name = "SourceDocumentsF")]
        public SourceDocumentsF SourceDocumentsF;

        /// <summary>
        /// The parts are built in sequence from the same range. If one constructor throws, a
        /// message box is shown, and that part and any after it stay null.
        /// </summary>
        public AuditFileF(DateTime inicio, DateTime fim)
        {
            try
            {
                Header = new Header(inicio, fim);
                MasterFiles = new MasterFilesF(inicio, fim);
                SourceDocumentsF = new SourceDocumentsF(inicio, fim);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Erro ao construir o ficheiro \n" + ex);
            }
        }


    }

    /// <summary>
    /// Unlike Address, City is serialized and defaults to the company's province, read when the
    /// instance is built. Province holds a separate fixed default that is not serialized.
    /// </summary>
    [DataContract(Name = "BillingAddress")]
    public class BillingAddress
    {
        public string BuildingNumber = "XX";
        public string StreetName = "XX"; //Nome da Via
        [DataMember(Name = "AddressDetail", Order = 1)]
        public string AddressDetail = "Morada do Cliente";
        [DataMember(Name = "City", Order = 2)]
        public string City = Motor.Empresa.Provincia;//nome da província
        public string PostalCode = "XX";
        public string Province = "Luanda";//nome da província
        [DataMember(Name = "Country", Order = 3)]
        public string Country = SaftMotor.Country();
        public BillingAddress()
        {


        }
        public BillingAddress(string BuildingNumber, string StreetName, string AddressDetail, string City, string PostalCode,
            string Province, string Country)
        {
            this.BuildingNumber = BuildingNumber;
            this.StreetName = StreetName;
            this.AddressDetail = AddressDetail;
            this.City = City;
            this.PostalCode = PostalCode;
            this.Province = Province;
            this.Country = Country;


        }

        /// <summary>
        /// Sets only the detail line; City still holds the company province from its initializer.
        /// </summary>
        public BillingAddress(string AddressDetail)
        {
            this.AddressDetail = AddressDetail;


        }
    }

    /// <summary>
    /// Defaults come from Motor.Empresa when the instance is built. AddressDetail repeats the
    /// street, and Country is a fixed literal rather than SaftMotor.Country().
    /// </summary>
    [DataContract(Name = "CompanyAddress")]
    public class CompanyAddress
    {
        public string BuildingNumber = Motor.Empresa.Edifico;
        public string StreetName = Motor.Empresa.Rua; //Nome da Via
        [DataMember(Name = "AddressDetail", Order = 1)]
        public string AddressDetail = Motor.Empresa.Rua;
        [DataMember(Name = "City", Order = 2)]
        public string City = Motor.Empresa.Cidade;
        public string PostalCode = "";
        public string Province = Motor.Empresa.Provincia;//nome da província
        [DataMember(Name = "Country", Order = 3)]
        public string Country = "AO";
        public CompanyAddress()
        {

        }
        public CompanyAddress(string BuildingNumber, string StreetName, string AddressDetail, string City, string PostalCode,
           string Province, string Country)
        {
            this.BuildingNumber = BuildingNumber;
            this.StreetName = StreetName;
            this.AddressDetail = AddressDetail;
            this.City = City;
            this.PostalCode = PostalCode;
            this.Province = Province;
            this.Country = Country;
        }
    }

    /// <summary>
    /// The currency code is read from SaftMotor.CurrentCodMoeda at construction; the amount and
    /// rate stay 0 until set.
    /// </summary>
    [DataContract(Name = "CurrencyF")]
    public class CurrencyF
    {
        [DataMember(Name = "CurrencyCode", Order = 1)]
        public string CurrencyCode = SaftMotor.CurrentCodMoeda;
        [DataMember(Name = "CurrencyAmount", Order = 2)]
        public double CurrencyAmount;
        [DataMember(Name = "ExchangeRate", Order = 3)]
        public double ExchangeRate;

        public CurrencyF()
        {


        }
    }

    /// <summary>
    /// With no Order given, ARCNo is written before IECAmount, because unordered members are sorted
    /// by name.
    /// </summary>
    [DataContract(Name = "CustomsInformation")]
    public class CustomsInformation
    {
        [DataMember(Name = "IECAmount")]
        public double IECAmount;

        [DataMember(Name = "ARCNo")]
        public string ARCNo = "-";

        public CustomsInformation()
        {


        }
    }

    /// <summary>
    /// Serialized members are the twelve ordered ones. OrderReferences, References,
    /// ProductSerialNumber, DebitAmount, TaxBase, SettlementAmount and CustomsInformation stay in
    /// memory only.
    /// </summary>
    [DataContract(Name = "DocumentoWorkLine")]
    public class DocumentoWorkLine
    {
        [DataMember(Name = "LineNumber", Order = 1)]
        public int LineNumber = 65;

        public OrderReferences OrderReferences = new OrderReferences();

        [DataMember(Name = "ProductCode", Order = 2)]
        public string ProductCode = "ProductCode";
        [DataMember(Name = "ProductDescription", Order = 3)]
        public string ProductDescription = "ProductDescription";
        [DataMember(Name = "Quantity", Order = 4)]
        public double Quantity;
        [DataMember(Name = "UnitOfMeasure", Order = 5)]
        public string UnitOfMeasure = "Unidade";
        /// <summary>
        /// Amounts are strings here, so whatever text is assigned is written unchanged.
        /// </summary>
        [DataMember(Name = "UnitPrice", Order = 6)]
        public string UnitPrice = "0";
        [DataMember(Name = "TaxPointDate", Order = 7)]
        public string TaxPointDate = SaftMotor.FormatData(new DateTime());
        public References References = new References();
        [DataMember(Name = "Description", Order = 8)]
        public string Description = "-";
        public ProductSerialNumber[] ProductSerialNumber = new ProductSerialNumber[0];
        public string DebitAmount = "0";

        [DataMember(Name = "CreditAmount", Order = 9)]
        public string CreditAmount = "0";
        [DataMember(Name = "Tax", Order = 10)]
        public DocumentoWorkTax Tax = new DocumentoWorkTax();
        public double TaxBase;

        /// <summary>
        /// EmitDefaultValue = false leaves these elements out while they are null, which is their
        /// default.
        /// </summary>
        [DataMember(Name = "TaxExemptionReason", EmitDefaultValue = false, Order = 11)]
        public string TaxExemptionReason;
        [DataMember(Name = "TaxExemptionCode", EmitDefaultValue = false, Order = 12)]
        public string TaxExemptionCode;
        public double SettlementAmount = 3545;
        public CustomsInformation CustomsInformation = new CustomsInformation();

        public DocumentoWorkLine()
        {


        }
    }

    /// <summary>
    /// TaxAmount is not serialized. TaxCountryRegion is read from SaftMotor.Country() for each new
    /// instance.
    /// </summary>
    [DataContract(Name = "DocumentoWorkTax")]
    public class DocumentoWorkTax
    {
        [DataMember(Name = "TaxType", Order = 1)]
        public string TaxType = "IVA";
        [DataMember(Name = "TaxCountryRegion", Order = 2)]
        public string TaxCountryRegion = SaftMotor.Country();
        [DataMember(Name = "TaxCode", Order = 3)]
        public string TaxCode = "NOR";
        [DataMember(Name = "TaxPercentage", Order = 4)]
        public double TaxPercentage = 0.0;
        public double TaxAmount = 123;

        public DocumentoWorkTax()
        {
        }
    }

    /// <summary>
    /// InvoiceStatusDate and SourceID are captured when the instance is created, from
    /// Motor.getDataActual and SaftMotor.UtilizadorCodigo; Reason is not serialized.
    /// </summary>
    [DataContract(Name = "DocumentStatus")]
    public class DocumentStatus
    {
        [DataMember(Name = "InvoiceStatus", Order = 1)]
        public string InvoiceStatus = "N";
        [DataMember(Name = "InvoiceStatusDate", Order = 2)]
        public string InvoiceStatusDate = SaftMotor.FormatData(Motor.getDataActual());
        public string Reason = "-";
        [DataMember(Name = "SourceID", Order = 3)]
        public string SourceID = SaftMotor.UtilizadorCodigo;
        [DataMember(Name = "SourceBilling", Order = 4)]
        public string SourceBilling = "P";//"O documento foi emitido pelo próprio fornecedor";

        public DocumentStatus()
        {


        }
    }

    /// <summary>
    /// Like DocumentStatus, but SourceID takes Motor.UtilizadorNome. Order jumps from 2 to 4, which
    /// only sets relative position.
    /// </summary>
    [DataContract(Name = "DocumentStatusPay")]
    public class DocumentStatusPay
    {
        [DataMember(Name = "PaymentStatus", Order = 1)]
        public string PaymentStatus = "N";
        [DataMember(Name = "PaymentStatusDate", Order = 2)]
        public string PaymentStatusDate = SaftMotor.FormatData(Motor.getDataActual());
        public string Reason = "-";
        [DataMember(Name = "SourceID", Order = 4)]
        public string SourceID = Motor.UtilizadorNome;
        [DataMember(Name = "SourcePayment", Order = 5)]
        public string SourcePayment = "P";//"o documento foi emitido pelo próprio fornecedor";

        public DocumentStatusPay()
        {


        }
    }

    /// <summary>
    /// Only the three totals are serialized, all held as strings. Currency, Settlement and Payment
    /// stay in memory, and Payment starts as an empty array.
    /// </summary>
    [DataContract(Name = "DocumentTotalsF")]
    public class DocumentTotalsF
    {
        [DataMember(Name = "TaxPayable", Order = 1)]
        public string TaxPayable = "0";
        [DataMember(Name = "NetTotal", Order = 2)]
        public string NetTotal = "0";
        [DataMember(Name = "GrossTotal", Order = 3)]
        public string GrossTotal = "0";
        public CurrencyF Currency = new CurrencyF();
        public Settlement Settlement = new Settlement();
        public Payment[] Payment = new Payment[0];

        public DocumentTotalsF()
        {
        }
    }
    #endregion

}
