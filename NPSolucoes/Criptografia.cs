/*
 * Encrypts text with AES, using a key and IV both derived by SHA-256 from a fixed label and the
 * chave flag, then prefixes an 8-byte HMAC-SHA256 tag of the ciphertext and encodes the result in
 * base64. Because the IV is fixed, equal texts give equal output for the same flag, so stored
 * values can be compared by their ciphertext. decriptografar checks the tag before decrypting and
 * returns "" for anything it cannot verify or read.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace NPSolucoes
{
    /// <summary>
    /// Cifra reversível e determinística (o mesmo texto dá sempre o mesmo resultado, porque as
    /// senhas se comparam cifradas em SQL). Cada valor da chave usa as suas próprias chaves.
    /// Texto que não foi produzido aqui decifra-se como "".
    /// </summary>
    public static class Criptografia
    {
        private static byte[] Chave(bool chave, string uso)
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes("SyneVo|" + uso + "|" + chave));
        }

        private static Aes Cifra(bool chave)
        {
            var aes = Aes.Create();
            aes.Key = Chave(chave, "cifra");
            // SHA-256 gives 32 bytes; the IV takes the first 16, the AES block size.
            aes.IV = Chave(chave, "iv").Take(16).ToArray();
            return aes;
        }

        private static byte[] Selo(bool chave, byte[] dados)
        {
            using (var hmac = new HMACSHA256(Chave(chave, "selo")))
                return hmac.ComputeHash(dados).Take(8).ToArray();
        }

        public static string criptografar(string texto, bool chave)
        {
            if (string.IsNullOrEmpty(texto)) return "";
            using (var aes = Cifra(chave))
            using (var enc = aes.CreateEncryptor())
            {
                byte[] plano = Encoding.UTF8.GetBytes(texto);
                byte[] dados = enc.TransformFinalBlock(plano, 0, plano.Length);
                return Convert.ToBase64String(Selo(chave, dados).Concat(dados).ToArray());
            }
        }

        public static string decriptografar(string texto, bool chave)
        {
            try
            {
                if (string.IsNullOrEmpty(texto)) return "";
                byte[] tudo = Convert.FromBase64String(texto.Trim());
                // 24 bytes is the shortest real output: 8 tag bytes plus one 16-byte block, since
                // padding turns even one character into a full block.
                if (tudo.Length < 24) return "";
                byte[] dados = tudo.Skip(8).ToArray();
                if (!Selo(chave, dados).SequenceEqual(tudo.Take(8))) return "";
                using (var aes = Cifra(chave))
                using (var dec = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(dados, 0, dados.Length));
            }
            catch (Exception) { return ""; }
        }
    }
}
