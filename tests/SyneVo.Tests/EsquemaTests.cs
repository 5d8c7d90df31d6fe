/*
 * Checks that the schema setup creates every declared table in the local or remote database and
 * that repeated runs seed the base rows only once. Also checks that a central record can be
 * inserted, read, updated and listed, and that login accepts only the right password. Every check
 * runs against the live connection held by Motor.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using NPSolucoesSGBD;
using Xunit;

namespace SyneVo.Tests
{
    /// <summary>O esquema local e o central, criados por Controller, e as linhas base.</summary>
    public class EsquemaTests : TesteBaseDados
    {
        /// <summary>
        /// Reads table names for one schema from information_schema and lowercases them, so the
        /// membership checks ignore case.
        /// </summary>
        private static HashSet<string> Tabelas(string banco)
        {
            DataTable dt = Motor.Conexao.Select("select table_name from information_schema.tables where table_schema='" + banco + "'");
            return new HashSet<string>(dt.Rows.Cast<DataRow>().Select(r => r[0].ToString().ToLowerInvariant()));
        }

        [Fact]
        public void CriarTabelas_CriaCadaTabelaDeConstanteTabela()
        {
            // Local and remote names are merged because each table constant may live in either
            // database.
            var existentes = Tabelas(Definicoes.BancoDadosNome);
            existentes.UnionWith(Tabelas(Definicoes.BancoDadosNomeRemotoSQL));
            // Each public static field of Constante.Tabela is read as a string table name; any
            // name missing from the merged set ends up in the list.
            var faltam = typeof(NPSolucoes.Constante.Tabela).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => (string)f.GetValue(null)).Where(t => !existentes.Contains(t.ToLowerInvariant())).ToList();
            Assert.Empty(faltam);
            // Correr de novo não falha nem duplica as linhas base.
            Controller.CriarTabelas();
            // After the extra CriarTabelas run, exactly one 'admin' user row must remain.
            Assert.Equal(1, Motor.BuscarTabela_com_Criterio(UsuarioCentral.Tabela, "utilizador='admin'").Rows.Count);
        }

        [Fact]
        public void Registo_InserirGetActualizarEListar()
        {
            var moeda = new MoedaCentral { Descricao = "DOLAR TESTE", Abreviatura = "USD" };
            int codigo = moeda.Inserir();
            Assert.True(codigo > 0);
            Assert.Equal("USD", new MoedaCentral(codigo).Get().Abreviatura);
            moeda.Abreviatura = "US$";
            Assert.True(moeda.Actualizar());
            Assert.Equal("US$", new MoedaCentral(codigo).Get().Abreviatura);
            Assert.Contains(Motor.BuscarTabela(MoedaCentral.Tabela).Rows.Cast<DataRow>(), r => r["Descricao"].ToString() == "DOLAR TESTE");
        }

        [Fact]
        public void Utilizador_EntraComASenhaCertaENaoComOutra()
        {
            var utilizador = new UsuarioCentral { Utilizador = "teste.esquema", Nome = "TESTE ESQUEMA", Senha = NPSolucoes.Criptografia.criptografar("segredo", true), Status = 1 };
            utilizador.Perfil.Codigo = 1;
            int codigo = utilizador.Inserir();
            Assert.True(codigo > 0);
            // login() returns a delegate whose boxed result is a KeyValuePair; Key tells whether
            // the login succeeded.
            var errada = (KeyValuePair<bool, string>)UsuarioCentral.login()("teste.esquema", "outra");
            Assert.False(errada.Key);
            var certa = (KeyValuePair<bool, string>)UsuarioCentral.login()("teste.esquema", "segredo");
            Assert.True(certa.Key, certa.Value);
            Assert.Equal(codigo, Motor.UtilizadorCodigo);
            // Logs back in as admin so later tests run as that user again.
            UsuarioCentral.login()("admin", "admin");
        }

        [Fact]
        public void BdGeradorRemoto_DuasVezesSemeiaUmaVez()
        {
            // Runs the remote generator twice; the counts below (15 modules, one admin) show the
            // second run added nothing.
            BdGeradorRemoto.Executar();
            BdGeradorRemoto.Executar();
            Assert.Equal(15, Motor.BuscarTabelaRemoto(ModuloCentral.Tabela).Rows.Count);
            Assert.Equal(1, Motor.BuscarTabela_com_CriterioRemoto(UsuarioCentral.Tabela, "utilizador='admin'").Rows.Count);
            Assert.True(UsuarioCentral.loginNP("admin", "admin"));
        }
    }
}
