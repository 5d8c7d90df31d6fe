/*
 * Represents a row of the remote Pendentes table: an amount for an Entidade, with a description, a
 * date and a status, plus static queries over rows whose status is 0. Get loads one row and,
 * depending on ciclos, its Entidade. Inserir either adds a row or goes to Actualizar when Codigo
 * is set. GetCampos and GetValores decide which columns a write touches and must match index by
 * index. The static Buscar methods run SQL text that joins Entidades.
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
    public class PendenteParceitoCentral
    {
        public static string Tabela = Constante.Tabela.Pendentes;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public double Valor { get; set; }        
        public DateTime Data { get; set; }
        /// <summary>
        /// Created together with the instance, so Get can set its Codigo and the write lists can
        /// read it without a null check.
        /// </summary>
        public EntidadeRemotaCentral Entidade = new EntidadeRemotaCentral();
        /// <summary>
        /// Defaults to 0, the same value the Buscar queries filter on.
        /// </summary>
        public int status { get; set; }
        public PendenteParceitoCentral() { }
        public PendenteParceitoCentral(object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string Valor = Constante.Campo.Valor;
            public static string Data = Constante.Campo.Data;
            public static string status = Constante.Campo.status;
            
        }
        /// <summary>
        /// ciclos controls depth. At 0 or less, only this row's fields and the entity code are
        /// filled. A positive value also calls Entidade.Get with the same ciclos. Returns a new
        /// empty instance when Codigo is not positive, no row matches or anything throws.
        /// </summary>
        public PendenteParceitoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new PendenteParceitoCentral();

                var s = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (s.Rows.Count <= 0)
                    return new PendenteParceitoCentral();

                Entidade.Codigo = Conversor.GetNumero(s.Rows[0][Campos.CodEntidade]);
                this.Descricao = s.Rows[0][Campos.Descricao].ToString();
                this.Valor = Conversor.GetDouble(s.Rows[0][Campos.Valor]);
                status = Conversor.GetNumero(s.Rows[0][Campos.status]);
                Data = Conversor.GetDate(s.Rows[0][Campos.Data]);
                if (ciclos <= 0)
                    return this;

                Entidade.Get(ciclos);

                return this;

            }
            catch (Exception)
            {
                return new PendenteParceitoCentral();
            }
        }
        /// <summary>
        /// Valor and status are listed whenever they are zero or more, so a default instance writes
        /// Valor 0 and status 0. The entity column needs a positive code, and Data is skipped while
        /// it is still the default DateTime. The order must mirror GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> cps = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    cps.Add(Campos.Descricao);

                if (this.Valor >= 0)
                    cps.Add(Campos.Valor);
                if (Entidade.Codigo > 0)
                    cps.Add(Campos.CodEntidade);

                if (status >= 0)
                    cps.Add(Campos.status);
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
                if (!string.IsNullOrEmpty(this.Descricao))
                    vals.Add(this.Descricao);

                if (this.Valor >= 0)
                    vals.Add(this.Valor);

                if (Entidade.Codigo > 0)
                    vals.Add(this.Entidade.Codigo);

                if (status >= 0)
                    vals.Add(this.status);

                if (Data != new DateTime())
                    vals.Add(this.Data);

            }
            catch (Exception)
            { }

            return vals;
        }
        /// <summary>
        /// Returns the insert result converted by Conversor.GetNumero, or 0 on an exception; when
        /// Codigo is above 0 it returns the result of Actualizar instead.
        /// </summary>
        public int Inserir()
        {
            var resp = 0;
            if (Codigo > 0)
                return Actualizar();

            try
            {
                resp = Conversor.GetNumero(Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return resp;
        }
        /// <summary>
        /// Converts the update result to a number and, when that number is positive, returns this
        /// Codigo instead. Callers therefore get the row's code on success and 0 on an exception.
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
        /// Returns rows with status 0 for every entity, joined with Entidades to show the entity
        /// name. An exception is swallowed and yields an empty table.
        /// </summary>
        public static DataTable BuscarPendentes()
        {
            DataTable dataTable = new DataTable();

            try
            {
                string query = "SELECT Pendentes.Codigo, Entidades.Nome, Pendentes.Descricao, Pendentes.Data, Pendentes.Valor FROM Pendentes join Entidades on Entidades.Codigo=Pendentes.CodEntidade where Pendentes.status=0";
               
                dataTable = (DataTable)Motor.conexaoRemota.Select(query);                
            }
            catch (Exception)
            {

            }
            return dataTable;
        }
        /// <summary>
        /// Same query limited to one entity; CodParceiro goes into the SQL as its number text, so
        /// 12 adds "and CodEntidade=12".
        /// </summary>
        public static DataTable BuscarPendentes(int CodParceiro)
        {
            DataTable dataTable = new DataTable();

            try
            {
                string query = "SELECT Pendentes.Codigo, Entidades.Nome, Pendentes.Descricao, Pendentes.Data, Pendentes.Valor FROM Pendentes join Entidades on Entidades.Codigo=Pendentes.CodEntidade where Pendentes.status=0 and CodEntidade="+CodParceiro.ToString();

                dataTable = (DataTable)Motor.conexaoRemota.Select(query);
            }
            catch (Exception)
            {

            }
            return dataTable;
        }
        /// <summary>
        /// Sums Valor over one entity's rows with status 0 and reads the first cell through
        /// Conversor.GetDouble. Returns 0 when the query throws or returns no rows.
        /// </summary>
        public static double BuscarPendentePorParceiro(int CodEntidade)
        {
            double dat = 0;

            try
            {
                string query = "SELECT Sum(Valor) as Total FROM Pendentes where CodEntidade="+CodEntidade.ToString() +" AND Pendentes.status=0";

                DataTable dataTable = (DataTable)Motor.conexaoRemota.Select(query);
                if (dataTable.Rows.Count > 0)
                {
                    dat = Conversor.GetDouble(dataTable.Rows[0][0]);
                }
            }
            catch (Exception)
            {

            }
            return dat;
        }
    }
}
