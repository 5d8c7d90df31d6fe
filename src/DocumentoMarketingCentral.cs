/*
 * Maps one row of the table linking documents to marketing campaigns onto an object that holds its
 * own Codigo and two nested objects, one for the document and one for the campaign. Get reads the
 * row for the current Codigo and copies the two foreign codes into the nested objects. When ciclos
 * is above zero, it then loads both nested objects with one cycle fewer. GetCampos and GetValores
 * build paired column and value lists from the codes above zero, and Inserir or Actualizar pass
 * those lists to Motor.Conexao.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class DocumentoMarketingCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.DocumentoMarketing;

        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string CodMarketing = NPSolucoes.Constante.Campo.CodMarketing;

        }
        public int Codigo { get; set; }
        /// <summary>
        /// Created up front so that Get and GetCampos can read or set its Codigo without a null
        /// check; it holds only the code until Get runs with ciclos above zero.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public MarketingCentral Marketing = new MarketingCentral();
        

        public DocumentoMarketingCentral() { }

        public DocumentoMarketingCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclos limits how deep related objects load: with 1, the document and the campaign load
        /// with 0, so their own links stay as bare codes. A zero Codigo, a missing row or any
        /// exception returns a fresh empty instance rather than this, so callers get Codigo 0
        /// instead of an exception.
        /// </summary>
        public DocumentoMarketingCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                { return new DocumentoMarketingCentral(); }
                // The criterion is the code column name, " =" and the number; only the first
                // returned row is read.
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(DocumentoMarketingCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Tabela.Rows.Count <= 0)
                { return new DocumentoMarketingCentral(); }

                Documento.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][DocumentoMarketingCentral.Campos.CodDocumento]);
                Marketing.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][DocumentoMarketingCentral.Campos.CodMarketing]);
                if (ciclos <= 0) { return this; }
                if (ciclos > 0)
                {
                    ciclos = ciclos - 1;
                    Marketing.Get(ciclos);
                    Documento.Get(ciclos);
                }

                return this;
            }
            catch (Exception) { return new DocumentoMarketingCentral(); }
        }

        /// <summary>
        /// Must list columns in the same order and under the same conditions as GetValores, because
        /// the two lists are paired by position. A code of 0 is left out of the statement entirely.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Documento.Codigo > 0)
                { campos.Add(Campos.CodDocumento); }
                if (Marketing.Codigo > 0)
                { campos.Add(Campos.CodMarketing); }
            }
            catch (Exception) { }
            return campos;
        }

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Documento.Codigo > 0)
                { valores.Add(Documento.Codigo); }
                if (Marketing.Codigo > 0)
                { valores.Add(Marketing.Codigo); }
               
            }
            catch (Exception) { }
            return valores;
        }

        /// <summary>
        /// A Codigo above zero means the row already exists, so the call becomes an update keyed on
        /// that Codigo. Exceptions are reported as false.
        /// </summary>
        public bool Inserir()
        {
            bool executado = false;
            if (this.Codigo > 0) { return Actualizar(); }
            try
            {
                executado = Motor.Conexao.Insert(DocumentoMarketingCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception) { return false; }

            return executado;
        }
        public bool Actualizar()
        {
            bool executado = false;
            try
            {
                executado = Motor.Conexao.Update(DocumentoMarketingCentral.Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception) { return false; }

            return executado;
        }
    }
}
