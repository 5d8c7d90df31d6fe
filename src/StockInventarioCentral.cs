/*
 * Maps one row of the stock inventory table, which holds stock, quantity, difference, excess,
 * price and total figures with links to a document, a stock and a product unit. Get fills the
 * instance from the row matching its Codigo and, when ciclos is above zero, loads the three linked
 * objects too. Failures return an empty instance. Inserir and Actualizar write through column and
 * value lists that GetCampos and GetValores build in parallel. Two static queries return a
 * document's inventory rows, one as stored and one joined with the unit abbreviation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes;
using NPSolucoes.Constante;
namespace SyneVo
{
    public class StockInventarioCentral
    {
        public static string Tabela = Constante.Tabela.StockInventario;
        public class Campos
        {
            public static string
                Codigo = Constante.Campo.Codigo,
                CodDocumento = Constante.Campo.CodDocumento,
                CodStock = Constante.Campo.CodStock,
                CodProdutoUnidade = Constante.Campo.CodProdutoUnidade,
                Descricao = Constante.Campo.Descricao,
                StockFisico = Constante.Campo.Stock,
                Qtdade = Constante.Campo.Qtdade,
                Diferenca = Constante.Campo.Diferenca,
                Excesso = Constante.Campo.Excesso,
                Preco = Constante.Campo.Preco,
                Total = Constante.Campo.Total,
                Observacao = Constante.Campo.Observacao;
        }
        public int
            Codigo { get; set; }
        public string Descricao { get; set; }
        public double StockFisico { get; set; }
        public double Qtdade { get; set; }
        public double Diferenca { get; set; }
        public double Excesso { get; set; }
        public double Preco { get; set; }
        public double Total { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Get sets only the Codigo of these three linked objects from the row; their other data is
        /// loaded when ciclos is above zero.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public StockCentral Stock = new StockCentral();
        public ProdutoUnidadeCentral produtoUnidade = new ProdutoUnidadeCentral();

        #region IMETODOS

        public StockInventarioCentral() { }
        /// <summary>
        /// Converts the given object with Conversor.GetNumero, so a raw DataRow value can be passed
        /// in.
        /// </summary>
        public StockInventarioCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Reads the first row matching Codigo. A Codigo of zero, no row or an exception gives a
        /// new empty object instead of this, so callers must use the return value. With ciclos
        /// above zero, Documento, Stock and produtoUnidade are each loaded with the same ciclos
        /// value.
        /// </summary>
        public StockInventarioCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) return new StockInventarioCentral();
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count <= 0) return new StockInventarioCentral();
                Documento.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodDocumento]);
                Stock.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodStock]);
                produtoUnidade.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodProdutoUnidade]);

                Descricao = dt.Rows[0][Campos.Descricao].ToString();
                StockFisico = Conversor.GetDouble(dt.Rows[0][Campos.StockFisico]);
                Qtdade = Conversor.GetDouble(dt.Rows[0][Campos.Qtdade]);
                Diferenca = Conversor.GetDouble(dt.Rows[0][Campos.Diferenca]);
                Excesso = Conversor.GetDouble(dt.Rows[0][Campos.Excesso]);
                Preco = Conversor.GetDouble(dt.Rows[0][Campos.Preco]);
                Total = Conversor.GetDouble(dt.Rows[0][Campos.Total]);
                Observacao = dt.Rows[0][Campos.Observacao].ToString();

                // If any of the three loads below throws, the catch returns an empty object, and
                // the fields already read are lost to the caller.
                if (ciclos <= 0) return this;
                Documento.Get(ciclos);
                Stock.Get(ciclos);
                produtoUnidade.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new StockInventarioCentral();
            }
        }
        /// <summary>
        /// Returns every inventory row of the document, or an empty table on failure; CodDocumento
        /// is appended as text to the criterion.
        /// </summary>
        public static DataTable GetByDocumento(int CodDocumento)
        {
            DataTable dt = new DataTable();
            try
            {
                string whr = " CodDocumento=" + CodDocumento.ToString();
                dt = Motor.BuscarTabela_com_Criterio(Tabela, whr);
            }
            catch (Exception)
            {
            }
            return dt;
        }
        /// <summary>
        /// Numeric figures are added when zero or positive, so zeros are written but negatives are
        /// left out; codes must be positive and strings non-empty. GetValores must keep the same
        /// tests in the same order so that each value sits at its column's index.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Documento.Codigo > 0) campos.Add(Campos.CodDocumento);
                if (Stock.Codigo > 0) campos.Add(Campos.CodStock);
                if (produtoUnidade.Codigo > 0) campos.Add(Campos.CodProdutoUnidade);
                if (!string.IsNullOrEmpty(Descricao)) campos.Add(Campos.Descricao);
                if (StockFisico >= 0) campos.Add(Campos.StockFisico);
                if (Qtdade >= 0) campos.Add(Campos.Qtdade);
                if (Diferenca >= 0) campos.Add(Campos.Diferenca);
                if (Excesso >= 0) campos.Add(Campos.Excesso);
                if (Preco >= 0) campos.Add(Campos.Preco);
                if (Total >= 0) campos.Add(Campos.Total);
                if (!string.IsNullOrEmpty(Observacao)) campos.Add(Campos.Observacao);


            }
            catch (Exception) { }
            return campos;
        }
        /// <summary>
        /// Example: with Diferenca at -2 and every other figure zero or above, the Diferenca column
        /// is left out both here and in GetCampos. An update then keeps the stored difference, and
        /// an insert sends no value for that column.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Documento.Codigo > 0) valores.Add(Documento.Codigo);
                if (Stock.Codigo > 0) valores.Add(Stock.Codigo);
                if (produtoUnidade.Codigo > 0) valores.Add(produtoUnidade.Codigo);
                if (!string.IsNullOrEmpty(Descricao)) valores.Add(Descricao);
                if (StockFisico >= 0) valores.Add(StockFisico);
                if (Qtdade >= 0) valores.Add(Qtdade);
                if (Diferenca >= 0) valores.Add(Diferenca);
                if (Excesso >= 0) valores.Add(Excesso);
                if (Preco >= 0) valores.Add(Preco);
                if (Total >= 0) valores.Add(Total);
                if (!string.IsNullOrEmpty(Observacao)) valores.Add(Observacao);
            }
            catch (Exception) { }
            return valores;
        }
        /// <summary>
        /// A positive Codigo updates the existing row through Actualizar; otherwise a new row is
        /// inserted, and any exception returns false.
        /// </summary>
        public bool Inserir()
        {
            bool valor = false;
            if (Codigo > 0) return Actualizar();
            try
            {
                valor = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return valor;
        }
        /// <summary>
        /// Updates the row keyed by Codigo, writing only the columns that GetCampos yields.
        /// </summary>
        public bool Actualizar()
        {
            bool valor = false;
            try
            {
                valor = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return valor;
        }
        /// <summary>
        /// Returns a document's inventory lines with the unit abbreviation, joined through
        /// produtounidade to unidades. Lines whose product unit or unit row is missing drop out of
        /// the inner joins.
        /// </summary>
        public static DataTable BuscarProdutoInventario(int CodDocumento)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select stockinventario.Codigo, stockinventario.Descricao, stockinventario.stock, stockinventario.qtdade, stockinventario.diferenca,stockinventario.Excesso, unidades.abreviatura from stockinventario";
                sql+= " join produtounidade on produtounidade.codigo = stockinventario.codprodutounidade join unidades on unidades.codigo = produtounidade.codunidade";
                sql += " where stockinventario.coddocumento = " + CodDocumento.ToString() + " order by codigo asc";
                // Any exception leaves the empty table created above as the result.
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        #endregion IMETODOS
    }
}
