/*
 * Keeps the list of required document types, each a description stored in the table named by
 * Tabela, and lists the documents linked to an enrolment or an entity. Get loads the description
 * for Codigo. Inserir writes a new row and returns the code the database assigns, or hands over to
 * Actualizar, which returns Codigo when the update reports a positive result; both give 0 when an
 * exception occurs. Eliminar deletes the row with the current Codigo. The static queries join
 * DocumentosRequisitados to RequisitosCursoClasse, EntidadeDocumentos or matriculadocumentos and
 * return DataTables, which are empty when anything throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo.Escolar
{
    public class DocumentosRequisitadosCentral
    {
        public static string Tabela = Constante.Tabela.DocumentosRequisitados;
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }

        public DocumentosRequisitadosCentral()
        {

        }

        public DocumentosRequisitadosCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Only a positive Codigo is looked up. Zero, a negative code, a missing row or an
        /// exception give a new empty instance, so the caller must use the return value.
        /// </summary>
        public DocumentosRequisitadosCentral Get()
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new DocumentosRequisitadosCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new DocumentosRequisitadosCentral();
                }

                // Uses ToString on the raw cell, so a DBNull description becomes an empty string.
                Descricao = dt.Rows[0][Campos.Descricao].ToString();


                return this;

            }
            catch (Exception)
            {
                return new DocumentosRequisitadosCentral();

            }




        }

        /// <summary>
        /// Only a non-empty Descricao becomes a column; without one, both lists are empty.
        /// GetValores mirrors this test so names and values stay paired.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {

                if (!string.IsNullOrEmpty(Descricao))
                {
                    campos.Add(Campos.Descricao);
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

                if (!string.IsNullOrEmpty(Descricao))
                {
                    valores.Add(Descricao);
                }


            }
            catch (Exception)
            {

            }
            return valores;
        }

        /// <summary>
        /// Returns the code that InsertGetCodigo assigns to the new row, converted to an int, or 0
        /// if the insert throws. A positive Codigo routes to Actualizar instead.
        /// </summary>
        public int Inserir()
        {
            int ok = 0;

            if (this.Codigo > 0)
            {
                return Actualizar();
            }

            try
            {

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

                // The Update result is converted to a number. A positive result is replaced by
                // Codigo, so callers get the same kind of answer as from Inserir: the row's code.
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

                // Codigo is not checked first; with Codigo 0 the delete criterion is Codigo=0.
                ok = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + Codigo.ToString());

            }
            catch (Exception)
            {
                return false;
            }

            return ok;
        }

        /// <summary>
        /// True when a row other than codDoc already has this description. codDoc is concatenated
        /// through its ToString form, so any object that prints as a number works. Quotes in text
        /// are doubled, and null text is compared as empty.
        /// </summary>
        public static bool VerificarDesc(string text, object codDoc)
        {
            bool ok = false;
            try
            {
                string sql = "select * from " + Tabela + " where  descricao ='" +
                  (text ?? "").Replace("'", "''") + "' and Codigo<>" + codDoc;
                if (Motor.Conexao.Select(sql).Rows.Count > 0)
                {
                    ok = true;
                }

            }
            catch (Exception)
            {


            }
            return ok;
        }

        // Buscar campos para Combo
        public static DataTable BuscarPorCursoClasseCombo(MatriculasCentral matricula)
        {
            DataTable dt = new DataTable();
            try
            {
                String sql = String.Format(@"select Descricao from DocumentosRequisitados 
                                join RequisitosCursoClasse on RequisitosCursoClasse.CodDocumento=DocumentosRequisitados.Codigo
                                where RequisitosCursoClasse.CodCursoClasse = {0} 
                                ;
                                ", matricula.Turma.CursoClasse.Codigo);

                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }

        public static DataTable BuscarPorEntidadeCombo(int CodEntidade)
        {
            DataTable dt = new DataTable();
            try
            {
                String sql = String.Format(@"select Descricao from DocumentosRequisitados;");
                              
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }

        // Buscar por entidade
        public static DataTable BuscarPorEntidade(int CodEntidade)
        {
            DataTable dt = new DataTable();
            try
            {
                String sql = String.Format(@"select EntidadeDocumentos.Codigo, Descricao, EntidadeDocumentos.DataVencimento
                                from DocumentosRequisitados
                                join EntidadeDocumentos on EntidadeDocumentos.CodDocumentoRequisitado = DocumentosRequisitados.Codigo
                                where EntidadeDocumentos.CodEntidade = {0}
                                ",
                                            CodEntidade);

                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }

        // Buscar por curso e classe
        public static DataTable BuscarPorCursoClasse(MatriculasCentral matricula)
        {
            DataTable dt = new DataTable();
            try
            {
                String sql = String.Format(@"select matriculadocumentos.Codigo, Descricao, matriculadocumentos.DataVencimento
                                from DocumentosRequisitados 
                                join RequisitosCursoClasse on RequisitosCursoClasse.CodDocumento=DocumentosRequisitados.Codigo
                                join matriculadocumentos on matriculadocumentos.CodRequisitosCursoClasse=RequisitosCursoClasse.Codigo
                                where RequisitosCursoClasse.CodCursoClasse = {0} and matriculadocumentos.CodMatriculaEscolar = {1} ",
                                            matricula.Turma.CursoClasse.Codigo,
                                            matricula.Codigo);

                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }

    }
}
