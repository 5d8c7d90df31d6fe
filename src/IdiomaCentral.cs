/*
 * Reads and inserts rows of the languages table, each holding only a code and a description. Get
 * fills Descricao from the row whose code equals Codigo. Inserir writes Descricao through
 * Motor.Conexao.Insert, using the paired lists from GetCampos and GetValores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class IdiomaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Idiomas;

        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;

        }
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public IdiomaCentral() { }

        public IdiomaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this when the row is found. A zero Codigo, no matching row or an exception
        /// returns a new instance with Codigo 0 and no description.
        /// </summary>
        public IdiomaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                { return new IdiomaCentral(); }
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(IdiomaCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Tabela.Rows.Count <= 0)
                { return new IdiomaCentral(); }

                Descricao = Tabela.Rows[0][IdiomaCentral.Campos.Descricao].ToString();
                return this;
            }
            catch (Exception) { return new IdiomaCentral(); }
        }

        /// <summary>
        /// A null or empty Descricao leaves both lists empty, so Insert receives no columns at all.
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
        /// Inserts without looking at Codigo, since this class has no update path; exceptions give
        /// false.
        /// </summary>
        public bool Inserir()
        {
            bool executado = false;
            try
            {
                executado = Motor.Conexao.Insert(IdiomaCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception) { return false; }

            return executado;
        }
    }
}
