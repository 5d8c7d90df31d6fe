/*
 * Maps one row of the Area table to an object and back. Get loads a row by Codigo and then asks
 * the owning company to load itself. Inserir either inserts a new row or, when Codigo is already
 * positive, hands off to Actualizar. Both writes build their column list and value list with
 * GetCampos and GetValores, which must stay in step with each other. Gravar wraps a
 * find-or-insert-by-description path as a delegate that returns a result pair, and BuscarArea
 * lists every area ordered by description.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Evento
{
    public class AreaCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Nome { get; set; }
        public int Documento { get; set; }
        public int Reserva { get; set; }
        public int status { get; set; }
        /// <summary>
        /// Owning company, created with the object so it is never null here; only its Codigo is
        /// stored in this table, under the CodEmpresa column.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();
        public AreaCentral() { }
        public AreaCentral(object Codigo)
        {
            // Only the key is set; call Get to fill the remaining fields from the table.
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        public static string Tabela = NPSolucoes.Constante.Tabela.Area;
        /// <summary>
        /// Column names used both to read the row in Get and to build the write list in GetCampos.
        /// </summary>
        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Nome = NPSolucoes.Constante.Campo.Nome;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string Documento = NPSolucoes.Constante.Campo.Documento;
            public static string Reserva = NPSolucoes.Constante.Campo.Reserva;
            public static string status = NPSolucoes.Constante.Campo.status;
        }
        /// <summary>
        /// Returns this same instance filled from the matching row, so callers must use the
        /// returned object. When Codigo is 0, no row matches, or any exception occurs, a fresh
        /// empty AreaCentral comes back instead, and this instance may be left unchanged or partly
        /// filled.
        /// </summary>
        public AreaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new AreaCentral();
                }
                // The criterion is built by concatenation, so Codigo 7 gives the code column name
                // followed by " =7".
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo);
                if (dt.Rows.Count > 0)
                {
                    Descricao = dt.Rows[0][Campos.Descricao].ToString();
                    Nome = dt.Rows[0][Campos.Nome].ToString();
                    Empresa.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodEmpresa]);
                    Documento = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Documento]);
                    Reserva = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Reserva]);
                    status = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.status]);
                    // Runs after CodEmpresa has been read so the company lookup uses the stored
                    // key; its return value is ignored.
                    Empresa.Get();
                    return this;
                }
                else
                {
                    return new AreaCentral();
                }
            }
            catch (Exception)
            {
                return new AreaCentral();
            }
        }
        /// <summary>
        /// Lists the columns to write, skipping empty text, a company code that is not positive,
        /// and negative integers, so -1 is how a caller leaves a column out. The conditions and
        /// their order must match GetValores exactly so that the two lists line up item by item.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { Lista.Add(Campos.Descricao); }
                if (!string.IsNullOrEmpty(Nome)) { Lista.Add(Campos.Nome); }
                if (Empresa.Codigo > 0) { Lista.Add(Campos.CodEmpresa); }
                if (Documento >= 0) { Lista.Add(Campos.Documento); }
                if (Reserva >= 0) { Lista.Add(Campos.Reserva); }
                if (status >= 0) { Lista.Add(Campos.status); }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        /// <summary>
        /// Produces the values in the same order and under the same conditions as GetCampos; any
        /// change there must be mirrored here.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Lista = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { Lista.Add(Descricao); }
                if (!string.IsNullOrEmpty(Nome)) { Lista.Add(Nome); }
                if (Empresa.Codigo > 0) { Lista.Add(Empresa.Codigo); }
                if (Documento >= 0) { Lista.Add(Documento); }
                if (Reserva >= 0) { Lista.Add(Reserva); }
                if (status >= 0) { Lista.Add(status); }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        /// <summary>
        /// For a non-empty description the key is looked up by that description. If the key comes
        /// back positive, Inserir goes to Actualizar, where the -1 values keep Documento, Reserva
        /// and status out and the zero company code keeps CodEmpresa out, so only Descricao is
        /// written. Otherwise Inserir replaces the -1 values with its defaults and inserts a new
        /// row.
        /// </summary>
        public static Func<string, object> Gravar()
        {
            return Descricao =>
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    var Inserir = new AreaCentral
                    {
                        Codigo = Motor.BuscarCodigoPelaDescricao(Tabela, Descricao),
                        Descricao = Descricao,
                        Documento = -1,
                        Reserva = -1,
                        status = -1
                    }.Inserir();
                    // The success message is paired with whatever Inserir returned, so a false
                    // result still carries it.
                    return Motor.RetornaPar(Inserir, "Dados inseridos com sucesso!");
                }
                else
                {
                    return Motor.RetornaPar(false, "Erro ao inserir dados!");
                }
            };
        }
        /// <summary>
        /// A positive Codigo means the row already exists, so the call becomes an update and none
        /// of the defaults below are applied.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            // New rows start with Documento 0, Reserva 0 and status 1, which pass the >= 0 checks.
            // The company is taken from Motor.Empresa, and its column is written only if that code
            // is positive.
            Documento = 0;
            status = 1;
            Reserva = 0;
            Empresa.Codigo = Motor.Empresa.Codigo;
            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        /// <summary>
        /// Updates the row keyed by Codigo with only the columns that GetCampos selects; any
        /// exception becomes false.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        /// <summary>
        /// Returns the code and description of every area sorted by description, or an empty table
        /// if the select throws.
        /// </summary>
        public static DataTable BuscarArea()
        {
            DataTable result = new DataTable();
            try
            {
                var sql = "select Area.codigo, Area.descricao from Area";
                sql += " order by Area.descricao";
                result = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
