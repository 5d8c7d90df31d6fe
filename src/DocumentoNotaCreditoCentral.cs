/*
 * Writes and reads rows that pair a document code with a credit note code. A caller sets
 * Documento.Codigo and CodNotaCredito, then calls Inserir, which hands the column names from
 * GetCampos and the values from GetValores to Motor.Conexao.Insert. The class holds no row code of
 * its own, so Inserir always inserts and never updates. The static lookup goes the other way, from
 * a document code to the credit note code stored with it.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    /// <summary>
    /// Links a credit note to the document it corrects, as DocumentoNotaDebitoCentral does for
    /// debit notes; DocumentoCentral.GetNotaCredito sums the notes linked this way.
    /// </summary>
    public class DocumentoNotaCreditoCentral
    {
        public static string Tabela = Constante.Tabela.DocumentoNotaCredito;

        public class Campos {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodNotaCredito = Constante.Campo.CodNotaCredito;
        }

        /// <summary>
        /// Only the Codigo of this object is used here; a caller sets it before Inserir.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public int CodNotaCredito { get; set; }
        public DocumentoNotaCreditoCentral()
        {

        }
        /// <summary>
        /// Uses the same tests in the same order as GetValores, so names and values pair up by
        /// position. A code of 0 or less leaves its column out; e.g. Documento.Codigo 12 and
        /// CodNotaCredito 0 give [CodDocumento] against [12].
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> campos = new List<string>();
            try
            {
                if (Documento.Codigo > 0)
                {
                    campos.Add(Campos.CodDocumento);
                }
                if (CodNotaCredito > 0)
                {
                    campos.Add(Campos.CodNotaCredito);
                }
            }
            catch (Exception)
            {
            }
            return campos;
        }
        private List<Object> GetValores()
        {
            List<Object> valores = new List<object>();
            try
            {
                if (Documento.Codigo > 0)
                {
                    valores.Add(Documento.Codigo);
                }
                if (CodNotaCredito > 0)
                {
                    valores.Add(CodNotaCredito);
                }
            }
            catch (Exception)
            {
            }
            return valores;
        }
        public bool Inserir()
        {
            bool bRetorno = false;
            try
            {
                // Any exception from the insert becomes false, so the caller sees only success or
                // failure.
                bRetorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return bRetorno;
        }
        #region Metodos Estaticos
        /// <summary>
        /// Returns the credit note code linked to the given document, or 0 when there is no row
        /// or the query fails; only the first row is read.
        /// </summary>
        public static int GetDocumentoOriginal(int CodDocumento)
        {
            int nCodDocumento = 0;
            try
            {
                // The document code is handed to Select as its own argument for the @p0
                // placeholder instead of being joined into the query text.
                DataTable tabela = Motor.Conexao.Select("select* from DocumentoNotaCredito where CodDocumento=@p0", CodDocumento);
                if (tabela.Rows.Count > 0)
                {
                    nCodDocumento = Conversor.GetNumero(tabela.Rows[0][Campos.CodNotaCredito]);
                }
            }
            catch (Exception)
            {
            }
            return nCodDocumento;
        }
        #endregion
    }
}
