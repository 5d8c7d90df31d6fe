/*
 * Reads and inserts rows of the remote services table, each made of a code and a description. Get
 * fills Descricao for the current Codigo through Motor.BuscarTabela_com_CriterioRemoto, and
 * Inserir writes Descricao through Motor.conexaoRemota when it is set. The class has no update
 * path.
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

namespace SyneVo
{
    /// <summary>
    /// A service of the remote table Constante.Tabela.Servicos.
    /// </summary>
    public class ServicoRemotoCentral
    {
        /// <summary>
        /// Shared table name used by both Get and Inserir.
        /// </summary>
        public static string Tabela = Constante.Tabela.Servicos;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public ServicoRemotoCentral() { }

        public ServicoRemotoCentral(object Codigo)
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
        /// Returns this when a row with Codigo exists; a code of 0, no match or an exception gives
        /// a new empty instance whose Codigo is 0.
        /// </summary>
        public ServicoRemotoCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new ServicoRemotoCentral();

                var r = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (r.Rows.Count <= 0)
                    return new ServicoRemotoCentral();

                Descricao = r.Rows[0][Campos.Descricao].ToString();
                return this;
            }
            catch (Exception)
            {
                return new ServicoRemotoCentral();
            }
        }
        /// <summary>
        /// Lists the description column only when Descricao has text, matching GetValores one to
        /// one.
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
        /// Always inserts regardless of Codigo, which is not sent; returns false on an exception.
        /// </summary>
        public bool Inserir()
        {
            bool resp = false;
            try
            {
                resp = Motor.conexaoRemota.Insert(Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }
    }
}
