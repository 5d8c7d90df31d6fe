/*
 * Maps one row of the JurosMora table to an object and back. Get fills the fields from the row
 * whose code matches Codigo and, when asked, loads the linked document and operation. Inserir and
 * Actualizar write back only the fields that GetCampos and GetValores select; both build their
 * lists in the same order, so names and values pair by position. Busca returns the whole table.
 * Errors are caught everywhere and become empty objects, false or an empty DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPMultiSGBD;
using NPSolucoes;

namespace SyneVo.MicroCredito
{
    public class JurosMoraCentral
    {
        public int Codigo { get; set; }
        public double Retido { get; set; }
        public double Taxa { get; set; }
        public double Valor { get; set; }

        /// <summary>
        /// An unset date (the DateTime default) is left out of inserts and updates by GetCampos.
        /// </summary>
        public DateTime Data;
        /// <summary>
        /// Linked records start empty with code 0; Get sets only their codes unless Ciclos asks for
        /// a full load.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public OperacaoCentral Operacao = new OperacaoCentral();

        public JurosMoraCentral() { }

        public JurosMoraCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Ciclos greater than 0 also loads Documento and Operacao, passing the same Ciclos on to
        /// them. On success the result is this instance. It is a new empty instance when Codigo is
        /// 0, no row matches or anything throws, so callers should use the returned object.
        /// </summary>
        public JurosMoraCentral Get(int Ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new JurosMoraCentral();

                // Builds the criterion as text: Codigo 12 gives the code column name followed by "
                // =12". Only the first matching row is read.
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count > 0)
                {
                    Documento.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodDocumento]);
                    Operacao.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodOperacao]);
                    Data = Conversor.GetDateTime(dt.Rows[0][Campos.Data]);
                    Retido = Conversor.GetDouble(dt.Rows[0][Campos.Retido]);
                    Taxa = Conversor.GetDouble(dt.Rows[0][Campos.Taxa]);
                    Valor = Conversor.GetDouble(dt.Rows[0][Campos.Valor]);

                    if (Ciclos > 0)
                    {
                        Documento.Get(Ciclos);
                        Operacao.Get(Ciclos);
                    }

                    return this;
                }
                else
                    return new JurosMoraCentral();

            }
            catch (Exception)
            {
                return new JurosMoraCentral();
            }
        }

        /// <summary>
        /// Keys and Valor are written only when positive, Retido and Taxa when zero or more, and
        /// Data when not default. These must be exactly the same conditions, in the same order, as
        /// in GetValores. Example: Documento 5, Operacao 0, default Data, Retido 0, Taxa 2.5 and
        /// Valor 0 give CodDocumento, Retido and Taxa, paired with 5, 0 and 2.5.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Documento.Codigo > 0)
                    campos.Add(Campos.CodDocumento);
                if (Operacao.Codigo > 0)
                    campos.Add(Campos.CodOperacao);
                if (Data != new DateTime())
                    campos.Add(Campos.Data);
                if (Retido >= 0)
                    campos.Add(Campos.Retido);
                if (Taxa >= 0)
                    campos.Add(Campos.Taxa);
                if (Valor > 0)
                    campos.Add(Campos.Valor);
            }
            catch (Exception) { }
            return campos;

        }

        private List<object> GetValores()
        {
            List<object> n = new List<object>();
            try
            {
                if (Documento.Codigo > 0)
                    n.Add(Documento.Codigo);
                if (Operacao.Codigo > 0)
                    n.Add(Operacao.Codigo);
                if (Data != new DateTime())
                    n.Add(Data);
                if (Retido >= 0)
                    n.Add(Retido);
                if (Taxa >= 0)
                    n.Add(Taxa);
                if (Valor > 0)
                    n.Add(Valor);
            }
            catch (Exception) { }
            return n;
        }

        /// <summary>
        /// Works as a save: a positive Codigo routes to Actualizar, otherwise a new row is
        /// inserted; any exception gives false.
        /// </summary>
        public bool Inserir()
        {
            bool result = false;

            if (Codigo > 0)
                return Actualizar();

            try
            {
                result = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return result;
        }
        /// <summary>
        /// Updates the row keyed by Codigo using only the columns GetCampos selects; any exception
        /// gives false.
        /// </summary>
        public bool Actualizar()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// Reads every row and column of JurosMora; on failure the empty DataTable made first is
        /// returned.
        /// </summary>
        public static DataTable Busca()
        {
            DataTable dt = new DataTable();
            try
            {
                string query = @"select * from JurosMora";

                dt = Motor.Conexao.Select(query);
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// Column names, all taken from Constante.Campo, used by Get and GetCampos.
        /// </summary>
        public class Campos
        {
            public Campos() { }
            public static string
                Codigo = Constante.Campo.Codigo,
                CodDocumento = Constante.Campo.CodDocumento,
                CodOperacao = Constante.Campo.CodOperacao,
                Data = Constante.Campo.Data,
                Retido = Constante.Campo.Retido,
                Taxa = Constante.Campo.Taxa,
                Valor = Constante.Campo.Valor;
        }

        public static string Tabela = Constante.Tabela.JurosMora;
    }
}
