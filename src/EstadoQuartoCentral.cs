/*
 * Stores and loads room-state descriptions keyed by code. Get fills Descricao from the matching
 * row. Inserir writes Descricao through GetCampos and GetValores, or updates instead when Codigo
 * is positive. Gravar wraps this in a function that takes a description, looks up that
 * description's code, saves it and returns a pair built by Motor.RetornaPar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using NPSolucoes;
using NPSolucoesSGBD;
using NPSolucoes.Constante;

namespace SyneVo
{
   public class EstadoQuartoCentral
    {
         public class Campos
         {
             public Campos()
             {

             }
             public static string Codigo = Constante.Campo.Codigo;
             public static string Descricao = Constante.Campo.Descricao;
         }
        /// <summary>
        /// This table name is used by Get, by the writes and by the description lookup in Gravar.
        /// </summary>
        public static string Tabela = Constante.Tabela.EstadoQuarto;

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public EstadoQuartoCentral()
        {
        }

        public EstadoQuartoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// As elsewhere, a zero Codigo, a missing row or an error gives a new empty instance rather
        /// than this.
        /// </summary>
        public EstadoQuartoCentral Get()
        {
            try
            {                
                if (this.Codigo == 0)
                {
                    return new  EstadoQuartoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo+" =" + Codigo);
                if(dt.Rows.Count <=0)
                {
                    return new EstadoQuartoCentral();
                }
                this.Descricao = dt.Rows[0][EstadoQuartoCentral.Campos.Descricao].ToString();                
                return this;
            }
            catch (Exception )
            {
                return new EstadoQuartoCentral();
            }
        }
        /// <summary>
        /// Only Descricao is ever written. When it is empty, both lists are empty and the write
        /// receives no columns.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(EstadoQuartoCentral.Campos.Descricao);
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
        /// Gravar returns a Func so the save can be passed around and called later with a
        /// description. Each call creates its own instance.
        /// </summary>
        public static Func<string, Object> Gravar()
        {

            return (Descricao) =>
                 {
                     if (!String.IsNullOrEmpty(Descricao))
                     {
                         EstadoQuartoCentral EstadoQuarto = new EstadoQuartoCentral ();
                         // The code found for this description decides which path Inserir takes: a
                         // positive code updates that row, rewriting the same description, and any
                         // other value inserts a new row.
                         EstadoQuarto.Codigo = Motor.BuscarCodigoPelaDescricao( Tabela ,Descricao);
                         EstadoQuarto.Descricao = Descricao;
                         bool Inseriu = EstadoQuarto.Inserir();

                         // The pair carries Inserir's result alongside this fixed text, whatever
                         // that result is.
                         string Descricao_Retorno = "Dados inseridos com sucesso!";
                         return Motor.RetornaPar(Inseriu, Descricao_Retorno);
                     }
                     else
                     {
                         // An empty or null description never reaches the database.
                         return Motor.RetornaPar(false, "Erro ao inserir dados!");
                     }

                     
                 };

        }
        public bool Inserir()
        {
            bool inseriu = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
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
        public bool Actualizar()
        {
            bool Actualizou = false;
            try
            {
                // The update is keyed by Codigo and sends Descricao only when it is non-empty.
                Actualizou = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception )
            {
                return false;
            }
            return Actualizou;
        }
    }
}
