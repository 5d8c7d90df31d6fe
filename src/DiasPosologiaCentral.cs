/*
 * Maps rows of the table named by Constante.Tabela.DiasPosologia, each with a Codigo key and a
 * Descricao. Get loads a row by key. Inserir adds a row through the parallel lists from GetCampos
 * and GetValores, which contain Descricao only when it is non-empty.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class DiasPosologiaCentral
    {
        #region Variaveis Globais

        public static string Tabela = Constante.Tabela.DiasPosologia;
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }
        #endregion
        #region Atributos
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        #endregion

        #region Construtor
        public DiasPosologiaCentral()
        {
        }

        public DiasPosologiaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion
        #region Metodos
    
        /// <summary>
        /// Fills Descricao from the matching row and returns this. A zero Codigo, no row or an
        /// exception returns a new empty instance.
        /// </summary>
        public DiasPosologiaCentral Get()
        {
            try
            {
                if (Codigo==0)
                {
                    return new DiasPosologiaCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count > 0)
                {
                    this.Descricao = dt.Rows[0][Campos.Descricao].ToString();
                    return this;
                }
                else
                {
                    return new DiasPosologiaCentral();
                }

            }
            catch (Exception)
            {
                return new DiasPosologiaCentral();
            }
        }

        /// <summary>
        /// Column list for Inserir. It must match GetValores in order and in its condition, and it
        /// is empty when Descricao is null or empty.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                
                if (!string.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Campos.Descricao);
                }

            }
            catch (Exception)
            {
            }
            return lista;
        }

        private List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {
                
                if (!string.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Descricao);
                }
            }
            catch (Exception)
            {
            }
            return lista;
        }


        /// <summary>
        /// Inserts a new row whatever Codigo holds and does not store the new key. It returns the
        /// result of Insert, or false if Insert throws.
        /// </summary>
        public bool Inserir()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }
        #endregion
    }
}
