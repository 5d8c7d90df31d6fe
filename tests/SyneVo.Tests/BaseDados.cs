using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NPSolucoesSGBD;
using SyneVo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyneVo.Tests
{
    /// <summary>
    /// Prepara o ambiente dos testes como o programa o prepara: cultura portuguesa (o código lê
    /// números com vírgula decimal), as configurações, a ligação, as tabelas locais e centrais
    /// numa base de dados própria dos testes, e a entrada do administrador. Fecha as caixas de
    /// mensagem que o código mostre, para que nenhum teste fique à espera de um clique.
    /// </summary>
    public static class BaseDados
    {
        public static readonly CultureInfo Cultura = new CultureInfo("pt-PT");
        public static readonly List<string> Mensagens = new List<string>();
        private static bool preparada;

        public static void Cultivar()
        {
            CultureInfo.DefaultThreadCurrentCulture = Cultura;
            Thread.CurrentThread.CurrentCulture = Cultura;
        }

        public static void FecharMensagens()
        {
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(100);
                    try
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        {
                            lock (Mensagens) Mensagens.Add(f.Text);
                            f.BeginInvoke((Action)f.Close);
                        }
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public static void Preparar()
        {
            Cultivar();
            if (preparada) return;
            preparada = true;
            FecharMensagens();
            string nome = Environment.GetEnvironmentVariable("SYNEVO_BD_TESTES") ?? "synevo_testes";
            ConfiguracoesIniciais.Run();
            Motor.ServidorBDSincronizador("", "", nome);
            Motor.Conexao.ConfigurarStringConexao();
            Definicoes.BancoDadosNomeRemotoSQL = nome + "_remoto";
            Motor.ServidorBDRemoto(NPSolucoes.Constante.SGBD.MySQL);
            Motor.Conexao.Update("DROP DATABASE IF EXISTS " + nome);
            Motor.Conexao.Update("DROP DATABASE IF EXISTS " + Definicoes.BancoDadosNomeRemotoSQL);
            Assert.True(Motor.Conecta());
            Controller.CriarTabelas();
            Motor.conexaoRemota.DATABASE_EXISTS();
            Controller.CriarTabelasRemota();
            var entrada = (KeyValuePair<bool, string>)UsuarioCentral.login()("admin", "admin");
            Assert.True(entrada.Key, entrada.Value);
        }
    }

    /// <summary>Base dos testes que usam a base de dados.</summary>
    public abstract class TesteBaseDados
    {
        protected TesteBaseDados()
        {
            BaseDados.Preparar();
        }
    }
}
