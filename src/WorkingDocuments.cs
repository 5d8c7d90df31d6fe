/*
 * Builds the SAF-T work-documents section for a date range. GerarDocumentos queries the qualifying
 * documents, then for each one loads its stock-out rows to build numbered lines, tax data and
 * document totals. Along the way it sums the net amounts of all documents into the section's
 * credit total. The DataContract order fixes the serialized element order.
 */
using Newtonsoft.Json;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneVo
{
    [DataContract]
    public class WorkingDocuments
    {
        /// <summary>
        /// The Order values fix the element sequence when serialized by a data-contract serializer.
        /// The defaults of 0, "0" and an empty array are what an empty range returns.
        /// </summary>
        [DataMember(Order = 1)]
        public int NumberOfEntries;
        [DataMember(Order = 2)]
        public string TotalDebit = "0";
        [DataMember(Order = 3)]
        public string TotalCredit = "0";
        [DataMember(Order = 4)]
        public WorkDocument[] WorkDocument1 = new WorkDocument[0];
        /// <summary>
        /// Collects closed documents dated from inicio to fim whose type moves neither stock nor
        /// money, excluding inventory, delivery-guide, salary and delivery-note types. Any
        /// exception is passed on to the caller.
        /// </summary>
        public static WorkingDocuments GerarDocumentos(DateTime inicio, DateTime fim)
        {
            // When the query finds no rows, this instance is returned with its default values.
            WorkingDocuments wd = new WorkingDocuments();
            List<WorkDocument> lwd = new List<WorkDocument>();
            try
            {
                // The excluded types are looked up by description through TipoDocumentoCentral,
                // once per term, on every call.
                string s = "select documentos.codigo, documentos.numdocumento, documentos.hash, Documentos.Hora, tipodocumento.descricao, documentos.data,";
                s += "  documentos.codusuario, documentos.codentidade, documentos.total, documentos.Estado, tipodocumento.financeiro from documentos";
                s += "  join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento "
                + " where Tipodocumento.stock = 'ISENTO' AND Tipodocumento.Financeiro = 'ISENTO' and Tipodocumento.codigo <> "
                + TipoDocumentoCentral.GetByDescricao(Constante.TipoDocumentos.INVENTARIO).Codigo +
                " and Tipodocumento.codigo <> " + TipoDocumentoCentral.GetByDescricao(Constante.TipoDocumentos.GUIA_DE_REMESSA).Codigo +
                " and Tipodocumento.codigo <> " + TipoDocumentoCentral.GetByDescricao(Constante.TipoDocumentos.Salario).Codigo +
                " and Tipodocumento.codigo <> " + TipoDocumentoCentral.GetByDescricao(Constante.TipoDocumentos.NotaEntrega).Codigo +
                " AND Documentos.Estado = 'FECHADO'";
                // Both ends of the range go through ToShortDateString and then Motor.GetDataMysql.
                // BETWEEN includes both days, and the rows are ordered by time of entry.
                s += " and documentos.data between '" + Motor.GetDataMysql(inicio.ToShortDateString()) + "' and '" + Motor.GetDataMysql(fim.ToShortDateString()) + "'"; ;
                s += " order by Hora asc";
                DataTable dt = (DataTable)Motor.Conexao.Select(s);
                if (dt.Rows.Count <= 0)
                {
                    return wd;
                }

                double debitoT = 0;
                double creditoT = 0;

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    WorkDocument w = new WorkDocument();
                    w.DocumentNumber = dt.Rows[i]["numdocumento"].ToString();
                    w.WorkType = SaftMotor.GetWorkType(dt.Rows[i]["descricao"].ToString());
                    w.WorkDate = Conversor.FormatoData(Conversor.GetDateTime(dt.Rows[i]["Data"]));
                    w.DocumentStatus.WorkStatus = SaftMotor.GetInvoiceStatus(dt.Rows[i]["Estado"].ToString(), dt.Rows[i]["descricao"].ToString());
                    // WorkStatusDate and SystemEntryDate both come from Hora. Period is the month
                    // number of Data, so a March date gives "3".
                    w.DocumentStatus.WorkStatusDate = SaftMotor.FormatData(dt.Rows[i]["Hora"].ToString());
                    w.DocumentStatus.SourceID = dt.Rows[i]["CodUsuario"].ToString();
                    w.Hash = dt.Rows[i]["Hash"].ToString();
                    w.HashControl = "1";
                    w.Period = Conversor.GetDateTime(dt.Rows[i]["Data"]).Month.ToString();
                    w.SourceID = dt.Rows[i]["CodUsuario"].ToString();
                    w.SystemEntryDate = SaftMotor.FormatData(dt.Rows[i]["Hora"].ToString());
                    w.CustomerID = dt.Rows[i]["CodEntidade"].ToString();
                    double desconto = 0;
                    var taxaIva = Conversor.GetNumero(dt.Rows[i]["Codigo"]);
                    // The document's lines are its stocksaida rows. Each one is loaded with depth
                    // 4 so that Entrada.Stock.Produto is filled in for the product code.
                    s = "select*FROM stocksaida where coddocumento=" + Conversor.GetNumero(dt.Rows[i]["Codigo"]).ToString();
                    DataTable tabela = (DataTable)Motor.Conexao.Select(s);
                    List<DocumentoWorkLine> ld = new List<DocumentoWorkLine>();
                    int numeroLinha = 0;
                    double lucroBruto = 0;
                    double total = 0;
                    for (int j = 0; j < tabela.Rows.Count; j++)
                    {
                        StockSaidaCentral st = new StockSaidaCentral(Conversor.GetNumero(tabela.Rows[j]["Codigo"])).Get(4);
                        DocumentoWorkLine dw = new DocumentoWorkLine();
                        dw.LineNumber = ++numeroLinha;

                        dw.ProductCode = st.Entrada.Stock.Produto.Codigo.ToString();
                        dw.ProductDescription = Motor.RetirarCaracteresEspeciais(st.Descricao);
                        dw.Description = Motor.RetirarCaracteresEspeciais(st.Descricao);
                        dw.Quantity = st.Qtdade;
                        // This value is the line's tax, not a base. For example, Preco 100,
                        // Desconto 10 (percent), Qtdade 2 and Taxa 14 give a net unit price of 90,
                        // a TaxBase of 180 and a base_ of 0.14*90*2 = 25.2.
                        var base_ = (((st.Taxa / 100.0) * (((st.Preco) - (st.Preco) * st.Desconto / 100.0))) * st.Qtdade);
                        dw.UnitPrice = Conversor.GetDoubleAssinatura((((st.Preco) - (st.Preco) * st.Desconto / 100.0)));
                        dw.TaxBase = ((st.Preco) - (st.Preco) * st.Desconto / 100.0) * st.Qtdade;
                        dw.CreditAmount = Conversor.GetDoubleAssinatura(st.Total);
                        dw.Tax.TaxAmount = st.Taxa;
                        dw.TaxPointDate = Conversor.FormatoData(Conversor.GetDateTime(dt.Rows[i]["Data"]));
                        dw.SettlementAmount = st.Preco * (st.Desconto / 100.0);
                        dw.Tax.TaxPercentage = st.Taxa;
                        // For a zero rate, the exemption reason and code come from the stock-out
                        // row, with fixed fallbacks when these are empty, and the tax code becomes
                        // "ISE".
                        if (st.Taxa == 0)
                        {
                            dw.TaxExemptionReason = st.Isencao;
                            if (string.IsNullOrEmpty(st.Isencao))
                            {
                                dw.TaxExemptionReason = "Regime transitório";
                            }
                            dw.TaxExemptionCode = st.MotivoIsencao;
                            if (string.IsNullOrEmpty(st.MotivoIsencao))
                            {
                                dw.TaxExemptionCode = "M00";
                            }
                            dw.Tax.TaxCode = "ISE";
                        }
                        // lucroBruto gathers the tax and total gathers the net value of this
                        // document. creditoT does the same net sum across all documents.
                        lucroBruto += base_;
                        desconto += (st.Preco * (st.Desconto / 100.0)) - base_;
                        creditoT += ((st.Preco) - (st.Preco) * st.Desconto / 100.0) * st.Qtdade;

                        total += ((st.Preco) - (st.Preco) * st.Desconto / 100.0) * st.Qtdade;
                        debitoT += 0;
                        ld.Add(dw);
                    }
                    w.Line1 = ld.ToArray();
                    // Continuing the example, TaxPayable is 25.2, NetTotal is 180 and GrossTotal
                    // is 205.2, each formatted by GetDoubleAssinatura.
                    w.DocumentTotals.GrossTotal = Conversor.GetDoubleAssinatura(lucroBruto + total);
                    w.DocumentTotals.TaxPayable = Conversor.GetDoubleAssinatura(lucroBruto);
                    w.DocumentTotals.NetTotal = Conversor.GetDoubleAssinatura(total);
                    // CurrencyAmount is parsed back from the already formatted GrossTotal string.
                    w.DocumentTotals.Currency.CurrencyAmount = Conversor.GetDouble(w.DocumentTotals.GrossTotal);
                    lwd.Add(w);
                }
                // Counts documents, not lines.
                wd.NumberOfEntries = dt.Rows.Count;
                wd.TotalCredit = Conversor.GetDoubleAssinatura(creditoT);
                // debitoT stays 0 through the loop, so TotalDebit is the formatted zero.
                wd.TotalDebit = Conversor.GetDoubleAssinatura(debitoT);
                wd.WorkDocument1 = lwd.ToArray();
                return wd;
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack trace, so query and conversion errors reach the
                // caller.
                throw;
            }
            return new WorkingDocuments();
        }
    }
}
