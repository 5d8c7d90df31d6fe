/*
 * Maps one row of the academic-degree table to an object and back. A caller sets Codigo, usually
 * through the constructor, and Get then loads Descricao and the owning company's code from that
 * row, loading the company as well when asked. Inserir and Actualizar send parallel column and
 * value lists built by GetCampos and GetValores, so only a non-empty description and a positive
 * company code are ever written. BuscarGrauAcademicos is a static search limited to the company
 * currently set on Motor.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class GrauAcademicosCentral
    {
        /// <summary>
        /// Table name given to the connection's insert and update calls; Get passes the constant
        /// directly and the search uses the literal table name.
        /// </summary>
        public static string Tabela = Constante.Tabela.GrauAcademicos;
        /// <summary>
        /// Column names used to read cells in Get and to build the column list for writes.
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
        /// Only the company's Codigo takes part in writes; Get fills it from the row and Inserir
        /// fills it from Motor.Empresa.
        /// </summary>
        private EmpresaCentral Empresa = new EmpresaCentral();

        public GrauAcademicosCentral()
        {

        }

        /// <summary>
        /// Takes any object and converts it with Conversor.GetNumero, so a raw value such as a
        /// DataRow cell can be passed without casting.
        /// </summary>
        public GrauAcademicosCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns a fresh empty instance when Codigo is zero or negative, when the row is not
        /// found, or on error. The description and company code are read, and the company is loaded only when
        /// ciclos is above zero.
        /// </summary>
        public GrauAcademicosCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                {
                    return new GrauAcademicosCentral();
                }
                // Codigo is an int, so the criterion built here contains only digits after the
                // equals sign.
                DataTable Dados = Motor.BuscarTabela_com_Criterio(Constante.Tabela.GrauAcademicos, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (Dados.Rows.Count <= 0)
                {
                    return new GrauAcademicosCentral();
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
                return new GrauAcademicosCentral();
            }
        }

        /// <summary>
        /// Descricao and the company are listed as columns. GetValores must keep the same condition so the two
        /// lists match by position.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (!string.IsNullOrEmpty(Descricao))
                {
                    Campos.Add(GrauAcademicosCentral.Campos.Descricao);
                }
                if (Empresa.Codigo > 0)
                {
                    Campos.Add(GrauAcademicosCentral.Campos.CodEmpresa);
                }

            }
            catch (Exception)
            {
            }
            return Campos;
        }

        /// <summary>
        /// Values in the same order and under the same conditions as GetCampos; the value at
        /// position n is written to the column at position n.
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
        /// With a positive Codigo this becomes an update. Otherwise the current company from Motor
        /// is set first, so the company column is included, and the code from InsertGetCodigo is
        /// returned to the caller without being stored in Codigo. Any exception gives 0.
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
                // Update is keyed by Codigo and writes only the columns GetCampos lists.
                Inseridos = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (Inseridos > 0)
                {
                    // A positive result is replaced by Codigo, so callers receive a record code
                    // here just as Inserir returns one; 0 or an exception gives 0.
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
        /// Returns code and description of this company's degrees whose description contains the
        /// text. The text is upper-cased and single quotes are doubled, so o'neil becomes
        /// '%O''NEIL%'. A null text throws inside the try, as does a failed query, and the empty
        /// table is returned.
        /// </summary>
        public static System.Data.DataTable BuscarGrauAcademicos(string Descricao)
        {
            DataTable dadosEmpresa = new DataTable();
            try
            {
                string sql = "select GrauAcademicos.codigo, GrauAcademicos.Descricao from GrauAcademicos";
                sql = sql + " where GrauAcademicos." + Campos.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString() + " and  GrauAcademicos.Descricao like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";
                dadosEmpresa = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dadosEmpresa;
        }
    }
}
