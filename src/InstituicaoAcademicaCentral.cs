/*
 * Maps one row of the academic-institution table to an object and back. Codigo is set first,
 * usually through the constructor; Get then reads the description and owning company code, and
 * Inserir or Actualizar send the column and value lists built by GetCampos and GetValores, which
 * include only a non-empty description and a positive company code. BuscarInstituicaoAcademica is
 * a static lookup restricted to the company currently held by Motor.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class InstituicaoAcademicaCentral
    {
        /// <summary>
        /// Table name used by the insert and update calls; Get and the search name the table
        /// through the constant or a literal instead.
        /// </summary>
        public static string Tabela = Constante.Tabela.InstituicaoAcademica;
        /// <summary>
        /// Column names used both to read cells in Get and to build the column list for writes.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Only its Codigo matters for writes; it comes from the row in Get or from Motor.Empresa
        /// in Inserir.
        /// </summary>
        private EmpresaCentral Empresa = new EmpresaCentral();

        public InstituicaoAcademicaCentral()
        {

        }

        /// <summary>
        /// The argument is converted with Conversor.GetNumero, so a cell value of any type can be
        /// passed in directly.
        /// </summary>
        public InstituicaoAcademicaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns a fresh empty instance when Codigo is zero or negative, when the row is not
        /// found, or on error. Otherwise the description and company code are read from the row, and the
        /// company itself is loaded only when ciclos is above zero.
        /// </summary>
        public InstituicaoAcademicaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                {
                    return new InstituicaoAcademicaCentral();
                }
                // Codigo is an int, so only digits are placed into the criterion.
                DataTable Dados = Motor.BuscarTabela_com_Criterio(Constante.Tabela.InstituicaoAcademica, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (Dados.Rows.Count <= 0)
                {
                    return new InstituicaoAcademicaCentral();
                }

                Descricao = Dados.Rows[0][Campos.Descricao].ToString();
                Empresa.Codigo = Conversor.GetNumero(Dados.Rows[0][Campos.CodEmpresa]);

                if (ciclos <= 0)
                {
                    return this;
                }

                Empresa.Get();

                return this;
            }
            catch (Exception)
            {
                return new InstituicaoAcademicaCentral();
            }
        }

        /// <summary>
        /// Descricao and the company are listed as columns. GetValores must keep the same condition so the two
        /// lists stay aligned.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (!string.IsNullOrEmpty(Descricao))
                {
                    Campos.Add(InstituicaoAcademicaCentral.Campos.Descricao);
                }
                if (Empresa.Codigo > 0)
                {
                    Campos.Add(InstituicaoAcademicaCentral.Campos.CodEmpresa);
                }

            }
            catch (Exception)
            {
            }
            return Campos;
        }

        /// <summary>
        /// Mirrors GetCampos in order and conditions; each value is written to the column at the
        /// same position in that list.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {

                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }
                if (Empresa.Codigo > 0)
                {
                    Valores.Add(Empresa.Codigo);
                }
            }
            catch (Exception)
            {
            }
            return Valores;
        }

        /// <summary>
        /// A positive Codigo turns the call into an update. Otherwise the record takes the current
        /// company from Motor before the insert, which makes the company column appear in both
        /// lists; the new code from InsertGetCodigo is returned but not kept in Codigo. Any
        /// exception gives 0.
        /// </summary>
        public int Inserir()
        {
            int Inseridos = 0;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            Empresa.Codigo = Motor.Empresa.Codigo;
            try
            {
                Inseridos = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {

                return 0;
            }

            return Inseridos;
        }

        public int Actualizar()
        {
            int Inseridos = 0;

            try
            {
                // The update is keyed by Codigo and changes only the columns GetCampos lists.
                Inseridos = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (Inseridos > 0)
                {
                    // A positive result is replaced by Codigo so Inserir and Actualizar both hand
                    // back a record code; otherwise the result itself is returned, and an
                    // exception gives 0.
                    Inseridos = Codigo;
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return Inseridos;
        }

        /// <summary>
        /// Returns code and description of institutions of the current company whose description
        /// contains the given text. The text is upper-cased and single quotes are doubled before
        /// being wrapped in percent signs, so d'ouro becomes '%D''OURO%'. A null text or a failed
        /// query lands in the catch and the empty table is returned.
        /// </summary>
        public static System.Data.DataTable BuscarInstituicaoAcademica(string Descricao)
        {
            DataTable dadosEmpresa = new DataTable();
            try
            {
                string sql = "select InstituicaoAcademica.codigo, InstituicaoAcademica.Descricao from InstituicaoAcademica";
                sql = sql + " where InstituicaoAcademica." + Campos.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString() + " and  InstituicaoAcademica.Descricao like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";
                dadosEmpresa = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dadosEmpresa;
        }
    }
}
