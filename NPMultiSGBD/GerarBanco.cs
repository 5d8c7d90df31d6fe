using System.IO;
using System.Reflection;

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
            Executar(new ConexaoSQLB(), bancoDados, "Local.sql");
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
