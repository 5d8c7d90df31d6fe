/*
 * Signs data with RSA and SHA-1 or SHA-256 after reading the private key by hand. LerChave drops
 * the PEM marker lines, base64-decodes the rest and walks the DER structure with Tamanho,
 * Sequencia and Inteiro to fill RSAParameters, stepping over a PKCS#8 wrapper to reach the PKCS#1
 * key inside. Each call reads the key again and uses a new provider.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NPSolucoes.Licenca
{
    /// <summary>
    /// Assinaturas RSA (base64) com a chave privada dada: texto base64 de DER, PKCS#1 ou PKCS#8,
    /// com ou sem as linhas PEM.
    /// </summary>
    public static class RsaSha1Criptogafia
    {
        public static string Assinatura(string texto, string chavePrivada)
        {
            return Convert.ToBase64String(Assinar(Encoding.UTF8.GetBytes(texto), chavePrivada, "SHA1"));
        }

        public static string AssinaturaFaturacaoElectronica(string texto, string chavePrivada)
        {
            return Convert.ToBase64String(Assinar(Encoding.UTF8.GetBytes(texto), chavePrivada, "SHA256"));
        }

        public static byte[] AssinaturaFaturacaoElectronicaOficial(byte[] dados, string chavePrivada)
        {
            return Assinar(dados, chavePrivada, "SHA256");
        }

        private static byte[] Assinar(byte[] dados, string chavePrivada, string hash)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.ImportParameters(LerChave(chavePrivada));
                return rsa.SignData(dados, hash);
            }
        }

        private static RSAParameters LerChave(string chave)
        {
            var base64 = new StringBuilder();
            foreach (string linha in chave.Split('\n'))
                if (!linha.StartsWith("-----")) base64.Append(linha.Trim());
            var leitor = new BinaryReader(new MemoryStream(Convert.FromBase64String(base64.ToString())));
            Sequencia(leitor);
            Inteiro(leitor);
            // After the outer SEQUENCE and the version INTEGER, PKCS#1 goes on with the modulus
            // INTEGER (0x02), while PKCS#8 goes on with the AlgorithmIdentifier SEQUENCE (0x30).
            if (leitor.PeekChar() == 0x30)
            {
                // PKCS#8: AlgorithmIdentifier, depois a chave PKCS#1 numa OCTET STRING.
                Sequencia(leitor);
                leitor.ReadBytes(Tamanho(leitor, 0x06));
                // Skips the optional NULL parameters (tag 0x05, length 0).
                if (leitor.PeekChar() == 0x05) leitor.ReadBytes(2);
                // Only the OCTET STRING header is consumed; its contents are the inner key, which
                // is read next.
                Tamanho(leitor, 0x04);
                Sequencia(leitor);
                Inteiro(leitor);
            }
            var p = new RSAParameters { Modulus = Inteiro(leitor), Exponent = Inteiro(leitor) };
            // RSAParameters needs D as long as the modulus and the CRT values half as long: for a
            // 2048-bit key n is 256 and m is 128.
            int n = p.Modulus.Length, m = (n + 1) / 2;
            p.D = Ajustar(Inteiro(leitor), n);
            p.P = Ajustar(Inteiro(leitor), m);
            p.Q = Ajustar(Inteiro(leitor), m);
            p.DP = Ajustar(Inteiro(leitor), m);
            p.DQ = Ajustar(Inteiro(leitor), m);
            p.InverseQ = Ajustar(Inteiro(leitor), m);
            return p;
        }

        private static int Tamanho(BinaryReader leitor, byte etiqueta)
        {
            if (leitor.ReadByte() != etiqueta) throw new CryptographicException("Chave privada inválida");
            int b = leitor.ReadByte();
            // Short form: a byte below 0x80 is the length itself. Long form: the low 7 bits count
            // the length bytes that follow, so 0x82 0x01 0x00 gives 256.
            if (b < 0x80) return b;
            int t = 0;
            for (int i = 0; i < (b & 0x7F); i++) t = (t << 8) | leitor.ReadByte();
            return t;
        }

        private static void Sequencia(BinaryReader leitor)
        {
            Tamanho(leitor, 0x30);
        }

        private static byte[] Inteiro(BinaryReader leitor)
        {
            byte[] v = leitor.ReadBytes(Tamanho(leitor, 0x02));
            // Leading zero bytes from DER sign padding are removed, keeping at least one byte, so
            // a 257-byte modulus with a 0x00 prefix becomes 256 bytes.
            int i = 0;
            while (i < v.Length - 1 && v[i] == 0) i++;
            byte[] r = new byte[v.Length - i];
            Array.Copy(v, i, r, 0, r.Length);
            return r;
        }

        private static byte[] Ajustar(byte[] v, int tamanho)
        {
            if (v.Length >= tamanho) return v;
            byte[] r = new byte[tamanho];
            // Pads on the left with zeros, keeping the big-endian value, so a value shorter than
            // the field fills it exactly.
            Array.Copy(v, 0, r, tamanho - v.Length, v.Length);
            return r;
        }
    }
}
