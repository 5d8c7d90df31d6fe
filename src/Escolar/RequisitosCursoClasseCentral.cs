/*
 * Stores rows that tie a required document to a course-class. Get loads a row by Codigo and,
 * depending on ciclos, also the two related objects. Inserir and Actualizar both return the row
 * key, or 0 on failure. The static helpers list, delete or look up the requirements of one
 * course-class. Escapar prepares free text for a quoted SQL literal.
 */
using System;
using System.Collections.Generic;
using System.Data;



using QRCoder;




namespace SyneVo.Escolar
{
    public class RequisitosCursoClasseCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.RequisitosCursoClasse;
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string CodCursoClasse = NPSolucoes.Constante.Campo.CodCursoClasse;
        }
        public int Codigo { get; set; }
        public DocumentosRequisitadosCentral documentosRequisitados = new DocumentosRequisitadosCentral();
        public CursoClasseCentral CursoClasse = new CursoClasseCentral();
        public RequisitosCursoClasseCentral() { }
        /// <summary>
        /// Accepts any object and converts it with GetNumero.
        /// </summary>
        public RequisitosCursoClasseCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// When ciclos &lt;= 0, only the two related codes are filled and no further reads happen.
        /// Otherwise both related objects are loaded, with ciclos passed on to CursoClasse.Get. A
        /// non-positive Codigo, a missing row or an exception returns a new empty instance instead
        /// of this.
        /// </summary>
        public RequisitosCursoClasseCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new RequisitosCursoClasseCentral();

                DataTable table = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (table.Rows.Count <= 0)
                    return new RequisitosCursoClasseCentral();

                documentosRequisitados.Codigo = NPSolucoes.Conversor.GetNumero(table.Rows[0][Campos.CodDocumento]);
                CursoClasse.Codigo = NPSolucoes.Conversor.GetNumero(table.Rows[0][Campos.CodCursoClasse]);

                if (ciclos <= 0)
                    return this;

                documentosRequisitados.Get();
                CursoClasse.Get(ciclos);

                return this;
            }
            catch (Exception)
            {

                return new RequisitosCursoClasseCentral();
            }
        }

        /// <summary>
        /// A column is included only when its code is positive; GetValores must follow the same
        /// order so names and values pair up.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {
                if (documentosRequisitados.Codigo > 0)
                {
                    campos.Add(Campos.CodDocumento);
                }

                if (CursoClasse.Codigo > 0)
                {
                    campos.Add(Campos.CodCursoClasse);
                }
            }
            catch (Exception)
            {

            }

            return campos;
        }
        private List<object> GetValores()
        {
            List<object> values = new List<object>();

            try
            {
                if (documentosRequisitados.Codigo > 0)
                {
                    values.Add(documentosRequisitados.Codigo);
                }

                if (CursoClasse.Codigo > 0)
                {
                    values.Add(CursoClasse.Codigo);
                }

            }
            catch (Exception)
            {

            }


            return values;

        }
        public int Inserir()
        {
            int result = 0;

            if (Codigo > 0)
                return Actualizar();
            try
            {
                // InsertGetCodigo is used here, so the result is the key of the new row; 0 on an
                // exception.
                result = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return result;
        }

        public int Actualizar()
        {
            int result = 0;
            try
            {
                result = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                // A positive update result is replaced by Codigo, so both Inserir paths return the
                // row key. Example: Codigo 14 with Update returning 1 gives 14, while a result of
                // 0 stays 0.
                if (result > 0)
                    result = Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return result;
        }
        public bool Eliminar()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + Codigo.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }
        /// <summary>
        /// Selects every column but reads only CodDocumento, giving one document code per
        /// requirement row of the course-class; an error returns what was gathered so far.
        /// </summary>
        public static List<int> BuscarDoc(int codigo)
        {
            DataTable table = new DataTable();
            List<int> requisitos = new List<int>();
            try
            {
                string query = string.Format("SELECT * FROM RequisitosCursoClasse\r\n" +
                                "                                where RequisitosCursoClasse.CodCursoClasse={0}",
                                 codigo);

                table = Motor.Conexao.Select(query);
                foreach (DataRow row in table.Rows)
                {
                    requisitos.Add(NPSolucoes.Conversor.GetNumero(row["CodDocumento"]));
                }
            }
            catch (Exception)
            {

            }
            return requisitos;
        }
        /// <summary>
        /// Deletes all requirement rows of one course-class; on an exception result stays false.
        /// </summary>
        public static bool EliminarDocPorCursoClasse(int codigo)
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Delete(Tabela, Campos.CodCursoClasse + "=" + codigo.ToString());
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Matches the document by exact description within the course-class. The loop returns on
        /// the first row, so only the first match's key is returned, or 0 if there is none.
        /// </summary>
        public static int BuscarCod(int codigo, string text)
        {
            DataTable table = new DataTable();
            try
            {
                string query = string.Format("SELECT RequisitosCursoClasse.Codigo FROM RequisitosCursoClasse\r\n" +
                                    "\t\t\t\t\t\t\t\tjoin DocumentosRequisitados on DocumentosRequisitados.Codigo = RequisitosCursoClasse.CodDocumento\r\n" +
                                "                                where RequisitosCursoClasse.CodCursoClasse={0} and \r\n" +
                                "                                DocumentosRequisitados.Descricao='{1}';",
                                 codigo, Escapar(text));
                table = Motor.Conexao.Select(query);
                foreach (DataRow row in table.Rows)
                {
                    return NPSolucoes.Conversor.GetNumero(row["Codigo"]);
                }
            }
            catch (Exception)
            {

            }
            return 0;
        }

        /// <summary>
        /// Null comes back unchanged. On MySQL backslashes are doubled first, and single quotes are
        /// then doubled for every engine. Example: a\b'c on MySQL becomes a\\b''c.
        /// </summary>
        private static string Escapar(string valor)
        {
            if (valor == null)
                return valor;
            if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                valor = valor.Replace("\\", "\\\\");
            return valor.Replace("'", "''");
        }
    }
}
