/*
 * Turns loosely typed values such as database cells, text in either number style and booleans into
 * numbers, dates and text, and writes dates, months and amounts in Portuguese for documents.
 * Number text always goes through LerNumero, which normalises the separators before an invariant
 * parse, so GetNumero, GetDouble, GetDecimal and GetBooleano agree on what a text means. Dates try
 * a year-first form, then the current culture, then fixed day-first patterns. Extenso splits an
 * amount into groups of three digits and names each with Centena and the Escalas table. It also
 * converts images to PNG bytes and back, and reads JSON with Newtonsoft.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace NPSolucoes
{
    /// <summary>
    /// Conversões usadas em todo o programa. Cada uma é total: null, DBNull e texto vazio dão
    /// 0, "" ou DateTime.MinValue, sem excepção.
    /// </summary>
    public static class Conversor
    {
        /// <summary>
        /// Index 0 is January; GetMesExtenso and GetMesNumerico rely on this order, and the
        /// abbreviations are the first three letters.
        /// </summary>
        private static readonly string[] Meses = { "Janeiro", "Fevereiro", "Março", "Abril", "Maio", "Junho", "Julho", "Agosto", "Setembro", "Outubro", "Novembro", "Dezembro" };

        private static bool Vazio(object valor)
        {
            // Whitespace-only text counts as empty, so "  " gives 0, false or MinValue.
            return valor == null || valor is DBNull || (valor is string s && s.Trim().Length == 0);
        }

        // Texto com ponto ou vírgula decimal, com ou sem separador de milhares.
        private static bool LerNumero(string texto, out double numero)
        {
            // Ordinary and non-breaking spaces are removed as thousands separators: "1 234,5"
            // becomes "1234,5".
            string t = texto.Trim().Replace(" ", "").Replace("\u00A0", "");
            int ponto = t.LastIndexOf('.'), virgula = t.LastIndexOf(',');
            // With both marks present the rightmost is the decimal, so "1.234,56" and "1,234.56"
            // both give 1234.56. With only commas, a single comma is decimal ("12,5" gives 12.5)
            // and several are grouping ("1,234,567" gives 1234567). Text with only dots goes to
            // the invariant parse, where a dot is decimal.
            if (ponto >= 0 && virgula >= 0)
                t = ponto > virgula ? t.Replace(",", "") : t.Replace(".", "").Replace(',', '.');
            else if (virgula >= 0)
                t = t.IndexOf(',') == virgula ? t.Replace(',', '.') : t.Replace(",", "");
            // NumberStyles.Float accepts a sign and an exponent ("1e3") but no group separators,
            // which is why they were removed above.
            return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out numero);
        }

        public static int GetNumero(this object valor)
        {
            try
            {
                if (Vazio(valor)) return 0;
                if (valor is bool b) return b ? 1 : 0;
                if (valor is string s)
                {
                    // Plain integers are parsed exactly; anything else goes through LerNumero and
                    // is truncated toward zero, so "12,9" gives 12 and "-3,7" gives -3.
                    if (int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int n)) return n;
                    return LerNumero(s, out double d) ? (int)d : 0;
                }
                // Other convertible types go through double and are truncated; objects that are
                // not IConvertible give 0.
                if (valor is IConvertible) return (int)Convert.ToDouble(valor, CultureInfo.InvariantCulture);
            }
            catch (Exception) { }
            return 0;
        }

        public static double GetDouble(this object valor)
        {
            try
            {
                if (Vazio(valor)) return 0;
                if (valor is bool b) return b ? 1 : 0;
                if (valor is string s) return LerNumero(s, out double d) ? d : 0;
                if (valor is IConvertible) return Convert.ToDouble(valor, CultureInfo.InvariantCulture);
            }
            catch (Exception) { }
            return 0;
        }

        public static decimal GetDecimal(object valor)
        {
            // Goes through double, so a decimal keeps only double precision; NaN and infinity make
            // Convert.ToDecimal throw, which returns 0.
            try { return Convert.ToDecimal(GetDouble(valor)); } catch (Exception) { return 0; }
        }

        public static string GetString(object valor)
        {
            // Unlike the numeric getters, whitespace is kept, so "  " stays "  ".
            return valor == null || valor is DBNull ? "" : valor.ToString();
        }

        public static bool GetBooleano(object valor)
        {
            if (Vazio(valor)) return false;
            if (valor is bool b) return b;
            if (valor is string s && bool.TryParse(s.Trim(), out bool r)) return r;
            // Text other than true or false is read as a number: "1" and "2,5" are true, while "0"
            // and "abc" are false.
            return GetDouble(valor) != 0;
        }

        /// <summary>Lê datas "yyyy-M-d", o texto de DateTime.ToString() e datas "d/M/yyyy".</summary>
        public static DateTime GetDateTime(this object valor)
        {
            try
            {
                if (valor is DateTime dt) return dt;
                if (Vazio(valor)) return DateTime.MinValue;
                string s = valor.ToString().Trim();
                DateTime r;
                // Text that starts with four digits and then a non-digit is taken as year-first; /
                // and . become - so yyyy/M/d and yyyy.M.d parse like yyyy-M-d.
                if (s.Length > 4 && char.IsDigit(s[0]) && char.IsDigit(s[1]) && char.IsDigit(s[2]) && char.IsDigit(s[3]) && !char.IsDigit(s[4]))
                {
                    if (DateTime.TryParse(s.Replace('/', '-').Replace('.', '-'), CultureInfo.InvariantCulture, DateTimeStyles.None, out r)) return r;
                }
                // The culture's full date-time patterns ('G') match DateTime.ToString() output in
                // that culture.
                if (DateTime.TryParseExact(s, CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns('G'), CultureInfo.CurrentCulture, DateTimeStyles.None, out r)) return r;
                string[] formatos = { "d/M/yyyy", "d-M-yyyy", "d.M.yyyy", "d/M/yyyy H:m", "d-M-yyyy H:m", "d/M/yyyy H:m:s", "d-M-yyyy H:m:s", "d.M.yyyy H:m:s" };
                // Fixed day-first patterns, so d/M/yyyy text parses even under a month-first
                // culture.
                if (DateTime.TryParseExact(s, formatos, CultureInfo.InvariantCulture, DateTimeStyles.None, out r)) return r;
                // A lenient culture parse comes last; anything still unread gives MinValue.
                if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out r)) return r;
            }
            catch (Exception) { }
            return DateTime.MinValue;
        }

        public static DateTime GetDate(this object valor)
        {
            return GetDateTime(valor).Date;
        }

        /// <summary>Valor com ponto decimal e duas casas, sem agrupamento ("1234.50").</summary>
        public static string GetDoubleAssinatura(object valor)
        {
            return GetDouble(valor).ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>Nota escolar com duas casas decimais.</summary>
        public static double GetDoubleEscolar(object valor)
        {
            // AwayFromZero rounds halves upward in magnitude, so 0.125 gives 0.13, where banker's
            // rounding would give 0.12.
            return Math.Round(GetDouble(valor), 2, MidpointRounding.AwayFromZero);
        }

        public static string FormatoData(DateTime data)
        {
            return data.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static string GetFormatoDataDocumentos(DateTime data)
        {
            return data.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        public static string GetMesExtenso(int mes, bool completo)
        {
            if (mes < 1 || mes > 12) return "";
            return completo ? Meses[mes - 1] : Meses[mes - 1].Substring(0, 3);
        }

        public static int GetMesNumerico(string mes)
        {
            // Accents and case are ignored and a three-letter prefix is enough: "marco", "MAR" and
            // "Março" all give 3. Anything else is read as a number, so "07" gives 7 and an
            // unknown name gives 0.
            string m = SemAcentos(GetString(mes).Trim()).ToUpperInvariant();
            for (int i = 0; i < 12; i++)
            {
                string nome = SemAcentos(Meses[i]).ToUpperInvariant();
                if (m == nome || (m.Length == 3 && nome.StartsWith(m))) return i + 1;
            }
            return GetNumero(m);
        }

        private static string SemAcentos(string texto)
        {
            var sb = new StringBuilder();
            // FormD splits an accented letter into the base letter and a combining mark, and the
            // mark is dropped, so "ç" becomes "c".
            foreach (char c in texto.Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) sb.Append(c);
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        #region Extenso
        private static readonly string[] Unidades = { "zero", "um", "dois", "três", "quatro", "cinco", "seis", "sete", "oito", "nove", "dez", "onze", "doze", "treze", "catorze", "quinze", "dezasseis", "dezassete", "dezoito", "dezanove" };
        private static readonly string[] Dezenas = { "", "", "vinte", "trinta", "quarenta", "cinquenta", "sessenta", "setenta", "oitenta", "noventa" };
        private static readonly string[] Centenas = { "", "cento", "duzentos", "trezentos", "quatrocentos", "quinhentos", "seiscentos", "setecentos", "oitocentos", "novecentos" };
        /// <summary>
        /// Row i names the i-th group of three digits (units, thousands, millions, thousands of
        /// millions, billions), with column 0 singular and column 1 plural.
        /// </summary>
        private static readonly string[,] Escalas = { { "", "" }, { "mil", "mil" }, { "milhão", "milhões" }, { "mil milhões", "mil milhões" }, { "bilião", "biliões" } };

        // 1 a 999 por extenso.
        private static string Centena(int n)
        {
            // 100 alone is "cem"; 101 to 199 use "cento": 125 gives "cento e vinte e cinco".
            if (n == 100) return "cem";
            var partes = new System.Collections.Generic.List<string>();
            if (n >= 100) partes.Add(Centenas[n / 100]);
            int r = n % 100;
            if (r >= 20) { partes.Add(Dezenas[r / 10]); if (r % 10 > 0) partes.Add(Unidades[r % 10]); }
            else if (r > 0) partes.Add(Unidades[r]);
            return string.Join(" e ", partes);
        }

        private static string Inteiro(long n)
        {
            if (n == 0) return "zero";
            var grupos = new System.Collections.Generic.List<int>();
            // Groups are taken from the right: 1234567 becomes [567, 234, 1].
            for (long x = n; x > 0; x /= 1000) grupos.Add((int)(x % 1000));
            var partes = new System.Collections.Generic.List<string>();
            for (int i = grupos.Count - 1; i >= 0; i--)
            {
                int g = grupos[i];
                if (g == 0) continue;
                // A lone 1 in the thousands or thousands-of-millions group drops "um", so 1000 is
                // "mil"; other groups keep it, so 1000000 is "um milhão".
                string texto = g == 1 && (i == 1 || i == 3) ? Escalas[i, 0] : Centena(g) + (i > 0 ? " " + Escalas[i, g == 1 ? 0 : 1] : "");
                // "e" antes do último grupo quando é menor que cem ou centena exacta.
                bool ultimo = true;
                for (int j = i - 1; j >= 0; j--) if (grupos[j] != 0) ultimo = false;
                // 1001 gives "mil" then "e um", so "mil e um"; 1250 gives "mil duzentos e
                // cinquenta", with no "e" because 250 is neither below 100 nor a round hundred.
                if (partes.Count > 0 && ultimo && (g < 100 || g % 100 == 0)) partes.Add("e " + texto);
                else partes.Add(texto);
            }
            return string.Join(" ", partes).Replace("  ", " ");
        }

        /// <summary>O valor por extenso em português, com a moeda e os cêntimos.</summary>
        public static string Extenso(decimal valor, string moeda)
        {
            // The sign is dropped and the amount rounded to cents, so -12.345 reads as 12.35.
            valor = Math.Round(Math.Abs(valor), 2, MidpointRounding.AwayFromZero);
            long inteiro = (long)Math.Truncate(valor);
            int centimos = (int)((valor - inteiro) * 100);
            string texto = Inteiro(inteiro);
            // Exact millions take "de" before the currency: 2000000 gives "dois milhões de" and
            // then the currency, while 2000001 has no "de".
            if (inteiro >= 1000000 && inteiro % 1000000 == 0) texto += " de";
            texto += " " + moeda;
            // Cents are written with Inteiro too: 0.01 gives "zero", the currency, then "e um
            // cêntimo".
            if (centimos > 0) texto += " e " + Inteiro(centimos) + (centimos == 1 ? " cêntimo" : " cêntimos");
            return texto.Trim();
        }
        #endregion

        public static Image ImageFromBytes(object bytes)
        {
            try
            {
                // Empty input, values that are not byte arrays and unreadable images give null;
                // the stream is left open because Image.FromStream needs it for the image's
                // lifetime.
                if (bytes is byte[] b && b.Length > 0) return Image.FromStream(new MemoryStream(b));
            }
            catch (Exception) { }
            return null;
        }

        public static byte[] ImagemParaByte(Image imagem)
        {
            if (imagem == null) return null;
            using (var ms = new MemoryStream())
            {
                // Always PNG, whatever the source format, so stored bytes read back through
                // ImageFromBytes.
                imagem.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static T ConverteJSonParaObject<T>(string json)
        {
            // Errors from malformed JSON are not caught here, unlike the other converters.
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
