using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace SyneVo
{
    #region Modelos SAF-T
    /// <summary>
    /// None of the special regimes applies to the code's invoices.
    /// </summary>
    [DataContract(Name = "SpecialRegimes")]
    public class SpecialRegimes
    {
        [DataMember(Name = "SelfBillingIndicator", Order = 1)]
        public int SelfBillingIndicator = 0;
        [DataMember(Name = "CashVATSchemeIndicator", Order = 2)]
        public int CashVATSchemeIndicator = 0;
        [DataMember(Name = "ThirdPartiesBillingIndicator", Order = 3)]
        public int ThirdPartiesBillingIndicator = 0;
    }

    [DataContract(Name = "ShipTo")]
    public class ShipTo
    {
    }

    [DataContract(Name = "ShipFrom")]
    public class ShipFrom
    {
    }

    [DataContract(Name = "WithholdingTax")]
    public class WithholdingTax
    {
    }

    /// <summary>
    /// A sales invoice line's tax, written as a work document line's.
    /// </summary>
    [DataContract(Name = "Tax")]
    public class Tax : DocumentoWorkTax
    {
    }

    [DataContract(Name = "Settlement")]
    public class Settlement
    {
    }

    [DataContract(Name = "SettlementPay")]
    public class SettlementPay
    {
        [DataMember(Name = "SettlementAmount", Order = 1)]
        public double SettlementAmount;
    }

    /// <summary>
    /// The invoice a receipt line pays: its number and its date ("yyyy-MM-dd").
    /// </summary>
    [DataContract(Name = "SourceDocumentID")]
    public class SourceDocumentID
    {
        [DataMember(Name = "OriginatingON", Order = 1)]
        public string OriginatingON = "-";
        [DataMember(Name = "InvoiceDate", Order = 2)]
        public string InvoiceDate = SaftMotor.GetFormatoData(new DateTime());
    }

    /// <summary>
    /// Only AddressDetail and Country are serialized, as in BillingAddress.
    /// </summary>
    [DataContract(Name = "ShipToAddress")]
    public class ShipToAddress
    {
        [DataMember(Name = "AddressDetail", Order = 1)]
        string AddressDetail = "Morada do Cliente";
        [DataMember(Name = "Country", Order = 2)]
        string Country = SaftMotor.Country();

        public ShipToAddress()
        {
        }

        public ShipToAddress(string AddressDetail)
        {
            this.AddressDetail = AddressDetail;
        }
    }

    /// <summary>
    /// One entry per tax rate of the ImpostoTaxa table, written like a line's tax: IVA, the
    /// country, NOR, or ISE for a zero rate. The private list is serialized, as MasterFilesF keeps
    /// Customer1.
    /// </summary>
    [DataContract(Name = "TaxTable")]
    public class TaxTable
    {
        [DataMember(Name = "TaxTableEntry", Order = 1)]
        List<DocumentoWorkTax> TaxTableEntry = new List<DocumentoWorkTax>();

        /// <summary>
        /// The rates are those the company has, valid for any period, so inicio and fim do not
        /// narrow them. Each rate appears once.
        /// </summary>
        public static TaxTable GerarTaxas(DateTime inicio, DateTime fim)
        {
            TaxTable tabela = new TaxTable();
            try
            {
                DataTable dt = Motor.BuscarTabela(TaxaImpostoCentral.Tabela);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    double taxa = Conversor.GetDouble(dt.Rows[i][TaxaImpostoCentral.Campos.Taxa]);
                    if (tabela.TaxTableEntry.Exists(t => t.TaxPercentage == taxa))
                    {
                        continue;
                    }
                    DocumentoWorkTax entrada = new DocumentoWorkTax();
                    entrada.TaxPercentage = taxa;
                    if (taxa == 0)
                    {
                        entrada.TaxCode = "ISE";
                    }
                    tabela.TaxTableEntry.Add(entrada);
                }
            }
            catch (Exception)
            {
            }
            return tabela;
        }
    }

    /// <summary>
    /// The documents of the period: sales invoices, work documents, then receipts. All are
    /// serialized from the private fields.
    /// </summary>
    [DataContract(Name = "SourceDocumentsF")]
    public class SourceDocumentsF
    {
        [DataMember(Name = "SalesInvoices", Order = 1)]
        SalesInvoices SalesInvoices = new SalesInvoices();
        [DataMember(Name = "WorkingDocuments", Order = 2)]
        WorkingDocuments WorkingDocuments = new WorkingDocuments();
        [DataMember(Name = "Payments", Order = 3)]
        Payments Payments = new Payments();

        public SourceDocumentsF(DateTime inicio, DateTime fim)
        {
            SalesInvoices = SyneVo.SalesInvoices.GerarFacturas(inicio, fim);
            WorkingDocuments = SyneVo.WorkingDocuments.GerarDocumentos(inicio, fim);
            Payments = SyneVo.Payments.GerarPagamentos(inicio, fim);
        }
    }

    /// <summary>
    /// The sales invoices of the period, laid out as WorkingDocuments: closed invoices,
    /// invoice-receipts, credit and debit notes (those SaftMotor.GetInvoiceType names).
    /// </summary>
    [DataContract(Name = "SalesInvoices")]
    public class SalesInvoices
    {
        [DataMember(Name = "NumberOfEntries", Order = 1)]
        public int NumberOfEntries;
        [DataMember(Name = "TotalDebit", Order = 2)]
        public string TotalDebit = "0";
        [DataMember(Name = "TotalCredit", Order = 3)]
        public string TotalCredit = "0";
        [DataMember(Name = "Invoice1", Order = 4)]
        public InvoiceF[] Invoice1 = new InvoiceF[0];

        /// <summary>
        /// A credit note's lines are debits, every other invoice's credits; the section totals sum
        /// the net line values of each side. Any exception is passed on to the caller, as in
        /// WorkingDocuments.GerarDocumentos.
        /// </summary>
        public static SalesInvoices GerarFacturas(DateTime inicio, DateTime fim)
        {
            SalesInvoices si = new SalesInvoices();
            List<InvoiceF> lista = new List<InvoiceF>();
            string s = "select documentos.codigo, documentos.numdocumento, documentos.hash, documentos.Hora, tipodocumento.descricao, documentos.data,";
            s += " documentos.codusuario, documentos.codentidade, documentos.Estado from documentos";
            s += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where Documentos.Estado = 'FECHADO'";
            s += " and documentos.data between @p0 and @p1 order by Hora asc";
            DataTable dt = Motor.Conexao.Select(s, inicio.Date, fim.Date);
            double debitoT = 0;
            double creditoT = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                InvoiceF f = new InvoiceF();
                // Closed documents of other types are no sales invoices.
                f.InvoiceType = SaftMotor.GetInvoiceType(dt.Rows[i]["descricao"].ToString());
                if (f.InvoiceType == "")
                {
                    continue;
                }
                f.InvoiceNo = dt.Rows[i]["numdocumento"].ToString();
                f.DocumentStatus.InvoiceStatus = SaftMotor.GetInvoiceStatus(dt.Rows[i]["Estado"].ToString(), dt.Rows[i]["descricao"].ToString());
                f.DocumentStatus.InvoiceStatusDate = SaftMotor.FormatData(dt.Rows[i]["Hora"].ToString());
                f.DocumentStatus.SourceID = dt.Rows[i]["CodUsuario"].ToString();
                f.Hash = dt.Rows[i]["Hash"].ToString();
                f.Period = Conversor.GetDateTime(dt.Rows[i]["Data"]).Month.ToString();
                f.InvoiceDate = Conversor.FormatoData(Conversor.GetDateTime(dt.Rows[i]["Data"]));
                f.SourceID = dt.Rows[i]["CodUsuario"].ToString();
                f.SystemEntryDate = SaftMotor.FormatData(dt.Rows[i]["Hora"].ToString());
                f.CustomerID = dt.Rows[i]["CodEntidade"].ToString();
                DataTable tabela = Motor.Conexao.Select("select*FROM stocksaida where coddocumento=@p0", Conversor.GetNumero(dt.Rows[i]["Codigo"]));
                List<Line> linhas = new List<Line>();
                double imposto = 0;
                double total = 0;
                for (int j = 0; j < tabela.Rows.Count; j++)
                {
                    StockSaidaCentral st = new StockSaidaCentral(Conversor.GetNumero(tabela.Rows[j]["Codigo"])).Get(4);
                    Line l = new Line();
                    l.LineNumber = j + 1;
                    l.ProductCode = st.Entrada.Stock.Produto.Codigo.ToString();
                    // The unit separator is dropped, as in the products, since XML cannot carry it.
                    l.ProductDescription = Motor.RetirarCaracteresEspeciais(st.Descricao).Replace("\u001F", "");
                    l.Description = l.ProductDescription;
                    l.Quantity = Conversor.GetDoubleAssinatura(st.Qtdade);
                    double preco = st.Preco - st.Preco * st.Desconto / 100.0;
                    l.UnitPrice = Conversor.GetDoubleAssinatura(preco);
                    l.TaxPointDate = f.InvoiceDate;
                    double valor = preco * st.Qtdade;
                    if (f.InvoiceType == "NC")
                    {
                        l.DebitAmount = Conversor.GetDoubleAssinatura(valor);
                        debitoT += valor;
                    }
                    else
                    {
                        l.CreditAmount = Conversor.GetDoubleAssinatura(valor);
                        creditoT += valor;
                    }
                    l.Tax.TaxPercentage = st.Taxa;
                    // A zero rate is exempt, with the reason and code the line stores or the
                    // defaults of the work documents.
                    if (st.Taxa == 0)
                    {
                        l.Tax.TaxCode = "ISE";
                        l.TaxExemptionReason = string.IsNullOrEmpty(st.Isencao) ? "Regime transitório" : st.Isencao;
                        l.TaxExemptionCode = string.IsNullOrEmpty(st.MotivoIsencao) ? "M00" : st.MotivoIsencao;
                    }
                    imposto += st.Taxa / 100.0 * valor;
                    total += valor;
                    linhas.Add(l);
                }
                f.Line1 = linhas.ToArray();
                f.DocumentTotals.TaxPayable = Conversor.GetDoubleAssinatura(imposto);
                f.DocumentTotals.NetTotal = Conversor.GetDoubleAssinatura(total);
                f.DocumentTotals.GrossTotal = Conversor.GetDoubleAssinatura(imposto + total);
                lista.Add(f);
            }
            si.NumberOfEntries = lista.Count;
            si.TotalDebit = Conversor.GetDoubleAssinatura(debitoT);
            si.TotalCredit = Conversor.GetDoubleAssinatura(creditoT);
            si.Invoice1 = lista.ToArray();
            return si;
        }
    }

    /// <summary>
    /// WorkingDocuments.GerarDocumentos fills every field; the defaults are placeholders.
    /// </summary>
    [DataContract(Name = "WorkDocument")]
    public class WorkDocument
    {
        [DataMember(Name = "DocumentNumber", Order = 1)]
        public string DocumentNumber = "-";
        [DataMember(Name = "DocumentStatus", Order = 2)]
        public DocumentStatusW DocumentStatus = new DocumentStatusW();
        [DataMember(Name = "Hash", Order = 3)]
        public string Hash = "0";
        [DataMember(Name = "HashControl", Order = 4)]
        public string HashControl = "1";
        [DataMember(Name = "Period", Order = 5)]
        public string Period = "-";
        [DataMember(Name = "WorkDate", Order = 6)]
        public string WorkDate = SaftMotor.GetFormatoData(new DateTime());
        [DataMember(Name = "WorkType", Order = 7)]
        public string WorkType = "OU";
        [DataMember(Name = "SourceID", Order = 8)]
        public string SourceID = SaftMotor.UtilizadorCodigo;
        [DataMember(Name = "SystemEntryDate", Order = 9)]
        public string SystemEntryDate = SaftMotor.FormatData(new DateTime());
        [DataMember(Name = "CustomerID", Order = 10)]
        public string CustomerID = "-";
        [DataMember(Name = "Line1", Order = 11)]
        public DocumentoWorkLine[] Line1 = new DocumentoWorkLine[0];
        [DataMember(Name = "DocumentTotals", Order = 12)]
        public DocumentTotalsW DocumentTotals = new DocumentTotalsW();
    }

    /// <summary>
    /// A work document's status, beside DocumentStatus of invoices; issued by the producer (P).
    /// </summary>
    [DataContract(Name = "DocumentStatusW")]
    public class DocumentStatusW
    {
        [DataMember(Name = "WorkStatus", Order = 1)]
        public string WorkStatus = "N";
        [DataMember(Name = "WorkStatusDate", Order = 2)]
        public string WorkStatusDate = SaftMotor.FormatData(new DateTime());
        [DataMember(Name = "SourceID", Order = 3)]
        public string SourceID = SaftMotor.UtilizadorCodigo;
        [DataMember(Name = "SourceBilling", Order = 4)]
        string SourceBilling = "P";
    }
    #endregion
}
