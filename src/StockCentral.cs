/*
 * Reads and writes stock rows, each tying a product to a warehouse with a quantity, inventory,
 * reserve and status value, and runs report queries over stock, products, warehouses and stock
 * movements. Instance members load one row by code into the object (Get) and save it back
 * (Inserir, Actualizar), with GetCampos and GetValores building the matching column and value
 * lists. Static members build SQL text, run it through Motor.Conexao, scope most reports to the
 * company in Motor.Empresa, and on failure return an empty table or zero instead of throwing.
 * AumetarStock and DiminuirStock chain Get and Actualizar to change a stored quantity and do throw
 * when that fails.
 */
using NPMultiSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NPSolucoes;
using NPSolucoesSGBD;

namespace SyneVo
{
    public class StockCentral
    {
        #region Propriedades
        public int Codigo { get; set; }
        public double Qtdade { get; set; }
        public int status { get; set; }
        public int Inventario { get; set; }
        public int Reserva { get; set; }

        #endregion

        #region Entidades
        /// <summary>
        /// Created with the object; Get sets only their Codigo unless it is called with ciclos
        /// above zero, which also loads their own data.
        /// </summary>
        public ArmazemCentral Armazem = new ArmazemCentral();
        public ProdutoCentral Produto = new ProdutoCentral();
        #endregion

        public StockCentral()
        {

        }
        /// <summary>
        /// Takes any value and converts it with GetNumero, so an int code can be passed straight
        /// in.
        /// </summary>
        public StockCentral(object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }

        #region Metodos

        /// <summary>
        /// Fills this object from the row whose code equals Codigo and returns it; a zero code, a
        /// missing row or any exception returns a new blank object with Codigo 0 instead, so
        /// callers must use the return value rather than the original instance.
        /// </summary>
        public StockCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new StockCentral();
                }

                DataTable Dados = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Dados.Rows.Count <= 0)
                {
                    return new StockCentral();
                }
                Armazem.Codigo = Dados.Rows[0][Campos.CodArmazem].GetNumero();
                Produto.Codigo = Dados.Rows[0][Campos.CodProduto].GetNumero();
                Qtdade = Dados.Rows[0][Campos.Qtdade].GetDouble();
                Inventario = Dados.Rows[0][Campos.Inventario].GetNumero();
                Reserva = Dados.Rows[0][Campos.Reserva].GetNumero();
                status = Dados.Rows[0][Campos.Status].GetNumero();
                // ciclos is passed unchanged to the product load, while the warehouse load takes
                // no depth.
                if (ciclos > 0)
                {
                    Armazem.Get();
                    Produto.Get(ciclos);
                }
                return this;
            }
            catch (Exception)
            {
                return new StockCentral();
            }
        }

        /// <summary>
        /// Returns the code of the stock row in the given warehouse whose non-internal product
        /// matches the text by description or by barcode, or 0 when nothing matches or the query
        /// fails.
        /// </summary>
        public static int getCodStockProdutoBarra(string descricaoBarra, int codArmazem)
        {
            int cod = 0;
            try
            {
                // Single quotes are doubled so the text stays inside the SQL string literal; the
                // value is still used as a LIKE pattern, so % and _ in it act as wildcards.
                string filtro = (descricaoBarra ?? "").Replace("'", "''");
                string sql = "select stock.codigo from stock join produtos on stock.codproduto=produtos.codigo where produtos.interno=0 and codarmazem=" + codArmazem.ToString() + " and (produtos.descricao like '" + filtro + "' or produtos.barra like '" + filtro + "')";
                DataTable dados = (DataTable)Motor.Conexao.Select(sql);

                if (dados.Rows.Count > 0)
                {
                    cod = dados.Rows[0][0].GetNumero();
                }
            }
            catch (Exception)
            {
            }
            return cod;
        }

        /// <summary>
        /// Lists description and quantity of active stock (status 1) in the current company's
        /// warehouses; criterio is inserted as raw SQL after "and", so it must be a complete
        /// condition, and an empty one breaks the query and yields an empty table.
        /// </summary>
        public static DataTable StockVenda(string criterio)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select produtos.descricao, stock.qtdade from stock join produtos on produtos.codigo = stock.codproduto";
                sql += " join armazem on armazem.codigo = stock.codarmazem where stock.status = 1 and armazem.codempresa = " + Motor.Empresa.Codigo.ToString() + " and " + criterio + " order by descricao";

                dados = (DataTable)Motor.Conexao.Select(sql);

            }
            catch (Exception)
            {
            }
            return dados;
        }

        /// <summary>
        /// Lists each product unit's sale price and unit abbreviation for products stocked in the
        /// company's warehouses; because of the stock join, a product held in two warehouses
        /// appears twice, and no status filter is applied here.
        /// </summary>
        public static DataTable StockListaPreco(string criterio)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = string.Format(@"select produtos.Descricao, produtounidade.PrecoVenda as Preco, unidades.Abreviatura from produtounidade 
                                join produtos on produtos.Codigo = produtounidade.CodProduto
                                join unidades on unidades.Codigo = produtounidade.CodUnidade
                                join stock on stock.CodProduto = produtos.Codigo
                                join armazem on armazem.Codigo = stock.CodArmazem
                                where armazem.CodEmpresa = {0} and {1} order by produtos.Descricao", Motor.Empresa.Codigo, criterio);

                dados = (DataTable)Motor.Conexao.Select(sql);

            }
            catch (Exception)
            {
            }
            return dados;
        }

        /// <summary>
        /// Valuation at sale price of unit code 1: only active, non-service stock with quantity
        /// above zero; e.g. quantity 3 at price 2.5 gives Total 7.5.
        /// </summary>
        public static DataTable StockInventario(string criterio)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select produtos.descricao, stock.qtdade, produtounidade.precovenda as Preco, (produtounidade.precovenda * stock.qtdade) as Total from stock";
                sql += " join produtos on produtos.codigo = stock.codproduto join produtounidade on produtounidade.codproduto=produtos.codigo";
                sql += " join armazem on armazem.codigo = stock.codarmazem where stock.status = 1 and stock.qtdade>0 and produtos.servico=0 and  produtounidade.codunidade =1 and armazem.codempresa = " + Motor.Empresa.Codigo.ToString() + " and  " + criterio + " order by descricao";

                dados = (DataTable)Motor.Conexao.Select(sql);

            }
            catch (Exception)
            {
            }
            return dados;
        }

        /// <summary>
        /// Same shape and filters as StockInventario, but valued at the unit cost (Custo) instead
        /// of the sale price.
        /// </summary>
        public static DataTable StockInventarioExistencia(string criterio)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select produtos.descricao, stock.qtdade, produtounidade.Custo as Preco, (produtounidade.Custo * stock.qtdade) as Total from stock";
                sql += " join produtos on produtos.codigo = stock.codproduto join produtounidade on produtounidade.codproduto=produtos.codigo";
                sql += " join armazem on armazem.codigo = stock.codarmazem where stock.status = 1 and stock.qtdade>0 and produtos.servico=0 and  produtounidade.codunidade =1 and armazem.codempresa = " + Motor.Empresa.Codigo.ToString() + " and  " + criterio + " order by descricao";

                dados = (DataTable)Motor.Conexao.Select(sql);

            }
            catch (Exception)
            {
            }
            return dados;
        }

        /// <summary>
        /// Sums stock movements per entry description over closed documents dated within the range;
        /// entrada is quantity times units per package, actual is what remains and Saida is the
        /// difference, e.g. 2 boxes of 12 with 10 left gives 24, 10 and 14.
        /// </summary>
        public static DataTable StockEntradaSaida(DateTime Inicio, DateTime Termino, string Criterio)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select stockentrada.descricao, sum(stockentrada.qtdade * stockentrada.qtdadeunidade) as entrada, sum(stockentrada.qtdade * stockentrada.qtdadeunidade - stockentrada.actual) as Saida, sum(stockentrada.actual) as Actual from stockentrada";
                sql += " join documentos on documentos.codigo = stockentrada.coddocumento join stock on stock.codigo=stockentrada.codstock join produtos on produtos.codigo=stock.codproduto";
                // Both dates pass through ToShortDateString and then Motor.GetDataMysql to get the
                // text the database compares against.
                sql += " where documentos.estado like 'FECHADO' and documentos.codempresa = " + Motor.Empresa.Codigo.ToString() + " and " + Criterio + " and documentos.data between '" + Motor.GetDataMysql(Inicio.ToShortDateString()) + "' and '" + Motor.GetDataMysql(Termino.ToShortDateString()) + "'";
                sql += " group by stockentrada.descricao order by stockentrada.descricao ";
                dados = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dados;
        }

        /// <summary>
        /// Adds up the remaining quantity of one product's entries in closed documents dated
        /// strictly before Inicio; rows are grouped by description and only the first group is
        /// read, so entries under different descriptions are not added together.
        /// </summary>
        public static double GetStockInicial(DateTime Inicio, int CodProduto)
        {

            double Valor = 0;
            try
            {
                string sql = "select stockentrada.descricao, sum(stockentrada.actual) as Actual from stockentrada";
                sql += " join documentos on documentos.codigo = stockentrada.coddocumento join stock on stock.codigo=stockentrada.codstock join produtos on produtos.codigo=stock.codproduto";
                sql += " where documentos.estado like 'FECHADO' and documentos.codempresa = " + Motor.Empresa.Codigo.ToString() + " and produtos.codigo=" + CodProduto.ToString() + " and documentos.data < '" + Motor.GetDataMysql(Inicio.ToShortDateString()) + "'";
                sql += " group by stockentrada.descricao order by stockentrada.descricao ";
                object dados = Motor.Conexao.Select(sql);
                DataTable dt = new DataTable();
                dt = (DataTable)dados;
                if (dt.Rows.Count > 0)
                {

                    Valor = dt.Rows[0]["Actual"].GetDouble();
                }
            }
            catch (Exception)
            {
            }
            return Valor;
        }

        /// <summary>
        /// Sums quantity times cost over stock exits linked to documents whose type is marked
        /// CREDITO, for one product within the date range; 0 is returned when the query fails or
        /// yields no rows.
        /// </summary>
        public static double getCustoMercadoriaVendida( int CodProduto, DateTime Inicio, DateTime Termino)
        {
            double custo = 0;
            try
            {
                string sql = "select sum(StockSaida.QtdadeNotaCredito * StockSaida.Custo) as Custo from StockSaida join StockEntrada on StockEntrada.Codigo=StockSaida.CodEntrada";
                sql += " join Documentos on Documentos.Codigo=StockSaida.CodDocumento join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento";
                sql += " join Stock on Stock.Codigo=StockEntrada.CodStock where Stock.CodProduto=" + CodProduto.ToString() +" and TipoDocumento.Financeiro='CREDITO'";
                sql += " and documentos.data between '" + Motor.GetDataMysql(Inicio.ToShortDateString()) + "' and '" + Motor.GetDataMysql(Termino.ToShortDateString()) + "'";
                DataTable dados = (DataTable)Motor.Conexao.Select(sql);
                if (dados.Rows.Count > 0)
                {
                    custo = dados.Rows[0][0].GetDouble();
                }
            }
            catch (Exception)
            {
            }
            return custo;
        }

        /// <summary>
        /// Like StockEntradaSaida without the Actual column, counting closed documents up to and
        /// including Data; unlike the other reports, a failure is shown to the user in a message
        /// box before the empty table is returned.
        /// </summary>
        public static DataTable StockEntradaSaidaHistorico(DateTime Data, string Criterio)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select stockentrada.descricao, sum(stockentrada.qtdade * stockentrada.qtdadeunidade) as entrada, sum(stockentrada.qtdade * stockentrada.qtdadeunidade - stockentrada.actual) as Saida from stockentrada";
                sql += " join documentos on documentos.codigo = stockentrada.coddocumento join stock on stock.codigo=stockentrada.codstock join produtos on produtos.codigo=stock.codproduto";
                sql += " where documentos.estado like 'FECHADO' and documentos.codempresa = " + Motor.Empresa.Codigo.ToString() + " and " + Criterio + " and documentos.data <= '" + Motor.GetDataMysql(Data.ToShortDateString()) + "'";
                sql += " group by stockentrada.descricao order by stockentrada.descricao ";
                dados = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao carregar " + ex);

            }
            return dados;
        }

        /// <summary>
        /// Finds the stock row for a product and warehouse pair and returns the first column of the
        /// first row, or 0 when there is none or the query fails.
        /// </summary>
        public static int GetByProdutoArmazem(int CodProduto, int CodArmazem)
        {
            int codigo = 0;
            try
            {
                string criterio = " Codproduto=" + CodProduto.ToString() + " and codarmazem =" + CodArmazem.ToString();
                DataTable dados = Motor.BuscarTabela_com_Criterio(Tabela, criterio);
                if (dados.Rows.Count > 0)
                {
                    codigo = dados.Rows[0][0].GetNumero();
                }
            }
            catch (Exception)
            {
            }
            return codigo;
        }

        /// <summary>
        /// Column names for insert and update; the conditions and their order must match GetValores
        /// exactly, since names and values are paired by position.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                // Codes of zero are left out; a value of -1 in Inventario, Reserva or status
                // leaves that column out too. E.g. warehouse 0 and product 5 give CodProduto,
                // Qtdade, Inventario, Reserva, Status.
                if (Armazem.Codigo > 0)
                    campos.Add(Campos.CodArmazem);
                if (Produto.Codigo > 0)
                    campos.Add(Campos.CodProduto);
                // The quantity is always written, whatever its value.
                campos.Add(Campos.Qtdade);
                if (Inventario >= 0)
                    campos.Add(Campos.Inventario);
                if (Reserva >= 0)
                    campos.Add(Campos.Reserva);
                if (status >= 0)
                    campos.Add(Campos.Status);
            }
            catch (Exception)
            {

            }
            return campos;
        }

        /// <summary>
        /// Values in the same order and under the same conditions as GetCampos.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Armazem.Codigo > 0)
                    valores.Add(Armazem.Codigo);
                if (Produto.Codigo > 0)
                    valores.Add(Produto.Codigo);
                valores.Add(Qtdade);
                if (Inventario >= 0)
                    valores.Add(Inventario);
                if (Reserva >= 0)
                    valores.Add(Reserva);
                if (status >= 0)
                    valores.Add(status);
            }
            catch (Exception)
            {
            }
            return valores;
        }

        /// <summary>
        /// A row with a code above zero is updated instead of inserted.
        /// </summary>
        public bool Inserir()
        {
            bool executado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            // A new row always starts with zero quantity, inventory and reserve and status 1,
            // replacing anything set before the call.
            Qtdade = 0;
            Inventario = 0;
            status = 1;
            Reserva = 0;
            try
            {
                // The new code is stored in Motor.Carrega.Codigo, not in this object, which keeps
                // Codigo 0; callers needing the code read it from there.
                Motor.Carrega.Codigo = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                if (Motor.Carrega.Codigo.GetNumero() > 0)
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
        /// Writes the listed columns to the row identified by Codigo and returns the database
        /// call's result, or false on an exception.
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

        public DataTable MostrarProdutoArmazemPadrao()
        {
            DataTable dados = new DataTable();

            return dados;
        }

        /// <summary>
        /// Loads the row without related data, adds Qtdade and saves it, e.g. 10 plus 4 stores 14;
        /// a missing row (code 0 after Get) or a failed save raises InvalidOperationException to
        /// the caller.
        /// </summary>
        public static void AumetarStock(int CodStock, double Qtdade)
        {
            try
            {
                StockCentral stock = new StockCentral(CodStock).Get(0);
                stock.Qtdade = stock.Qtdade + Qtdade;
                if (stock.Codigo <= 0 || !stock.Actualizar())
                    throw new InvalidOperationException("Não foi possível actualizar o stock " + CodStock.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same steps as AumetarStock with subtraction; the result is written as is, so 3 minus 5
        /// stores -2.
        /// </summary>
        public static void DiminuirStock(int CodStock, double Qtdade)
        {
            try
            {
                StockCentral stock = new StockCentral(CodStock).Get(0);
                stock.Qtdade = stock.Qtdade - Qtdade;
                if (stock.Codigo <= 0 || !stock.Actualizar())
                    throw new InvalidOperationException("Não foi possível actualizar o stock " + CodStock.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Tabela e Campos
        /// <summary>
        /// Table name shared by Get, GetByProdutoArmazem, Inserir and Actualizar.
        /// </summary>
        public static string Tabela = Constante.Tabela.Stock;

        /// <summary>
        /// Column names taken from Constante, used to read rows in Get and to build the lists in
        /// GetCampos.
        /// </summary>
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodArmazem = Constante.Campo.CodArmazem;
            public static string CodProduto = Constante.Campo.CodProduto;
            public static string Qtdade = Constante.Campo.Qtdade;
            public static string Inventario = Constante.Campo.Inventario;
            public static string Reserva = Constante.Campo.Reserva;
            public static string Status = Constante.Campo.status;
        }
        #endregion
        #endregion
    }
}
