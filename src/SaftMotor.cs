using NPSolucoes;
using System;
using System.Globalization;

namespace SyneVo
{
    /// <summary>
    /// Shared values and SAF-T (AO) codes for the audit file and the document hashes.
    /// </summary>
    public static class SaftMotor
    {
        /// <summary>
        /// The logged-in user's code as text, set at login; written as SourceID.
        /// </summary>
        public static string UtilizadorCodigo = "0";
        public static string CurrentCodMoeda = Motor.CurrentCodMoeda;
        /// <summary>
        /// Private keys of the signatures. Both start as the key the code holds; the installation
        /// (or a test) sets its own.
        /// </summary>
        public static string ChavePrivadaAGT = Motor.ChavePrivada;
        public static string ChavePrivadaFaturacaoElectronica = Motor.ChavePrivada;

        public static string Country()
        {
            return "AO";
        }

        /// <summary>
        /// SAF-T date and time, e.g. 2025-03-07T14:05:09, whatever the culture.
        /// </summary>
        public static string FormatData(DateTime data)
        {
            return data.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The same from the text of a stored time.
        /// </summary>
        public static string FormatData(string data)
        {
            return FormatData(Conversor.GetDateTime(data));
        }

        public static string GetFormatoData(DateTime data)
        {
            return data.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Status of an invoice, work document or receipt. Documents are only ABERTO or FECHADO
        /// (an annulled document's row is deleted), both "N"; a state naming an annulment gives "A".
        /// N and A are valid for every document type, so the type does not change the code.
        /// </summary>
        public static string GetInvoiceStatus(string estado, string tipoDocumento)
        {
            if (Texto(estado).Contains("ANUL"))
            {
                return "A";
            }
            return "N";
        }

        /// <summary>
        /// RC for the code's receipts (RECIBO) and when the type is unknown; RG for a payment
        /// recorded under any other document type.
        /// </summary>
        public static string GetPaymentType(string tipoDocumento)
        {
            if (Texto(tipoDocumento) == "" || Igual(tipoDocumento, Constante.TipoDocumentos.RECIBO))
            {
                return "RC";
            }
            return "RG";
        }

        /// <summary>
        /// WorkType of a work document: PF pro-forma, OR orçamento, OU any other.
        /// </summary>
        public static string GetWorkType(string tipoDocumento)
        {
            if (Igual(tipoDocumento, Constante.TipoDocumentos.PROFORMA))
            {
                return "PF";
            }
            if (Igual(tipoDocumento, Constante.TipoDocumentos.ORCAMENTO))
            {
                return "OR";
            }
            return "OU";
        }

        /// <summary>
        /// InvoiceType of a sales invoice: FT factura, FR factura recibo, NC nota de crédito, ND nota
        /// de débito (a type the installation adds: the code seeds none); empty for a type that is
        /// no sales invoice.
        /// </summary>
        public static string GetInvoiceType(string tipoDocumento)
        {
            if (Igual(tipoDocumento, Constante.TipoDocumentos.FACTURA))
            {
                return "FT";
            }
            if (Igual(tipoDocumento, Constante.TipoDocumentos.Factura_Recibo))
            {
                return "FR";
            }
            if (Igual(tipoDocumento, Constante.TipoDocumentos.NOTA_DE_CREDITO))
            {
                return "NC";
            }
            if (Igual(tipoDocumento, "NOTA DE DEBITO"))
            {
                return "ND";
            }
            return "";
        }

        /// <summary>
        /// SAF-T payment mechanism from the words of the payment form's description; cash (NU)
        /// when none matches.
        /// </summary>
        public static string PaymentMechanism(string formaPagamento)
        {
            string forma = Texto(formaPagamento);
            if (forma.Contains("TRANSF"))
            {
                return "TB";
            }
            if (forma.Contains("CHEQUE"))
            {
                return "CH";
            }
            if (forma.Contains("REFER"))
            {
                return "MB";
            }
            if (forma.Contains("CART") && (forma.Contains("CRED") || forma.Contains("CRÉD")))
            {
                return "CC";
            }
            if (forma.Contains("CART") || forma.Contains("MULTICAIXA") || forma.Contains("TPA") || forma.Contains("DEB") || forma.Contains("DÉB"))
            {
                return "CD";
            }
            if (forma.Contains("OUTRO"))
            {
                return "OU";
            }
            return "NU";
        }

        private static string Texto(string valor)
        {
            return (valor ?? "").Trim().ToUpperInvariant();
        }

        private static bool Igual(string valor, string descricao)
        {
            return Texto(valor) == Texto(descricao);
        }
    }
}
