/*
 * Maps one row of the debit note link table to an object holding the row code, the linked document
 * and the debit note code. Get fills the object from the row found by Codigo and, when ciclos is
 * above 0, also loads the linked document. GetCampos and GetValores turn the set codes into
 * matching column and value lists. Inserir passes those lists to an insert, or through Actualizar
 * to an update when Codigo is already positive. The static lookup maps a document code to its
 * debit note code.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class DocumentoNotaDebitoCentral
    {
        public static string Tabela = Constante.Tabela.DocumentoNotaDebito;

        public class Campos {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodNotaDebito = Constante.Campo.CodNotaDebito;
        }


        public int Codigo { get; set; }
        public DocumentoCentral Documento = new DocumentoCentral();
        public int CodNotaDebito { get; set; }
        public DocumentoNotaDebitoCentral()
        {

        }
        /// <summary>
        /// Accepts any object and stores it after conversion by Conversor.GetNumero; Get must still
        /// be called to load the row.
        /// </summary>
        public DocumentoNotaDebitoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns a fresh empty object, not this, when Codigo is 0, no row matches, or anything
        /// throws. Callers must therefore use the return value rather than the instance they called
        /// on.
        /// </summary>
        public DocumentoNotaDebitoCentral Get(int ciclos)
        {

            try
            {
                if (Codigo == 0)
                {
                    return new DocumentoNotaDebitoCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(DocumentoNotaDebitoCentral.Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new DocumentoNotaDebitoCentral();
                }

                Documento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodDocumento]);
                CodNotaDebito = Conversor.GetNumero(tabela.Rows[0][Campos.CodNotaDebito]);


                // With ciclos 0 or below, only the two codes are set. Otherwise ciclos goes
                // unchanged to Documento.Get, which loads the linked document too.
                if (ciclos <= 0)
                {
                    return this;
                }

                Documento.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new DocumentoNotaDebitoCentral();
            }
        }
        /// <summary>
        /// Uses the same tests and order as GetValores, so names and values pair by position. Codes
        /// of 0 or less are left out, so an update never writes them over the stored columns.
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
                if (CodNotaDebito > 0)
                {
                    campos.Add(Campos.CodNotaDebito);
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
                if (CodNotaDebito > 0)
                {
                    valores.Add(CodNotaDebito);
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
            // A positive Codigo marks an existing row, so the call becomes an update of that row
            // instead of an insert.
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                bRetorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;


            }
            return bRetorno;
        }


        public bool Actualizar()
        {
            bool bRetorno = false;
            try
            {
                // Codigo is never among the columns; it goes to Update as its own argument, the
                // code of the row being changed.
                bRetorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;


            }
            return bRetorno;
        }
        #region Metodos Estaticos
        /// <summary>
        /// Retorna o codigo da Nota de Debito por Codigo do Documento
        /// </summary>
        public static int GetDocumentoOriginal(int CodDocumento)
        {
            int nCodDocumento = 0;

            try
            {
                // The document code is joined into the query text. Only the first matching row is
                // read, and 0 comes back when none matches or the query throws.
                string sql = "select* from DocumentoNotaDebito where CodDocumento=" + CodDocumento.ToString();
                DataTable tabela = Motor.Conexao.Select(sql);
                if (tabela.Rows.Count > 0)
                {
                    nCodDocumento = Conversor.GetNumero(tabela.Rows[0][Campos.CodNotaDebito]);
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
