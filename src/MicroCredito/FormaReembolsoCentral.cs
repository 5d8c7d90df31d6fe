/*
 * Maps rows of the FormaReembolso table, each a key and a description, to objects. Get reads one
 * row by Codigo, Inserir and Actualizar write the description through Motor.Conexao, and
 * BuscaForma lists every row.
 */
namespace SyneVo.MicroCredito
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using NPSolucoes;
    using NPSolucoes.Constante;

    public class FormaReembolsoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public class Campos
        {
            public Campos()
            {

            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }

        public FormaReembolsoCentral()
        {

        }

        public FormaReembolsoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Takes no ciclos, as nothing is linked to load. Returns this with Descricao set, or a new
        /// empty instance when Codigo is 0, no row matches or anything throws.
        /// </summary>
        public FormaReembolsoCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new FormaReembolsoCentral();
                }

                DataTable _Tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (_Tabela.Rows.Count <= 0)
                {
                    return new FormaReembolsoCentral();
                }

                // The cell is read with ToString rather than through Conversor, so a DBNull cell
                // becomes an empty string.
                this.Descricao = _Tabela.Rows[0][Campos.Descricao].ToString();

                return this;

            }
            catch (Exception)
            {
                return new FormaReembolsoCentral();
            }
        }

        /// <summary>
        /// Descricao is the only writable column; when it is null or empty, both lists are empty
        /// and Insert or Update receive nothing to write.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(Campos.Descricao);
                }


            }
            catch (Exception)
            {

            }

            return Lista;
        }

        private List<Object> GetValores()
        {
            List<Object> Valores = new List<Object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }
            }
            catch (Exception)
            {

            }
            return Valores;
        }

        /// <summary>
        /// A positive Codigo routes to Actualizar. Otherwise Insert returns only success, and
        /// Codigo is left unchanged.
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
        /// Declared below the methods that use it; as a static field, it is set before any of them
        /// can run.
        /// </summary>
        public static string Tabela = Constante.Tabela.FormaReembolso;

        /// <summary>
        /// Returns all rows of the table, or the empty DataTable created at the start if the query
        /// throws.
        /// </summary>
        public static DataTable BuscaForma()
        {
            DataTable tabela = new DataTable();

            try
            {
                string sql = @"select * from formareembolso";
                tabela = Motor.Conexao.Select(sql);

            }
            catch
            {

            }

            return tabela;
        }
    }
}
