/*
 * Records a document delivered for an enrolment in the table named by Tabela: which course-class
 * requirement it fulfils, the enrolment, an image and an expiry date. Get reads the row for Codigo
 * and rebuilds the image from its stored bytes; with a positive ciclos it also loads the nested
 * requirement and enrolment. GetCampos and GetValores list only the parts that are set, converting
 * the image to bytes. Inserir and Actualizar pass those lists on and return the row's code.
 * Eliminar removes the row by Codigo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo.Escolar
{
    public class MatriculaDocumentosCentral
    {
        public static string Tabela = Constante.Tabela.MatriculaDocumentos;
        public int Codigo { get; set; }
        public Image Logotipo { get; set; }
        public DateTime DataVencimento { get; set; }

        public RequisitosCursoClasseCentral RequisitosCursoClasse = new RequisitosCursoClasseCentral();
        public MatriculasCentral Matriculas = new MatriculasCentral();

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodRequisitosCursoClasse = Constante.Campo.CodRequisitosCursoClasse;
            public static string CodMatriculaEscolar = Constante.Campo.CodMatriculaEscolar;
            public static string Logotipo = Constante.Campo.Logotipo;
            public static string DataVencimento = Constante.Campo.DataVencimento;
        }

        public MatriculaDocumentosCentral()
        {

        }

        public MatriculaDocumentosCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// A non-positive Codigo, no row or an exception return a new empty instance, so callers
        /// must use the return value.
        /// </summary>
        public MatriculaDocumentosCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new MatriculaDocumentosCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new MatriculaDocumentosCentral();
                }

                RequisitosCursoClasse.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodRequisitosCursoClasse]);
                Matriculas.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodMatriculaEscolar]);
                Logotipo = Conversor.ImageFromBytes(dt.Rows[0][Campos.Logotipo]);
                DataVencimento = Conversor.GetDate(dt.Rows[0][Campos.DataVencimento]);

                // With ciclos 0 the method stops after copying the fields. A positive value also
                // loads RequisitosCursoClasse and Matriculas, passing the same ciclos down.
                if (ciclos <= 0)
                {
                    return this;
                }

                RequisitosCursoClasse.Get(ciclos);
                Matriculas.Get(ciclos);

                return this;

            }
            catch (Exception)
            {
                return new MatriculaDocumentosCentral();

            }




        }

        /// <summary>
        /// Each part is included only when set: a positive code, a non-null image, or a date other
        /// than default(DateTime). GetValores uses the same four tests in the same order so names
        /// and values stay paired. An unset part is left untouched by an update.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {
                if (RequisitosCursoClasse.Codigo > 0)
                {
                    campos.Add(Campos.CodRequisitosCursoClasse);
                }


                if (Matriculas.Codigo > 0)
                {
                    campos.Add(Campos.CodMatriculaEscolar);
                }

                if (Logotipo != null)
                {
                    campos.Add(Campos.Logotipo);
                }

                if (DataVencimento != new DateTime())
                {
                    campos.Add(Campos.DataVencimento);
                }

            }
            catch (Exception)
            {


            }
            return campos;
        }

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();

            try
            {
                if (RequisitosCursoClasse.Codigo > 0)
                {
                    valores.Add(RequisitosCursoClasse.Codigo);
                }


                if (Matriculas.Codigo > 0)
                {
                    valores.Add(Matriculas.Codigo);
                }

                if (Logotipo != null)
                {
                    // The image is stored as the bytes produced by Conversor.ImagemParaByte; Get
                    // turns them back with Conversor.ImageFromBytes.
                    valores.Add(Conversor.ImagemParaByte(Logotipo));
                }

                if (DataVencimento != new DateTime())
                {
                    valores.Add(DataVencimento);
                }

            }
            catch (Exception)
            {


            }
            return valores;
        }
               
        public int Inserir()
        {
            int ok = 0;

            if (this.Codigo > 0)
            {
                return Actualizar();
            }

            try
            {

                // Returns the code InsertGetCodigo assigns, converted to an int, or 0 on an
                // exception.
                ok = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));


            }
            catch (Exception)
            {
                return 0;
            }

            return ok;
        }

        public int Actualizar()
        {
            int ok = 0;

            try
            {

                // A positive converted Update result becomes Codigo, matching Inserir's code
                // return; an exception gives 0.
                ok = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));

                if (ok > 0)
                    ok = Codigo;
            }
            catch (Exception)
            {
                return 0;
            }

            return ok;
        }

        public bool Eliminar()
        {
            bool ok = false;

            try
            {

                // Codigo is not checked beforehand; a Codigo of 0 deletes where Codigo=0.
                ok = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + Codigo.ToString());

            }
            catch (Exception)
            {
                return false;
            }

            return ok;
        }
    }
}
