/*
 * Keeps professions, each a code and a description. Get loads Descricao for the current Codigo.
 * Inserir writes Descricao through the column and value lists from GetCampos and GetValores, which
 * share one condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using NPSolucoes.Constante;
using NPSolucoes;
using NPSolucoesSGBD;


namespace SyneVo
{
   public class ProfissaoCentral
    {
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }
        public static string Tabela = Constante.Tabela.Profissao;

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public ProfissaoCentral()
        {
        }

        public ProfissaoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// A zero Codigo, a missing row or an exception returns a new empty object instead of this.
        /// A negative Codigo still runs the query.
        /// </summary>
        public ProfissaoCentral Get()
        {
            try
            {                
                if (this.Codigo == 0)
                {
                    return new  ProfissaoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if(dt.Rows.Count <=0)
                {
                    return new ProfissaoCentral();
                }
                this.Descricao = dt.Rows[0][ProfissaoCentral.Campos.Descricao].ToString();                
                return this;
            }
            catch (Exception )
            {
                return new ProfissaoCentral();
            }
        }        
        /// <summary>
        /// Descricao is the only column ever written. An empty or null description yields an empty
        /// list here and in GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(ProfissaoCentral.Campos.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        private List<Object> GetValores()
        {
            List<Object> Lista = new List<Object>();
            try
            {

                if (!String.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(Descricao);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        /// <summary>
        /// Inserir always inserts: unlike the other classes here, it has no Codigo check and no
        /// update method, so calling it on a loaded profession adds another row.
        /// </summary>
        public bool Inserir()
        {
            bool inseriu = false;
           
            try
            {
                inseriu = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception )
            {
                return false;
            }
            return inseriu;
        }
        
    }
}
