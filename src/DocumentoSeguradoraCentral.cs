/*
 * Maps one row that ties a document to an insurer with an amount, under its own row code. Get
 * copies the document code, insurer code and Valor for Codigo, then loads both linked objects when
 * ciclos is above 0. GetCampos and GetValores build position-matched lists from the parts that are
 * set. Inserir writes them as a new row, or updates the row through Actualizar when Codigo is
 * positive.
 */
using SyneVo.Entidades;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class DocumentoSeguradoraCentral
    {
        public static string Tabela = Constante.Tabela.DocumentoSeguradora;

        public class Campos {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodEntidadeSeguradora = Constante.Campo.CodEntidadeSeguradora;
            public static string Valor = Constante.Campo.Valor;
        }


        public int Codigo { get; set; }
        public DocumentoCentral Documento = new DocumentoCentral();
        public EntidadeSeguradoraCentral Seguradora = new EntidadeSeguradoraCentral();
        public Double Valor { get; set; }
        public DocumentoSeguradoraCentral()
        {

        }
        public DocumentoSeguradoraCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// The empty object returned on Codigo 0, a missing row or an exception is a new instance;
        /// the caller must use it instead of this.
        /// </summary>
        public DocumentoSeguradoraCentral Get(int ciclos)
        {

            try
            {
                if (Codigo == 0)
                {
                    return new DocumentoSeguradoraCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(DocumentoSeguradoraCentral.Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new DocumentoSeguradoraCentral();
                }

                Documento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodDocumento]);
                Seguradora.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodEntidadeSeguradora]);
                Valor = Conversor.GetDouble(tabela.Rows[0][Campos.Valor]);


                // Below 1, only codes and Valor are set. From 1 up, the same ciclos goes to both
                // Documento.Get and Seguradora.Get.
                if (ciclos <= 0)
                {
                    return this;
                }

                Documento.Get(ciclos);
                Seguradora.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new DocumentoSeguradoraCentral();
            }
        }
        /// <summary>
        /// The three tests match GetValores in order, so each column name sits at the same position
        /// as its value.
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
                if (Seguradora.Codigo > 0)
                {
                    campos.Add(Campos.CodEntidadeSeguradora);
                }
                // Zero counts as set, so an amount of 0 is written, while a negative amount is
                // left out. E.g. Valor -1 with both codes 3 gives [CodDocumento,
                // CodEntidadeSeguradora] against [3, 3].
                if (Valor >= 0)
                {
                    campos.Add(Campos.Valor);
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
                if (Seguradora.Codigo > 0)
                {
                    valores.Add(Seguradora.Codigo);
                }
                if (Valor >= 0)
                {
                    valores.Add(Valor);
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
            // A positive Codigo means the row exists, so Actualizar changes it instead of
            // inserting another.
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
    }
}
