using System.IO;
using System.Reflection;
using NPSolucoes.Constante;

namespace NPMultiSGBD
{
    /// <summary>
    /// Cria as tabelas locais no SGBD configurado (aqui MariaDB) a partir de Esquema/Local.sql,
    /// que vai embutido na biblioteca. Cada tabela é criada só quando falta, e as linhas base só
    /// quando faltam, por isso pode correr em cada arranque.
    /// </summary>
    public class GerarBancoPostgres
    {
        public void CriarTabelas(string bancoDados)
        {
            ConexaoSQLB conexao = new ConexaoSQLB();
            Executar(conexao, bancoDados, "Local.sql");
            CriarAdministrador(conexao);
            CriarVersao(conexao);
        }

        /// <summary>Com a tabela VersaoBd vazia, grava a primeira linha na versão desta compilação (NPSolucoes.App.VersaoBD).</summary>
        private static void CriarVersao(ConexaoSQLB conexao)
        {
            if (conexao.Select("SELECT codigo FROM " + Tabela.VersaoBd + " LIMIT 1").Rows.Count == 0)
                conexao.Insert(Tabela.VersaoBd, new[] { Campo.Versao }, new object[] { NPSolucoes.App.VersaoBD });
        }

        /// <summary>
        /// Com a tabela Usuarios vazia, grava a entidade ADMINISTRADOR e o utilizador admin (senha
        /// admin) com o perfil 1, que Local.sql semeia, como BdGeradorRemoto faz na central.
        /// </summary>
        private static void CriarAdministrador(ConexaoSQLB conexao)
        {
            if (conexao.Select("SELECT codigo FROM " + Tabela.Usuarios + " LIMIT 1").Rows.Count > 0)
                return;
            string entidade = conexao.InsertGetCodigo(Tabela.Entidades, new[] { Campo.Nome, Campo.Contribuinte }, new object[] { "ADMINISTRADOR", "ADMINISTRADOR" });
            string[] campos = { Campo.CodEntidade, Campo.Nome, Campo.Utilizador, Campo.Senha, Campo.CodPerfil, Campo.status };
            object[] valores = { int.Parse(entidade), "ADMINISTRADOR", "admin", NPSolucoes.Criptografia.criptografar("admin", true), 1, 1 };
            conexao.Insert(Tabela.Usuarios, campos, valores);
        }

        internal static void Executar(ConexaoSQLB conexao, string bancoDados, string recurso)
        {
            conexao.DATABASE_EXISTS();
            using (var leitor = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("NPMultiSGBD.Esquema." + recurso)))
                conexao.Update("USE `" + bancoDados + "`;\n" + leitor.ReadToEnd());
        }
    }

    /// <summary>Cria as tabelas da base de dados central a partir de Esquema/Remoto.sql.</summary>
    public class GerarBancoMySqlRemoto
    {
        public void CriarTabelas(string bancoDados)
        {
            GerarBancoPostgres.Executar(new ConexaoRemota(), bancoDados, "Remoto.sql");
        }
    }
}
