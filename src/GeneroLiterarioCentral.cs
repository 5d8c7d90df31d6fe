/*
 * Maps a literary genre, a single description keyed by Codigo, to a database row. Get reads one
 * row by code. Inserir adds a row from the description, using GetCampos and GetValores to build
 * matching column and value lists.
 */
using System;
using System.Collections.Generic;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class GeneroLiterarioCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.GeneroLiterarios;
     
        public int Codigo { get; set; }
        public String Descricao { get; set; }

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public GeneroLiterarioCentral()
        {
        }

        public GeneroLiterarioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills Descricao for Codigo and returns this. It returns a new empty instance when Codigo
        /// is 0, the row is missing or the query throws.
        /// </summary>
        public GeneroLiterarioCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new GeneroLiterarioCentral();
                }

                var tabela = Motor.BuscarTabela_com_Criterio(GeneroLiterarioCentral.Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if (tabela.Rows.Count > 0)
                {
                    this.Descricao = tabela.Rows[0][Campos.Descricao].ToString();

                }
                else
                {
                    return new GeneroLiterarioCentral();
                }

                return this;
            }
            catch (Exception)
            {

                return new GeneroLiterarioCentral();
            }
        }

        /// <summary>
        /// Codigo is never written. An empty or null description gives an empty list, so the insert
        /// gets no columns.
        /// </summary>
        private List<String> GetCampos()
        {
            var resultado = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    resultado.Add(Campos.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return resultado;
        }

        private List<Object> GetValores()
        {
            var resultado = new List<Object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    resultado.Add(this.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return resultado;
        }

        /// <summary>
        /// Returns the result reported by the connection's Insert, or false on an exception.
        /// </summary>
        public bool Inserir()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }
    }
}
