/*
 * Extension methods: string encryption and decryption hand the text and flag straight to
 * Criptografia, and a date is formatted as year, unpadded month and two-digit day.
 */
using System;

namespace NPSolucoes.Sistema
{
    public static class ExtensoesTexto
    {
        public static string Encriptar(this string texto, bool chave)
        {
            return Criptografia.criptografar(texto, chave);
        }

        public static string DesEncriptar(this string texto, bool chave)
        {
            return Criptografia.decriptografar(texto, chave);
        }
    }
}

namespace NPSolucoes.Extensoes
{
    public static class ExtensoesData
    {
        /// <summary>A data como texto SQL, "yyyy-M-dd", como Motor.GetDataMysql.</summary>
        public static string GetDataMysql(this DateTime data)
        {
            // For example, 7 March 2025 gives 2025-3-07.
            return data.ToString("yyyy-M-dd");
        }
    }
}
