/*
 * Reads and inserts points of sale, each a code and a description. Get loads Descricao for the
 * current Codigo, and Inserir passes the lists from GetCampos and GetValores to
 * Motor.Conexao.Insert. There is no update method, so each successful Inserir adds a row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class PontoVendaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.PontoVendas;

        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;

        }
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public PontoVendaCentral() { }

        public PontoVendaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills this and returns it when a row matches. A zero Codigo, no matching row or any
        /// exception returns a fresh instance instead, so callers should check Codigo on the
        /// returned object rather than on their own.
        /// </summary>
        public PontoVendaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                { return new PontoVendaCentral(); }
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PontoVendaCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Tabela.Rows.Count <= 0)
                { return new PontoVendaCentral(); }

                Descricao = Tabela.Rows[0][PontoVendaCentral.Campos.Descricao].ToString();
                return this;
            }
            catch (Exception) { return new PontoVendaCentral(); }
        }

        /// <summary>
        /// The column and value lists line up by position; with no description both are empty and
        /// the insert gets no columns.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                { campos.Add(Campos.Descricao); }
            }
            catch (Exception) { }
            return campos;
        }

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                { valores.Add(this.Descricao); }
            }
            catch (Exception) { }
            return valores;
        }

        /// <summary>
        /// Codigo is not consulted and the new row's code is not read back, so Codigo keeps its
        /// value after an insert. false covers both a failed insert and an exception.
        /// </summary>
        public bool Inserir()
        {
            bool executado = false;
            try
            {
                executado = Motor.Conexao.Insert(PontoVendaCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception) { return false; }

            return executado;
        }
    }
}
