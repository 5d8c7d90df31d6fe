/*
 * Maps one row of the course table to an object and back; each course is tied to a company by
 * code, following the same pattern as the class and course-type objects. Get loads a course by
 * Codigo and can also load its company. GetCampos and GetValores produce parallel column and value
 * lists, and Inserir stamps the current company from Motor.Empresa before inserting. The static
 * search and the duplicate check are limited to Motor.Empresa.Codigo, so they depend on that
 * shared state being set. Failures come back as an empty object, 0, false or an empty table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace SyneVo
{
    public class CursoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Private, so its code is reachable only through Get and Inserir; with ciclos 0 only
        /// Empresa.Codigo is set.
        /// </summary>
        EmpresaCentral Empresa = new EmpresaCentral();
        public CursoCentral()
        { }
        public CursoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// A Codigo of 0 or less, no matching row or any exception yields a new empty CursoCentral
        /// instead of this, so use the returned object.
        /// </summary>
        public CursoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0) { return new CursoCentral(); }
               
                DataTable tab = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.Curso, NPSolucoes.Constante.Campo.Codigo + " = " + this.Codigo.ToString());
                if (tab.Rows.Count <= 0)
                { return new CursoCentral(); }
                this.Empresa.Codigo = NPSolucoes.Conversor.GetNumero(tab.Rows[0][Campos.CodEmpresa]);
                this.Descricao = NPSolucoes.Conversor.GetString(tab.Rows[0][Campos.Descricao]);
              
                if (ciclos <= 0)
                { return this; }
                Empresa.Get();
                return this;
            }
            catch (Exception)
            {
                return new CursoCentral();
            }
        }

        /// <summary>
        /// Must stay in step with GetValores, column for value, since both lists are passed to
        /// Insert and Update together.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                { campos.Add(Campos.Descricao); }
                if (this.Empresa.Codigo > 0)
                { campos.Add(Campos.CodEmpresa); }              
            }
            catch (Exception)
            {}
            return campos;
        }
        List<object> GetValores()
        {
            List<object> campos = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                { campos.Add(this.Descricao); }
                if (this.Empresa.Codigo > 0)
                { campos.Add(this.Empresa.Codigo); }

            }
            catch (Exception)
            { }
            return campos;
        }

        public int Inserir()
        {
            int Cod = 0;
            if (this.Codigo > 0) { return this.Actualizar(); }
            // New courses always belong to the company in Motor.Empresa, overriding any company
            // code set earlier.
            this.Empresa.Codigo = Motor.Empresa.Codigo;
            try
            {
                Cod = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            { return 0; }
            return Cod;
        }
        /// <summary>
        /// Returns the own key when the update succeeds, 0 otherwise.
        /// </summary>
        public int Actualizar()
        {
            int Cod = 0;
            try
            {
                // Actualizar does not set the company. On an instance not loaded by Get,
                // Empresa.Codigo is 0, so CodEmpresa is left out of the update.
                Cod = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
                if (Cod > 0)
                { Cod = this.Codigo; }
            }
            catch (Exception)
            { return 0; }
            return Cod;
        }       

        #region METODOS ESTATICOS


        public static DataTable BuscarCurso(string Descricao)
        {
            DataTable tb = new DataTable();
            try
            {
                string Sql = "select Curso.codigo, Curso.Descricao from Curso";
                // Descricao is upper-cased and quote-doubled before it goes into the LIKE pattern.
                // A null Descricao throws inside the try and yields an empty table.
                Sql += " where Curso.CodEmpresa=" + Motor.Empresa.Codigo.ToString() + " and  Curso.Descricao like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";

                tb = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {
            }
            return tb;

        }

        /// <summary>
        /// codCursoEdit excludes the course being edited. With the default 0, every course of the
        /// current company with exactly this description counts. Errors report not repeated.
        /// </summary>
        public static bool CursoRepetido(string Descricao, int codCursoEdit=0)
        {
            DataTable tb = new DataTable();
            try
            {
                string sql = string.Format(@"select * from Curso where Curso.CodEmpresa={0} 
                                and  Curso.Descricao='{1}' and Curso.Codigo<>{2}", Motor.Empresa.Codigo ,(Descricao ?? string.Empty).Replace("'", "''"), codCursoEdit);
                if (((DataTable)Motor.Conexao.Select(sql)).Rows.Count > 0)
                { return true; }
            }
            catch (Exception)
            { }
            return false;
        }

        #endregion

        /// <summary>
        /// Declared after its use in Inserir and Actualizar; static initialisation still sets it
        /// before any instance method runs.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Curso;
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;

        }
    }
}
