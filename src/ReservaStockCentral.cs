/*
 * Maps a stock reservation row to an object and back: a quantity and a maximum outflow for a
 * product in a unit. Get fills the fields from the row with the current Codigo and can load the
 * product. Inserir and Actualizar save through paired field and value lists. Two static queries
 * list reservations by product or by warehouse. Errors are turned into an empty instance, false or
 * an empty DataTable.
 */
using System;
using System.Collections.Generic;
using NPSolucoes;
using System.Data;

namespace SyneVo
{
    public class ReservaStockCentral
    {
        public static string Tabela = Constante.Tabela.ReservaStock;
        public int Codigo { get; set; } = 0;
        /// <summary>
        /// An int, unlike the double quantities of ProdutoUnidadeCentral, so Get converts the
        /// stored value with GetNumero.
        /// </summary>
        public int Qtdade { get; set; } = 0;
        public int SaidaMaxima { get; set; } = 0;


        public ProdutoCentral Produto = new ProdutoCentral();
        public UnidadeCentral Unidade = new UnidadeCentral();

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodProduto = Constante.Campo.CodProduto;
            public static string CodUnidade = Constante.Campo.CodUnidade;
            public static string Qtdade = Constante.Campo.Qtdade;
            /// <summary>
            /// Holds the column name Constante.Campo.SaidaMaxima despite its own name, and is the
            /// entry used for the SaidaMaxima property in Get, GetCampos and GetValores.
            /// </summary>
            public static string SaidaMinima = Constante.Campo.SaidaMaxima;
        }

        public ReservaStockCentral()
        {
        }
        public ReservaStockCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this, or a new empty instance when Codigo is 0, the row is missing or reading
        /// fails.
        /// </summary>
        public ReservaStockCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) return new ReservaStockCentral();

                DataTable Tabela = Motor.BuscarTabela_com_Criterio(ReservaStockCentral.Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (Tabela.Rows.Count <= 0) return new ReservaStockCentral();

                // Each value is turned into its string form before GetNumero converts it.
                Qtdade = Conversor.GetNumero(Tabela.Rows[0][ReservaStockCentral.Campos.Qtdade].ToString());
                SaidaMaxima = Conversor.GetNumero(Tabela.Rows[0][ReservaStockCentral.Campos.SaidaMinima].ToString());
                Produto.Codigo = Conversor.GetNumero(Tabela.Rows[0][ReservaStockCentral.Campos.CodProduto].ToString());
                Unidade.Codigo = Conversor.GetNumero(Tabela.Rows[0][ReservaStockCentral.Campos.CodUnidade].ToString());


                if (ciclos <= 0) return this;

                // Only the product is loaded, with ciclos passed on unchanged; Unidade keeps only
                // its code.
                Produto.Get(ciclos);

                return this;
            }
            catch (Exception) { return new ReservaStockCentral(); }
        }

        #region METODOS
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                // On insert only values above 0 are written; an update also writes a quantity set
                // back to 0. GetValores must keep the same order.
                if (Qtdade > 0 || Codigo > 0) Campos.Add(ReservaStockCentral.Campos.Qtdade);
                if (SaidaMaxima > 0 || Codigo > 0) Campos.Add(ReservaStockCentral.Campos.SaidaMinima);
                if (Produto.Codigo > 0) Campos.Add(ReservaStockCentral.Campos.CodProduto);
                if (Unidade.Codigo > 0) Campos.Add(ReservaStockCentral.Campos.CodUnidade);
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
                // Example: Codigo 4, Qtdade 0, SaidaMaxima 3, Produto 9 and Unidade 0 give Qtdade,
                // the SaidaMaxima column and CodProduto with the values 0, 3, 9. With Codigo 0,
                // the same object gives only the SaidaMaxima column and CodProduto, with 3 and 9.
                if (Qtdade > 0 || Codigo > 0) Valores.Add(Qtdade);
                if (SaidaMaxima > 0 || Codigo > 0) Valores.Add(SaidaMaxima);
                if (Produto.Codigo > 0) Valores.Add(Produto.Codigo);
                if (Unidade.Codigo > 0) Valores.Add(Unidade.Codigo);
            }
            catch (Exception)
            { }
            return Valores;
        }
        public bool Inserir()
        {
            bool insert = false;

            // On the insert path Codigo is 0, so a Qtdade or SaidaMaxima of 0 is left out of the
            // row.
            if (Codigo > 0) return Actualizar();
            try
            {
                insert = Motor.Conexao.Insert(Tabela: Tabela, Campos: GetCampos(), Valores: GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return insert;
        }
        public bool Actualizar()
        {
            bool actualizado = false;
            try
            {
                actualizado = Motor.Conexao.Update(Tabela: Tabela, Campos: GetCampos(), Valores: GetValores(), Codigo: Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return actualizado;
        }

        #endregion

        #region METODOS STATICOS

        /// <summary>
        /// Lists the reservations of product Cod with the product description. The inner join drops
        /// reservations that have no matching Produtos row.
        /// </summary>
        public static DataTable BuscarReservaStock(int Cod)
        {
            DataTable dt = new DataTable();

            try
            {
                string Comando = "select ReservaStock.codigo, Produtos.descricao, Qtdade, SaidaMaxima from ReservaStock";
                Comando += " join Produtos on Produtos.codigo = ReservaStock.CodProduto ";
                Comando += " Where CodProduto =" + Cod;
                dt = (DataTable)Motor.Conexao.Select(Comando);


            }
            catch (Exception)
            {
            }

            return dt;
        }
        public static DataTable BuscarReservaStockArmazem(int Cod)
        {
            DataTable dt = new DataTable();

            try
            {
                string Comando = "select distinct ReservaStock.codigo, Produtos.descricao, ReservaStock.Qtdade, SaidaMaxima from ReservaStock";
                Comando += " join Produtos on Produtos.codigo = ReservaStock.CodProduto ";
                // Joining stock per product can repeat a reservation once for each stock row of
                // that product in the warehouse; distinct keeps one row per reservation.
                Comando += " join stock on Produtos.codigo = stock.CodProduto ";
                // Cod is a warehouse code. A reservation is listed when its product has any stock
                // row in that warehouse, whatever unit the reservation uses.
                Comando += " Where stock.CodArmazem =" + Cod;
                dt = (DataTable)Motor.Conexao.Select(Comando);


            }
            catch (Exception)
            {
            }

            return dt;
        }

        #endregion

    }


}
