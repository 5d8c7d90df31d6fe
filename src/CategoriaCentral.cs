/*
 * Maps rows of the table named by Constante.Tabela.CategoriaProcedimento, each with a Codigo key
 * and a Descricao. Get loads a row by key, and Inserir or Actualizar write one back. The write
 * calls receive parallel column and value lists from GetCampos and GetValores, which hold
 * Descricao only when it is non-empty. Gravar wraps this write path in a delegate that first looks
 * up an existing key by description.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class CategoriaCentral
    {
        #region Variaveis Globais

        public static string Tabela = Constante.Tabela.CategoriaProcedimento;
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
        public CategoriaCentral()
        {
        }

        public CategoriaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion
        #region Metodos
    
        /// <summary>
        /// Fills Descricao from the row whose Codigo matches and returns this. A zero Codigo, no
        /// row or an exception returns a new empty instance.
        /// </summary>
        public CategoriaCentral Get()
        {
            try
            {
                if (Codigo==0)
                {
                    return new CategoriaCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count > 0)
                {
                    this.Descricao = dt.Rows[0][Campos.Descricao].ToString();
                    return this;
                }
                else
                {
                    return new CategoriaCentral();
                }

            }
            catch (Exception)
            {
                return new CategoriaCentral();
            }
        }

        /// <summary>
        /// Returns an empty list when Descricao is null or empty, so the write call then receives
        /// no columns at all; GetValores applies the same test.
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
        /// Returns a delegate so a caller can store it and later run it with a description. Codigo
        /// is set from Motor.BuscarCodigoPelaDescricao for that text, so when that lookup gives a
        /// positive key, Inserir updates the existing row instead of adding another.
        /// </summary>
        public static Func<string, object> Gravar()
        {
            return delegate (string Descricao)
            {


                if (!string.IsNullOrEmpty(Descricao))
                {


                    // Motor.RetornaPar receives the outcome of Inserir together with the success
                    // text; an empty description goes straight to the error pair.
                    return Motor.RetornaPar(new CategoriaCentral { Codigo = Motor.BuscarCodigoPelaDescricao(Tabela,Descricao), Descricao = Descricao}.Inserir(), "Dados inseridos com sucesso!");
                }
                else
                {
                    return Motor.RetornaPar(false, "Erro ao inserir dados!");
                }
            }
            ;
        }

        /// <summary>
        /// A positive Codigo makes this call Actualizar. Otherwise it inserts without reading back
        /// the new key, so Codigo stays 0 after a successful insert.
        /// </summary>
        public bool Inserir()
        {
            bool result = false;
            if (Codigo > 0) {
                return Actualizar();
            }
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
        /// Updates the row with key Codigo using the lists from GetCampos and GetValores; an
        /// exception returns false.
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
