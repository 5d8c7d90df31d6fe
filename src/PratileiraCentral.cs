/*
 * Maps a Pratileira row, which holds only a code and a description and has no links to other
 * tables. It ends the chain that LivrosCentral, NumeroPisoCentral and PisoCentral load through.
 * Get reads one row by Codigo, and Inserir adds a new one.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{ 
        public class PratileiraCentral
    {
        public int Codigo { get; set; }
        public static string Tabela = Constante.Tabela.Pratileira;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }
        public String Descricao { get; set; }
        public PratileiraCentral() { }
        public PratileiraCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this with Descricao filled when the row exists. A zero code, a missing row or an
        /// exception gives a new empty instance.
        /// </summary>
        public PratileiraCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new PratileiraCentral();
                }
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo);
                if (Dt.Rows.Count <= 0)
                {
                    return new PratileiraCentral();
                }
                this.Descricao = Dt.Rows[0][Campos.Descricao].ToString();
                return this;
            }
            catch (Exception)
            {
                return new PratileiraCentral();
            }
        }
        /// <summary>
        /// Descricao is the only column ever sent, so an empty description produces empty column
        /// and value lists for Insert.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> lista = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Campos.Descricao);
                }
            }
            catch (Exception)
            { }
            return lista;
        }
        private List<Object> GetValores()
        {
            List<Object> lista = new List<Object>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Descricao);
                }
            }
            catch (Exception)
            { }
            return lista;
        }

        /// <summary>
        /// Inserts even when Codigo is set, and does not read back the new row's code; returns
        /// false if Insert throws.
        /// </summary>
        public bool Inserir()
        {
            bool Inserido = false;
            try
            {
                Inserido = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Inserido;
        }
    }
}
