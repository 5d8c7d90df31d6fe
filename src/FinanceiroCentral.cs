/*
 * Builds report queries over payments, documents and stock lines for the current company
 * (Motor.Empresa.Codigo) and returns the rows as DataTables for charts and maps, or as a single
 * double for balances and profit figures. Most queries keep only documents whose estado is
 * 'FECHADO' and sort amounts by tipodocumento.financeiro, where CREDITO counts as money in, DEBITO
 * as money out, and ISENTO is usually left out. Each method runs its SQL text through
 * Motor.Conexao.Select and, if anything in the try block throws, returns the empty table or 0 it
 * started with. The methods share no state beyond Motor, and no call order is needed between them,
 * but Motor.Empresa must already hold the company because every query reads its code.
 */
using System;
using System.Data;
using System.Linq;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo
{
    /// <summary>
    /// Stateless set of static report queries; each call builds its own SQL string and holds
    /// nothing between calls.
    /// </summary>
    public class FinanceiroCentral
    {
       

       /// <summary>
       /// Sums debit payments per document type description, counting only payments whose date is
       /// inside the range, both ends included by BETWEEN.
       /// </summary>
       public static DataTable  MostrarSaidasPorTipoDocumentos(DateTime Inicio, DateTime Termino)
        {
            // Created before the try so that a failed query still returns an empty table with no
            // columns instead of null.
            DataTable Tabela = new DataTable();
            try
            {
                // Aliases the description as Forma and the sum as Total, the same names
                // MostrarEntradasPorFormaPagamento uses, so both results can be bound by column
                // name.
                string cmdText = string.Format(@"select sum(pagamentos.valor) as Total, TipoDocumento.Descricao as Forma 
                                from pagamentos 
                                join documentos on documentos.codigo=pagamentos.coddocumento 
                                join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento
                                where tipodocumento.financeiro = 'DEBITO' and documentos.estado like'FECHADO' 
                                 and pagamentos.data between '{0}' and
                                '{1}'
                                and documentos.codempresa={2}
                                group by TipoDocumento.Descricao;", Motor.GetDataMysql(Inicio.ToString()), Motor.GetDataMysql(Termino.ToString()), Motor.Empresa.Codigo);
                // Select returns an object; if it is not a DataTable, the cast throws and the
                // catch below leaves Tabela empty.
                Tabela = (DataTable) Motor.Conexao.Select(cmdText);
            }
            catch
            {
                // ignored
            }          
            return Tabela;
        }



        /// <summary>
        /// Mirror of the debit report for money in: credit documents only, grouped by payment
        /// method rather than by document type.
        /// </summary>
        public static DataTable MostrarEntradasPorFormaPagamento(DateTime Inicio, DateTime Termino)
        {
            DataTable Tabela = new DataTable();
            try
            {
                // Columns come out as Forma then Total, the reverse of
                // MostrarSaidasPorTipoDocumentos, so callers should read them by name and not by
                // position.
                string cmdText = string.Format(@"select FormaPagamento.Descricao as Forma , 
                                sum(pagamentos.valor) as Total from pagamentos 
                                join documentos on documentos.codigo=pagamentos.coddocumento 
                                join FormaPagamento on FormaPagamento.Codigo = Pagamentos.CodFormaPagamento
                                join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento
                                where tipodocumento.financeiro = 'CREDITO' and documentos.estado like'FECHADO' 
                                and pagamentos.data between '{0}' and
                                '{1}'
                                and documentos.codempresa={2} group by FormaPagamento.Descricao    ", Motor.GetDataMysql(Inicio.ToString()), Motor.GetDataMysql(Termino.ToString()), Motor.Empresa.Codigo);
                // A cast failure here is also swallowed, leaving the empty table created above.
                Tabela = (DataTable) Motor.Conexao.Select(cmdText);
            }
            catch
            {
                // ignored
            }
            return Tabela;
        }




        /// <summary>
        /// Lists each entity that has at least one payment on a closed document whose type is not
        /// ISENTO; the group by acts as a distinct.
        /// </summary>
        public static DataTable MostrarGraficoFluxoCaixaConta()
        {
            DataTable Tabela = new DataTable();
            try
            {
                // Joining pagamentos makes an entity appear only once it has a payment, not merely
                // a document.
                string cmdText = "select Entidades.Codigo, Entidades.Nome from pagamentos join documentos on documentos.codigo=pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                cmdText += " join Entidades on Entidades.Codigo = Documentos.CodEntidade ";
                // Entities with code 3 or lower are left out of the list.
                cmdText = cmdText + " where tipodocumento.financeiro <> 'ISENTO' and documentos.estado like'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and entidades.codigo > 3 group by Entidades.Codigo, Entidades.Nome";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// All-time payment totals with one row per financeiro value other than ISENTO; the SQL is
        /// the same as MostrarDre's.
        /// </summary>
        public static DataTable MostrarGraficoFluxoCaixa()
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = "select tipodocumento.financeiro, sum(pagamentos.valor) as Total from pagamentos join documentos on documentos.codigo=pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                cmdText = cmdText + " where tipodocumento.financeiro <> 'ISENTO' and documentos.estado like'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " group by tipodocumento.financeiro";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Same totals as the overload without arguments, limited by payment date to the given
        /// range.
        /// </summary>
        public static DataTable MostrarGraficoFluxoCaixa(DateTime Inicio, DateTime Termino)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = "select tipodocumento.financeiro, sum(pagamentos.valor) as Total from pagamentos join documentos on documentos.codigo=pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                cmdText = cmdText + " where tipodocumento.financeiro <> 'ISENTO' and documentos.estado like'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString();
                // Dates are compared against pagamentos.data, not the document date, so a document
                // closed before the range still counts if it was paid inside it.
                cmdText = cmdText + "  and pagamentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "' group by tipodocumento.financeiro";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// A codEntidade of 0 drops the entity filter and gives the same result as the two-argument
        /// overload; any other value, negative included, is added as an equality test.
        /// </summary>
        public static DataTable MostrarGraficoFluxoCaixa(DateTime Inicio, DateTime Termino, int codEntidade)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = @"select tipodocumento.financeiro, 
                                sum(pagamentos.valor) as Total from pagamentos join documentos on documentos.codigo=pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento ";
                cmdText = cmdText + " where tipodocumento.financeiro <> 'ISENTO' and documentos.estado like'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString();
                // For example, codEntidade 15 adds "and documentos.CodEntidade = 15", while 0 adds
                // nothing.
                if (codEntidade != 0)
                {
                    cmdText = cmdText + " and documentos.CodEntidade = "+codEntidade.ToString();

                }
                // The date clause and group by are appended after the optional entity filter
                // because group by must close the query.
                cmdText = cmdText + "  and pagamentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "' group by tipodocumento.financeiro;";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Lists closed, non-ISENTO documents dated in the range, one row per document, using the
        /// document total instead of summed payments.
        /// </summary>
        public static DataTable FluxoCaixa(DateTime Inicio, DateTime Termino)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = "select documentos.numdocumento, tipodocumento.Descricao, documentos.Hora, tipodocumento.financeiro, documentos.total as Total from documentos";
                cmdText += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                // The RECIBO type is looked up on every call and left out of the list; if that
                // lookup throws, the catch returns the empty table.
                cmdText = cmdText + " where tipodocumento.financeiro <> 'ISENTO' and documentos.estado like'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and tipodocumento.codigo !=" + TipoDocumentoCentral.GetByDescricao(TipoDocumentos.RECIBO).Codigo;
                // Filters on documentos.data and orders by document code, so rows follow code
                // order rather than hour.
                cmdText = cmdText + " and documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "' order by documentos.codigo";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }


        /// <summary>
        /// Same document listing as FluxoCaixa, but the caller picks a document type or a side of
        /// the ledger, and receipts are not excluded.
        /// </summary>
        public static DataTable FluxoCaixaDocuemntos(DateTime Inicio, DateTime Termino, int  CodTipo, int TodosCreditoDebito)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = "select documentos.numdocumento, tipodocumento.Descricao, documentos.Hora, tipodocumento.financeiro, documentos.total as Total from documentos";
                cmdText += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                    cmdText = cmdText + " where documentos.estado like'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString();

                if (CodTipo > 0)
                {
                    cmdText = cmdText + " and tipodocumento.financeiro <> 'ISENTO' and tipodocumento.codigo =" + CodTipo.ToString();
                }
                else if (CodTipo == 0 && TodosCreditoDebito == 0)
                {
                    cmdText += " and tipodocumento.financeiro <> 'ISENTO'";
                }else if(TodosCreditoDebito==1 && CodTipo == 0)
                {
                    cmdText += " and tipodocumento.financeiro like 'CREDITO'";
                } else if (TodosCreditoDebito == 2 && CodTipo == 0)
                {
                    cmdText += " and tipodocumento.financeiro like 'DEBITO'";
                }
                    // The date bound is added after whichever branch ran, so it applies in every
                    // case.
                    cmdText = cmdText + " and documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "' order by documentos.codigo";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Builds the VAT map per document and tax rate from credit documents' stock output lines
        /// dated in the range.
        /// </summary>
        public static DataTable MapadeIva(DateTime Inicio, DateTime Termino)
        {
            DataTable Tabela = new DataTable();
            try
            {
                // The net unit price is preco minus the desconto percent, and QtdadeNotaCredito is
                // the quantity used; for example, preco 100, desconto 10, Taxa 14 and quantity 2
                // give Total 180 and Valor 14 × 90 × 2 / 100 = 25.2.
                string cmdText = "select documentos.numdocumento, stocksaida.Taxa, sum(stocksaida.taxa * (stocksaida.preco - (stocksaida.preco * stocksaida.desconto / 100)) * stocksaida.QtdadeNotaCredito / 100) as Valor, sum((stocksaida.Preco - (stocksaida.preco * stocksaida.desconto / 100)) * stocksaida.QtdadeNotaCredito) as Total from stocksaida";
                // These are inner joins, so a line whose product unit, product, tax rate or tax
                // row is missing drops out of the map.
                cmdText += " join Documentos on stocksaida.coddocumento = documentos.codigo join tipodocumento on tipodocumento.codigo=documentos.codtipodocumento join produtounidade on produtounidade.codigo = stocksaida.codProdutounidade";
                cmdText += " join produtos on produtos.codigo = produtounidade.codproduto join Impostotaxa on impostotaxa.codigo = produtos.codtaxa join impostos on impostos.codigo = impostotaxa.codimposto";
                // Grouping by stocksaida.Taxa means the rate stored on the sale line is reported,
                // not the product's current rate.
                cmdText = cmdText + " where tipodocumento.financeiro like 'CREDITO' and documentos.estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "' group by stocksaida.Taxa, documentos.numdocumento";
              

                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }

            return Tabela;
        }

        /// <summary>
        /// Same Valor and Total formulas as MapadeIva, but summed over all documents in the range
        /// per tax rate and rate description.
        /// </summary>
        public static DataTable MapadeIvaTotalizador(DateTime Inicio, DateTime Termino)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = "select ImpostoTaxa.descricao, stocksaida.Taxa, sum(stocksaida.taxa * (stocksaida.preco - (stocksaida.preco * stocksaida.desconto / 100)) * stocksaida.QtdadeNotaCredito / 100) as Valor, sum((stocksaida.Preco - (stocksaida.preco * stocksaida.desconto / 100)) * stocksaida.QtdadeNotaCredito) as Total from stocksaida";
                cmdText += " join Documentos on stocksaida.coddocumento = documentos.codigo join tipodocumento on tipodocumento.codigo=documentos.codtipodocumento join produtounidade on produtounidade.codigo = stocksaida.codProdutounidade";
                cmdText += " join produtos on produtos.codigo = produtounidade.codproduto join Impostotaxa on impostotaxa.codigo = produtos.codtaxa join impostos on impostos.codigo = impostotaxa.codimposto";
                // Because the description is part of the group by, one rate with two different
                // descriptions comes out as two rows.
                cmdText = cmdText + " where tipodocumento.financeiro like 'CREDITO' and documentos.estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "' group by stocksaida.Taxa, impostotaxa.Descricao";              
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
                    return Tabela;
        }
        /// <summary>
        /// Stamp duty map per closed credit document that has not been rectified (retificado = 0),
        /// dated in the range.
        /// </summary>
        public static DataTable MapadeSelo(DateTime Inicio, DateTime Termino)
        {
            DataTable Tabela = new DataTable();
            try
            {
                // Unlike the VAT map, no discount is applied; for example, Preco 50,
                // QtdadeNotaCredito 4 and taxaselo 1 give Total 200 and Imposto 2.
                string cmdText = "select documentos.data, documentos.numdocumento, tipodocumento.descricao, documentos.nome, sum(StockSaida.Preco * StockSaida.QtdadeNotaCredito) as Total, sum(StockSaida.Preco * StockSaida.QtdadeNotaCredito * stocksaida.taxaselo / 100) as Imposto  from documentos";
                cmdText += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento join stocksaida on stocksaida.coddocumento = documentos.codigo";
                cmdText = cmdText + " where tipodocumento.financeiro like 'CREDITO' and documentos.estado like 'FECHADO' and documentos.retificado=0 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "'";
                cmdText = cmdText + " group by documentos.data, documentos.numdocumento, tipodocumento.descricao, documentos.nome";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }

            return Tabela;
        }
        /// <summary>
        /// Withholding map per closed credit document dated in the range, built from the line total
        /// rather than price times quantity.
        /// </summary>
        public static DataTable MapadeRetencoes(DateTime Inicio, DateTime Termino)
        {
            DataTable Tabela = new DataTable();
            try
            {
                // Imposto is the Retencao percent of each line total; for example, total 1000 and
                // Retencao 6.5 give 65. Rectified documents are not filtered out here, unlike in
                // MapadeSelo.
                string cmdText = "select documentos.data, documentos.numdocumento, tipodocumento.descricao, documentos.nome, sum(stocksaida.total) as Total, sum(stocksaida.total * stocksaida.Retencao / 100) as Imposto  from documentos";
                cmdText += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento join stocksaida on stocksaida.coddocumento = documentos.codigo";
                cmdText = cmdText + " where tipodocumento.financeiro like 'CREDITO' and documentos.estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "'";
                cmdText = cmdText + " group by documentos.data, documentos.numdocumento, tipodocumento.descricao, documentos.nome";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// All-time payment totals per financeiro value other than ISENTO, with no date bound.
        /// </summary>
        public static DataTable MostrarDre()
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = "select tipodocumento.financeiro, sum(pagamentos.valor) as Total from pagamentos join documentos on documentos.codigo=pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                cmdText = cmdText + " where tipodocumento.financeiro <> 'ISENTO' and documentos.estado like'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " group by tipodocumento.financeiro";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }

     

        /// <summary>
        /// Outstanding amounts (documentos.porpagar) per financeiro value, read from documents
        /// rather than payments and with no date bound.
        /// </summary>
        public static DataTable MostrarContaPagarReceber()
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = "select tipodocumento.financeiro, sum(documentos.porpagar) as Total from documentos join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                cmdText = cmdText + " where tipodocumento.financeiro <> 'ISENTO' and documentos.estado like'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " group by tipodocumento.financeiro";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Outstanding amount on closed debit documents as a single number, or 0 when the query
        /// fails or returns no rows.
        /// </summary>
        public static double MostrarContaPagar()
        {
            double result = 0;
            try
            {
                // This empty table is replaced by the query result; it only matters if Select
                // throws first.
                DataTable Tabela = new DataTable();
                string cmdText = "select tipodocumento.financeiro, sum(documentos.porpagar) as Total" +
                                 " from documentos" +
                                 " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
               // Motor.Empresa.Codigo is concatenated directly here, relying on the implicit
               // string conversion, unlike the explicit ToString used elsewhere.
               cmdText += " where tipodocumento.financeiro LIKE 'DEBITO' and documentos.estado like'FECHADO' and documentos.codempresa=" +
                           Motor.Empresa.Codigo + " group by tipodocumento.financeiro";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);
                // Filtering on one financeiro value and grouping by it leaves at most one row, so
                // row 0 holds the whole total.
                if (Tabela.Rows.Count > 0)
                    result = Conversor.GetDouble(Tabela.Rows[0]["Total"]);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Same all-time payment sums per financeiro value as MostrarDre, but with Total as the
        /// first column and financeiro second.
        /// </summary>
        public static DataTable MostarCapitalGiro()
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = "select sum(Valor) as Total, tipodocumento.financeiro from pagamentos join documentos on documentos.codigo = pagamentos.coddocumento";
                cmdText += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where tipodocumento.financeiro <> 'ISENTO' and documentos.estado like'FECHADO' and documentos.codempresa = " + Motor.Empresa.Codigo.ToString();
                cmdText += " group by tipodocumento.financeiro";
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }


        /// <summary>
        /// Lists every payment of one document, with the payment method description returned as
        /// Finalidade; it filters only by document code, with no company or estado test.
        /// </summary>
        public static DataTable BuscarFormaPagamentoDocumento(int CodDocumento)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string cmdText = "select Pagamentos.codigo, Pagamentos.Descricao, Pagamentos.data, formapagamento.descricao as Finalidade,Pagamentos.valor, Pagamentos.Recebido, Pagamentos.Moeda from Pagamentos";
                cmdText = cmdText + " join formapagamento on formapagamento.codigo = pagamentos.codformapagamento where pagamentos.coddocumento = " + CodDocumento.ToString();
                Tabela = (DataTable)Motor.Conexao.Select(cmdText);

            }
            catch (Exception)
            {
            }
            return Tabela;
        }


        /// <summary>
        /// Debit payments made on exactly one day.
        /// </summary>
        public static double GetTotalSaidaData(DateTime data)
        {
            // Stays 0 when the query throws or returns no rows.
            double result = 0;
            try
            {
                // A sum without group by returns one row even when nothing matches, so the value
                // read below can be NULL rather than the row being absent.
                string cmdText = "select sum(pagamentos.valor) as Saida from pagamentos join documentos on documentos.codigo =pagamentos.coddocumento";
                cmdText += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where documentos.estado like 'FECHADO' AND tipodocumento.financeiro = 'DEBITO'";
                // Uses equality on pagamentos.data, so only payments stored with exactly the
                // formatted date match.
                cmdText = cmdText + " and documentos.codempresa = " + Motor.Empresa.Codigo.ToString() + " and pagamentos.data ='" + Motor.GetDataMysql(data.ToString()) + "'";
                var Table = (DataTable) Motor.Conexao.Select(cmdText);
                if (Table.Rows.Count > 0)
                    result = Conversor.GetDouble(Table.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            
            return result;

        }

        /// <summary>
        /// Cash balance up to and including the given date: credit payments minus debit payments on
        /// closed documents.
        /// </summary>
        public static double GetSaldoContabilistico(DateTime data)
        {
            double result = 0;
            try
            {
                string cmdText = "select sum(pagamentos.valor) as Saldo, tipodocumento.financeiro from pagamentos join documentos on documentos.codigo = pagamentos.coddocumento";
                cmdText += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where documentos.estado like 'FECHADO' and tipodocumento.financeiro <> 'ISENTO'";
                // The <= bound makes this a running balance; for example, credits of 5000 and
                // debits of 3200 up to that date give 1800.
                cmdText = cmdText + " and documentos.codempresa = " + Motor.Empresa.Codigo.ToString() + " and pagamentos.data <='" + Motor.GetDataMysql(data.ToString()) + "'";
                cmdText += " group by tipodocumento.financeiro";
                var Table = (DataTable) Motor.Conexao.Select(cmdText);
                double total = 0;
                double total1 = 0;
                // Rows are sorted by the financeiro text: exactly "CREDITO" adds, and any other
                // value subtracts.
                for (int aux = 0; aux < Table.Rows.Count; aux++)
                    if (Table.Rows[aux]["financeiro"].ToString() == "CREDITO")
                        total = total + Conversor.GetDouble(Table.Rows[aux]["Saldo"]);
                    else
                        total1 = total1 + Conversor.GetDouble(Table.Rows[aux]["Saldo"]);
                // Stays 0 if the query fails partway, because result is assigned only after both
                // totals are built.
                result = total - total1;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Running balance of one entity's closed documents up to a document code and date, built
        /// from document totals rather than payments.
        /// </summary>
        public static double GetSaldoContabilisticoFornecedor(DateTime data, int CodEntidade, int CodDocumento)
        {
            double result = 0;
            try
            {
                // Groups by type description as well as financeiro so that the loop can pick out
                // receipts and supplier payments by name; ISENTO types are not excluded here.
                string cmdText = "select TipoDocumento.Descricao, TipoDocumento.Financeiro, sum(Documentos.Total) as Saldo from Documentos join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento";
                // Both bounds apply: a document counts only if its code is not greater than
                // CodDocumento and its date is not after data.
                cmdText = cmdText + " where Documentos.codEntidade=" + CodEntidade.ToString() + " and documentos.Codigo<=" + CodDocumento.ToString() + " and Documentos.Data <='" + Motor.GetDataMysql(data.ToString()) + "' and documentos.estado like 'FECHADO' and codempresa=" + Motor.Empresa.Codigo.ToString() + " group by TipoDocumento.Descricao, TipoDocumento.Financeiro";
                var Table = (DataTable) Motor.Conexao.Select(cmdText);
                double total = 0;
                double total1 = 0;
                // Credit types add to the balance except receipts, which subtract; all other types
                // subtract except supplier payments, which add. For example, credit 1000, receipt
                // 400, supplier payment 300 and another debit 500 give 1300 − 900 = 400.
                for (int aux = 0; aux < Table.Rows.Count; aux++)
                    if (Table.Rows[aux]["financeiro"].ToString() == "CREDITO")
                    {
                        // The receipt and supplier payment types are looked up again on every row;
                        // if a lookup throws, the whole result falls back to 0.
                        if(TipoDocumentoCentral.GetByDescricao(TipoDocumentos.RECIBO).Descricao.Equals(Table.Rows[aux]["Descricao"].ToString()))
                            total1 = total1 + Conversor.GetDouble(Table.Rows[aux]["Saldo"]);
                        else
                            total = total + Conversor.GetDouble(Table.Rows[aux]["Saldo"]);
                    }
                    else
                    {
                        if(TipoDocumentoCentral.GetByDescricao(TipoDocumentos.PAGAMENTO_FORNECEDOR).Descricao.Equals(Table.Rows[aux]["Descricao"].ToString()))
                            total = total + Conversor.GetDouble(Table.Rows[aux]["Saldo"]);
                        else
                            total1 = total1 + Conversor.GetDouble(Table.Rows[aux]["Saldo"]);
                    }
                        
                // Positive when the amounts on the adding side exceed the amounts on the
                // subtracting side.
                result = total - total1;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Same credit-minus-debit balance as GetSaldoContabilistico, over every payment of closed
        /// documents with no date bound.
        /// </summary>
        public static double GetSaldoContabilisticoGeral()
        {
            double result = 0;
            try
            {
                string cmdText = "select sum(pagamentos.valor) as Saldo, tipodocumento.financeiro from pagamentos join documentos on documentos.codigo = pagamentos.coddocumento";
                cmdText += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where documentos.estado like 'FECHADO' and tipodocumento.financeiro <> 'ISENTO'";
                cmdText = cmdText + " and documentos.codempresa = " + Motor.Empresa.Codigo.ToString();
                cmdText += " group by tipodocumento.financeiro";
                var Table = (DataTable) Motor.Conexao.Select(cmdText);
                double total = 0;
                double total1 = 0;
                // As in the dated version, only the exact text "CREDITO" adds; every other
                // returned value subtracts.
                for (int aux = 0; aux < Table.Rows.Count; aux++)
                    if (Table.Rows[aux]["financeiro"].ToString() == "CREDITO")
                        total = total + Conversor.GetDouble(Table.Rows[aux]["Saldo"]);
                    else
                        total1 = total1 + Conversor.GetDouble(Table.Rows[aux]["Saldo"]);
                result = total - total1;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Margin on stock received: for each entry, the unit's list price minus the entry cost,
        /// times the entry quantity; for example, price 120, custo 80 and qtdade 10 give 400.
        /// </summary>
        public static double GetLucroBruto()
        {
            double result = 0;
            try
            {
                string cmdText = "select sum((ProdutoUnidade.Preco * StockEntrada.Qtdade)-(StockEntrada.custo * stockentrada.qtdade)) as total";
                cmdText = cmdText + "  from StockEntrada";
                // The company comes from the warehouse (armazem.codempresa), not from a document,
                // and the inner join on Produtos drops entries whose stock has no product row.
                cmdText += " join Stock on Stock.Codigo=StockEntrada.CodStock join Produtos on Produtos.Codigo=Stock.CodProduto join ProdutoUnidade on ProdutoUnidade.Codigo=StockEntrada.CodProdutoUnidade";
                cmdText = cmdText + " join armazem on armazem.codigo=stock.codarmazem where armazem.codempresa=" + Motor.Empresa.Codigo.ToString();
                var Table = (DataTable) Motor.Conexao.Select(cmdText);
                if (Table.Rows.Count > 0)
                    result = Conversor.GetDouble(Table.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Profit on stock output lines, (preco − custo) × qtdade, for every document of the
        /// company, with no estado or date filter.
        /// </summary>
        public static double GetLucroLiquido()
        {
            double result = 0;
            try
            {
                string cmdText = "select sum((preco-custo)*qtdade) as total from StockSaida join documentos on documentos.codigo=stocksaida.coddocumento where documentos.codempresa=" + Motor.Empresa.Codigo.ToString();
                var Table = (DataTable) Motor.Conexao.Select(cmdText);
                if (Table.Rows.Count > 0)
                    result = Conversor.GetDouble(Table.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Total profit as a percentage of total sales. For example, sales of 1000 and profit of 200
        /// give 20.
        /// </summary>
        public static double GetMargemLucroLiquido()
        {
            // Uses the same base as GetLucroLiquido, all output lines of the company regardless of
            // document estado, so it equals that profit divided by total sales, times 100.
            double result = 0;
            try
            {
                // The percentage is computed inside SQL in one row, so the division uses the
                // database's behaviour when total sales are zero.
                string cmdText = "select sum((StockSaida.Preco - StockSaida.Custo)*StockSaida.Qtdade) * 100 / sum(StockSaida.Preco*StockSaida.Qtdade) as Total from StockSaida";
                cmdText = cmdText + " join documentos on documentos.codigo=stocksaida.coddocumento where documentos.codempresa=" + Motor.Empresa.Codigo.ToString();
                var Table = (DataTable) Motor.Conexao.Select(cmdText);
                if (Table.Rows.Count > 0)
                    result = Conversor.GetDouble(Table.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
