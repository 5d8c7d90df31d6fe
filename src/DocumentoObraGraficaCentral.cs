/*
 * Maps one row that links a document to a graphic work (ObraGraficoCentral) under its own row
 * code. Get copies the document and work codes for Codigo and, with ciclos above 0, loads the
 * document. GetCampos and GetValores produce position-matched lists of the codes that are set.
 * Inserir writes those lists as a new row, or hands them to Actualizar when Codigo is positive.
 * BuscarCodObraPorCodDoc returns the work code stored for a document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPSolucoes;
using System.Data;

namespace SyneVo
{
    public class DocumentoObraGraficaCentral
    {
        public static string Tabela = Constante.Tabela.DocumentoObraGrafica;

        public class Campos {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodObra = Constante.Campo.CodObra;
        }


        public int Codigo { get; set; }
        public DocumentoCentral Documento = new DocumentoCentral();
        /// <summary>
        /// Get fills only Obra.Codigo; the rest of this object is not loaded in this class.
        /// </summary>
        public ObraGraficoCentral Obra = new ObraGraficoCentral();

        public DocumentoObraGraficaCentral()
        {

        }
        public DocumentoObraGraficaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Each failure path, whether Codigo 0, no row or an exception, returns a new empty
        /// instance and leaves this unchanged. Callers should use the returned object.
        /// </summary>
        public DocumentoObraGraficaCentral Get(int ciclos)
        {

            try
            {
                if (Codigo == 0)
                {
                    return new DocumentoObraGraficaCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(DocumentoObraGraficaCentral.Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new DocumentoObraGraficaCentral();
                }

                Documento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodDocumento]);
                Obra.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodObra]);


                // ciclos 0 or below ends after the codes are copied. Otherwise Documento.Get
                // receives the same ciclos to load the linked document.
                if (ciclos <= 0)
                {
                    return this;
                }

                Documento.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new DocumentoObraGraficaCentral();
            }
        }
        /// <summary>
        /// Built by the same tests in the same order as GetValores. A code of 0 or less removes
        /// both the name and its value, so the lists stay the same length.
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
                if (Obra.Codigo > 0)
                {
                    campos.Add(Campos.CodObra);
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
                if (Obra.Codigo > 0)
                {
                    valores.Add(Obra.Codigo);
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
            // An existing row, marked by a positive Codigo, is updated instead of duplicated.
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
                bRetorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;


            }
            return bRetorno;
        }


        /// <summary>
        /// Reads the CodObra column of the graphic work link table for the given document.
        /// </summary>
        public static int BuscarCodObraPorCodDoc(int CodDocumento)
        {
            int nCodObra = 0;
            DataTable table = new DataTable();

            try
            {
                String sql = "select CodObra from DocumentoObraGrafica where CodDocumento = " + CodDocumento;
                table = Motor.Conexao.Select(sql);

                if (table.Rows.Count != 0)
                {
                    // The first column of the first row is CodObra, the only column selected; 0 is
                    // kept when no row or an exception occurs.
                    nCodObra = Conversor.GetNumero(table.Rows[0][0]);
                }
            }
            catch (Exception)
            {

            }
            return nCodObra;
        }
    }
}
