/*
 * Maps one credit-parcel row to an object holding a date, amounts, a number and a status, and
 * writes it back through Motor.Conexao. The row points to a DocumentosParcelasCentral through its
 * CodDocumento column, and Get can load that row as well when Ciclos is non-zero. Writes send the
 * column and value lists from GetCampos and GetValores, which skip unset members.
 */
namespace SyneVo.LorbeRia
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using NPSolucoes;
    using NPSolucoes.Constante;

    public class ParcelasCreditoCentral
    {
        public static string Tabela = Constante.Tabela.ParcelasCredito;

        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public double Juros { get; set; }
        public double Valor { get; set; }
        public double Total { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// Unlike the other members, a status of 0 counts as set. GetCampos and GetValores include
        /// status whenever it is not negative, and a new instance starts at 0.
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// The table's CodDocumento column is read into, and written from, this object's Codigo.
        /// </summary>
        public DocumentosParcelasCentral DocumentosParcelas = new DocumentosParcelasCentral();

        public class Campos
        {
            public Campos()
            {

            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string Data = Constante.Campo.Data;
            public static string Valor = Constante.Campo.Valor;
            public static string Juros = Constante.Campo.Juros;
            public static string Total = Constante.Campo.Total;
            public static string Numero = Constante.Campo.Numero;
            public static string Status = Constante.Campo.status;
        }

        public ParcelasCreditoCentral()
        {

        }

        public ParcelasCreditoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this instance filled from the row keyed by Codigo, or a new empty instance when
        /// Codigo is 0, no row matches or anything throws.
        /// </summary>
        public ParcelasCreditoCentral Get(int Ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new ParcelasCreditoCentral();
                }

                DataTable _Tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (_Tabela.Rows.Count <= 0)
                {
                    return new ParcelasCreditoCentral();
                }

                this.DocumentosParcelas.Codigo = NPSolucoes.Conversor.GetNumero(_Tabela.Rows[0][Campos.CodDocumento]);
                // If the cell converts to the default DateTime, Data keeps that value, and
                // GetCampos then leaves the date out of writes.
                this.Data = NPSolucoes.Conversor.GetDateTime(_Tabela.Rows[0][Campos.Data]);
                this.Valor = NPSolucoes.Conversor.GetDouble(_Tabela.Rows[0][Campos.Valor]);
                this.Juros = NPSolucoes.Conversor.GetDouble(_Tabela.Rows[0][Campos.Juros]);
                this.Total = NPSolucoes.Conversor.GetDouble(_Tabela.Rows[0][Campos.Total]);
                this.status = NPSolucoes.Conversor.GetNumero(_Tabela.Rows[0][Campos.Status]);
                this.Numero = NPSolucoes.Conversor.GetNumero(_Tabela.Rows[0][Campos.Numero]);

                // Passes the same Ciclos to the linked parcel, whose own Get may go on to load its
                // document and product.
                if (Ciclos != 0)
                {
                    this.DocumentosParcelas.Get(Ciclos);
                }

                return this;

            }
            catch (Exception)
            {
                return new ParcelasCreditoCentral();
            }
        }

        /// <summary>
        /// Builds the column list for writes and skips zero amounts, a zero Numero, the default
        /// date and a zero linked code. For example, an instance with only Valor 100 and status 0
        /// writes just Valor and status.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();

            try
            {
                if (DocumentosParcelas.Codigo > 0)
                {
                    Lista.Add(Campos.CodDocumento);
                }

                // default(DateTime) marks an unset date.
                if (Data != default(DateTime))
                {
                    Lista.Add(Campos.Data);
                }

                if (Juros > 0)
                {
                    Lista.Add(Campos.Juros);
                }

                if (Valor > 0)
                {
                    Lista.Add(Campos.Valor);
                }

                if (Total > 0)
                {
                    Lista.Add(Campos.Total);
                }

                if (status >= 0)
                {
                    Lista.Add(Campos.Status);
                }

                if (Numero > 0)
                {
                    Lista.Add(Campos.Numero);
                }

            }
            catch (Exception)
            {

            }

            return Lista;
        }

        /// <summary>
        /// Pairs with GetCampos by position, so each condition and its order must match line for
        /// line.
        /// </summary>
        private List<Object> GetValores()
        {
            List<Object> Valores = new List<Object>();

            try
            {
                if (DocumentosParcelas.Codigo > 0)
                {
                    Valores.Add(DocumentosParcelas.Codigo);
                }

                if (Data != default(DateTime))
                {
                    Valores.Add(Data);
                }

                if (Juros > 0)
                {
                    Valores.Add(Juros);
                }

                if (Valor > 0)
                {
                    Valores.Add(Valor);
                }

                if (Total > 0)
                {
                    Valores.Add(Total);
                }

                if (status >= 0)
                {
                    Valores.Add(status);
                }

                if (Numero > 0)
                {
                    Valores.Add(Numero);
                }
            }
            catch (Exception)
            {

            }
            return Valores;
        }

        /// <summary>
        /// Routes to Actualizar when Codigo is positive. Otherwise it calls Insert, which returns
        /// only success, so Codigo stays 0 and a repeated call inserts another row.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;

            if (Codigo > 0)
            {
                return Actualizar();
            }

            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }

            return Resultado;
        }

        /// <summary>
        /// Updates the row keyed by Codigo with the paired lists; any exception is reported as
        /// false.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;

            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception)
            {
                return false;
            }

            return Resultado;
        }
    }
}
