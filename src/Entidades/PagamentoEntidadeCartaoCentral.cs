/*
 * Links a payment to an entity card through one row that holds the two codes. Get loads the row by
 * Codigo and, when ciclos is positive, asks the Pagamento and CartaoEntidade objects to load
 * themselves. Inserir and Actualizar write through the paired GetCampos and GetValores lists.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Entidades
{
    public class PagamentoEntidadeCartaoCentral
    {
        public int Codigo { get; set; }
        public PagamentoCentral Pagamento = new PagamentoCentral();
        public CartaoEntidadeCentral CartaoEntidade = new CartaoEntidadeCentral();
        public static string Tabela = NPSolucoes.Constante.Tabela.PagamentoEntidadeCartao;

        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodPagamento = NPSolucoes.Constante.Campo.CodPagamento;
            public static string CodEntidadeCartao = NPSolucoes.Constante.Campo.CodEntidadeCartao;
        }
        public PagamentoEntidadeCartaoCentral() { }

        public PagamentoEntidadeCartaoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// A Codigo of 0 or below, no row, or an exception returns a new empty instance. With
        /// ciclos at 0 or below, only the two codes are filled.
        /// </summary>
        public PagamentoEntidadeCartaoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0) { return new PagamentoEntidadeCartaoCentral(); };
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PagamentoEntidadeCartaoCentral.Tabela, Campo.Codigo + " = " + this.Codigo);
                if (Tabela.Rows.Count <= 0) { return new PagamentoEntidadeCartaoCentral(); };
                this.Pagamento.Codigo = Conversor.GetNumero(Tabela.Rows[0][PagamentoEntidadeCartaoCentral.Campos.CodPagamento]); ;
                this.CartaoEntidade.Codigo = Conversor.GetNumero(Tabela.Rows[0][PagamentoEntidadeCartaoCentral.Campos.CodEntidadeCartao]); ;
                if (ciclos <= 0) { return this; }
                Pagamento.Get(ciclos);
                CartaoEntidade.Get(ciclos);
                return this;
            }
            catch (Exception) { return new PagamentoEntidadeCartaoCentral(); }
        }
        /// <summary>
        /// Codigo itself is written when positive, so Inserir on an object that has a code sends
        /// that code as a column value, and Actualizar sets it too. The conditions here and in
        /// GetValores must match in order so that names pair with values.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (Codigo > 0) { Campos.Add(PagamentoEntidadeCartaoCentral.Campos.Codigo); };
                if (Pagamento.Codigo > 0) { Campos.Add(PagamentoEntidadeCartaoCentral.Campos.CodPagamento); };
                if (CartaoEntidade.Codigo > 0) { Campos.Add(PagamentoEntidadeCartaoCentral.Campos.CodEntidadeCartao); };
            }

            catch (Exception) { }
            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (Codigo > 0) { Valores.Add(Codigo); }
                if (Pagamento.Codigo > 0) { Valores.Add(Pagamento.Codigo); }
                if (CartaoEntidade.Codigo > 0) { Valores.Add(CartaoEntidade.Codigo); }
            }
            catch (Exception) { }
            return Valores;
        }

        /// <summary>
        /// Always inserts, even when Codigo is set. Returns the Insert result, or false on an
        /// exception.
        /// </summary>
        public bool Inserir()
        {
            bool r = false;
            try { r = Motor.Conexao.Insert(PagamentoEntidadeCartaoCentral.Tabela, GetCampos(), GetValores()); }
            catch (Exception) { return false; }
            return r;
        }
        public bool Actualizar()
        {
            bool r = false;
            try { r = Motor.Conexao.Update(PagamentoEntidadeCartaoCentral.Tabela, GetCampos(), GetValores(), this.Codigo); }
            catch (Exception) { return false; }
            return r;
        }
    }
}
