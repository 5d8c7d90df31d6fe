/*
 * Stock-entry records: each row is a batch of stock taken into a stock item, with its quantity,
 * its cost and an Actual quantity that the helpers below raise, lower or zero. Instance code loads
 * one row by Codigo into the properties and three linked objects, and saves back through Inserir
 * or Actualizar, which pair a list of column names with a list of values. Static helpers run SQL
 * on the same table for cost and sale totals, lookups, adjustments to Actual, and inventory counts
 * that replace every other entry of a stock with one new entry. Errors are caught inside: callers
 * get an empty object, zero, an empty table or false.
 */
using NPMultiSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;
using NPSolucoesSGBD;
using System.Windows.Forms;

namespace SyneVo
{
    /// <summary>
    /// One row of the stock-entry table. Get fills the instance from the database. Inserir and
    /// Actualizar write it back, and the static members work on the table directly.
    /// </summary>
    public class StockEntradaCentral
    {
        #region Propriedades
        public int Codigo { get; set; }
        public double Qtdade { get; set; }
        /// <summary>
        /// Quantity still held from this entry. GetTotalPorVender and GetByProduto look only at
        /// rows where it is above zero, and an inventory count sets it to zero on every other entry
        /// of the stock.
        /// </summary>
        public double Actual { get; set; }
        public string Descricao { get; set; }
        public double Custo { get; set; }
        public double Taxa { get; set; }
        public double PrecoCompra { get; set; }
        public double Total { get; set; }
        /// <summary>
        /// In FazerInventario this is copied from the product unit's Qtdade.
        /// </summary>
        public double QtdadeUnidade { get; set; }
        public string Abreviatura { get; set; }
        public double Revendedor { get; set; }
        public int CodFornecedor { get; set; }
        #endregion

        #region Entidades
        /// <summary>
        /// Get sets only Codigo on these linked objects. They are loaded in full only when Get is
        /// called with ciclos above zero.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public ProdutoUnidadeCentral ProdutoUnidade = new ProdutoUnidadeCentral();
        public StockCentral Stock = new StockCentral();
        #endregion

        public StockEntradaCentral()
        {

        }

        /// <summary>
        /// Takes any object, such as a DataTable cell, and converts it to the integer key with
        /// GetNumero.
        /// </summary>
        public StockEntradaCentral(object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }

        #region Metodos
        /// <summary>
        /// Returns this instance, filled from the row whose key is Codigo. It returns a new empty
        /// instance instead when Codigo is 0, no row matches, or anything throws. Callers must
        /// therefore use the returned object and not assume this one was filled. With ciclos above
        /// zero, the same depth is passed to the Get of Documento, Stock and ProdutoUnidade. With
        /// 0, those objects keep only their Codigo.
        /// </summary>
        public StockEntradaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new StockEntradaCentral();
                }

                DataTable Dados = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Dados.Rows.Count <= 0)
                {
                    return new StockEntradaCentral();
                }
                Documento.Codigo = Dados.Rows[0][Campos.CodDocumento].GetNumero();
                Stock.Codigo = Dados.Rows[0][Campos.CodStock].GetNumero();
                ProdutoUnidade.Codigo = Dados.Rows[0][Campos.CodProdutoUnidade].GetNumero();
                Descricao = Dados.Rows[0][Campos.Descricao].ToString();
                Qtdade = Dados.Rows[0][Campos.Qtdade].GetDouble();
                Custo = Dados.Rows[0][Campos.Custo].GetDouble();
                Taxa = Dados.Rows[0][Campos.Taxa].GetDouble();
                PrecoCompra = Dados.Rows[0][Campos.PrecoCompra].GetDouble();
                Actual = Dados.Rows[0][Campos.Actual].GetDouble();
                Total = Dados.Rows[0][Campos.Total].GetDouble();
                QtdadeUnidade = Dados.Rows[0][Campos.QtdadeUnidade].GetDouble();
                Revendedor = Dados.Rows[0][Campos.Revendedor].GetDouble();
                CodFornecedor = Dados.Rows[0][Campos.CodFornecedor].GetNumero();
                Abreviatura = Dados.Rows[0][Campos.Abreviatura].ToString();
                if (ciclos > 0)
                {
                    Documento.Get(ciclos);
                    Stock.Get(ciclos);
                    ProdutoUnidade.Get(ciclos);
                }
                return this;
            }
            catch (Exception)
            {
                return new StockEntradaCentral();
            }
        }

        /// <summary>
        /// Column names for insert and update. This must test the same conditions in the same order
        /// as GetValores, because the nth name is paired with the nth value. Numeric fields are
        /// sent when zero or above, and keys only when above zero. For example, Documento.Codigo 5,
        /// Stock.Codigo 0, empty Descricao and Qtdade 3 give CodDocumento, then Qtdade, and so on.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Documento.Codigo > 0)
                    campos.Add(Campos.CodDocumento);
                if (Stock.Codigo > 0)
                    campos.Add(Campos.CodStock);
                if (!string.IsNullOrEmpty(Descricao))
                    campos.Add(Campos.Descricao);
                if (Qtdade >= 0)
                    campos.Add(Campos.Qtdade);
                if (Custo >= 0)
                    campos.Add(Campos.Custo);
                if (Taxa >= 0)
                    campos.Add(Campos.Taxa);
                if (PrecoCompra >= 0)
                    campos.Add(Campos.PrecoCompra);
                // Actual is always sent, with no test, so an update can store zero or a negative
                // result from DiminuirEntrada.
                campos.Add(Campos.Actual);
                if (Total >= 0)
                    campos.Add(Campos.Total);
                if (ProdutoUnidade.Codigo > 0)
                    campos.Add(Campos.CodProdutoUnidade);
                // Unlike the other quantities, this is left out when it is exactly zero.
                if (QtdadeUnidade > 0)
                    campos.Add(Campos.QtdadeUnidade);
                if (!string.IsNullOrEmpty(Abreviatura))
                    campos.Add(Campos.Abreviatura);
                // These two names come from Constante.Campo directly. They are the same constants
                // the Campos class holds, so the pairing with GetValores holds.
                if (Revendedor >= 0)
                    campos.Add(Constante.Campo.Revendedor);
                if (CodFornecedor >= 0)
                    campos.Add(Constante.Campo.CodFornecedor);
            }
            catch (Exception)
            {

            }
            return campos;
        }

        /// <summary>
        /// Values in the same order and under the same conditions as GetCampos. A field added to or
        /// removed from one list must be changed in the other, or the values shift onto the wrong
        /// columns.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Documento.Codigo > 0)
                    valores.Add(Documento.Codigo);
                if (Stock.Codigo > 0)
                    valores.Add(Stock.Codigo);
                if (!string.IsNullOrEmpty(Descricao))
                    valores.Add(Descricao);
                if (Qtdade >= 0)
                    valores.Add(Qtdade);
                if (Custo >= 0)
                    valores.Add(Custo);
                if (Taxa >= 0)
                    valores.Add(Taxa);
                if (PrecoCompra >= 0)
                    valores.Add(PrecoCompra);
                // Always added, to match the column GetCampos always adds.
                valores.Add(Actual);
                if (Total >= 0)
                    valores.Add(Total);
                if (ProdutoUnidade.Codigo > 0)
                    valores.Add(ProdutoUnidade.Codigo);
                if (QtdadeUnidade > 0)
                    valores.Add(QtdadeUnidade);
                if (!string.IsNullOrEmpty(Abreviatura))
                    valores.Add(Abreviatura);
                if (Revendedor >= 0)
                    valores.Add(Revendedor);
                if (CodFornecedor >= 0)
                    valores.Add(CodFornecedor);
            }
            catch (Exception)
            {

            }
            return valores;
        }

        /// <summary>
        /// If the record already has a key, this updates it instead. Otherwise it inserts and
        /// stores the returned key in Codigo, and reports success only when that key is above zero.
        /// </summary>
        public bool Inserir()
        {
            bool executado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                Codigo = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()).GetNumero();
                if (Codigo > 0)
                {
                    executado = true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }

        /// <summary>
        /// Writes the present field lists to the row whose key is Codigo. The result is whatever
        /// Motor.Conexao.Update reports, or false if it throws.
        /// </summary>
        public bool Actualizar()
        {
            bool executado = false;
            try
            {
                executado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }

        /// <summary>
        /// Entries of one document whose description contains the text. Each single quote is
        /// doubled so the text stays inside the SQL literal, for example a'b becomes a''b. A null
        /// or empty Descricao gives like '%%', so every entry of the document is returned. On
        /// failure the table is empty.
        /// </summary>
        public static DataTable GetByDocumento(int CodDocumento, string Descricao)
        {
            DataTable dados = new DataTable();
            try
            {
                string filtro = (Descricao ?? "").Replace("'", "''");
                string sql = "select * from " + Tabela + " where " + Campos.CodDocumento + "=" + CodDocumento.ToString() + " and " + Campos.Descricao + " like'%" + filtro + "%'";
                dados = (DataTable)Motor.Conexao.Select(sql);

            }
            catch (Exception)
            {

            }
            return dados;
        }

        /// <summary>
        /// Sums Total over entries whose document is of type 10, is in state FECHADO and belongs to
        /// the current company. The table is named directly here rather than through Tabela. The
        /// result stays 0 if the query or the read of the first cell throws.
        /// </summary>
        public static double GetTotalCusto()
        {
            double TotalCusto = 0;
            try
            {
                string sql = "select sum(stockentrada.Total) as Total  from stockentrada join documentos on documentos.codigo = stockentrada.coddocumento ";
                sql += " where documentos.codtipodocumento = 10 and documentos.estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString();
                DataTable dados = (DataTable)Motor.Conexao.Select(sql);
                TotalCusto = dados.Rows[0][0].GetDouble();
            }
            catch (Exception)
            {

            }
            return TotalCusto;
        }

        /// <summary>
        /// Sale value of the stock still held. Each entry's Actual is divided by its unit's Qtdade
        /// and multiplied by that unit's precovenda. For example, Actual 24, unit Qtdade 12 and
        /// precovenda 5 give 2 units, so 10. Only goods where servico is 0, entries with Actual
        /// above 0 and the current company's documents are counted. Only the Total column of the
        /// result is read.
        /// </summary>
        public static double GetTotalPorVender()
        {
            double TotalVenda = 0;
            string sql = "select sum(stockentrada.actual/produtounidade.qtdade) as qtdade, sum((stockentrada.actual/produtounidade.qtdade)*produtounidade.precovenda) as Total from stockentrada";
            sql += " join produtounidade on produtounidade.codigo = stockentrada.codprodutounidade join produtos on produtos.codigo = produtounidade.codproduto";
            sql += " join documentos on documentos.codigo=stockentrada.coddocumento where produtos.servico = 0 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and stockentrada.actual > 0";
            try
            {
                DataTable dados = (DataTable)Motor.Conexao.Select(sql);
                if (dados.Rows.Count > 0)
                {
                    TotalVenda += dados.Rows[0]["Total"].GetDouble();
                }
            }
            catch (Exception)
            {
            }
            return TotalVenda;
        }

        /// <summary>
        /// Loads the entry without its linked objects, adds Qtdade to Actual and saves. No bound is
        /// checked.
        /// </summary>
        public static void AumetarEntrada(int CodEntrada, double Qtdade)
        {
            try
            {
                StockEntradaCentral entrada = new StockEntradaCentral(CodEntrada).Get(0);
                entrada.Actual = entrada.Actual + Qtdade;
                entrada.Actualizar();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// First entry with Actual above zero in any stock row of the product. The query has no
        /// ordering, so which entry is first is left to the database. The entry is loaded with
        /// depth 1. An empty instance is returned when there is none or on error.
        /// </summary>
        public static StockEntradaCentral GetByProduto(int CodProduto)
        {
            StockEntradaCentral Select = new StockEntradaCentral();
            try
            {
                string sql = string.Format(@"SELECT stockentrada.Codigo from stockentrada 
                                join stock on stock.Codigo = stockentrada.CodStock 
                                where stock.CodProduto = {0} and stockentrada.Actual > 0 ;", CodProduto);
                DataTable Dados = (DataTable)Motor.Conexao.Select(sql);
                if (Dados.Rows.Count > 0)
                {
                    Select = new StockEntradaCentral(Dados.Rows[0][0]).Get(1);
                }
            }
            catch
            {
            }
            return Select;
        }

        /// <summary>
        /// Depth 2 is passed to Get so that Entrada.Stock.Produto is loaded as well, which the kit
        /// test needs.
        /// </summary>
        public static double GetCustoEntrada(int CodEntrada, ProdutoUnidadeCentral ProdutoUnidade)
        {
            double Custo = 0;
            try
            {
                StockEntradaCentral Entrada = new StockEntradaCentral( CodEntrada).Get(2);
                // For a kit, the cost comes from its composition and not from this entry.
                if (Entrada.Stock.Produto.Kit == 1)
                {
                    Custo = ProdutoComposicaoCentral.GetTotalCusto(Entrada.Stock.Produto.Codigo);
                }
                else
                {
                    Custo = Entrada.Custo;
                    // Converts the entry's cost into the requested unit. For example, entry unit
                    // Qtdade 12 and cost 24 give 24/12 = 2 for a unit whose Unidade.Codigo is 1.
                    // For another unit with Qtdade 6, they give 24/(12/6) = 12. When the units
                    // match, the entry's cost is used unchanged.
                    if (Entrada.ProdutoUnidade.Codigo != ProdutoUnidade.Codigo)
                    {
                        if (ProdutoUnidade.Unidade.Codigo == 1)
                        {
                            Custo = Entrada.Custo / (Entrada.ProdutoUnidade.Qtdade);
                        }
                        else
                        {
                            Custo = Entrada.Custo / ((Entrada.ProdutoUnidade.Qtdade / ProdutoUnidade.Qtdade));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return Custo;
        }

        /// <summary>
        /// Loads the entry, subtracts Qtdade from Actual and saves. Nothing stops Actual going
        /// below zero, and Actualizar always writes it.
        /// </summary>
        public static void DiminuirEntrada(int CodEntrada, double Qtdade)
        {
            try
            {
                StockEntradaCentral entrada = new StockEntradaCentral(CodEntrada).Get(0);
                entrada.Actual = entrada.Actual - Qtdade;
                entrada.Actualizar();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Records an inventory count as a new entry and makes it the stock's only held quantity. A
        /// positive cost on the product unit replaces the Custo passed in. The result is true only
        /// when the final stock update succeeds.
        /// </summary>
        public static bool FazerInventario(int CodDocumento, int CodStock, int CodProdutoUnidade, double Qtdade, string Descricao, double Custo)
        {
            try
            {
                ProdutoUnidadeCentral PU = new ProdutoUnidadeCentral(CodProdutoUnidade).Get(1);
                if (PU.Custo > 0)
                {
                    Custo = PU.Custo;
                }
                // Total is cost times counted quantity, for example 3.5 × 10 = 35. Actual takes
                // the value Motor.AdicionarQuantidadeUnidade gives for this unit and count, and
                // the stock's Qtdade is set from the same call below.
                StockEntradaCentral entrada = new StockEntradaCentral
                {
                    Codigo = 0,
                    Documento = new DocumentoCentral { Codigo = CodDocumento },
                    ProdutoUnidade = new ProdutoUnidadeCentral { Codigo = CodProdutoUnidade },
                    Stock = new StockCentral { Codigo = CodStock },
                    Taxa = 0,
                    PrecoCompra = Custo,
                    Custo = Custo,
                    Qtdade = Qtdade,
                    Descricao = Descricao,
                    Total = Custo * Qtdade,
                    Abreviatura = PU.Unidade.Abreviatura,
                    QtdadeUnidade = PU.Qtdade,
                    Actual = Motor.AdicionarQuantidadeUnidade(PU.Codigo, Qtdade),
                    Revendedor = 0,
                    CodFornecedor = 0
                };
                if (entrada.Inserir())
                {
                    // The old entries are zeroed only once the counted entry is in, so a failure
                    // leaves the stock as it was.
                    string sql = "update stockentrada set actual =0 where codstock=" + CodStock.ToString() + " and codigo <> " + entrada.Codigo.ToString();
                    Motor.Conexao.Update(sql);
                    // The stock row is reloaded, its Qtdade is set to match the new entry and its
                    // Inventario flag is cleared before it is saved.
                    StockCentral stock = new StockCentral(CodStock).Get(0);
                    stock.Qtdade = Motor.AdicionarQuantidadeUnidade(PU.Codigo, Qtdade);
                    stock.Inventario = 0;
                    return stock.Actualizar();
                }
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Same steps as the overload above, but the starting cost is the last purchase cost of
        /// this stock and unit. A positive cost on the product unit still takes precedence. With
        /// neither, the cost is 0.
        /// </summary>
        public static bool FazerInventario(int CodDocumento, int CodStock, int CodProdutoUnidade, double Qtdade, string Descricao)
        {
            try
            {
                double Custo = GetUltimoCusto(CodStock, CodProdutoUnidade);
                ProdutoUnidadeCentral PU = new ProdutoUnidadeCentral(CodProdutoUnidade).Get(1);
                if (PU.Custo > 0)
                {
                    Custo = PU.Custo;
                }
                StockEntradaCentral entrada = new StockEntradaCentral
                {
                    Codigo = 0,
                    Documento = new DocumentoCentral { Codigo = CodDocumento },
                    ProdutoUnidade = new ProdutoUnidadeCentral { Codigo = CodProdutoUnidade },
                    Stock = new StockCentral { Codigo = CodStock },
                    Taxa = 0,
                    PrecoCompra = Custo,
                    Custo = Custo,
                    Qtdade = Qtdade,
                    Descricao = Descricao,
                    Total = Custo * Qtdade,
                    Abreviatura = PU.Unidade.Abreviatura,
                    QtdadeUnidade = PU.Qtdade,
                    Actual = Motor.AdicionarQuantidadeUnidade(PU.Codigo, Qtdade),
                    Revendedor = 0,
                    CodFornecedor = 0
                };
                if (entrada.Inserir())
                {
                    // The old entries are zeroed only once the counted entry is in, so a failure
                    // leaves the stock as it was.
                    string sql = "update stockentrada set actual =0 where codstock=" + CodStock.ToString() + " and codigo <> " + entrada.Codigo.ToString();
                    Motor.Conexao.Update(sql);
                    StockCentral stock = new StockCentral(CodStock).Get(0);
                    stock.Qtdade = Motor.AdicionarQuantidadeUnidade(PU.Codigo, Qtdade);
                    stock.Inventario = 0;
                    return stock.Actualizar();
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Cost of the newest purchase entry, meaning the highest entry key, for this stock and
        /// unit. SQL Server gets the same query written with top(1), because it does not accept
        /// limit. Returns 0 when there is no such entry or on error.
        /// </summary>
        public static double GetUltimoCusto(int CodStock, int CodProdutoUnidade)
        {
            double Custo = 0;
            try
            {
                string sql = "select custo from stockentrada join documentos on documentos.Codigo=stockentrada.CodDocumento where codstock=" + CodStock.ToString() + " and codprodutounidade=" + CodProdutoUnidade.ToString() + " and documentos.codtipodocumento = " + TipoDocumentoCentral.GetByDescricao(Constante.TipoDocumentos.COMPRA).Codigo.ToString() + " order by stockentrada.codigo desc limit 1";
                if (Definicoes.SGBD == Constante.SGBD.SQlServer)
                {
                    sql = "select top(1) custo from stockentrada join documentos on documentos.Codigo=stockentrada.CodDocumento where codstock=" + CodStock.ToString() + " and codprodutounidade=" + CodProdutoUnidade.ToString() + " and documentos.codtipodocumento = " + TipoDocumentoCentral.GetByDescricao(Constante.TipoDocumentos.COMPRA).Codigo.ToString() + " order by stockentrada.codigo desc";
                }
                DataTable dados = (DataTable)Motor.Conexao.Select(sql);
                if (dados.Rows.Count > 0)
                {
                    Custo = dados.Rows[0][0].GetDouble();
                }
            }
            catch (Exception)
            {

            }
            return Custo;
        }
        #region Tabela e Campos
        /// <summary>
        /// Table name used by Get, Inserir, Actualizar and GetByDocumento. The other queries write
        /// stockentrada directly.
        /// </summary>
        public static string Tabela = Constante.Tabela.StockEntrada;

        /// <summary>
        /// Column names of the stock-entry table, each taken from the shared Constante.Campo names.
        /// </summary>
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodStock = Constante.Campo.CodStock;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Custo = Constante.Campo.Custo;
            public static string Taxa = Constante.Campo.Taxa;
            public static string PrecoCompra = Constante.Campo.PrecoCompra;
            public static string Qtdade = Constante.Campo.Qtdade;
            public static string Actual = Constante.Campo.Actual;
            public static string Total = Constante.Campo.Total;
            public static string CodProdutoUnidade = Constante.Campo.CodProdutoUnidade;
            public static string QtdadeUnidade = Constante.Campo.QtdadeUnidade;
            public static string Abreviatura = Constante.Campo.Abreviatura;
            public static string Revendedor = Constante.Campo.Revendedor;
            public static string CodFornecedor = Constante.Campo.CodFornecedor;
        }
        #endregion
        #endregion
    }
}
