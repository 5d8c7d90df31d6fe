/*
 * Maps rows of the EntidadeDocumentos table to objects and back; each row links an EntidadeCentral
 * to a DocumentosRequisitadosCentral and carries a logo image, a DataVencimento date and a Limite
 * number. Get loads one row and, for a positive ciclos, both linked objects; the image is stored
 * as bytes and converted on read and write. Inserir and Actualizar return the row's key, or 0 on
 * failure, instead of a flag, while Eliminar returns a flag.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace SyneVo.MicroCredito
{
    public class EntidadeDocumentosCentral
    {

        public static string Tabela = Constante.Tabela.EntidadeDocumentos;
        /// <summary>
        /// Column names used to read cells in Get and to build the write lists.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumentosRequisitados = Constante.Campo.CodDocumentoRequisitado;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string Logotipo = Constante.Campo.Logotipo;
            public static string DataVencimento = Constante.Campo.DataVencimento;
            public static string Limite = Constante.Campo.Limite;
        }
        public int Codigo { get; set; }
        public Escolar.DocumentosRequisitadosCentral DocumentosRequisitados = new Escolar.DocumentosRequisitadosCentral();
        public EntidadeCentral Entidade = new EntidadeCentral();
        public Image Logotipo { get; set; }
        public DateTime DataVencimento { get; set; }
        public int Limite { get; set; }

        public EntidadeDocumentosCentral()
        {
        }
        public EntidadeDocumentosCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this instance filled from the row keyed by Codigo, or a new empty instance when
        /// Codigo is zero or negative, no row matches or anything throws.
        /// </summary>
        public EntidadeDocumentosCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new EntidadeDocumentosCentral();
                }

                // The local DataTable named Tabela hides the static table name, so the static one
                // is reached through the class name here.
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(EntidadeDocumentosCentral.Tabela, Constante.Campo.Codigo + " = " + this.Codigo.ToString());
                if (Tabela.Rows.Count <= 0)
                {
                    return new EntidadeDocumentosCentral();
                }
                this.DocumentosRequisitados.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodDocumentosRequisitados]);
                this.Entidade.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodEntidade]);
                // Conversor.ImageFromBytes turns the cell bytes into an Image; GetValores turns it
                // back with ImagemParaByte.
                this.Logotipo = Conversor.ImageFromBytes(Tabela.Rows[0][Campos.Logotipo]);
                this.DataVencimento = Conversor.GetDate(Tabela.Rows[0][Campos.DataVencimento]);
                this.Limite = Conversor.GetNumero(Tabela.Rows[0][Campos.Limite]);

                // With ciclos 0 or less only the foreign keys are set. Otherwise the
                // required-document record is loaded through its parameterless Get, and the entity
                // receives the same ciclos.
                if (ciclos <= 0)
                {
                    return this;
                }
                DocumentosRequisitados.Get();
                this.Entidade.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new EntidadeDocumentosCentral();
            }
        }

        private List<string> GetCampos()
        {
            List<string> Campo = new List<string>();

            try
            {

                if (DocumentosRequisitados.Codigo > 0)
                {
                    Campo.Add(Campos.CodDocumentosRequisitados);
                }

                if (Entidade.Codigo > 0)
                {
                    Campo.Add(Campos.CodEntidade);
                }

                if (Logotipo != null)
                {
                    Campo.Add(Campos.Logotipo);
                }

                if (DataVencimento != default(DateTime))
                {
                    Campo.Add(Campos.DataVencimento);
                }

                // Limite is written whenever it is not negative, so the default 0 is sent unless
                // it is changed to a negative value.
                if (Limite >= 0)
                {
                    Campo.Add(Campos.Limite);
                }

            }
            catch (Exception)
            {
            }

            return Campo;
        }

        /// <summary>
        /// Each condition matches GetCampos in order, since names and values pair by position; the
        /// logo is added as bytes, not as the Image.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valore = new List<object>();

            try
            {
                if (DocumentosRequisitados.Codigo > 0)
                {
                    Valore.Add(DocumentosRequisitados.Codigo);
                }

                if (Entidade.Codigo > 0)
                {
                    Valore.Add(Entidade.Codigo);
                }

                if (Logotipo != null)
                {
                    Valore.Add(Conversor.ImagemParaByte(Logotipo));
                }

                if (DataVencimento != default(DateTime))
                {
                    Valore.Add(DataVencimento);
                }

                if (Limite >= 0)
                {
                    Valore.Add(Limite);
                }
            }
            catch (Exception)
            {
            }
            return Valore;
        }

        /// <summary>
        /// Returns the new key from InsertGetCodigo, converted to a number, without storing it in
        /// Codigo. A positive Codigo sends the call to Actualizar instead, which returns that
        /// Codigo on success.
        /// </summary>
        public int Inserir()
        {
            int Resultado = 0;

            if (this.Codigo > 0)
            {
                return Actualizar();
            }

            try
            {
                Resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(EntidadeDocumentosCentral.Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }

            return Resultado;
        }

        public int Actualizar()
        {
            int Resultado = 0;

            try
            {
                // Conversor.GetNumero converts Update's result, and any positive value is replaced
                // with this.Codigo. Callers of both write methods therefore get the row key on
                // success and a non-positive number otherwise.
                Resultado = Conversor.GetNumero(Motor.Conexao.Update(EntidadeDocumentosCentral.Tabela, GetCampos(), GetValores(), this.Codigo));
                if (Resultado > 0)
                {
                    Resultado = this.Codigo;
                }
            }
            catch (Exception)
            {
                return 0;
            }

            return Resultado;
        }

        public bool Eliminar()
        {
            bool Resultado = false;

            try
            {
                // Deletes by key; with Codigo 0 the criterion is the key column followed by "=0".
                Resultado = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + this.Codigo.ToString());
            }
            catch (Exception)
            {
                return false;
            }

            return Resultado;
        }
    }
}
