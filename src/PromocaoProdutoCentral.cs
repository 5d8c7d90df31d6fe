/*
 * Links one promotion to one product. The object holds its own Codigo plus the two linked codes,
 * loads both linked objects on request, and saves through paired field and value lists. Two static
 * helpers list the products of a promotion and check whether a product is already linked to it.
 */
using System;
using System.Collections.Generic;
using NPSolucoes;
using System.Data;

namespace SyneVo
{
    public class PromocaoProdutoCentral
    {
        public static string Tabela = Constante.Tabela.PromocaoProduto;
        public int Codigo { get; set; } = 0;


        //Promocao
        public PromocaoCentral Promocao = new PromocaoCentral();

        //Produto
        public ProdutoCentral Produto = new ProdutoCentral();
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodPromocao = Constante.Campo.CodPromocao;
            public static string CodProduto = Constante.Campo.CodProduto;

        }

        public PromocaoProdutoCentral()
        {
        }
        public PromocaoProdutoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this with both linked codes set. When Codigo is 0, no row exists or reading
        /// fails, it returns a new empty instance.
        /// </summary>
        public PromocaoProdutoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) return new PromocaoProdutoCentral();
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PromocaoProdutoCentral.Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (Tabela.Rows.Count <= 0) return new PromocaoProdutoCentral();


                Promocao.Codigo = Conversor.GetNumero(Tabela.Rows[0][PromocaoProdutoCentral.Campos.CodPromocao]);
                Produto.Codigo = Conversor.GetNumero(Tabela.Rows[0][PromocaoProdutoCentral.Campos.CodProduto]);


                if (ciclos <= 0) return this;

                if (ciclos > 0)
                {
                    // The depth is lowered before recursing, so each level loads one level less.
                    // Example: ciclos 1 calls Produto.Get(0) and Promocao.Get(0), and the
                    // promotion then fills its own columns but not its type.
                    ciclos--;

                    Produto.Get(ciclos); Promocao.Get(ciclos);
                }

                return this;
            }
            catch (Exception) { return new PromocaoProdutoCentral(); }
        }
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                // Each code is written only when above 0, so with both codes at 0 the lists are
                // empty.
                if (Promocao.Codigo > 0) Campos.Add(PromocaoProdutoCentral.Campos.CodPromocao);
                if (Produto.Codigo > 0) Campos.Add(PromocaoProdutoCentral.Campos.CodProduto);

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
                if (Promocao.Codigo > 0) Valores.Add(Promocao.Codigo);
                if (Produto.Codigo > 0) Valores.Add(Produto.Codigo);
            }
            catch (Exception)
            { }
            return Valores;
        }
        public bool Inserir()
        {
            bool insert = false;

            // Unlike the product–unit and promotion classes, no status is set before inserting.
            if (Codigo > 0) return Actualizar();
            try
            {
                insert = Motor.Conexao.Insert(Tabela: Tabela, Campos: this.GetCampos(), Valores: this.GetValores());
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
                actualizado = Motor.Conexao.Update(Tabela: Tabela, Campos: this.GetCampos(), Valores: this.GetValores(), Codigo: this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return actualizado;
        }

        //Metodo estatico para mostrar para produto associado a PROMOCAO

        public static DataTable MostarProdutoPromocao(int CodPromocao)
        {
            DataTable Tabela = new DataTable();

            try
            {
                // Returns the link code and product description for each product of CodPromocao.
                // The link code is the value the constructor and Get take.
                string Comando = "select Promocaoproduto.codigo, Produtos.descricao from promocaoproduto";
                Comando = Comando + " join produtos on promocaoproduto.codproduto = produtos.codigo where promocaoproduto.codpromocao =" + CodPromocao;
                Tabela = (DataTable)Motor.Conexao.Select(Comando);
            }
            catch (Exception)
            {
            }

            return Tabela;
        }

        //verificar se o produto ja existe na promocao
        public static bool VerificarExistencia(int CodPromocao, int CodProduto)
        {
            bool Existe = false;

            try
            {
                // True when a link row for this promotion and product already exists. It returns
                // false both when there is none and when the query fails.
                string criterio = "codpromocao=" + CodPromocao + " and codproduto=" + CodProduto;
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PromocaoProdutoCentral.Tabela, criterio);
                if (Tabela.Rows.Count > 0)
                {
                    Existe = true;
                }
            }
            catch (Exception)
            {

            }

            return Existe;

        }

    }


}
