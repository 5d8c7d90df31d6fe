/*
 * Maps rows of the ProdutosNed table, each a description plus three numbers, to objects and writes
 * them back through Motor.Conexao. Get loads one row by Codigo, Inserir and Actualizar send the
 * lists from GetCampos and GetValores, and BuscaOperacao returns the whole table. Unlike the other
 * classes here, the three numeric members are written whenever they are not negative, so a zero is
 * saved too.
 */
namespace SyneVo.LorbeRia
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using NPSolucoes;
    using NPSolucoes.Constante;

    public class ProdutosNedCentral
    {

        public static string Tabela = Constante.Tabela.ProdutosNed;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public double Juros { get; set; }
        public double Processamento { get; set; }
        /// <summary>
        /// Read from and written to the column named by Campos.Imprevissibilidade, which takes its
        /// value from Constante.Campo.Imprevidibilidade.
        /// </summary>
        public double Imprevissibilidade { get; set; }

        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Juros = Constante.Campo.Juros;
            public static string Processamento = Constante.Campo.Processamento;
            public static string Imprevissibilidade = Constante.Campo.Imprevidibilidade;
        }

        public ProdutosNedCentral()
        {

        }

        public ProdutosNedCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Ciclos is not used here, as this object has no linked members. Returns this instance
        /// filled, or a new empty instance when Codigo is 0, no row matches or anything throws.
        /// </summary>
        public ProdutosNedCentral Get(int Ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new ProdutosNedCentral();
                }

                DataTable _Tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (_Tabela.Rows.Count <= 0)
                {
                    return new ProdutosNedCentral();
                }

                this.Descricao = NPSolucoes.Conversor.GetString(_Tabela.Rows[0][Campos.Descricao]);
                this.Juros = NPSolucoes.Conversor.GetDouble(_Tabela.Rows[0][Campos.Juros]);
                this.Processamento = NPSolucoes.Conversor.GetDouble(_Tabela.Rows[0][Campos.Processamento]);
                this.Imprevissibilidade = NPSolucoes.Conversor.GetDouble(_Tabela.Rows[0][Campos.Imprevissibilidade]);

                return this;

            }
            catch (Exception)
            {
                return new ProdutosNedCentral();
            }
        }

        /// <summary>
        /// Each double is included when it is 0 or more. So a fresh instance with only Descricao
        /// set writes Descricao plus Juros, Processamento and Imprevissibilidade, each as 0.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();

            try
            {
                // A null or empty description is left out rather than written as blank.
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(Campos.Descricao);
                }

                if (Juros >= 0)
                {
                    Lista.Add(Campos.Juros);
                }

                if (Processamento >= 0)
                {
                    Lista.Add(Campos.Processamento);
                }

                if (Imprevissibilidade >= 0)
                {
                    Lista.Add(Campos.Imprevissibilidade);
                }

            }
            catch (Exception)
            {

            }

            return Lista;
        }

        /// <summary>
        /// Must mirror GetCampos condition for condition, because the lists are matched by
        /// position.
        /// </summary>
        private List<Object> GetValores()
        {
            List<Object> Valores = new List<Object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }

                if (Juros >= 0)
                {
                    Valores.Add(Juros);
                }

                if (Processamento >= 0)
                {
                    Valores.Add(Processamento);
                }

                if (Imprevissibilidade >= 0)
                {
                    Valores.Add(Imprevissibilidade);
                }

            }
            catch (Exception)
            {

            }
            return Valores;
        }

        /// <summary>
        /// A positive Codigo turns the call into an update. Insert returns only success, so the new
        /// key is not stored in Codigo.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;

            if (Codigo > 0)
            {
                return Actualizar();
            }

            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }

            return Resultado;
        }

        public bool Actualizar()
        {
            bool Resultado = false;

            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception)
            {
                return false;
            }

            return Resultado;
        }

        /// <summary>
        /// Returns every row and column of the table, or an empty DataTable if the query throws.
        /// </summary>
        public static DataTable BuscaOperacao()
        {
            DataTable tabela = new DataTable();

            try
            {
                string sql = @"select * from ProdutosNed;";
                tabela = Motor.Conexao.Select(sql);

            }
            catch
            {

            }

            return tabela;
        }
    }
}
