/*
 * Maps a pole row that carries only a key and a description. Get fills the description by Codigo,
 * and Inserir writes the description as a new row.
 */
using NPSolucoes;
using NPSolucoesSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class PoloCentral
    {

        public int Codigo { get; set; }

        public static string Tabela = Constante.Tabela.Polos;
        public string Descricao { get; set; }

        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;

        }

        public PoloCentral()
        {
        }

        public PoloCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }

        /// <summary>
        /// Takes no depth argument, so Contratos_Central.Get calls it bare. A Codigo of 0, no row
        /// or any exception returns a new blank pole.
        /// </summary>
        public PoloCentral Get()
        {
            try
            {
                if (this.Codigo == 0) return new PoloCentral();
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PoloCentral.Tabela, Constante.Campo.Codigo + " =" + this.Codigo);
                if (Tabela.Rows.Count <= 0) return new PoloCentral();
                Descricao = Tabela.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new PoloCentral();
            }

        }
        /// <summary>
        /// Descricao is the only writable column. An empty or null description yields an empty
        /// list, and GetValores does the same.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {                
                if (!string.IsNullOrEmpty(this.Descricao)) campos.Add(Campos.Descricao);

            }
            catch (Exception)
            {
            }
            return campos;
        }
        List<Object> GetValores()
        {
            List<Object> dados = new List<Object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) dados.Add(Descricao);
               
            }
            catch (Exception)
            {
            }
            return dados;
        }
        /// <summary>
        /// There is no Codigo check and no update path, so each call inserts a row. It returns the
        /// connection's bool, or false on an exception.
        /// </summary>
        public bool Inserir()
        {
            bool valor = false;
           
            try
            {
                valor = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }
            return valor;
        }

    }
}
