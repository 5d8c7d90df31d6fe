/*
 * Maps rows of the table named by Constante.Tabela.Cores_Consultas, each with a Codigo key and
 * three strings: Descricao, Fundo and Letra. AgendasHorarioPacienteCentral holds one as its
 * CorConsulta link. Get loads all three strings by key. Inserir and Actualizar write only the
 * strings that are non-empty, using the parallel lists from GetCampos and GetValores.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class CorConsultaCentral
    {
        #region Variaveis Globais

        public static string Tabela = Constante.Tabela.Cores_Consultas;
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Fundo= Constante.Campo.Fundo;
            public static string Letra = Constante.Campo.Letra;
        }
        #endregion
        #region Atributos
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Fundo { get; set; }
        public string Letra { get; set; }
        #endregion

        #region Construtor
        public CorConsultaCentral()
        {
        }

        public CorConsultaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion
        #region Metodos

        /// <summary>
        /// Reads Descricao, Fundo and Letra from the first matching row and returns this. A zero
        /// Codigo, no row or an exception returns a new empty instance.
        /// </summary>
        public CorConsultaCentral Get()
        {
            try
            {
                if (Codigo==0)
                {
                    return new CorConsultaCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count > 0)
                {
                    this.Descricao = dt.Rows[0][Campos.Descricao].ToString();
                    this.Fundo = dt.Rows[0][Campos.Fundo].ToString();
                    this.Letra = dt.Rows[0][Campos.Letra].ToString();
                    return this;
                }
                else
                {
                    return new CorConsultaCentral();
                }

            }
            catch (Exception)
            {
                return new CorConsultaCentral();
            }
        }

        /// <summary>
        /// Adds each column only when its property is non-empty, in the order Descricao, Fundo,
        /// Letra. For example, Descricao "A", an empty Fundo and Letra "B" give the columns
        /// Descricao, Letra.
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
                if (!string.IsNullOrEmpty(Fundo))
                {
                    lista.Add(Campos.Fundo);
                }
                if (!string.IsNullOrEmpty(Letra))
                {
                    lista.Add(Campos.Letra);
                }

            }
            catch (Exception)
            {
            }
            return lista;
        }

        /// <summary>
        /// Uses the same conditions and order as GetCampos, so the example above gives the values
        /// "A", "B".
        /// </summary>
        private List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {
                
                if (!string.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Descricao);
                }
                if (!string.IsNullOrEmpty(Fundo))
                {
                    lista.Add(Fundo);
                }
                if (!string.IsNullOrEmpty(Letra))
                {
                    lista.Add(Letra);
                }
            }
            catch (Exception)
            {
            }
            return lista;
        }


        /// <summary>
        /// Inserts a new row whatever Codigo holds, and the new key is not stored; updating an
        /// existing row goes through Actualizar instead.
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
        /// <summary>
        /// Updates the row with key Codigo; an empty property is left out, so the update cannot
        /// clear that column.
        /// </summary>
        public bool Actualizar()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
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
