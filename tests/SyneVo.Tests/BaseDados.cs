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
    /// A base de dados dos testes é a synevo_testes, refeita a cada corrida; SYNEVO_BD_TESTES escolhe outra.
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
            Motor.Conexao.Update("DROP DATABASE IF EXISTS " + Definicoes.BancoDadosNomeRemotoSQL);
            Motor.Conexao.Update("DROP DATABASE IF EXISTS " + nome);
            Assert.True(Motor.Conecta());
            Controller.CriarTabelas();
            Controller.CriarTabelasRemota();
            var entrada = (KeyValuePair<bool, string>)UsuarioCentral.login()("admin", "admin");
            Assert.True(entrada.Key, entrada.Value);
            // O código tira das suas listas as entidades 1 a 3 (entidades.codigo > 3): a 1 é o
            // administrador; as outras duas ficam ocupadas aqui, para nenhum teste depender da ordem.
            for (int i = 0; i < 2; i++) Assert.True(new EntidadeCentral { Nome = "ENTIDADE DO SISTEMA" }.Inserir() > 0);
            var empresa = new EmpresaCentral { Descricao = "EMPRESA TESTE", NomeComercial = "EMPRESA TESTE", Nif = "5000000000", Regime = NPSolucoes.Constante.Regime.RegimeGeral, status = 1 };
            Assert.True(empresa.Inserir());
            Motor.CarregarEmpresa(NPSolucoes.Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(EmpresaCentral.Tabela, "nif='5000000000'").Rows[0][0]));
        }
    }

    /// <summary>Base dos testes que usam a base de dados.</summary>
    public abstract class TesteBaseDados
    {
        protected TesteBaseDados()
        {
            BaseDados.Preparar();
        }

        /// <summary>Um nome que nenhum outro teste usa.</summary>
        protected static string Unico(string nome) => nome + " " + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        protected static System.Data.DataRow[] Linhas(System.Data.DataTable dt) => dt.Rows.Cast<System.Data.DataRow>().ToArray();

        /// <summary>Corre a acção com uma empresa nova carregada, para totais sem os dados dos outros testes.</summary>
        protected static void NaOutraEmpresa(Action accao)
        {
            int empresa = Motor.Empresa.Codigo;
            string nif = "5" + Guid.NewGuid().ToString("N").Substring(0, 9);
            Assert.True(new EmpresaCentral { Descricao = nif, NomeComercial = nif, Nif = nif, Regime = NPSolucoes.Constante.Regime.RegimeGeral, status = 1 }.Inserir());
            Motor.CarregarEmpresa(NPSolucoes.Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(EmpresaCentral.Tabela, "nif='" + nif + "'").Rows[0][0]));
            try { accao(); }
            finally { Motor.CarregarEmpresa(empresa); }
        }

        /// <summary>Abre o turno do utilizador, se não houver um aberto (AberturaCaixa não o carrega em Motor).</summary>
        protected static void AbrirTurno()
        {
            if (!Motor.VerificarTurnoAberto())
                Assert.True(TurnoVendedorCentral.AberturaCaixa().Codigo > 0 && Motor.VerificarTurnoAberto());
        }
    }
}
