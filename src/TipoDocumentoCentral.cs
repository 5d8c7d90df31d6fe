
/*
 * Represents a document type record and loads or saves it in one table through Motor. Get fills
 * the instance in place from its Codigo, while GetByDescricao builds a new instance from a
 * description match. Inserir and Actualizar write only the fields that hold a value, using the
 * paired lists from GetCampos and GetValores. Lookups that find nothing or throw return a new
 * blank instance rather than null.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class TipoDocumentoCentral
    {
        #region Variaveis


        /// <summary>
        /// Table name used by every query and write in this class.
        /// </summary>
        public static string Tabela = Constante.Tabela.TipoDocumentos;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Abreviatura { get; set; }
        public string Stock { get; set; }
        public string Financeiro { get; set; }
        public int POS { get; set; }
        public int Fe { get; set; }
        public string Serie { get; set; }
        #endregion

        #region Contrutor
        public TipoDocumentoCentral()
        {
        }
        public TipoDocumentoCentral(object Codigo) => this.Codigo = Conversor.GetNumero(Codigo);

        #endregion
        #region Metodos




        /// <summary>
        /// Column names used to read rows and to build the write lists.
        /// </summary>
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Abreviatura = Constante.Campo.Abreviatura;
            public static string Financeiro = Constante.Campo.Financeiro;
            public static string Stock = Constante.Campo.Stock;
            public static string POS = Constante.Campo.Pos;
            public static string Serie = Constante.Campo.Serie;
            public static string Fe = Constante.Campo.Fe;


        }
        #region Get

        /// <summary>
        /// Codigo 0 returns a blank instance without querying. On a hit this instance is filled in
        /// place and returned with Codigo unchanged. A miss or exception returns a new blank
        /// instance and leaves this one as it was, so a caller that discards the result sees
        /// unchanged fields.
        /// </summary>
        public TipoDocumentoCentral Get()
        {
            try
            {

                if (Codigo == 0)
                    return new TipoDocumentoCentral();
                // Only the first matching row is used.
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(TipoDocumentoCentral.Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if (Tabela.Rows.Count > 0)
                {
                    // A NULL column arrives as DBNull, whose ToString is empty, so such fields
                    // become empty strings and GetCampos later skips them.
                    this.Descricao = Tabela.Rows[0][Campos.Descricao].ToString();
                    this.Abreviatura = Tabela.Rows[0][Campos.Abreviatura].ToString();
                    this.Financeiro = Tabela.Rows[0][Campos.Financeiro].ToString();
                    this.Stock = Tabela.Rows[0][Campos.Stock].ToString();
                    this.Serie = Tabela.Rows[0][Campos.Serie].ToString();
                    this.POS = Conversor.GetNumero(Tabela.Rows[0][Campos.POS]);
                    this.Fe = Conversor.GetNumero(Tabela.Rows[0][Campos.Fe]);

                    return this;
                }
                else
                    return new TipoDocumentoCentral();
            }
            catch (Exception e)
            {
                return new TipoDocumentoCentral();
            }

        }
        /// <summary>
        /// Matches the description with LIKE, treating null as empty and doubling single quotes so
        /// the text stays one literal. Percent and underscore in the text still act as wildcards.
        /// The first row wins, and no match or an exception gives a blank instance with Codigo 0.
        /// </summary>
        public static TipoDocumentoCentral GetByDescricao(string Descricao)
        {
            TipoDocumentoCentral user = new TipoDocumentoCentral();
            try
            {
                var Tabela = Motor.BuscarTabela_com_Criterio(TipoDocumentoCentral.Tabela, TipoDocumentoCentral.Campos.Descricao + " like '" + (Descricao ?? "").Replace("'", "''") + "'");

                if (Tabela.Rows.Count > 0)
                {
                    user.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.Codigo]);
                    user.Descricao = Tabela.Rows[0][Campos.Descricao].ToString();
                    user.Abreviatura = Tabela.Rows[0][Campos.Abreviatura].ToString();
                    user.Financeiro = Tabela.Rows[0][Campos.Financeiro].ToString();
                    user.Stock = Tabela.Rows[0][Campos.Stock].ToString();
                    user.Serie = Tabela.Rows[0][Campos.Serie].ToString();
                    user.POS = Conversor.GetNumero(Tabela.Rows[0][Campos.POS]);
                    user.Fe = Conversor.GetNumero(Tabela.Rows[0][Campos.Fe]);

                }
                else
                    return new TipoDocumentoCentral();
            }
            catch (Exception e)
            {
                return new TipoDocumentoCentral();
            }

            return user;
        }
        #endregion
        /// <summary>
        /// Empty values are skipped, and the order here must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            // Example: with Descricao set, Fe 1 and the rest empty, the columns are Descricao, Fe,
            // and GetValores gives the two values in the same order.
            List<string> Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(TipoDocumentoCentral.Campos.Descricao);
                if (!string.IsNullOrEmpty(Serie))
                    Campos.Add(TipoDocumentoCentral.Campos.Serie);
                if (!string.IsNullOrEmpty(Abreviatura))
                    Campos.Add(TipoDocumentoCentral.Campos.Abreviatura);
                if (!string.IsNullOrEmpty(Financeiro))
                    Campos.Add(TipoDocumentoCentral.Campos.Financeiro);
                if (!string.IsNullOrEmpty(Stock))
                    Campos.Add(TipoDocumentoCentral.Campos.Stock);
                // Numbers count as empty at 0 or below, so POS or Fe cannot be written back to 0
                // through these lists.
                if (POS > 0)
                    Campos.Add(TipoDocumentoCentral.Campos.POS);
                if (Fe > 0)
                    Campos.Add(TipoDocumentoCentral.Campos.Fe);
            }
            catch (Exception)
            {
            }
            return Campos;
        }
        /// <summary>
        /// Mirrors GetCampos test for test; changing only one of them sends values to the wrong
        /// columns.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    valores.Add(Descricao);
                if (!string.IsNullOrEmpty(Serie))
                    valores.Add(Serie);
                if (!string.IsNullOrEmpty(Abreviatura))
                    valores.Add(Abreviatura);
                if (!string.IsNullOrEmpty(Financeiro))
                    valores.Add(Financeiro);
                if (!string.IsNullOrEmpty(Stock))
                    valores.Add(Stock);
                if (POS > 0)
                    valores.Add(POS);
                if (Fe > 0)
                    valores.Add(Fe);
            }
            catch (Exception e)
            {
            }
            return valores;
        }

        /// <summary>
        /// A positive Codigo sends the call to Actualizar. Otherwise a new row is inserted from the
        /// non-empty fields and the Insert result is returned, with false on exception; Codigo is
        /// not set here.
        /// </summary>
        public bool Inserir()
        {
            bool resultado = false;
            if (Codigo > 0)
                return Actualizar();
            try
            {
                resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception e)
            {
                return false;
            }
            return resultado;
        }

        #region Actualizar
        /// <summary>
        /// Updates the row with this Codigo using only the non-empty values; an error gives false.
        /// </summary>
        public bool Actualizar()
        {
            bool resultado = false;
            try
            {
                // Codigo identifies the row; fields left out of the lists keep their stored
                // values.
                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception e)
            {
                return false;
            }
            return resultado;
        }
        #endregion
        #endregion
    }
}
