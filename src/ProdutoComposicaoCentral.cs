/*
 * Stores the link between a product and one of its component products with the quantity used, one
 * row per pair. Get loads a link by key, and GetCampos and GetValores feed Inserir or Actualizar.
 * The static helpers list a product's components, test whether a pair exists, sum component cost
 * from stock entries and check that a warehouse's stock covers each component quantity. Errors
 * usually return false, 0 or an empty table, but VerificarProdutoComposto returns true after an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class ProdutoComposicaoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ProdutoComposicao;
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodProduto = NPSolucoes.Constante.Campo.CodProduto;
            public static string CodProdutoComposto = NPSolucoes.Constante.Campo.CodProdutoComposto;
            public static string Qtdade = NPSolucoes.Constante.Campo.Qtdade;
        }

        public int Codigo { get; set; }
        public double Qtdade { get; set; }
        public int CodProdutoComposto { get; set; }
        /// <summary>
        /// The product being composed (CodProduto column); CodProdutoComposto holds the component's
        /// code, as the queries below read it.
        /// </summary>
        public ProdutoCentral Produto = new ProdutoCentral();
        public ProdutoComposicaoCentral()
        {

        }
        public ProdutoComposicaoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Same pattern as ProdutoCentral.Get: code 0, no row or an error return a new empty
        /// object, and ciclos above zero also loads Produto with the same depth.
        /// </summary>
        public ProdutoComposicaoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new ProdutoComposicaoCentral();
                DataTable Dt_ProdutoComposicao = Motor.BuscarTabela_com_Criterio(ProdutoComposicaoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo);
                if (Dt_ProdutoComposicao.Rows.Count <= 0)
                    return new ProdutoComposicaoCentral();
                else
                {

                    this.Produto.Codigo = NPSolucoes.Conversor.GetNumero(Dt_ProdutoComposicao.Rows[0][ProdutoComposicaoCentral.Campos.CodProduto]);
                    this.CodProdutoComposto = NPSolucoes.Conversor.GetNumero(Dt_ProdutoComposicao.Rows[0][ProdutoComposicaoCentral.Campos.CodProdutoComposto]);
                    this.Qtdade = NPSolucoes.Conversor.GetDouble(Dt_ProdutoComposicao.Rows[0][ProdutoComposicaoCentral.Campos.Qtdade]);

                    if (ciclos <= 0)
                        return this;
                    else
                    {
                        this.Produto.Get(ciclos);
                    }
                }

                return this;
            }
            catch (Exception)
            {
                return new ProdutoComposicaoCentral();
            }


        }
        /// <summary>
        /// Parallel to GetValores by position. Product codes are written only when above 0, and
        /// Qtdade when 0 or more, which includes the default 0.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (this.Produto.Codigo > 0)
                    Campos.Add(ProdutoComposicaoCentral.Campos.CodProduto);
                if (this.CodProdutoComposto > 0)
                    Campos.Add(ProdutoComposicaoCentral.Campos.CodProdutoComposto);
                if (this.Qtdade >= 0)
                    Campos.Add(ProdutoComposicaoCentral.Campos.Qtdade);

            }
            catch (Exception)
            { }
            return Campos;
        }
        List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (this.Produto.Codigo > 0)
                    Valores.Add(this.Produto.Codigo);
                if (this.CodProdutoComposto > 0)
                    Valores.Add(this.CodProdutoComposto);
                if (this.Qtdade >= 0)
                    Valores.Add(this.Qtdade);

            }
            catch (Exception)
            { }
            return Valores;
        }
        /// <summary>
        /// The new key is not read back into Codigo, so calling Inserir twice on the same object
        /// inserts two rows; Existe can test the pair first.
        /// </summary>
        public bool Inserir()
        {
            bool id = false;
            if (Codigo > 0)
                return Actualizar();
            try
            {
                id = Motor.Conexao.Insert(ProdutoComposicaoCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return id;
        }
        public bool Actualizar()
        {
            bool rs = false;
            try
            {
                rs = Motor.Conexao.Update(ProdutoComposicaoCentral.Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return rs;
        }
        /// <summary>
        /// True when a row links codProduto to the component CodProdutoComposicao; errors give
        /// false.
        /// </summary>
        public static bool Existe(int codProduto,int CodProdutoComposicao)
        {
            bool RetornarDados = false;
            try
            {
                string sql = "select* from ProdutoComposicao where CodProduto="+ codProduto + " and codprodutocomposto ="+ CodProdutoComposicao;
                
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    RetornarDados = true;

                }

            }
            catch (Exception)
            { }
            return RetornarDados;
        }
        /// <summary>
        /// All columns of the component rows of a product; VerificarProdutoComposto reads
        /// CodProdutoComposto and Qtdade from it.
        /// </summary>
        public static DataTable BuscarProdutoComposto(int CodProduto)
        {
            DataTable RetornarDados = new DataTable();
            try
            {
                 string sql = "select* from ProdutoComposicao where CodProduto="+ CodProduto;
                
                RetornarDados = (DataTable)Motor.Conexao.Select(sql);
                

            }
            catch (Exception)
            { }
            return RetornarDados;
        }
        /// <summary>
        /// Sums the unit cost of each component from its stock entry times the component quantity
        /// in the link. The cost is divided by the unit's quantity when the entry's unit is not the
        /// base unit (code 1). Example: 1 of Custo 12 with a unit of 6 adds 2.
        /// </summary>
        public static double GetTotalCusto(int CodProduto)
        {
            double rs = 0;
            DataTable Dt_Dados = new DataTable();
            try
            {
                string sql = "select CodProdutoComposto, Qtdade from ProdutoComposicao where CodProduto="+ CodProduto;
                
                Dt_Dados = (DataTable)Motor.Conexao.Select(sql);
                for (int i = 0; i < Dt_Dados.Rows.Count; i++)
                {
                    StockEntradaCentral sentrada = StockEntradaCentral.GetByProduto(NPSolucoes.Conversor.GetNumero(Dt_Dados.Rows[i][0]));
                    // A unit quantity of 0 makes the division give infinity, or NaN when Custo is
                    // also 0, and that value flows into the sum.
                    if (sentrada.ProdutoUnidade.Unidade.Codigo != 1)
                        rs = rs + NPSolucoes.Conversor.GetDouble(Dt_Dados.Rows[i][1]) * (sentrada.Custo / sentrada.ProdutoUnidade.Qtdade);
                    else
                        rs = rs + NPSolucoes.Conversor.GetDouble(Dt_Dados.Rows[i][1]) * (sentrada.Custo);
                }
              
            }
            catch (Exception)
            { }
            return rs;
        }
        /// <summary>
        /// Returns false as soon as a component lacks a single unit row or has less stock in
        /// CodArmazem than needed. A product with no components returns true, and so does any
        /// exception, because rs starts true.
        /// </summary>
        public static bool VerificarProdutoComposto(int CodProduto, int CodArmazem)
        {
            bool rs = true;
            try
            {
                DataTable Dt_Dados = BuscarProdutoComposto(CodProduto);
               
                for (int i = 0; i < Dt_Dados.Rows.Count; i++)
                {
                    int CodProdUnidade = 0;
                    DataTable Dt_ProdutoUnidade = ProdutoUnidadeCentral.GetByProduto(NPSolucoes.Conversor.GetNumero(Dt_Dados.Rows[i][ProdutoComposicaoCentral.Campos.CodProdutoComposto]));
                    if (Dt_ProdutoUnidade.Rows.Count == 0)
                        return false;

                    // Only exactly one unit row selects a unit; two or more leave CodProdUnidade
                    // at 0, which fails the next check.
                    if (Dt_ProdutoUnidade.Rows.Count == 1)
                        CodProdUnidade = NPSolucoes.Conversor.GetNumero(Dt_ProdutoUnidade.Rows[0][0]);
                    
                    if (CodProdUnidade == 0)
                        return false;

                    //'------------------------------------------verificar Unidade  base do produto
                    ProdutoUnidadeCentral punidade = new ProdutoUnidadeCentral(CodProdUnidade).Get(1);
                    StockCentral stock = new StockCentral(StockCentral.GetByProdutoArmazem(NPSolucoes.Conversor.GetNumero(Dt_Dados.Rows[i][ProdutoComposicaoCentral.Campos.CodProdutoComposto]), CodArmazem)).Get(1);
                    double QtdadeTotal = NPSolucoes.Conversor.GetDouble(Dt_Dados.Rows[i][ProdutoComposicaoCentral.Campos.Qtdade]);
                    
                    // The link quantity is first converted by
                    // Motor.AdicionarQuantidadeUnidadeSaida using the component's unit code; stock
                    // below that figure fails the check.
                    if (stock.Qtdade < Motor.AdicionarQuantidadeUnidadeSaida(punidade.Codigo, QtdadeTotal))
                        return false;
                }


            }
            catch (Exception)
            {
            }
            return rs;
        }
        public static void DevolverStockComposto(int CodProduto)
        { }
    }
}
