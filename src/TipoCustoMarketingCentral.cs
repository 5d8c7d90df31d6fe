/*
 * Reads and inserts the kinds of cost that MarketingCustoCentral refers to by code, each being a
 * code and a description. Get fills Descricao from the row matching Codigo, and Inserir writes a
 * new row from the paired lists built by GetCampos and GetValores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class TipoCustoMarketingCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoCustoMarketing;

        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;

        }
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public TipoCustoMarketingCentral() { }

        public TipoCustoMarketingCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// MarketingCustoCentral.Get calls this to resolve its Tipo. On a zero code, a missing row
        /// or an exception, a new empty instance is returned and the object it was called on keeps
        /// only its Codigo.
        /// </summary>
        public TipoCustoMarketingCentral Get()
        {
            try
            {
                if (Codigo == 0)
                { return new TipoCustoMarketingCentral(); }
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(TipoCustoMarketingCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Tabela.Rows.Count <= 0)
                { return new TipoCustoMarketingCentral(); }

                Descricao = Tabela.Rows[0][TipoCustoMarketingCentral.Campos.Descricao].ToString();
                return this;
            }
            catch (Exception) { return new TipoCustoMarketingCentral(); }
        }

        /// <summary>
        /// Descricao decides both lists together, keeping the column and its value at the same
        /// index; a null or empty value is omitted.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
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
                if (!string.IsNullOrEmpty(Descricao))
                { valores.Add(Descricao); }
            }
            catch (Exception) { }
            return valores;
        }

        /// <summary>
        /// Inserts without checking Codigo and has no update counterpart. An exception is reported
        /// as false, the same as a failed insert.
        /// </summary>
        public bool Inserir()
        {
            bool executado = false;
            try
            {
                executado = Motor.Conexao.Insert(TipoCustoMarketingCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception) { return false; }

            return executado;
        }
    }
}
