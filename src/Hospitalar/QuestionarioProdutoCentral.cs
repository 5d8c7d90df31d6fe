/*
 * Maps one link row between a product and an analysis question, carrying a reference value, a text
 * Um and an Estado flag. Get reads the row and, for a positive ciclos, loads the linked
 * ProdutoCentral and QuestionarioAnaliseCentral. Inserir forces Estado to 1 and inserts, or
 * updates when Codigo is set, and EliminarPorQuestionario removes rows by the product–question
 * pair. GetCampos and GetValores apply the same tests in the same order so columns and values stay
 * paired. Two static queries list the questions linked to a product and all product links with
 * their product description.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using NPSolucoes;

namespace SyneVo.Hospitalar
{
    public class QuestionarioProdutoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.QuestionarioProduto;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodProduto = NPSolucoes.Constante.Campo.CodProduto;
            public static string CodQuestionario = NPSolucoes.Constante.Campo.CodQuestionario;
            public static string Estado = NPSolucoes.Constante.Campo.Estado;
            public static string ValorReferencia = NPSolucoes.Constante.Campo.ValorReferencia;
            public static string Um = NPSolucoes.Constante.Campo.Um;



        }
        public int Codigo { get; set; }
        public ProdutoCentral Produto = new ProdutoCentral();
        /// <summary>
        /// The question side is a QuestionarioAnaliseCentral, so Get loads the question from that
        /// type's table.
        /// </summary>
        public QuestionarioAnaliseCentral Questionario = new QuestionarioAnaliseCentral();
        public string ValorReferencia { get; set; }
        public string Um { get; set; }
        /// <summary>
        /// 1= activo, 0=desabilitado
        /// </summary>
        public int Estado { get; set; }

        public QuestionarioProdutoCentral() { }


        public QuestionarioProdutoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Codigo 0, a missing row or any exception, including one from the linked loads, returns a
        /// new empty instance instead of this.
        /// </summary>
        public QuestionarioProdutoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                    return new QuestionarioProdutoCentral();

                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (tabela.Rows.Count <= 0)
                    return new QuestionarioProdutoCentral();

                Produto.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodProduto]);
                Questionario.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodQuestionario]);
                this.Estado = Conversor.GetNumero(tabela.Rows[0][Campos.Estado]);
                // ToString turns a DBNull cell into an empty string, which GetCampos then leaves
                // out of later saves.
                this.ValorReferencia = tabela.Rows[0][Campos.ValorReferencia].ToString();
                this.Um = tabela.Rows[0][Campos.Um].ToString();


                if (ciclos <= 0)
                    return this;

                // Both linked objects receive ciclos unchanged.
                if (ciclos > 0)
                {
                    Produto.Get(ciclos);
                    Questionario.Get(ciclos);
                }
                return this;
            }
            catch (Exception)
            {
                return new QuestionarioProdutoCentral();
            }
        }
        /// <summary>
        /// Zero codes and empty texts are skipped, so an update cannot clear them. Example:
        /// Produto.Codigo 7, Questionario.Codigo 0, Estado 1, ValorReferencia "10-20" and Um empty
        /// give columns [CodProduto, Estado, ValorReferencia] and values [7, 1, "10-20"].
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (this.Produto.Codigo > 0)
                    Campos.Add(QuestionarioProdutoCentral.Campos.CodProduto);
                if (this.Questionario.Codigo > 0)
                    Campos.Add(QuestionarioProdutoCentral.Campos.CodQuestionario);
                if (this.Estado >= 0)
                    Campos.Add(QuestionarioProdutoCentral.Campos.Estado);
                if (!string.IsNullOrEmpty(this.ValorReferencia))
                    Campos.Add(QuestionarioProdutoCentral.Campos.ValorReferencia);
                if (!string.IsNullOrEmpty(this.Um))
                    Campos.Add(QuestionarioProdutoCentral.Campos.Um);
            }
            catch (Exception) { }

            return Campos;
        }

        List<object> GetValores()
        {
            List<object> Campos = new List<object>();

            try
            {
                if (Produto.Codigo > 0)
                    Campos.Add(this.Produto.Codigo);
                if (this.Questionario.Codigo > 0)
                    Campos.Add(this.Questionario.Codigo);
                if (this.Estado >= 0)
                    Campos.Add(this.Estado);

                if (!string.IsNullOrEmpty(this.ValorReferencia))
                    Campos.Add(this.ValorReferencia);
                if (!string.IsNullOrEmpty(this.Um))
                    Campos.Add(this.Um);
            }
            catch (Exception) { }

            return Campos;
        }

        public int Inserir()
        {
            int retorno = 0;

            if (this.Codigo > 0)
                return Actualizar();
            // New links always start active (1), overriding the caller's Estado.
            this.Estado = 1;
            try
            {
                retorno = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = retorno;
            }
            catch (Exception ex)
            {
                // An insert failure is shown to the user with the exception message, and the
                // method returns 0.
                MessageBox.Show("erro " + ex.Message);
                return 0;
            }

            return retorno;
        }

        public int Actualizar()
        {
            int retorno = 0;

            try
            {
                // The Update result is converted to a number, and a positive one becomes this
                // record's Codigo; otherwise the converted value is returned.
                retorno = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (retorno > 0)
                    retorno = this.Codigo;
            }
            catch (Exception)
            {

                return 0;
            }

            return retorno;
        }

        /// <summary>
        /// Deletes all rows pairing this question with this product, whatever their Codigo. Both
        /// codes are read from the linked objects, so those must be set first. An exception returns
        /// false.
        /// </summary>
        public bool EliminarPorQuestionario()
        {
            bool resultado = false;

            try
            {
                resultado = Motor.Conexao.Delete(Tabela, Campos.CodQuestionario + "=" + this.Questionario.Codigo.ToString() + " and " + Campos.CodProduto + "=" + this.Produto.Codigo.ToString());
            }
            catch (Exception)
            {
                return false;
            }


            return resultado;
        }

        /// <summary>
        /// Lists the questions linked to product CodProdutos. The Codigo column is the
        /// QuestionarioProduto link code, so it can be given to this class's constructor. Grouping
        /// over every selected column removes duplicate rows.
        /// </summary>
        public static DataTable BuscarQuestionatioProdutos(int CodProdutos)
        {
            DataTable dt = new DataTable();
            try
            {
                string SQL = string.Format("  select QuestionarioProduto.Codigo, Questionario.Descricao, Questionario.TipoResposta, Questionario.Estado\r\n" +
                                "from Questionario\r\n" +
                                "join QuestionarioProduto on QuestionarioProduto.CodQuestionario = Questionario.Codigo \r\n" +
                                "where QuestionarioProduto.CodProduto = {0}\r\n" +
                                "group by TipoResposta,QuestionarioProduto.Codigo, Questionario.Descricao, Questionario.Estado;", CodProdutos);


                dt = (DataTable)Motor.Conexao.Select(SQL);

            }
            catch
            {

            }

            return dt;
        }

        /// <summary>
        /// Lists every product link with its product description, without any filter; an empty
        /// table is returned on failure.
        /// </summary>
        public static DataTable BuscarAnalises()
        {
            DataTable dt = new DataTable();

            try
            {
                string SQL = "select QuestionarioProduto.Codigo, Produtos.Descricao from QuestionarioProduto join Produtos on Produtos.Codigo = QuestionarioProduto.CodProduto";
                dt = (DataTable)Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {

            }
            return dt;
        }

    }

}
