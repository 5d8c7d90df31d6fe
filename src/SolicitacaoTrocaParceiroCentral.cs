/*
 * Represents a request in the remote SolicitacaoTrocaParceiro table that links an Empresa and an
 * Entidade, with a date and two flags, Aprovado and Central. Get loads one request and, for
 * positive ciclos, its linked objects. Inserir adds a request with both flags reset, or passes to
 * Actualizar when Codigo is set. GetCampos and GetValores must stay in step. BuscarSolitacao lists
 * rows whose Central is 0, narrowed to the user's entity when the profile code is above 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
    public class SolicitacaoTrocaParceiroCentral
    {
        public static string Tabela = Constante.Tabela.SolicitacaoTrocaParceiro;
        public int Codigo { get; set; }
        public int Aprovado { get; set; }
        public int Central { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// The linked objects exist from construction, so Get can set their codes and the write
        /// lists can read them.
        /// </summary>
        public EntidadeRemotaCentral Entidade = new EntidadeRemotaCentral();
        public EmpresaRemotoCentral Empresa = new EmpresaRemotoCentral();
        public SolicitacaoTrocaParceiroCentral() { }
        public SolicitacaoTrocaParceiroCentral(object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Aprovado = Constante.Campo.Aprovado;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string Data = Constante.Campo.Data;
            public static string Central = Constante.Campo.Central;
        }
        /// <summary>
        /// With ciclos at 0 or below, only the codes, flags and date are copied. A positive value
        /// also runs Empresa.Get and Entidade.Get with the same ciclos. A code at or below 0, no
        /// match or an exception yields a new empty instance.
        /// </summary>
        public SolicitacaoTrocaParceiroCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new SolicitacaoTrocaParceiroCentral();

                var s = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (s.Rows.Count <= 0)
                    return new SolicitacaoTrocaParceiroCentral();

                Empresa.Codigo = Conversor.GetNumero(s.Rows[0][Campos.CodEmpresa]);
                Entidade.Codigo = Conversor.GetNumero(s.Rows[0][Campos.CodEntidade]);
                this.Aprovado = Conversor.GetNumero(s.Rows[0][Campos.Aprovado]);
                this.Central = Conversor.GetNumero(s.Rows[0][Campos.Central]);

                Data = Conversor.GetDate(s.Rows[0][Campos.Data]);

                if (ciclos <= 0)
                    return this;

                Empresa.Get(ciclos);
                Entidade.Get(ciclos);

                return this;

            }
            catch (Exception)
            {
                return new SolicitacaoTrocaParceiroCentral();
            }
        }
        /// <summary>
        /// The flags are written whenever they are zero or more, so the defaults write 0. The
        /// linked codes must be above 0, and Data must differ from the default DateTime. The order
        /// must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> cps = new List<string>();
            try
            {
                if (Aprovado >= 0)
                    cps.Add(Campos.Aprovado);

                if (Central >= 0)
                    cps.Add(Campos.Central);

                if (Entidade.Codigo > 0)
                    cps.Add(Campos.CodEntidade);

                if (Empresa.Codigo > 0)
                    cps.Add(Campos.CodEmpresa);

                if (Data != new DateTime())
                    cps.Add(Campos.Data);

            }
            catch (Exception)
            { }
            return cps;
        }

        private List<object> GetValores()
        {
            List<object> vals = new List<object>();
            try
            {
                if (Aprovado >= 0)
                    vals.Add(this.Aprovado);

                if (Central >= 0)
                    vals.Add(this.Central);

                if (Entidade.Codigo > 0)
                    vals.Add(this.Entidade.Codigo);

                if (Empresa.Codigo > 0)
                    vals.Add(this.Empresa.Codigo);

                if (Data != new DateTime())
                    vals.Add(this.Data);

            }
            catch (Exception)
            { }

            return vals;
        }
        /// <summary>
        /// A positive Codigo goes to Actualizar. A new request always starts with Aprovado and
        /// Central at 0, overriding any values set by the caller. The insert result is turned into
        /// a number by Conversor.GetNumero, with 0 on an exception.
        /// </summary>
        public int Inserir()
        {
            var resp = 0;
            if (Codigo > 0)
                return Actualizar();

            this.Aprovado = 0;
            this.Central = 0;

            try
            {
                resp = Conversor.GetNumero(Motor.conexaoRemota.Insert(Tabela, this.GetCampos(), this.GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return resp;
        }
        /// <summary>
        /// Returns this Codigo when the converted update result is positive, otherwise that result,
        /// and 0 on an exception.
        /// </summary>
        public int Actualizar()
        {
            var resp = 0;
            try
            {
                resp = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, this.GetCampos(), this.GetValores(), this.Codigo));
                if (resp > 0)
                    resp = Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return resp;
        }
        /// <summary>
        /// Joins Empresas and Entidades to show their names and keeps only rows with Central 0. An
        /// exception leaves an empty table.
        /// </summary>
        public static DataTable BuscarSolitacao()
        {
            DataTable dataTable = new DataTable();

            try
            {
                string query = "SELECT SolicitacaoTrocaParceiro.Codigo, Empresas.Descricao, Entidades.Nome,SolicitacaoTrocaParceiro.Data, SolicitacaoTrocaParceiro.Aprovado FROM SolicitacaoTrocaParceiro";
                query += " join Empresas on Empresas.Codigo=SolicitacaoTrocaParceiro.CodEmpresa join Entidades on Entidades.Codigo=SolicitacaoTrocaParceiro.CodEntidade where SolicitacaoTrocaParceiro.Central=0";

                // A remote profile code above 1 restricts the list to the user's own entity. With
                // profile 1 the user sees every request; with profile 2 and entity 5 the user sees
                // only rows with CodEntidade=5.
                if (Motor.UtizadorCodPerfilRemoto>1)
                    query += " and SolicitacaoTrocaParceiro.CodEntidade="+Motor.UtilizadorCodEntidadeRemoto.ToString();

                dataTable = (DataTable)Motor.conexaoRemota.Select(query);
            }
            catch (Exception)
            {

            }
            return dataTable;
        }

    }
}
