/*
 * Maps one row of the delivery note link table, pairing a document with a delivery note code under
 * its own row code. Get reads the row for Codigo and can go on to load the document. GetCampos and
 * GetValores build position-matched column and value lists from the codes that are set. Inserir
 * sends them to an insert, or to Actualizar for an update when Codigo is positive.
 * GetDocumentoOriginal looks up the delivery note code for a document code.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class DocumentoNotaEntregaCentral
    {
        public static string Tabela = Constante.Tabela.DocumentoNotaEntrega;

        public class Campos {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodNotaEntrega = Constante.Campo.CodNotaEntrega;
        }


        public int Codigo { get; set; }
        public DocumentoCentral Documento = new DocumentoCentral();
        public int CodNotaEntrega { get; set; }
        public DocumentoNotaEntregaCentral()
        {

        }
        /// <summary>
        /// Converts the given object with Conversor.GetNumero; nothing is read until Get is called.
        /// </summary>
        public DocumentoNotaEntregaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Codigo 0, a missing row and any exception each give a new empty object instead of this,
        /// so the result, not the caller's instance, must be used.
        /// </summary>
        public DocumentoNotaEntregaCentral Get(int ciclos)
        {

            try
            {
                if (Codigo == 0)
                {
                    return new DocumentoNotaEntregaCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(DocumentoNotaEntregaCentral.Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new DocumentoNotaEntregaCentral();
                }

                Documento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodDocumento]);
                CodNotaEntrega = Conversor.GetNumero(tabela.Rows[0][Campos.CodNotaEntrega]);


                // ciclos 0 or below stops after copying the two codes. A higher value is passed
                // unchanged to Documento.Get, which loads the full document.
                if (ciclos <= 0)
                {
                    return this;
                }

                Documento.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new DocumentoNotaEntregaCentral();
            }
        }
        /// <summary>
        /// The two tests match GetValores in order, so the name at each position belongs to the
        /// value at that position. E.g. Documento.Codigo 0 and CodNotaEntrega 7 give
        /// [CodNotaEntrega] against [7].
        /// </summary>
        private List<String> GetCampos()
        {
          List<String> campos = new List<string>();
            try
            {

                if (Documento.Codigo>0)
                {
                    campos.Add(Campos.CodDocumento);
                }
                if (CodNotaEntrega > 0)
                {
                    campos.Add(Campos.CodNotaEntrega);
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
                if (CodNotaEntrega > 0)
                {
                    valores.Add(CodNotaEntrega);
                }
            }
            catch (Exception)
            {
                
                
            }
            return valores;
        }
        public bool Inserir() {
            bool bRetorno = false;
            // A positive Codigo sends the object to Actualizar. Only a code of 0 or less leads to
            // a new row.
            if (Codigo > 0) {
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


        public bool Actualizar() {
            bool bRetorno = false;
            try
            {
                // Only the columns whose codes are above 0 are changed. The row is picked by
                // Codigo, passed separately from the lists.
                bRetorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(),Codigo);
            }
            catch (Exception)
            {
                return false;


            }
            return bRetorno;
        }
        #region Metodos Estaticos
        public static int GetDocumentoOriginal(int CodDocumento) {
            int nCodDocumento = 0;

            try
            {
                // The document code is joined into the SQL text. The delivery note code is taken
                // from the first row, and 0 is returned for no row or an exception.
                string sql = "select* from DocumentoNotaEntrega where CodDocumento=" + CodDocumento.ToString();
                DataTable tabela = Motor.Conexao.Select(sql);
                if (tabela.Rows.Count>0)
                {
                    nCodDocumento = Conversor.GetNumero(tabela.Rows[0][Campos.CodNotaEntrega]);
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
