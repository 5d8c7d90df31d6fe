/*
 * Maps one invoice-model row, made of a Codigo key and a Descricao, to an object and back. Get
 * fills Descricao by Codigo. Inserir and Actualizar send the paired lists from GetCampos and
 * GetValores. Errors come back as a blank object or false.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Sistema
{
    public class ModeloFaturaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ModeloFatura;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;

        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public ModeloFaturaCentral()
        {
        }
        public ModeloFaturaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// A Codigo of 0, no matching row or any exception returns a new blank instance; otherwise
        /// this gets the row's Descricao and is returned.
        /// </summary>
        public ModeloFaturaCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new ModeloFaturaCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Campos.Codigo + " =" + this.Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new ModeloFaturaCentral();
                }

                this.Descricao = tabela.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new ModeloFaturaCentral();
            }
        }

        /// <summary>
        /// Descricao is the only writable column, and it is omitted when null or empty, so both
        /// lists can be empty.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> tabela = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    tabela.Add(Campos.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        private List<object> GetValores()
        {
            List<object> tabela = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    tabela.Add(this.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return tabela;
        }
        /// <summary>
        /// Always inserts, whatever Codigo holds, and leaves Codigo unchanged. An empty Descricao
        /// passes empty lists to Insert.
        /// </summary>
        public bool Inserir()
        {
            bool state = false;
            try
            {
                state = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
           
            return state;
        }

        /// <summary>
        /// Updates Descricao on the row keyed by Codigo, returning false if the update throws.
        /// </summary>
        public bool Actualizar()
        {
            bool state = false;
            try
            {
                state = Motor.Conexao.Update(ModeloFaturaCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return state;
        }
    }
}
