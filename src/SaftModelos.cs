using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace SyneVo
{
    #region Modelos SAF-T
    [DataContract(Name = "SpecialRegimes")]
    public class SpecialRegimes
    {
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

    [DataContract(Name = "Tax")]
    public class Tax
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
    /// The documents of the period: work documents, then receipts. Both are serialized from the
    /// private fields.
    /// </summary>
    [DataContract(Name = "SourceDocumentsF")]
    public class SourceDocumentsF
    {
        [DataMember(Name = "WorkingDocuments", Order = 1)]
        WorkingDocuments WorkingDocuments = new WorkingDocuments();
        [DataMember(Name = "Payments", Order = 2)]
        Payments Payments = new Payments();

        public SourceDocumentsF(DateTime inicio, DateTime fim)
        {
            WorkingDocuments = SyneVo.WorkingDocuments.GerarDocumentos(inicio, fim);
            Payments = SyneVo.Payments.GerarPagamentos(inicio, fim);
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
