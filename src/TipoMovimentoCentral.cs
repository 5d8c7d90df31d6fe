/*
 * Loads and inserts rows of the TipoMovimentos table, each holding a code plus a description.
 * There is no update path: Inserir always adds a row.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class TipoMovimentoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoMovimentos;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public TipoMovimentoCentral()
        {
        
        }       

        public TipoMovimentoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this instance when the row is found. Otherwise, including when Codigo is 0 or an
        /// exception occurs, it returns a new instance with Codigo 0 and a null Descricao.
        /// </summary>
        public TipoMovimentoCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                    return new TipoMovimentoCentral();

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (Tab.Rows.Count <= 0)
                    return new TipoMovimentoCentral();

                // A DBNull cell becomes "" here, and an empty Descricao is then left out when
                // writing.
                this.Descricao = Tab.Rows[0][Campos.Descricao].ToString();
               
                return this;
            }
            catch (Exception e)
            {
                return new TipoMovimentoCentral();
            }
        }

        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {

                // The one column and its value are added under the same test, keeping the two
                // lists the same length.
                if (!string.IsNullOrEmpty(this.Descricao))
                    Campos.Add(TipoMovimentoCentral.Campos.Descricao);

            }
            catch (Exception e)
            {

            }
            return Campos;

        }

        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {

                if (!string.IsNullOrEmpty(this.Descricao))
                    Valores.Add(this.Descricao);

            }
            catch (Exception e)
            {

            }
            return Valores;

        }

        /// <summary>
        /// Codigo is not sent, and an existing Codigo does not turn this call into an update.
        /// </summary>
        public bool Inserir()
        {
            bool Executou = false;

            try
            {

                Executou = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception e)
            {
                return false;
            }

            return Executou;
        }
    }
}
