/*
 * Loads and saves one row of the TipoContrato table, which holds only a code and a description.
 * Inserir chooses between insert and update by whether Codigo is above 0. Both paths send the
 * column and value lists built by GetCampos and GetValores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;

namespace SyneVo
{
    public class TipoContratoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoContrato;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public TipoContratoCentral()
        {
        
        }       

        public TipoContratoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this instance with Descricao filled. When Codigo is 0, no row matches, or an
        /// exception occurs, it returns a new empty instance.
        /// </summary>
        public TipoContratoCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                    return new TipoContratoCentral();

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (Tab.Rows.Count <= 0)
                    return new TipoContratoCentral();

                // A DBNull cell becomes an empty string here, which GetCampos later treats as no
                // description.
                this.Descricao = Tab.Rows[0][Campos.Descricao].ToString();
               
                return this;
            }
            catch (Exception e)
            {
                return new TipoContratoCentral();
            }
        }

        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {

                // With a null or empty Descricao both lists come back empty, so Insert or Update
                // is called with no columns.
                if (!string.IsNullOrEmpty(this.Descricao))
                    Campos.Add(TipoContratoCentral.Campos.Descricao);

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

                // Uses the same test as GetCampos, keeping the one column and its value together.
                if (!string.IsNullOrEmpty(this.Descricao))
                    Valores.Add(this.Descricao);

            }
            catch (Exception e)
            {

            }
            return Valores;

        }

        /// <summary>
        /// A Codigo above 0 redirects the call to Actualizar, keyed by that code.
        /// </summary>
        public bool Inserir()
        {
            bool Executou = false;
            if (this.Codigo > 0)
                return Actualizar();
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

        public bool Actualizar()
        {
            bool Executou = false;

            try
            {
                Executou = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception e)
            {
                return false;
            }

            return Executou;
        }


    }
}
