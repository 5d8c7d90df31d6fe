/*
 * Maps one row of the remote payment-form table to an object holding a description, an Entidade
 * text and a Referencia text, and writes new rows back. Get fills the instance from the row whose
 * Codigo matches. Inserir sends the non-empty text fields through Motor.conexaoRemota. GetCampos
 * and GetValores build two lists with the same checks in the same order, so the column name at
 * each index pairs with the value at that index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPSolucoes;
using NPMultiSGBD;

using System.Windows.Forms;
using System.Data.SqlClient;
using NPSolucoesSGBD;
using BarcodeLib;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.Json;
using System.Net.Http;
using Newtonsoft.Json;

namespace SyneVo
{
    public class FormaPagamentoRemotoCentral
    {
        /// <summary>
        /// Table name shared by every instance; both Get and Inserir read it.
        /// </summary>
        public static string Tabela = Constante.Tabela.FormaPagamento;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public FormaPagamentoRemotoCentral() { }

        /// <summary>
        /// Conversor.GetNumero turns whatever object is passed into the int code that Get later
        /// searches for.
        /// </summary>
        public FormaPagamentoRemotoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Column names used to read the fetched row and to list columns for Inserir; Codigo is
        /// never listed for a write.
        /// </summary>
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Entidade = Constante.Campo.Entidade;
            public static string Referencia = Constante.Campo.Referencia;
        }
        /// <summary>
        /// Returns this instance filled from the first matching row, or a fresh empty instance when
        /// Codigo is 0, no row matches or any step throws, so a caller cannot tell a miss from an
        /// error. For Codigo 7 the criterion is the code column name followed by " =7".
        /// </summary>
        public FormaPagamentoRemotoCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new FormaPagamentoRemotoCentral();

                var r = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (r.Rows.Count <= 0)
                    return new FormaPagamentoRemotoCentral();

                Descricao = r.Rows[0][Campos.Descricao].ToString();
                Entidade = r.Rows[0][Campos.Entidade].ToString();
                Referencia = r.Rows[0][Campos.Referencia].ToString();
                return this;


            }
            catch (Exception)
            {
                return new FormaPagamentoRemotoCentral();
            }
        }
        /// <summary>
        /// Adds a column name for each non-empty text field. It must keep the same checks and order
        /// as GetValores, or Insert will pair names with the wrong values.
        /// </summary>
        private List<string> GetCampos()
        {
            var cps = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    cps.Add(Campos.Descricao);
                if (!string.IsNullOrEmpty(this.Entidade))
                    cps.Add(Campos.Entidade);
                if (!string.IsNullOrEmpty(this.Referencia))
                    cps.Add(Campos.Referencia);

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
                if (!string.IsNullOrEmpty(this.Entidade))
                    vals.Add(this.Entidade);
                if (!string.IsNullOrEmpty(this.Referencia))
                    vals.Add(this.Referencia);

            }
            catch (Exception)
            { }

            return vals;
        }

        /// <summary>
        /// Inserts a new row from the non-empty fields and returns the connection's result, or
        /// false if the call throws; Codigo is neither sent nor set afterwards.
        /// </summary>
        public bool Inserir()
        {
            bool resp = false;
            try
            {
                resp = Motor.conexaoRemota.Insert(FormaPagamentoRemotoCentral.Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }

    }
}
