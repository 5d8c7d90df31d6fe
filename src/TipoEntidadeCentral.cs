/*
 * Maps rows of the table named by Tabela to a numeric code and a description, with lookup by code
 * and insertion. Get filters on the code column and fills Descricao from the first row into this
 * same instance. Code 0, no row or any exception gives a new empty object. Inserir sends GetCampos
 * and GetValores, built under one emptiness test so names and values line up, to Motor's
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class TipoEntidadeCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoEntidade;
        public class Campos
        {
            public static String Codigo = Campo.Codigo;
            public static String Descricao = Campo.Descricao;
        }

        public int Codigo { get; set; }

        public String Descricao { get; set; }

        public TipoEntidadeCentral()
        {
        }

        /// <summary>
        /// Takes an untyped value, such as a cell from a DataTable, and converts it to the code.
        /// </summary>
        public TipoEntidadeCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        public TipoEntidadeCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new TipoEntidadeCentral();
                }

                // The filter is text, e.g. code 3 gives the code column name followed by " =3".
                DataTable TabelaResultado = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo);

                if (TabelaResultado.Rows.Count <= 0)
                {
                    return new TipoEntidadeCentral();
                }

                Descricao = TabelaResultado.Rows[0][Campos.Descricao].ToString();


                return this;
            }
            catch (Exception)
            {
                return new TipoEntidadeCentral();
            }
        }

        private List<string> GetCampos()
        {
            List<string> ListaCampos = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    ListaCampos.Add(TipoEntidadeCentral.Campos.Descricao);
                }

            }
            catch (Exception)
            {
            }
            return ListaCampos;
        }

        private List<Object> GetValores()
        {
            List<Object> Lista = new List<Object>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(Descricao == null ? "" : Descricao);
                }

            }
            catch (Exception)
            {
            }
            return Lista;
        }

        /// <summary>
        /// Never updates and never writes the code; returns false on an exception, otherwise the
        /// connection's result.
        /// </summary>
        public Boolean Inserir()
        {
            Boolean Resultado = false;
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
    }
}
