/*
 * Reads and writes a tax row holding a description and an abbreviation, keyed by Codigo. Get
 * copies both texts from the row for Codigo. GetCampos and GetValores list only the texts that are
 * set, in matching order. Inserir inserts them, or updates the existing row through Actualizar
 * when Codigo is positive.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class ImpostoCental
    {
        public static string Tabela = Constante.Tabela.Impostos;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Abreviatura = Constante.Campo.Abreviatura;
          


        }


        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Abreviatura { get; set; }

        public ImpostoCental()
        {

        }
        public ImpostoCental(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Codigo 0, no matching row, or an exception returns a new empty object, not this. On
        /// success, only the two texts are copied over this instance.
        /// </summary>
        public ImpostoCental Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new ImpostoCental();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new ImpostoCental();
                }

                // ToString on the cells means a database null comes back as an empty string.
                Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                Abreviatura = tabela.Rows[0][Campos.Abreviatura].ToString();



                return this;
            }
            catch (Exception)
            {
                return new ImpostoCental();
            }
        }
        /// <summary>
        /// Null or empty texts are left out in the same order as in GetValores. So an update never
        /// clears a column to empty, and with both texts empty both lists are empty. E.g. Descricao
        /// "X" and Abreviatura null give [Descricao] against ["X"].
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> campos = new List<string>();
            try
            {

              
            
                if (!String.IsNullOrEmpty(Descricao))
                {
                    campos.Add(Campos.Descricao);
                } 
                if (!String.IsNullOrEmpty(Abreviatura))
                {
                    campos.Add(Campos.Abreviatura);
                }

            }
            catch (Exception)
            {


            }
            return campos;
        }
        private List<Object> GetValores()
        {
            List<Object> valores = new List<object>();

            try
            {

          
               
                if (!String.IsNullOrEmpty(Descricao))
                {
                    valores.Add(Descricao);
                } 
                if (!String.IsNullOrEmpty(Abreviatura))
                {
                    valores.Add(Abreviatura);
                }
            }
            catch (Exception)
            {


            }
            return valores;
        }
        public bool Inserir()
        {
            bool bRetorno = false;
            // With a positive Codigo the row is updated instead of a new one being inserted.
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                bRetorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;


            }
            return bRetorno;
        }


        public bool Actualizar()
        {
            bool bRetorno = false;
            try
            {
                // Codigo is never among the columns; it goes to Update as the code of the row to
                // change.
                bRetorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;


            }
            return bRetorno;
        }
    }
}
