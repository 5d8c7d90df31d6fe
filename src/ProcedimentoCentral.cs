/*
 * Maps one procedure row to an object and back. Get fills the fields from the row whose key equals
 * Codigo. Inserir and Actualizar write the same fields through GetCampos and GetValores, whose two
 * lists must stay aligned entry by entry. Inserir switches to Actualizar when Codigo is already
 * positive, and after an insert it stores the new key in Codigo, so a later save becomes an
 * update. The static searches and the questionnaire queries build SQL text and return a DataTable
 * or a list. Each method catches exceptions and returns an empty or default result instead of
 * throwing.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class ProcedimentoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string CodigoProcedimento { get; set; }
        public string Nome { get; set; }
        public double Duracao { get; set; }
        /// <summary>
        /// Created up front so that Get, GetCampos and GetValores can read and set Categoria.Codigo
        /// without null checks. Its other fields are loaded only when Get runs with ciclos &gt; 0.
        /// </summary>
        public CategoriaCentral Categoria = new CategoriaCentral();
        public static string Tabela = NPSolucoes.Constante.Tabela.Procedimentos;
        /// <summary>
        /// The column names here serve twice: Get reads row values with them, and GetCampos uses
        /// them to build the column list for Insert and Update.
        /// </summary>
        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Nome = NPSolucoes.Constante.Campo.Nome;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string CodigoProcedimento = NPSolucoes.Constante.Campo.CodigoProcedimento;
            public static string Duracao = NPSolucoes.Constante.Campo.Duracao;
            public static string CodCategoria = NPSolucoes.Constante.Campo.CodCategoria;
        }

        public ProcedimentoCentral() { }

        /// <summary>
        /// Accepts any object, such as a grid cell value, and turns it into the key through
        /// Conversor.GetNumero.
        /// </summary>
        public ProcedimentoCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }

        /// <summary>
        /// ciclos sets how deep related data is loaded. At 0 or less, only this row's columns are
        /// read, including Categoria.Codigo. A positive value also calls Categoria.Get. The method
        /// returns this on success. When Codigo is 0, no row matches, or an exception occurs, it
        /// returns a new empty instance instead, so callers should use the returned object.
        /// </summary>
        public ProcedimentoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) { return new ProcedimentoCentral(); }
                // The criterion is the key column name plus " =" and the number. For example,
                // Codigo 42 yields "<column> =42". The value is an int, so it needs no quoting.
                DataTable Tabela_Procedimento = Motor.BuscarTabela_com_Criterio(ProcedimentoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                // Only the first matching row is read.
                if (Tabela_Procedimento.Rows.Count > 0)
                {
                    Descricao = Tabela_Procedimento.Rows[0][ProcedimentoCentral.Campos.Descricao].ToString();
                    CodigoProcedimento = Tabela_Procedimento.Rows[0][ProcedimentoCentral.Campos.CodigoProcedimento].ToString();
                    Nome = Tabela_Procedimento.Rows[0][ProcedimentoCentral.Campos.Nome].ToString();
                    Categoria.Codigo = Conversor.GetNumero(Tabela_Procedimento.Rows[0][ProcedimentoCentral.Campos.CodCategoria]);
                    Duracao = Conversor.GetDouble(Tabela_Procedimento.Rows[0][ProcedimentoCentral.Campos.Duracao]);
                    // Stops here, before the category lookup, so a shallow load costs a single
                    // query.
                    if (ciclos <= 0) { return this; }
                    Categoria.Get();
                    return this;
                }
                return new ProcedimentoCentral();
            }
            catch (Exception ex)
            {
                return new ProcedimentoCentral();
            }
        }
        /// <summary>
        /// Returns true only when a different procedure already uses this CodigoProcedimento. It
        /// returns false in these cases: the code is empty, nothing matches, the first match is
        /// this same record, or an error occurs.
        /// </summary>
        public bool VerificarCodigoBarra()
        {
            if (string.IsNullOrEmpty(CodigoProcedimento))
            {
                return false;
            }
            try
            {
                // Single quotes are doubled so the value stays inside the SQL literal. No
                // wildcards are added, so the LIKE compares against the whole value.
                string sql = "select * from Procedimentos where CodigoProcedimento like '" + CodigoProcedimento.Replace("'", "''") + "'";
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);

                if (dt.Rows.Count == 0)
                {
                    return false;
                }
                // Only the first matching row is compared. For example, when record 7 is edited
                // without changing its code, the query finds row 7 itself and the method returns
                // false.
                if (Codigo > 0 &&
                    Conversor.GetNumero(dt.Rows[0][ProcedimentoCentral.Campos.Codigo].ToString()) == Codigo)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }
        /// <summary>
        /// GetCampos and GetValores test the same conditions in the same order, so the nth column
        /// pairs with the nth value. Changing one without the other misaligns every insert and
        /// update. An empty Nome or Descricao, a Categoria.Codigo of 0 and a negative Duracao are
        /// left out. CodigoProcedimento is always included, even when it is null.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Nome)) { Campos.Add(ProcedimentoCentral.Campos.Nome); }
                if (!String.IsNullOrEmpty(Descricao)) { Campos.Add(ProcedimentoCentral.Campos.Descricao); }
                Campos.Add(ProcedimentoCentral.Campos.CodigoProcedimento);
                if (Categoria.Codigo > 0) { Campos.Add(ProcedimentoCentral.Campos.CodCategoria); }
                // A Duracao of 0 is still written; only negative values are left out.
                if (Duracao >= 0) { Campos.Add(ProcedimentoCentral.Campos.Duracao); }

            }
            catch (Exception) { }
            return Campos;
        }
        /// <summary>
        /// Mirrors GetCampos entry for entry. The category is written as its code only.
        /// </summary>
        private List<Object> GetValores()
        {
            List<Object> Valores = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(Nome)) { Valores.Add(Nome); }
                if (!String.IsNullOrEmpty(Descricao)) { Valores.Add(Descricao); }
                Valores.Add(CodigoProcedimento);
                if (Categoria.Codigo > 0) { Valores.Add(Categoria.Codigo); }
                if (Duracao >= 0) { Valores.Add(Duracao); }
            }
            catch (Exception e) { }
            return Valores;
        }
        /// <summary>
        /// Returns the new key from InsertGetCodigo, or Actualizar's result when Codigo &gt; 0, or
        /// 0 when the insert throws.
        /// </summary>
        public int Inserir()
        {
            int Incluido = 0;
            if (Codigo > 0) { return this.Actualizar(); }
            try
            {
                Incluido = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(ProcedimentoCentral.Tabela, this.GetCampos(), this.GetValores()));
                // Storing the key here makes the next Inserir call on this object run as an
                // update.
                this.Codigo = Incluido;
            }
            catch (Exception e)
            {
                return 0;
            }
            return Incluido;
        }
        /// <summary>
        /// Returns Codigo whenever Update completes without throwing, whatever value Update
        /// returns, and returns 0 when it throws.
        /// </summary>
        public int Actualizar()
        {
            try
            {
                Conversor.GetNumero(Motor.Conexao.Update(ProcedimentoCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo));
            }
            catch (Exception e)
            {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Returns the key, procedure code, name, category description and duration of every
        /// procedure whose name contains Nome. A null Nome matches all rows. The inner join leaves
        /// out procedures without a matching category row. On error it returns an empty table.
        /// </summary>
        public static DataTable BuscarProcedimento(string Nome)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "select Procedimentos.Codigo, Procedimentos.CodigoProcedimento, Procedimentos.Nome, CategoriaProcedimento.Descricao, Duracao from Procedimentos";
                // Quotes are doubled inside the pattern. For example, Nome "O'Neil" becomes
                // '%O''Neil%'.
                sql += " join CategoriaProcedimento on CategoriaProcedimento.Codigo=Procedimentos.CodCategoria where Procedimentos.Nome like '%" + (Nome ?? string.Empty).Replace("'", "''") + "%'";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception e)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// A lighter version of BuscarProcedimento that returns only the key and name. It uses the
        /// same contains match and the same handling of null input.
        /// </summary>
        public static DataTable Buscar(string Nome)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "select Procedimentos.Codigo, Procedimentos.Nome from Procedimentos where Procedimentos.Nome like '%" + (Nome ?? string.Empty).Replace("'", "''") + "%'";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception e)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Collects the keys of the questionnaires linked to this procedure through
        /// QuestionarioProcedimento. Grouping merges links that share the same key, description and
        /// answer type. Returns an empty list on error or when nothing is linked.
        /// </summary>
        public List<int> BuscarQuestionario()
        {
            DataTable Tabela = new DataTable();
            List<int> codigoQuestionario = new List<int>();
            try
            {
                string sql = string.Format(@"select Questionario.Codigo from Questionario
								join QuestionarioProcedimento on QuestionarioProcedimento.CodQuestionario = Questionario.Codigo 
                                where QuestionarioProcedimento.CodProcedimento ={0} 
                                group by TipoResposta,Questionario.Codigo, Questionario.Descricao;", Codigo);

                DataTable aa = (DataTable)Motor.Conexao.Select(sql);
                foreach (DataRow linha in aa.Rows)
                {
                    // Reads the Codigo column by name, as the query selects it.
                    codigoQuestionario.Add(Conversor.GetNumero(linha["Codigo"]));
                }


            }
            catch (Exception e)
            {
            }
            return codigoQuestionario;
        }
        /// <summary>
        /// Runs the same join and grouping as BuscarQuestionario, but returns the key, description
        /// and answer type as a table. Returns an empty table on error.
        /// </summary>
        public DataTable BuscarQuestionarioprocedimento()
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = string.Format(@"select Questionario.Codigo, Questionario.Descricao, Questionario.TipoResposta
                                from Questionario
								join QuestionarioProcedimento on QuestionarioProcedimento.CodQuestionario = Questionario.Codigo 
                                where QuestionarioProcedimento.CodProcedimento ={0}
                                group by TipoResposta,Questionario.Codigo, Questionario.Descricao;", Codigo);

                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception e)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Deletes this procedure's convenio price rows first. The procedure row is deleted only
        /// when that first Delete reports true. Returns false on exception.
        /// </summary>
        public bool Eliminar()
        {
            bool Eliminado = false;
            try
            {
                Eliminado = Motor.Conexao.Delete(ProcedimentoConvenioCentral.Tabela, ProcedimentoConvenioCentral.Campos.CodProcedimento + "=" + this.Codigo.ToString());
                if (Eliminado)
                {
                    Eliminado = Motor.Conexao.Delete(ProcedimentoCentral.Tabela, ProcedimentoCentral.Campos.Codigo + " = " + Codigo.ToString());
                }
                return Eliminado;
            }
            catch { return Eliminado; }
        }
    }
}
