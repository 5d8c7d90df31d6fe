/*
 * Loads and saves customer cards, each with a description, a barcode and a balance, by code, and
 * searches them by description. Get copies one row into the instance. GetCampos and GetValores
 * produce position-matched column and value lists, which Inserir or Actualizar hand to
 * Motor.Conexao. Inserir switches to Actualizar when Codigo is positive. GetNumero proposes the
 * next card number from the current row count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using NPSolucoes;
using NPSolucoes.Constante;
using NPSolucoesSGBD;

namespace SyneVo
{
   public class CartaoClienteCentral
    {
        /// <summary>
        /// These column names index the fetched row in Get and fill the column list in GetCampos.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Barra = Constante.Campo.Barra;
            public static string Saldo = Constante.Campo.Saldo;
        }
        public static string Tabela = Constante.Tabela.CartaoCliente;

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Barra { get; set; }
        public double Saldo { get; set; }
        public CartaoClienteCentral()
        {
        }

        public CartaoClienteCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Any non-positive Codigo, a missing row or an exception yields a new empty card instead
        /// of this, so the result must be used rather than the original instance.
        /// </summary>
        public CartaoClienteCentral Get()
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new CartaoClienteCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Constante.Tabela.CartaoCliente, Constante.Campo.Codigo + " = " + Codigo);
                if (dt.Rows.Count <= 0)
                {
                    return new CartaoClienteCentral();
                }
                this.Descricao = dt.Rows[0][CartaoClienteCentral.Campos.Descricao].ToString();
                // Barra and Saldo go through Conversor, while Descricao above uses ToString
                // directly.
                this.Barra = Conversor.GetString(dt.Rows[0][CartaoClienteCentral.Campos.Barra]);
                this.Saldo = Conversor.GetDouble(dt.Rows[0][CartaoClienteCentral.Campos.Saldo]);
                return this;
            }
            catch (Exception)
            {
                return new CartaoClienteCentral();
            }
        }
        /// <summary>
        /// GetNumero takes the row count plus one and left-pads it with zeros to at least four
        /// characters. For example, 41 rows give "0042", while 12345 rows give "12346" unchanged.
        /// It counts rows rather than reading existing numbers, so the result depends only on how
        /// many cards exist. If the table read throws, the empty string is returned.
        /// </summary>
        public static string GetNumero()
        {
            string numero = "";
            try
            {
                numero = ((Motor.BuscarTabela(Tabela)).Rows.Count + 1).ToString();

                while (numero.Length < 4)
                {
                    numero = "0" + numero;
                }
            }
            catch (Exception)
            {

            }
            return numero;
        }
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(CartaoClienteCentral.Campos.Descricao);
                }
                if (!String.IsNullOrEmpty(Barra))
                {
                    Lista.Add(CartaoClienteCentral.Campos.Barra);
                }
                // Saldo is included when it is zero or positive, and a negative balance drops the
                // column. GetValores applies the same test so that positions stay matched.
                if (Saldo >= 0)
                {
                    Lista.Add(CartaoClienteCentral.Campos.Saldo);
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
                
                if (!String.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(Descricao);
                }
                if (!String.IsNullOrEmpty(Barra))
                {
                    Lista.Add(Barra);
                }
                if (Saldo >= 0)
                {
                    Lista.Add(Saldo);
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
            if (Codigo > 0)
            {
                return Actualizar();
            }
            // A new card always starts with a zero balance. Zero still passes the Saldo >= 0 test,
            // so the balance column is written.
            this.Saldo = 0;
            try
            {
                inseriu = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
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
                // The update writes only the non-empty text fields and a non-negative balance to
                // the row keyed by Codigo.
                Actualizou = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Actualizou;
        }


        /// <summary>
        /// Cards whose Descricao contains the text, or an empty table on error.
        /// </summary>
        public static DataTable BuscarCartaoCliente(string Descricao)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select * from CartaoCliente where Descricao like @p0";
                // The text is wrapped in % on both sides and sent as the @p0 parameter, so "Ana"
                // becomes "%Ana%". A null argument concatenates to "%%".
                dados = Motor.Conexao.Select(sql, "%" + Descricao + "%");
            }
            catch (Exception)
            {
            }
            return dados;
        }

    }
}
