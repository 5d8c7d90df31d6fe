/*
 * Opens a MySqlConnector connection built from the Definicoes settings for every query, insert,
 * update or delete, and disposes it before the call returns. Values travel as positional
 * parameters @p0, @p1… whose number is their index in the value list, so SqlInsert, Update and
 * Executar must number them in the same order. The public data methods catch failures, write them
 * to Trace with the SQL text, and return an empty table, false or "0". Executar throws to its
 * callers, which catch; errors from Correr pass straight out of BACKUP and RESTAURO. ConexaoRemota
 * reuses all of this and changes only the database name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using MySqlConnector;
using NPSolucoesSGBD;

namespace NPMultiSGBD
{
    /// <summary>
    /// A ligação à base de dados local (MariaDB/MySQL), montada a partir de Definicoes. Cada
    /// operação abre e fecha a sua ligação; os erros são registados em Trace e dão o resultado
    /// vazio ou false.
    /// </summary>
    public class ConexaoSQLB
    {
        /// <summary>
        /// The name is read again on every call, so a change to Definicoes.BancoDadosNome, such as
        /// the one ConfigurarStringConexao makes, affects all later operations; ConexaoRemota
        /// overrides this to point at the central database.
        /// </summary>
        protected virtual string BancoDados => string.IsNullOrEmpty(Definicoes.BancoDadosNome) ? "trunfo" : Definicoes.BancoDadosNome;

        /// <summary>
        /// Null and "" both count as unset, so an empty setting still gets the default;
        /// StringConexao and Correr share it so the connection and the command-line tools reach the
        /// same server as the same user.
        /// </summary>
        private static string Ou(string valor, string omissao) => string.IsNullOrEmpty(valor) ? omissao : valor;

        /// <summary>
        /// A null or empty bancoDados gives a connection with no default database, which
        /// DATABASE_EXISTS needs because the database may not exist yet.
        /// </summary>
        protected string StringConexao(string bancoDados)
        {
            // ConvertZeroDateTime makes zero dates read as DateTime.MinValue instead of failing,
            // and AllowUserVariables lets SQL containing @variables run instead of being rejected
            // as a missing parameter.
            var b = new MySqlConnectionStringBuilder
            {
                Server = Ou(Definicoes.ServidorBD, "localhost"),
                UserID = Ou(Definicoes.UsuarioBdSincronizacao, "trunfo"),
                Password = Definicoes.SenhaBanco ?? "",
                Database = bancoDados ?? "",
                CharacterSet = "utf8mb4",
                ConvertZeroDateTime = true,
                AllowUserVariables = true,
                SslMode = MySqlSslMode.None,
            };
            return b.ConnectionString;
        }

        /// <summary>
        /// Nothing changes when the sync name is empty; otherwise the static setting is
        /// overwritten, so every later call on a class that does not override BancoDados uses the
        /// sync database.
        /// </summary>
        public void ConfigurarStringConexao()
        {
            if (!string.IsNullOrEmpty(Definicoes.BancoDadosBDSincronizacao))
                Definicoes.BancoDadosNome = Definicoes.BancoDadosBDSincronizacao;
        }

        /// <summary>
        /// Trace is the only record of a failure, since callers see only false, "0" or an empty
        /// table.
        /// </summary>
        protected static void Registar(string sql, Exception ex)
        {
            Trace.WriteLine("SQL: " + ex.Message + " | " + sql);
        }

        /// <summary>Cria a base de dados quando ainda não existe.</summary>
        public void DATABASE_EXISTS()
        {
            // Backticks inside the name are doubled so it stays one quoted identifier: a`b becomes
            // `a``b`.
            string sql = "CREATE DATABASE IF NOT EXISTS `" + BancoDados.Replace("`", "``") + "` CHARACTER SET utf8mb4";
            try
            {
                using (var con = new MySqlConnection(StringConexao("")))
                {
                    con.Open();
                    new MySqlCommand(sql, con).ExecuteNonQuery();
                }
            }
            catch (Exception ex) { Registar(sql, ex); }
        }

        /// <summary>
        /// Opens and immediately disposes a connection only to test that the server and database
        /// answer; true means the open succeeded.
        /// </summary>
        public bool Conecta()
        {
            try
            {
                using (var con = new MySqlConnection(StringConexao(BancoDados)))
                {
                    con.Open();
                    return true;
                }
            }
            catch (Exception ex) { Registar("", ex); return false; }
        }

        /// <summary>Os valores dados vão como os parâmetros @p0, @p1...</summary>
        public DataTable Select(string sql, params object[] valores)
        {
            // On an error the table comes back with whatever Fill loaded, so a failure looks like
            // an empty or short result unless Trace is checked.
            var tabela = new DataTable();
            try
            {
                using (var con = new MySqlConnection(StringConexao(BancoDados)))
                using (var da = new MySqlDataAdapter(sql, con))
                {
                    for (int i = 0; i < valores.Length; i++) da.SelectCommand.Parameters.AddWithValue("@p" + i, valores[i]);
                    // MySqlDataAdapter.Fill opens and closes the connection itself, which is why
                    // there is no Open call here.
                    da.Fill(tabela);
                }
            }
            catch (Exception ex) { Registar(sql, ex); }
            return tabela;
        }

        /// <summary>
        /// Does not catch, so Insert, InsertGetCodigo and both Update overloads decide what a
        /// failure returns.
        /// </summary>
        private int Executar(string sql, IList<object> valores, bool obterCodigo)
        {
            using (var con = new MySqlConnection(StringConexao(BancoDados)))
            using (var cmd = new MySqlCommand(sql, con))
            {
                for (int i = 0; valores != null && i < valores.Count; i++)
                    cmd.Parameters.AddWithValue("@p" + i, valores[i] is System.Drawing.Image img ? NPSolucoes.Conversor.ImagemParaByte(img) : valores[i] ?? DBNull.Value);
                con.Open();
                int linhas = cmd.ExecuteNonQuery();
                // LastInsertedId belongs to this connection's insert, so it must be read before
                // the connection is disposed.
                return obterCodigo ? (int)cmd.LastInsertedId : linhas;
            }
        }

        private static string SqlInsert(string Tabela, IList<string> Campos, IList<object> Valores)
        {
            // A count mismatch throws before any SQL runs, so Insert returns false and
            // InsertGetCodigo returns "0" instead of binding values to the wrong fields.
            if (Campos.Count != Valores.Count) throw new ArgumentException("Campos e valores não correspondem");
            var nomes = new List<string>();
            var marcas = new List<string>();
            for (int i = 0; i < Campos.Count; i++) { nomes.Add("`" + Campos[i] + "`"); marcas.Add("@p" + i); }
            return "INSERT INTO " + Tabela + " (" + string.Join(",", nomes) + ") VALUES (" + string.Join(",", marcas) + ")";
        }

        public bool Insert(string Tabela, IList<string> Campos, IList<object> Valores)
        {
            string sql = "";
            try
            {
                sql = SqlInsert(Tabela, Campos, Valores);
                // True only when at least one row was written.
                return Executar(sql, Valores, false) > 0;
            }
            catch (Exception ex) { Registar(sql, ex); return false; }
        }

        /// <summary>Insere e devolve o codigo da nova linha, ou "0".</summary>
        public string InsertGetCodigo(string Tabela, IList<string> Campos, IList<object> Valores)
        {
            string sql = "";
            try
            {
                sql = SqlInsert(Tabela, Campos, Valores);
                return Executar(sql, Valores, true).ToString();
            }
            catch (Exception ex) { Registar(sql, ex); return "0"; }
        }

        /// <summary>
        /// Actualiza a linha cujo codigo é Codigo; um Codigo que não é número é o critério WHERE.
        /// </summary>
        public bool Update(string Tabela, IList<string> Campos, IList<object> Valores, object Codigo)
        {
            string sql = "";
            try
            {
                if (Campos.Count != Valores.Count) throw new ArgumentException("Campos e valores não correspondem");
                var sets = new List<string>();
                for (int i = 0; i < Campos.Count; i++) sets.Add("`" + Campos[i] + "`=@p" + i);
                // A copy, so appending the codigo parameter leaves the caller's list untouched.
                var valores = new List<object>(Valores);
                // InvariantCulture keeps a numeric codigo as plain digits for TryParse; a null
                // Codigo becomes "", leaving an empty WHERE that the server rejects, so the result
                // is false.
                string texto = Convert.ToString(Codigo, System.Globalization.CultureInfo.InvariantCulture);
                string criterio = texto;
                // A numeric codigo is bound after the field values: with three fields it becomes
                // WHERE codigo=@p3. Any other text is inserted as the whole WHERE clause, e.g.
                // nif='1'.
                if (long.TryParse(texto, out _) || Codigo is int || Codigo is long)
                {
                    criterio = "codigo=@p" + valores.Count;
                    valores.Add(Codigo);
                }
                sql = "UPDATE " + Tabela + " SET " + string.Join(",", sets) + " WHERE " + criterio;
                return Executar(sql, valores, false) > 0;
            }
            catch (Exception ex) { Registar(sql, ex); return false; }
        }

        /// <summary>
        /// True means the text ran without error, whatever number of rows it touched; GerarBanco
        /// sends whole scripts through here.
        /// </summary>
        public bool Update(string sql)
        {
            try
            {
                Executar(sql, null, false);
                return true;
            }
            catch (Exception ex) { Registar(sql, ex); return false; }
        }

        public bool Delete(string Tabela, string Criterio)
        {
            // Criterio is placed in the SQL as written, so callers quote their own values; a
            // criterion that matches no rows still returns true.
            return Update("DELETE FROM " + Tabela + " WHERE " + Criterio);
        }

        /// <summary>Copia a base de dados para o ficheiro caminho, com mysqldump.</summary>
        public void BACKUP(string caminho)
        {
            // With --databases the dump contains the CREATE DATABASE and USE statements for that
            // name, which RESTAURO replays through mysql.
            Correr("mysqldump", "--routines --databases " + BancoDados + " --result-file=\"" + caminho + "\"", null);
        }

        /// <summary>Repõe a base de dados a partir de um ficheiro feito por BACKUP, com mysql.</summary>
        public void RESTAURO(string caminho)
        {
            // The whole file is read into memory and written to the mysql tool's standard input,
            // with BancoDados as the default database.
            Correr("mysql", BancoDados, File.ReadAllText(caminho));
        }

        private void Correr(string programa, string argumentos, string entrada)
        {
            // The host and user defaults match StringConexao, so the tools reach the same database
            // as the connections.
            var info = new ProcessStartInfo(programa, "-h " + Ou(Definicoes.ServidorBD, "localhost") + " -u " + Ou(Definicoes.UsuarioBdSincronizacao, "trunfo") + " " + argumentos)
            {
                UseShellExecute = false,
                RedirectStandardInput = entrada != null,
                RedirectStandardError = true,
            };
            // The password is passed in the MYSQL_PWD environment variable rather than as an
            // argument; when it is empty, none is passed.
            if (!string.IsNullOrEmpty(Definicoes.SenhaBanco)) info.EnvironmentVariables["MYSQL_PWD"] = Definicoes.SenhaBanco;
            using (var p = Process.Start(info))
            {
                if (entrada != null) { p.StandardInput.Write(entrada); p.StandardInput.Close(); }
                // Standard error is read to the end before WaitForExit, because waiting first can
                // block once the tool fills the error pipe.
                string erro = p.StandardError.ReadToEnd();
                p.WaitForExit();
                // A non-zero exit is raised with the tool's error text.
                if (p.ExitCode != 0) throw new InvalidOperationException(programa + ": " + erro);
            }
        }
    }

    /// <summary>
    /// A base de dados central. Aqui é uma segunda base de dados MariaDB no mesmo servidor, com o
    /// nome Definicoes.BancoDadosNomeRemotoSQL.
    /// </summary>
    public class ConexaoRemota : ConexaoSQLB
    {
        /// <summary>
        /// Only the database name differs, while server, user and password are shared; an empty
        /// name gives a connection with no default database.
        /// </summary>
        protected override string BancoDados => Definicoes.BancoDadosNomeRemotoSQL;
    }
}
