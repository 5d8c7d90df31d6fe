/*
 * Keeps a per-company counter of document numbers for each document type and year, stored as rows
 * of one table, and hands out the next number. GetProximoDocumento reads the counter row for the
 * current company, type and year, then advances it with a conditional update. When no row exists,
 * it seeds one from a count of this year's closed documents (BuscarUltimoDocumentoAno) and saves
 * it with Inserir. Get, Inserir and Actualizar load and save a single row, and GetCampos and
 * GetValores build the paired column and value lists they pass to Motor.Conexao.
 */
using Newtonsoft.Json.Linq;

using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SyneVo
{
    public class NumeroDocumentoEmpresaCentral
    {
        /// <summary>
        /// Table name for every read and write below; Get declares a local with the same name, so
        /// it must use the class-qualified form.
        /// </summary>
        public static string Tabela = Constante.Tabela.NumeroDocumentoEmpresa;
        public int Codigo { get; set; }
        /// <summary>
        /// Get fills only Codigo of Empresa and TipoDocumento; their other fields stay empty unless
        /// Get runs with ciclo above 0.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();
        public TipoDocumentoCentral TipoDocumento = new TipoDocumentoCentral();
        public int Ano { get; set; }
        public int NumDocumento { get; set; }

        #region Contrutor
        public NumeroDocumentoEmpresaCentral()
        {
        }
        public NumeroDocumentoEmpresaCentral(object Codigo) => this.Codigo = Conversor.GetNumero(Codigo);

        #endregion
        #region Metodos
        #region Get
        /// <summary>
        /// Looks up the row by Codigo within the current company and fills this instance from it.
        /// ciclo 0 or below stops there, and above 0 also loads the nested objects. A missing row
        /// leaves this instance untouched and returns a new blank one with Codigo 0; an exception
        /// also returns a blank one.
        /// </summary>
        public NumeroDocumentoEmpresaCentral Get(int ciclo)
        {
            try
            {
                var Tabela = Motor.BuscarTabela_com_Criterio(NumeroDocumentoEmpresaCentral.Tabela, NumeroDocumentoEmpresaCentral.Campos.Codigo + "=" + Codigo + " and " + NumeroDocumentoEmpresaCentral.Campos.CodEmpresa + "=" + Motor.Empresa.Codigo);

                if (Tabela.Rows.Count > 0)
                {
                    this.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.Codigo]);
                    this.Empresa.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodEmpresa]);
                    this.TipoDocumento.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodTipoDocumento]);
                    this.Ano = Conversor.GetNumero(Tabela.Rows[0][Campos.Ano]);
                    this.NumDocumento = Conversor.GetNumero(Tabela.Rows[0][Campos.NumDocumento]);
                    if (ciclo == 0)
                        return this;
                    else if (ciclo > 0)
                    {
                        // The return values are discarded, so these calls only fill the nested
                        // objects in place, and only when their rows are found.
                        Empresa.Get();
                        TipoDocumento.Get();
                    }
                    return this;
                }
                else
                    return new NumeroDocumentoEmpresaCentral();
            }
            catch (Exception e)
            {
                return new NumeroDocumentoEmpresaCentral();
            }
        }
        /// <summary>
        /// The columns pair by position with GetValores, so both must test the same conditions in
        /// the same order. Company and type are left out at 0. Ano and NumDocumento are dropped
        /// only when negative, so a NumDocumento of 0 is still written.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (Empresa.Codigo > 0)
                    Campos.Add(Constante.Campo.CodEmpresa);
                if (TipoDocumento.Codigo > 0)
                    Campos.Add(Constante.Campo.CodTipoDocumento);
                if (Ano >= 0)
                    Campos.Add(Constante.Campo.Ano);
                if (NumDocumento >= 0)
                    Campos.Add(Constante.Campo.NumDocumento);


            }
            catch (Exception)
            {
            }
            return Campos;
        }
        /// <summary>
        /// Same order and tests as GetCampos: CodEmpresa, CodTipoDocumento, Ano, NumDocumento.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Empresa.Codigo > 0)
                    valores.Add(Empresa.Codigo);
                if (TipoDocumento.Codigo > 0)
                    valores.Add(TipoDocumento.Codigo);
                if (Ano >= 0)
                    valores.Add(Ano);
                if (NumDocumento >= 0)
                    valores.Add(NumDocumento);

            }
            catch (Exception e)
            {
            }
            return valores;
        }
        #endregion

        #region Insert
        /// <summary>
        /// A positive Codigo turns this into an update, whose bool result goes through
        /// Conversor.GetNumero. Otherwise the row is inserted and Codigo is returned as it stands;
        /// an exception gives 0.
        /// </summary>
        public int Inserir()
        {
            if (Codigo > 0)
                return Conversor.GetNumero(Actualizar());
            try
            {
           

                // Replaces any company set by the caller before the lists are built, so the row is
                // stored under the current company, matching the filter in GetProximoDocumento.
                Empresa.Codigo = Motor.Empresa.Codigo;
                
                Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
                



            }
            catch (Exception e)
            {
                return 0;
            }
            return Codigo;
        }
        #endregion

        #region Actualizar
        /// <summary>
        /// Writes the GetCampos columns to the row whose key is Codigo; an exception gives false.
        /// </summary>
        public bool Actualizar()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception e)
            {
                return false;
            }
            return resultado;
        }
        #endregion

        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string CodTipoDocumento = Constante.Campo.CodTipoDocumento;
            public static string Ano = Constante.Campo.Ano;
            public static string NumDocumento = Constante.Campo.NumDocumento;

        }

        #region Methodos

        /// <summary>
        /// Returns the next number for the type and year, or 0 on any error. Example: stored
        /// NumDocumento 41 gives 42 and saves 42.
        /// </summary>
        public static int GetProximoDocumento(TipoDocumentoCentral tipoDocumento, int Ano)
        {
            int numeroActual = 0;
            try
            {
                DataTable Tabela = new DataTable();
                // The first row matching the current company, the type's Codigo and the Ano passed
                // in serves as the counter.
                Tabela = (DataTable)Motor.Conexao.Select("select * from NumeroDocumentoEmpresa where CodEmpresa="+Motor.Empresa.Codigo + " and CodTipoDocumento=" + tipoDocumento.Codigo + " and Ano=" + Ano);
                if (Tabela.Rows.Count > 0)
                {
                    // The update below finds the row by the first column of select *, taken as its
                    // Codigo, and by the number just read.
                    int Proximonumero = Conversor.GetNumero(Tabela.Rows[0][NumeroDocumentoEmpresaCentral.Campos.NumDocumento]) + 1;
                    // The counter moves only while it still holds the number read, so two callers
                    // at once cannot both issue 42; the one that finds it moved reads it again.
                    var claection = Motor.Conexao.Update(NumeroDocumentoEmpresaCentral.Tabela, new List<string> { Campos.NumDocumento }, new List<object> { Proximonumero }, "Codigo = " + Conversor.GetNumero(Tabela.Rows[0][0]) + " and NumDocumento = " + (Proximonumero - 1));
                    // Each retry is a fresh call with no depth limit; an exception inside it
                    // returns 0 from that call.
                    if (claection)
                        numeroActual = Proximonumero;
                    else
                        return GetProximoDocumento(tipoDocumento, Ano);

                }
                else
                {
                    // No counter row yet: the first number is one past the count of closed
                    // documents, e.g. 5 found gives 6; a row holding 6 is inserted, so the next
                    // call issues 7.
                    int nDoc = 0;
                    // The count uses the year from Motor.getDataActual, not the Ano passed here.
                    nDoc = BuscarUltimoDocumentoAno(tipoDocumento.Codigo);
                    NumeroDocumentoEmpresaCentral numero = new NumeroDocumentoEmpresaCentral();
                    numero.TipoDocumento.Codigo = tipoDocumento.Codigo;
                    numero.NumDocumento = nDoc;
                    numero.Ano = Ano;
                    numero.Inserir();
                    numeroActual = nDoc;
                }


            }
            catch (Exception e)
            {
                return 0;
            }
            return numeroActual;
        }

        /// <summary>
        /// Counts documents of the given type whose state matches Fechado, for the current company
        /// and this machine's branch, dated in the current year, and returns the count plus 1. An
        /// exception also gives 1. The order by clause does not change the count.
        /// </summary>
        public static int BuscarUltimoDocumentoAno(object CodTipoDocumento)
        {
          
            try
            {
                DateTime DataActual = Motor.getDataActual();
                int ano = DataActual.Year;
                // The year bounds are built as day/month/year text and converted by
                // Motor.GetDataMysql for the between clause.
                string datainicro = "01/01/" + ano;
                string DataAFINAL = "31/12/" + ano;
               
                string campos = DocumentoCentral.Campos.CodTipoDocumento + "=" + Conversor.GetNumero(CodTipoDocumento) + "  and " + DocumentoCentral.Campos.Estado + " like '" + Constante.Estado.Fechado + "' and codEmpresa=" + Motor.Empresa.Codigo + " and CodFilial=" + Motor.ConfiguracaoMaquina.CodFilial + " and " + DocumentoCentral.Campos.Data + " between '" + Motor.GetDataMysql(datainicro) + "' and '" + Motor.GetDataMysql(DataAFINAL) + "' order by " + DocumentoCentral.Campos.Codigo + " desc";
                return Motor.BuscarTabela_com_Criterio(DocumentoCentral.Tabela, campos).Rows.Count + 1;
            }
            catch (Exception e)
            {
            }
            return 1;
        }
        #endregion
        #endregion

    }
}
