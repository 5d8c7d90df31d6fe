/*
 * Maps two link rows to objects, each with its own table and Codigo: one joins a payment to an
 * account payment form, the other joins a bank account to a payment form with a status and a Taxa.
 * Get reads a row by Codigo and, depending on its depth argument, loads the referenced objects,
 * lowering the depth at each level so the chain stops. Writes go through GetCampos and GetValores
 * lists that must stay aligned by position. Failures are caught and turned into empty objects,
 * false or 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;

namespace SyneVo
{
    public class PagamentoFormaContaCentral
    {
        public static string Tabela = Constante.Tabela.PagamentoConta;
        public int Codigo { get; set; }
        public PagamentoCentral Pagamento = new PagamentoCentral();
        public FormaPagamentoContaCentral FormaPagamento = new FormaPagamentoContaCentral();
        public PagamentoFormaContaCentral()
        { }
        public PagamentoFormaContaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclos limits how deep related objects are loaded. With 0 only the two referenced codes
        /// are set. With 1 the depth drops to 0, and Pagamento and FormaPagamento each load their
        /// own row but go no further. Their return values are discarded, so only changes they make
        /// to the existing instances remain.
        /// </summary>
        public PagamentoFormaContaCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0) { return new PagamentoFormaContaCentral(); }
                DataTable valores = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (valores.Rows.Count <= 0) { return new PagamentoFormaContaCentral(); }
                this.Pagamento.Codigo = Conversor.GetNumero(valores.Rows[0][PagamentoFormaContaCentral.Campos.CodPagamento]);
                this.FormaPagamento.Codigo = Conversor.GetNumero(valores.Rows[0][PagamentoFormaContaCentral.Campos.CodForma]);
                if (ciclos <= 0) { return this; }
                if (ciclos > 0)
                {
                    ciclos--;
                    this.Pagamento.Get(ciclos);
                    this.FormaPagamento.Get(ciclos);
                }
                return this;

            }
            catch (Exception)
            {
                return new PagamentoFormaContaCentral();
            }

        }
        /// <summary>
        /// A reference is written only when its code is above 0, so an unset link is left out
        /// rather than stored as 0.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> rt = new List<string>();
            try
            {
                if (Pagamento.Codigo > 0) { rt.Add(Campos.CodPagamento); }
                if (FormaPagamento.Codigo > 0) { rt.Add(Campos.CodForma); }
            }
            catch (Exception)
            {
            }
            return rt;
        }
        /// <summary>
        /// Same conditions and order as GetCampos, because the lists are matched by position.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> rt = new List<object>();
            try
            {
                if (this.Pagamento.Codigo > 0) { rt.Add(this.Pagamento.Codigo); }
                if (this.FormaPagamento.Codigo > 0) { rt.Add(this.FormaPagamento.Codigo); }
            }
            catch (Exception)
            {
            }
            return rt;
        }

        /// <summary>
        /// Uses Insert, which returns only success, so Codigo stays 0 after a new row is created,
        /// unlike MoedaCentral.Inserir, which stores the new id.
        /// </summary>
        public bool Inserir()
        {
            bool retorno = false;
            if (this.Codigo > 0) { return this.Actualizar(); }
            try
            {
                retorno = Motor.Conexao.Insert(PagamentoFormaContaCentral.Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return retorno;
        }

        /// <summary>
        /// Updates the row identified by Codigo with whatever columns GetCampos selects, and
        /// returns false if the update throws.
        /// </summary>
        public bool Actualizar()
        {
            bool rt = false;
            try
            {
                rt = Motor.Conexao.Update(PagamentoFormaContaCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return rt;
        }
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodPagamento = Constante.Campo.CodPagamento;
            public static string CodForma = Constante.Campo.CodFormaConta;
            public Campos()
            { }
        }
    }
    public class FormaPagamentoContaCentral
    {
        public static string Tabela = Constante.Tabela.FormaPagamentoContaBancaria;
        public int Codigo { get; set; }
        public int status { get; set; }
        public double Taxa { get; set; }
        public ContaBancariaCentral ContaBancaria = new ContaBancariaCentral();
        public FormaPagamentoCentral FormaPagamento = new FormaPagamentoCentral();
        public FormaPagamentoContaCentral()
        { }
        public FormaPagamentoContaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Uses the same empty-object fallbacks as the other Get methods. Taxa is read with
        /// Conversor.GetDouble and the other fields as numbers. The bank account receives the
        /// lowered depth, while FormaPagamento.Get is called with no depth argument.
        /// </summary>
        public FormaPagamentoContaCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0) { return new FormaPagamentoContaCentral(); }
                DataTable valores = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (valores.Rows.Count <= 0) { return new FormaPagamentoContaCentral(); }
                this.status = Conversor.GetNumero(valores.Rows[0][FormaPagamentoContaCentral.Campos.status]);
                this.ContaBancaria.Codigo = Conversor.GetNumero(valores.Rows[0][FormaPagamentoContaCentral.Campos.CodConta]);
                this.FormaPagamento.Codigo = Conversor.GetNumero(valores.Rows[0][FormaPagamentoContaCentral.Campos.CodForma]);
                this.Taxa = Conversor.GetDouble(valores.Rows[0][Campos.Taxa]);
                if (ciclos <= 0) { return this; }
                if (ciclos > 0)
                {
                    ciclos--;
                    this.ContaBancaria.Get(ciclos);
                    this.FormaPagamento.Get();
                }
                return this;

            }
            catch (Exception)
            {
                return new FormaPagamentoContaCentral();
            }

        }
        /// <summary>
        /// Taxa and status are included whenever they are zero or above, which covers their
        /// defaults of 0, so every write sets them. The two references are included only when set.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> rt = new List<string>();
            try
            {
                if (ContaBancaria.Codigo > 0) { rt.Add(Campos.CodConta); }
                if (FormaPagamento.Codigo > 0) { rt.Add(Campos.CodForma); }
                if (this.Taxa >= 0) { rt.Add(Campos.Taxa); }
                if (this.status >= 0) { rt.Add(Campos.status); }
            }
            catch (Exception)
            {
            }
            return rt;
        }
        /// <summary>
        /// Pairs with GetCampos by position, so any change to the conditions or order of one list
        /// must be made in the other.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> rt = new List<object>();
            try
            {
                if (this.ContaBancaria.Codigo > 0) { rt.Add(this.ContaBancaria.Codigo); }
                if (this.FormaPagamento.Codigo > 0) { rt.Add(this.FormaPagamento.Codigo); }
                if (this.Taxa >= 0) { rt.Add(this.Taxa); }
                if (this.status >= 0) { rt.Add(this.status); }
            }
            catch (Exception)
            {
            }
            return rt;
        }

        public bool Inserir()
        {
            bool retorno = false;
            if (this.Codigo > 0) { return this.Actualizar(); }
            try
            {
                retorno = Motor.Conexao.Insert(FormaPagamentoContaCentral.Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return retorno;
        }

        public bool Actualizar()
        {
            bool rt = false;
            try
            {
                rt = Motor.Conexao.Update(FormaPagamentoContaCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return rt;
        }

        /// <summary>
        /// Looks up the row for the given account whose CodFormaPagamento is 3 and returns its
        /// first column, read by position rather than by name. It returns 0 when there is no such
        /// row or the query fails.
        /// </summary>
        public static int CodFormaPagamentoContaTransferencia(int codConta)
        {
            int rt = 0;
            try
            {

                string sql = "select* from formapagamentocontabancaria where CodConta=" + codConta.ToString() + " and CodFormaPagamento=3";
                DataTable dados = Motor.Conexao.Select(sql);
                if (dados.Rows.Count > 0) { rt = Conversor.GetNumero(dados.Rows[0][0]); }
            }
            catch (Exception)
            {
            }
            return rt;
        }

        /// <summary>
        /// Here CodForma maps to Constante.Campo.CodFormaPagamento, while
        /// PagamentoFormaContaCentral.Campos maps its CodForma to Constante.Campo.CodFormaConta.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string status = Constante.Campo.status;
            public static string CodConta = Constante.Campo.CodConta;
            public static string CodForma = Constante.Campo.CodFormaPagamento;
            public static string Taxa = Constante.Campo.Taxa;
            public Campos()
            { }
        }
    }
}
