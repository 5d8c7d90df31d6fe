/*
 * Records a cost attached to a marketing campaign: an amount, plus the codes of the cost type and
 * the campaign, each held in a nested object. Get loads the row for Codigo and, when ciclos is
 * above zero, also loads the campaign with one cycle fewer and the cost type. Inserir and
 * Actualizar send the lists built by GetCampos and GetValores to Motor.Conexao, and Inserir defers
 * to Actualizar once Codigo is set. GetCusto lists one campaign's costs with their type
 * descriptions, and GetCustoAnual sums this year's costs for the current company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class MarketingCustoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.MarketingCustos;

        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodTipoCustoMarketing = NPSolucoes.Constante.Campo.CodTipoCustoMarketing;
            public static string CodMarketing = NPSolucoes.Constante.Campo.CodMarketing;
            public static string Valor = NPSolucoes.Constante.Campo.Valor;
        }
        public int Codigo { get; set; }
        public double Valor { get; set; }
        public TipoCustoMarketingCentral Tipo = new TipoCustoMarketingCentral();
        public MarketingCentral Marketing = new MarketingCentral();

        public MarketingCustoCentral() { }

        public MarketingCustoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// With ciclos 1, the campaign loads with 0, so it gets its own fields but not its company.
        /// Whenever ciclos is positive, the cost type is loaded fully because its Get takes no
        /// depth.
        /// </summary>
        public MarketingCustoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                { return new MarketingCustoCentral(); }
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(MarketingCustoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Tabela.Rows.Count <= 0)
                { return new MarketingCustoCentral(); }

                Tipo.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][MarketingCustoCentral.Campos.CodTipoCustoMarketing]);
                Marketing.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][MarketingCustoCentral.Campos.CodMarketing]);
                Valor = NPSolucoes.Conversor.GetDouble(Tabela.Rows[0][MarketingCustoCentral.Campos.Valor]);

                if (ciclos <= 0) { return this; }
                if (ciclos > 0)
                {
                    ciclos = ciclos - 1;
                    Marketing.Get(ciclos);
                    Tipo.Get();
                }

                return this;
            }
            catch (Exception) { return new MarketingCustoCentral(); }
        }

        /// <summary>
        /// A Valor of 0 or below is omitted, so these lists never carry a zero amount and an update
        /// keeps the stored amount. The order must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Tipo.Codigo > 0)
                { campos.Add(Campos.CodTipoCustoMarketing); }
                if (Marketing.Codigo > 0)
                { campos.Add(Campos.CodMarketing); }
                if (Valor > 0)
                { campos.Add(Campos.Valor); }
            }
            catch (Exception) { }
            return campos;
        }

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Tipo.Codigo > 0)
                { valores.Add(Tipo.Codigo); }
                if (Marketing.Codigo > 0)
                { valores.Add(Marketing.Codigo); }
                if (Valor > 0)
                { valores.Add(Valor); }
            }
            catch (Exception) { }
            return valores;
        }

        public bool Inserir()
        {
            bool executado = false;
            if (this.Codigo > 0) { return Actualizar(); }
            try
            {
                executado = Motor.Conexao.Insert(MarketingCustoCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception) { return false; }

            return executado;
        }
        public bool Actualizar()
        {
            bool executado = false;
            try
            {
                executado = Motor.Conexao.Update(MarketingCustoCentral.Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception) { return false; }

            return executado;
        }

        /// <summary>
        /// Joins each cost to its type, so each row carries the cost code, the type's description
        /// and the amount for the given campaign. Errors return the empty table created first.
        /// </summary>
        public static DataTable GetCusto(int CodMarketing)
        {
            DataTable dt = new DataTable();

            try
            {
                String sql = "select MarketingCustos.Codigo, TipoCustoMarketing.Descricao, MarketingCustos.Valor from MarketingCustos";
                sql += " join TipoCustoMarketing on TipoCustoMarketing.Codigo=MarketingCustos.CodTipoCustoMarketing where MarketingCustos.CodMarketing=" + CodMarketing.ToString();
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }

            return dt;
        }

        /// <summary>
        /// The year range filters on the campaign's Data, so a cost counts toward the year its
        /// campaign was created. Only campaigns of Motor.Empresa are summed, and any error returns
        /// 0.
        /// </summary>
        public static double GetCustoAnual()
        {
            double retorno = 0;
            try
            {
                DateTime Data = Motor.getDataActual();
                String sql1 = "01-01-" + Data.Year.ToString();
                String sql2 = "31-12-" + Data.Year.ToString();
                String sql = "select SUM(MarketingCustos.Valor) as Custos from MarketingCustos join Marketing on Marketing.Codigo=MarketingCustos.CodMarketing";
                sql += " where Marketing.Data between '" + Motor.GetDataMysql(NPSolucoes.Conversor.GetDate(sql1)) + "' and '" + Motor.GetDataMysql(NPSolucoes.Conversor.GetDate(sql2)) + "' and Marketing.codempresa=" + Motor.Empresa.Codigo.ToString();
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
