/*
 * xUnit checks for rules that need no HR tables. They cover value conversion, Portuguese amounts
 * and month names in words, the two-key cipher and the Motor arithmetic for formulas, margin and
 * hourly rate.
 */
using System;
using NPSolucoes;
using Xunit;

namespace SyneVo.Tests
{
    /// <summary>As regras que correm sem tabelas: conversões, cifra e as contas do Motor.</summary>
    public class RegrasTests
    {
        public RegrasTests()
        {
            // xUnit builds a new instance for each test, so BaseDados.Cultivar runs before every
            // test here.
            BaseDados.Cultivar();
        }

        [Fact]
        public void Conversor_ValoresVaziosDaoZeroVazioOuDataMinima()
        {
            foreach (object vazio in new object[] { null, DBNull.Value, "" })
            {
                Assert.Equal(0, Conversor.GetNumero(vazio));
                Assert.Equal(0.0, Conversor.GetDouble(vazio));
                // The null case is swapped for DBNull.Value before the call, so GetString is only
                // checked with DBNull and the empty string.
                Assert.Equal("", Conversor.GetString(vazio ?? DBNull.Value));
                Assert.Equal(DateTime.MinValue, Conversor.GetDateTime(vazio));
                Assert.False(Conversor.GetBooleano(vazio));
            }
            // 12.5 must come out as 12, not 13, and true as 1.
            Assert.Equal(12, Conversor.GetNumero(12.5));
            Assert.Equal(1, Conversor.GetNumero(true));
            // This is a round trip through a string formatted with "N2" (two decimals, group
            // separators). GetDoubleAssinatura has to read that text back into 1234.5.
            Assert.Equal(1234.5, Conversor.GetDouble(Conversor.GetDoubleAssinatura((1234.5).ToString("N2"))));
            // Both day/month/year and year-month-day text must give the same date.
            Assert.Equal(new DateTime(2025, 3, 7), Conversor.GetDate("7/3/2025"));
            Assert.Equal(new DateTime(2025, 3, 7), Conversor.GetDate("2025-3-7"));
        }

        [Fact]
        public void Conversor_ExtensoEMesesEmPortugues()
        {
            Assert.Equal("mil duzentos e trinta e quatro Kwanzas e cinquenta cêntimos", Conversor.Extenso(1234.50m, "Kwanzas"));
            Assert.Equal("dois milhões e cem Kwanzas", Conversor.Extenso(2000100m, "Kwanzas"));
            // An exact million takes "de" before the currency; 2000100 on the previous line joins
            // the hundred with "e" instead.
            Assert.Equal("um milhão de Kwanzas", Conversor.Extenso(1000000m, "Kwanzas"));
            Assert.Equal("Março", Conversor.GetMesExtenso(3, true));
            // An unaccented, upper-case month name still maps to its number.
            Assert.Equal(3, Conversor.GetMesNumerico("MARCO"));
        }

        [Fact]
        public void Criptografia_VoltaAoTextoEmCadaChaveERecusaTextoAlheio()
        {
            foreach (bool chave in new[] { true, false })
            {
                string cifrado = Criptografia.criptografar("admin\nlinha 2", chave);
                // The same text and key must give the same cipher text every time.
                Assert.Equal(cifrado, Criptografia.criptografar("admin\nlinha 2", chave));
                Assert.Equal("admin\nlinha 2", Criptografia.decriptografar(cifrado, chave));
                // Reading with the other key gives the empty string rather than an exception.
                Assert.Equal("", Criptografia.decriptografar(cifrado, !chave));
            }
            Assert.Equal("", Criptografia.decriptografar(SyneVo.Motor.ChavePublica, true));
            Assert.Equal("", Criptografia.decriptografar("não é base64!", true));
        }

        [Fact]
        public void Motor_FormulaMargemEValorHora()
        {
            Assert.Equal(9.0, (double)SyneVo.Motor.calcularFormula("(1+2)*3"));
            // 14, not 20, so multiplication binds tighter than addition.
            Assert.Equal(14.0, (double)SyneVo.Motor.calcularFormula("2+3*4"));
            // 6.5 shows the division keeps the fraction.
            Assert.Equal(6.5, (double)SyneVo.Motor.calcularFormula("(12+1)/2"));
            Assert.Equal(50.0, SyneVo.Motor.GetMargemLucro(150, 100));
            // 5200 / 40 × 12 / 52 = 130 × 12 / 52 = 30, the same hourly formula the salary tests
            // use.
            Assert.Equal(30.0, SyneVo.Motor.GetValorHora(5200, 40), 6);
        }
    }
}
