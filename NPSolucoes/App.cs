using System.Data;

namespace NPSolucoes
{
    /// <summary>Versões do esquema que esta compilação escreve em VersaoBd.</summary>
    public static class App
    {
        public static int VersaoBD = 284;
        public static int VersaoBDRemoto = 1;
    }

    public static class Compara
    {
        public static bool ExisteCampo(DataTable tabela, string campo)
        {
            return tabela != null && tabela.Columns.Contains(campo);
        }
    }
}
