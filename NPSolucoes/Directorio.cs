/*
 * Thin wrappers over System.IO for existence checks, folder creation, and reading or appending
 * text files, where a missing file reads as "" instead of throwing.
 */
using System;
using System.IO;

namespace NPSolucoes
{
    /// <summary>Ficheiros e pastas no directório de trabalho.</summary>
    public static class Directorio
    {
        public static bool Existe(string caminho)
        {
            return Directory.Exists(caminho) || File.Exists(caminho);
        }

        public static void CriarDirectorio(string caminho)
        {
            Directory.CreateDirectory(caminho);
        }

        /// <summary>O valor de um ficheiro de configuração; "" quando não existe.</summary>
        public static string txt_LerArquivo(string caminho)
        {
            return File.Exists(caminho) ? File.ReadAllText(caminho).Trim() : "";
        }

        public static string txt_LerTodoArquivo(string caminho)
        {
            return File.Exists(caminho) ? File.ReadAllText(caminho) : "";
        }

        public static void txt_AdicionaTexto(string caminho, string texto)
        {
            // Each call adds the text and a newline, creating the file when it is missing.
            File.AppendAllText(caminho, texto + Environment.NewLine);
        }
    }
}
