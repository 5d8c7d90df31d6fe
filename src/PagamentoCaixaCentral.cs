/*
 * Links a payment to a cash register. Get reads the two codes from the row and, when ciclos is
 * positive, loads the payment one level shallower and the register in full. Inserir and Actualizar
 * write whichever of the two codes are positive, using position-matched lists from GetCampos and
 * GetValores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using NPSolucoes.Constante;
using NPSolucoes;
using NPSolucoesSGBD;

namespace SyneVo
{
   public class PagamentoCaixaCentral
    {
        /// <summary>
        /// These column names index the fetched row in Get and fill the column list in GetCampos.
        /// </summary>
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodPagamento = Constante.Campo.CodPagamento;
            public static string CodCaixa = Constante.Campo.CodCaixa;
        }
        public static string Tabela = Constante.Tabela.PagamentoCaixa;

        public int Codigo { get; set; }
        /// <summary>
        /// Both related objects are created up front, so Get can set their codes and GetCampos can
        /// test them without null checks.
        /// </summary>
        public PagamentoCentral Pagamento = new PagamentoCentral();
        public CaixaCentral Caixa = new CaixaCentral();
        public PagamentoCaixaCentral()
        {
        }

        public PagamentoCaixaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// A zero Codigo, no row or an exception gives a new empty object instead of this.
        /// </summary>
        public PagamentoCaixaCentral Get(int ciclos)
        {
            try
            {                
                if (this.Codigo == 0)
                {
                    return new  PagamentoCaixaCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if(dt.Rows.Count <=0)
                {
                    return new PagamentoCaixaCentral();
                }
                this.Pagamento .Codigo = Conversor.GetNumero( dt.Rows[0][PagamentoCaixaCentral.Campos.CodPagamento]);  
                this.Caixa.Codigo = Conversor.GetNumero(dt.Rows[0][PagamentoCaixaCentral.Campos.CodCaixa]);  
                if (ciclos <= 0)
                {
                    return this;
                }
                if (ciclos > 0)
                {
                    // Depth is reduced before recursing, so a ciclos of 1 loads the payment with
                    // Get(0).
                    ciclos = ciclos - 1;
                    this.Pagamento.Get(ciclos);
                    // CaixaCentral.Get takes no depth argument and fills this Caixa when its row
                    // exists. Otherwise its empty result is discarded and Caixa keeps only the
                    // code.
                    this.Caixa.Get();
                }
                return this;
            }
            catch (Exception )
            {
                return new PagamentoCaixaCentral();
            }
        }        
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();
            try
            {
                // A related object with code zero is left out of the column list, and GetValores
                // makes the same check so that values line up.
                if (this.Pagamento.Codigo > 0)
                {
                    Lista.Add(PagamentoCaixaCentral.Campos.CodPagamento);
                }
                if (this.Caixa.Codigo > 0)
                {
                    Lista.Add(PagamentoCaixaCentral.Campos.CodCaixa);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        private List<Object> GetValores()
        {
            List<Object> Lista = new List<Object>();
            try
            {                
                if (this.Pagamento.Codigo > 0)
                {
                    Lista.Add(Pagamento.Codigo);
                }
                if (this.Caixa.Codigo > 0)
                {
                    Lista.Add(Caixa.Codigo);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        public bool Inserir()
        {
            bool inseriu = false;
            // A record that already has a positive Codigo is updated in place instead of inserted.
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                inseriu = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception )
            {
                return false;
            }
            return inseriu;
        }
        public bool Actualizar()
        {
            bool Actualizou = false;
            try
            {
                // Only positive link codes are sent, so an update cannot clear a link to zero.
                Actualizou = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception )
            {
                return false;
            }
            return Actualizou;
        }
    }
}
