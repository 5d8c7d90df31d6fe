/*
 * Reads and writes an exit reason row that holds just a description under Codigo. Get copies the
 * description for Codigo into this object. Inserir writes the description as a new row through the
 * matching lists from GetCampos and GetValores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class MotivoSaidaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.MotivoSaida;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
          


        }


        public int Codigo { get; set; }
        public string Descricao { get; set; }
    
        public MotivoSaidaCentral()
        {

        }
        public MotivoSaidaCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Codigo 0, no row, or an exception returns a new empty instance, so the caller must use
        /// the returned object.
        /// </summary>
        public MotivoSaidaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new MotivoSaidaCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new MotivoSaidaCentral();
                }

                Descricao = tabela.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new MotivoSaidaCentral();
            }
        }
        /// <summary>
        /// A null or empty Descricao leaves both this list and the one from GetValores empty,
        /// keeping them the same length.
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
            }
            catch (Exception)
            {


            }
            return valores;
        }
        /// <summary>
        /// There is no update path: Inserir writes a new row even when Codigo is already set.
        /// </summary>
        public bool Inserir()
        {
            bool bRetorno = false;
      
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
    }
}
