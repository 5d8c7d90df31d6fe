/*
 * Maps a CDU code entry, a description and a number keyed by Codigo, to a database row. Get reads
 * one row by code. Inserir writes a new row from whichever text fields are filled, through
 * GetCampos and GetValores, which build matching column and value lists.
 */
using System;
using System.Collections.Generic;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class CodigoCDUCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.CodigoCDU;
     
        public int Codigo { get; set; }
        public String Descricao { get; set; }
        public String Numero { get; set; }

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Numero = NPSolucoes.Constante.Campo.Numero;
        }

        public CodigoCDUCentral()
        {
        }

        public CodigoCDUCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads the description and number for Codigo and returns this. It returns a new empty
        /// instance when Codigo is 0, no row matches or an error occurs.
        /// </summary>
        public CodigoCDUCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new CodigoCDUCentral();
                }

                var tabela = Motor.BuscarTabela_com_Criterio(CodigoCDUCentral.Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if (tabela.Rows.Count > 0)
                {
                    this.Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                    this.Numero= tabela.Rows[0][Campos.Numero].ToString();

                }
                else
                {
                    return new CodigoCDUCentral();
                }

                return this;
            }
            catch (Exception)
            {

                return new CodigoCDUCentral();
            }
        }

        /// <summary>
        /// Codigo is never written, only Descricao and Numero when they are non-empty. GetValores
        /// must use the same tests and order so each value lines up with its column.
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
                if (!string.IsNullOrEmpty(this.Numero))
                {
                    resultado.Add(Campos.Numero);
                }
            }
            catch (Exception)
            {
            }
            return resultado;
        }

        /// <summary>
        /// Mirror of GetCampos. With only Numero filled, both lists hold a single entry.
        /// </summary>
        private List<Object> GetValores()
        {
            var resultado = new List<Object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    resultado.Add(this.Descricao);
                }
                if (!string.IsNullOrEmpty(this.Numero))
                {
                    resultado.Add(this.Numero);
                }
            }
            catch (Exception)
            {
            }
            return resultado;
        }

        /// <summary>
        /// Returns whatever the connection's Insert reports, or false if it throws.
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
