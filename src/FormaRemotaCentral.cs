/*
 * Reads and inserts rows of the remote table named by Constante.Tabela.Forma, where each row holds
 * a code and a description. Get loads Descricao for the current Codigo, and Inserir writes
 * Descricao when it is not empty. GetCampos and GetValores run the same single check, so their
 * lists always have the same length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPSolucoes;
using NPMultiSGBD;
using System.Data.SqlClient;
using NPSolucoesSGBD;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.Json;
using System.Net.Http;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace SyneVo
{
    public class FormaRemotaCentral
    {
        public static string Tabela = Constante.Tabela.Forma;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public FormaRemotaCentral() { }

        public FormaRemotaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;

        }

        /// <summary>
        /// Fills Descricao from the first row with this Codigo and returns this; returns a new
        /// empty instance when Codigo is 0, nothing matches or the lookup throws.
        /// </summary>
        public FormaRemotaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new FormaRemotaCentral();

                var r = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (r.Rows.Count <= 0)
                    return new FormaRemotaCentral();

                Descricao = r.Rows[0][Campos.Descricao].ToString();
                return this;


            }
            catch (Exception)
            {
                return new FormaRemotaCentral();
            }
        }
        /// <summary>
        /// Yields either an empty list or a list with only the description column, so with an empty
        /// Descricao, Inserir passes two empty lists.
        /// </summary>
        private List<string> GetCampos()
        {
            var cps = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    cps.Add(Campos.Descricao);

            }
            catch (Exception)
            { }
            return cps;
        }

        private List<object> GetValores()
        {
            var vals = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    vals.Add(this.Descricao);

            }
            catch (Exception)
            { }

            return vals;
        }

        /// <summary>
        /// Always inserts, even when Codigo is set, and reports false on an exception.
        /// </summary>
        public bool Inserir()
        {
            bool resp = false;
            try
            {
                resp = Motor.conexaoRemota.Insert(FormaRemotaCentral.Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }
    }
}
