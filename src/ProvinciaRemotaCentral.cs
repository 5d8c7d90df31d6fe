/*
 * Loads and saves rows of the remote province table by code, where each row holds only a
 * description. Get reads through BuscarTabela_com_CriterioRemotoSQL, while writes go through
 * Motor.conexaoRemota. Inserir stores the code returned by InsertGetCodigo in Codigo, so a second
 * Inserir call on the same instance updates the row instead of inserting it again.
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
    public class ProvinciaRemotaCentral
    {
        public static string Tabela = Constante.Tabela.Provincia;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public ProvinciaRemotaCentral() { }

        public ProvinciaRemotaCentral(object Codigo)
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
        /// Returns this with Descricao set, or a new empty instance when Codigo is 0, no row
        /// matches or the lookup throws.
        /// </summary>
        public ProvinciaRemotaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new ProvinciaRemotaCentral();

                var r = Motor.BuscarTabela_com_CriterioRemotoSQL(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (r.Rows.Count <= 0)
                    return new ProvinciaRemotaCentral();

                this.Descricao = r.Rows[0][Campos.Descricao].ToString();
                return this;
            }
            catch (Exception)
            {
                return new ProvinciaRemotaCentral();
            }
        }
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
        /// A positive Codigo means the row exists and goes to Actualizar. Otherwise the inserted
        /// row's code replaces Codigo, and success means that code is above 0. If the call throws,
        /// Codigo keeps its old value and the method returns false.
        /// </summary>
        public bool Inserir()
        {
            bool resp = false;
            if (Codigo > 0)
                return Actualizar();

            try
            {
                Codigo = Conversor.GetNumero(Motor.conexaoRemota.InsertGetCodigo(Tabela, this.GetCampos(), this.GetValores()));

                if (Codigo > 0)
                    resp = true;
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }
        /// <summary>
        /// Writes Descricao only when it is non-empty; with an empty Descricao both lists are
        /// empty.
        /// </summary>
        public bool Actualizar()
        {
            bool resp = false;
            try
            {
                resp = Motor.conexaoRemota.Update(Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }
    }
}
