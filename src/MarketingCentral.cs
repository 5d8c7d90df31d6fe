/*
 * Represents a marketing campaign: a description, the owning company, a creation date, start and
 * end dates, and a status number. Get loads these from the row matching Codigo and, when ciclos is
 * above zero, also loads the company. For a new campaign, Inserir sets status 1, the current date
 * from Motor and Motor's current company before writing; for an existing code it switches to
 * Actualizar. GetCampos and GetValores decide which properties go into the statement. Static
 * helpers list campaigns by creation date, find a campaign that is active today with status 1, and
 * count document links to this year's campaigns of the current company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class MarketingCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Marketing;

        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string Data = NPSolucoes.Constante.Campo.Data;
            public static string DataInicio = NPSolucoes.Constante.Campo.DataInicio;
            public static string DataTermino = NPSolucoes.Constante.Campo.DataTermino;
            public static string status = NPSolucoes.Constante.Campo.status;

        }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataTermino { get; set; }
        public int status { get; set; }

        public EmpresaCentral Empresa = new EmpresaCentral();

        public MarketingCentral() { }

        public MarketingCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclos is lowered, but the company loader takes no depth, so any positive ciclos loads
        /// the company and nothing beyond it.
        /// </summary>
        public MarketingCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                { return new MarketingCentral(); }
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(MarketingCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Tabela.Rows.Count <= 0)
                { return new MarketingCentral(); }

                Descricao = Tabela.Rows[0][MarketingCentral.Campos.Descricao].ToString();
                Empresa.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][MarketingCentral.Campos.CodEmpresa]);
                Data = NPSolucoes.Conversor.GetDateTime(Tabela.Rows[0][MarketingCentral.Campos.Data]);
                DataInicio = NPSolucoes.Conversor.GetDateTime(Tabela.Rows[0][MarketingCentral.Campos.DataInicio]);
                DataTermino = NPSolucoes.Conversor.GetDateTime(Tabela.Rows[0][MarketingCentral.Campos.DataTermino]);
                status = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][MarketingCentral.Campos.status]);

                if (ciclos <= 0) { return this; }
                if (ciclos > 0)
                {
                    ciclos = ciclos - 1;
                    Empresa.Get();
                }

                return this;
            }
            catch (Exception) { return new MarketingCentral(); }
        }

        /// <summary>
        /// Text, the company code and the dates are included only when set; a DateTime equal to new
        /// DateTime() (DateTime.MinValue) counts as unset. status is included whenever it is 0 or
        /// more, so an update writes status unless it is negative. The order must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                { campos.Add(Campos.Descricao); }
                if (Empresa.Codigo > 0)
                { campos.Add(Campos.CodEmpresa); }
                if (Data != new DateTime())
                { campos.Add(Campos.Data); }
                if (DataInicio != new DateTime())
                { campos.Add(Campos.DataInicio); }
                if (DataTermino != new DateTime())
                { campos.Add(Campos.DataTermino); }
                if (status >= 0)
                { campos.Add(Campos.status); }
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
                { valores.Add(Descricao); }
                if (Empresa.Codigo > 0)
                { valores.Add(Empresa.Codigo); }
                if (Data != new DateTime())
                { valores.Add(Data); }
                if (DataInicio != new DateTime())
                { valores.Add(DataInicio); }
                if (DataTermino != new DateTime())
                { valores.Add(DataTermino); }
                if (status >= 0)
                { valores.Add(status); }
            }
            catch (Exception) { }
            return valores;
        }

        public bool Inserir()
        {
            bool executado = false;
            if (this.Codigo > 0) { return Actualizar(); }
            // New campaigns start with status 1, which is the value TemPromocao and
            // GetCodigoPromocaoActual filter on.
            this.status = 1;
            this.Data = Motor.getDataActual();
            this.Empresa.Codigo = Motor.Empresa.Codigo;
            try
            {
                executado = Motor.Conexao.Insert(MarketingCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception) { return false; }

            return executado;
        }
        public bool Actualizar()
        {
            bool executado = false;
            try
            {
                executado = Motor.Conexao.Update(MarketingCentral.Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception) { return false; }

            return executado;
        }

        /// <summary>
        /// Both bounds are formatted by Motor.GetDataMysql and compared against the Data column
        /// with BETWEEN, so both ends are inclusive. DataTermino is not among the selected columns.
        /// </summary>
        public static DataTable GetMarketing(DateTime Inicio, DateTime Fim)
        {
            DataTable dt = new DataTable();
            try
            {
             string  sql = "select Codigo, Descricao, Data, DataInicio, status from Marketing where Data between '" +
                    Motor.GetDataMysql(Inicio) + "' and '" + Motor.GetDataMysql(Fim) + "'";
                dt = Motor.Conexao.Select(sql);
             }
            catch (Exception)
            { }
            return dt;
        }

        /// <summary>
        /// A campaign counts as current when today's date lies between DataInicio and DataTermino,
        /// both inclusive, and its status is 1. Any error gives false.
        /// </summary>
        public static bool TemPromocao()
        {
            bool retorno = false;
            try
            {
                DateTime Data = Motor.getDataActual();
                String sql = "select*from Marketing where DataInicio<= '" + Motor.GetDataMysql(Data) + "' and DataTermino >= '" + Motor.GetDataMysql(Data) + "' and status=1";
                if (Motor.Conexao.Select(sql).Rows.Count > 0) { retorno = true; }
            }
            catch (Exception) { }
            return retorno;
        }
        /// <summary>
        /// Uses the same filter as TemPromocao and reads the first column of the first returned
        /// row, so when several campaigns are current, the one chosen depends on row order. 0 means
        /// none was found or an error occurred.
        /// </summary>
        public static int GetCodigoPromocaoActual()
        {
            int retorno = 0;
            try
            {
                DateTime Data = Motor.getDataActual();
                String sql = "select*from Marketing where DataInicio<= '" + Motor.GetDataMysql(Data) + "' and DataTermino >= '" + Motor.GetDataMysql(Data) + "' and status=1";
                DataTable dt = Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0) { retorno = NPSolucoes.Conversor.GetNumero(dt.Rows[0][0]); }
            }
            catch (Exception) { }
            return retorno;
        }

        /// <summary>
        /// Builds the strings "01-01-" and "31-12-" followed by the current year, converts them
        /// with Conversor.GetDate and formats them for the query. It counts DocumentoMarketing rows
        /// joined to campaigns of Motor.Empresa whose Data falls in that range; an error leaves 0.
        /// </summary>
        public static double GetTotalCliente()
        {
            double retorno = 0;
            try
            {
                DateTime Data = Motor.getDataActual();
                String sql1 = "01-01-" + Data.Year.ToString();
                String sql2 = "31-12-" + Data.Year.ToString();
                String sql = "select COUNT(*) as Total from DocumentoMarketing join Marketing on Marketing.Codigo=DocumentoMarketing.CodMarketing";
                sql += " where Data between '" + Motor.GetDataMysql(NPSolucoes.Conversor.GetDate(sql1)) + "' and '" + Motor.GetDataMysql(NPSolucoes.Conversor.GetDate(sql2)) + "' and Marketing.codempresa=" + Motor.Empresa.Codigo.ToString();
                DataTable dt = Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                { retorno = NPSolucoes.Conversor.GetDouble(dt.Rows[0][0]); }
            }
            catch (Exception)
            { }
            return retorno;

        }

    }
}
