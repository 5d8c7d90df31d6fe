/*
 * Maps room-type rows, just a code and a description, on the local connection, and also offers two
 * product listing queries. Gravar returns a delegate that saves by description: it looks up the
 * code for that text, then Inserir inserts when the code is 0 and updates otherwise, and the
 * result is wrapped with a message by Motor.RetornaPar. Get loads the description for a known
 * code.
 */
using System;
using NPSolucoes;
using System.Data;
using NPSolucoes.Constante;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyneVo
{
    public class TipoQuartoCentral
    {

        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Campo.Codigo;
            public static string Descricao = Campo.Descricao;
        }

        public static string Tabela = NPSolucoes.Constante.Tabela.TipoQuarto;
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public TipoQuartoCentral()
        {

        }
        public TipoQuartoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }


        /// <summary>
        /// Returns this with its description filled, or a new blank object when Codigo is 0, no row
        /// matches or anything throws.
        /// </summary>
        public TipoQuartoCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new TipoQuartoCentral();
                }

                DataTable linha = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo);

                if (linha.Rows.Count <= 0)
                {
                    return new TipoQuartoCentral();
                }
                this.Descricao = linha.Rows[0][Campos.Descricao].ToString();

                return this;

            }
            catch (Exception)
            {
                return new TipoQuartoCentral();
            }
        }

        /// <summary>
        /// Only the description column is ever written, so an empty description gives empty column
        /// and value lists.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Campos.Descricao);
                }
            }
            catch (Exception) { }
            return lista;
        }

        private List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Descricao);
                }
            }
            catch (Exception) { }
            return lista;
        }


        /// <summary>
        /// Because the code comes from a lookup by description, saving a description already stored
        /// updates that row instead of adding a duplicate. An empty description returns false with
        /// an error message without touching the database; otherwise the success message is paired
        /// with whatever Inserir returns, even false.
        /// </summary>
        public static Func<string, object> Gravar()
        {
            return new Func<string, object>((Descricao) =>
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    int Codigo = Motor.BuscarCodigoPelaDescricao(Tabela, Descricao);
                    TipoQuartoCentral T = new TipoQuartoCentral() { Codigo = Codigo, Descricao = Descricao };
                    return Motor.RetornaPar(T.Inserir(), "Dados inseridos com sucesso!");
                }
                else
                {
                    return Motor.RetornaPar(false, "Erro ao inserir dados!");
                }
            });
        }

        /// <summary>
        /// A positive Codigo routes to Actualizar, so this one method covers both insert and
        /// update.
        /// </summary>
        public bool Inserir()
        {
            bool retorno = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                retorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception) { return false; }
            return retorno;
        }

        public bool Actualizar()
        {
            bool retorno = false;
            try
            {
                retorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception) { return false; }
            return retorno;
        }


        /// <summary>
        /// Families having at least one product stocked in a warehouse of the current company; the
        /// GROUP BY keeps one row per family when several products or stocks match.
        /// </summary>
        public static DataTable MostrarFamiliaEmpresa()
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "select familia.codigo, familia.descricao from familia join produtos on produtos.codfamilia=familia.codigo";
                sql += " join stock on stock.codproduto = produtos.codigo join Armazem on armazem.codigo = stock.codarmazem where armazem.codempresa = " + Motor.Empresa.Codigo;
                sql += " group by familia.codigo, familia.descricao";
                tabela = Motor.Conexao.Select(sql);

            }
            catch (Exception) { }
            return tabela;
        }

        /// <summary>
        /// Every product of the family, with no company filter.
        /// </summary>
        public static DataTable MostrarProdutosFamila(int CodFamilia)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "SELECT*from produtos where codfamilia=" + CodFamilia;
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception) { }
            return tabela;
        }

    }
}
