using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;
using SyneVo;

namespace Iniciar
{
    /// <summary>
    /// O arranque: lê as configurações, liga à base de dados, cria as tabelas, recusa um relógio
    /// anterior ao último acesso, acerta a versão e o último acesso, entra com o utilizador e a senha dados e carrega a empresa.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // O código lê números com vírgula decimal (Motor.calcularExpressao), como nas máquinas angolanas; o Mono não tem pt-AO.
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Uso: Iniciar.exe <utilizador> <senha>");
                return 2;
            }
            ConfiguracoesIniciais.Run();
            if (!Motor.Conecta())
            {
                Console.Error.WriteLine("Sem conexão com o servidor de base de dados.");
                return 3;
            }
            Controller.CriarTabelas();
            if (!VersaoCentral.VerificarUltimoAcesso())
            {
                Console.Error.WriteLine("A data do computador é anterior ao último acesso: acerte o relógio.");
                return 4;
            }
            if (Motor.GetVersaoBD())
            {
                Motor.ActualizarVersaoBD();
                VersaoCentral versao = new VersaoCentral(Motor.BuscarTabela(VersaoCentral.Tabela).Rows[0][VersaoCentral.Campos.Codigo]).Get(false);
                versao.UltimoAcesso = NPSolucoes.Criptografia.criptografar(Motor.GetDataTimeMysql(Motor.getDataActual()), true);
                versao.Actulizar(false);
            }

            var entrada = (KeyValuePair<bool, string>)UsuarioCentral.login()(args[0], args[1]);
            if (!entrada.Key)
            {
                Console.Error.WriteLine(entrada.Value);
                return 1;
            }
            Console.WriteLine("Utilizador: " + Motor.UtilizadorNome + " (" + Motor.UtilizadorLogin + "), perfil " + Motor.UtilizadorPerfil);

            if (Motor.NaoTemEmpresa())
            {
                Console.WriteLine("Nenhuma empresa registada.");
                return 0;
            }
            DataTable empresas = Motor.BuscarTabela(EmpresaCentral.Tabela);
            Motor.CarregarEmpresa(NPSolucoes.Conversor.GetNumero(empresas.Rows[0][EmpresaCentral.Campos.Codigo]));
            Console.WriteLine("Empresa: " + Motor.Empresa.Descricao + " (NIF " + Motor.Empresa.Nif + ")");
            return 0;
        }
    }
}
