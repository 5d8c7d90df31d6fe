/*
 * Reads the local database settings from encrypted files into Definicoes at startup, then has
 * Motor.Conexao build its connection string. Run keeps that order so the settings are in place
 * before ConfigurarStringConexao is called.
 */
using System;
using NPSolucoes.Constante;
using NPSolucoesSGBD;
using NPSolucoes;
using System.Windows.Forms;

namespace SyneVo
{
    public class ConfiguracoesIniciais
    {

        public static void Run()
        {
            LerInfoLocal();
            Motor.Conexao.ConfigurarStringConexao();
        }

        public static void LerInfoLocal() {
            try
            {

                // Each setting is read from a text file whose path comes from
                // Motor.ConfiguracaoServidor, and is decrypted with the same flag.
                Definicoes.ServidorBD = Criptografia.decriptografar(Directorio.txt_LerArquivo(Motor.ConfiguracaoServidor.Servidor), true);
                Definicoes.SGBD = Criptografia.decriptografar(Directorio.txt_LerArquivo(Motor.ConfiguracaoServidor.SGBD), true);
                Definicoes.SGBDREMOTO = Criptografia.decriptografar(Directorio.txt_LerArquivo(Motor.ConfiguracaoServidor.SGBDREMOTO), true);
                Definicoes.UsuarioBdSincronizacao = Criptografia.decriptografar(Directorio.txt_LerArquivo(Motor.ConfiguracaoServidor.Usuario), true);
                Definicoes.BancoDadosBDSincronizacao = Criptografia.decriptografar(Directorio.txt_LerArquivo(Motor.ConfiguracaoServidor.BancoDados), true);
                // The database password is decrypted from Motor.ChavePublica instead of from a
                // file.
                Definicoes.SenhaBanco = Criptografia.decriptografar(Motor.ChavePublica, true);

                // An empty SGBD falls back to MySQL and an empty SGBDREMOTO to SQlServerRemoto.
                if (string.IsNullOrEmpty(Definicoes.SGBD))
                    Definicoes.SGBD = SGBD.MySQL;
                if (string.IsNullOrEmpty(Definicoes.SGBDREMOTO))
                    Definicoes.SGBDREMOTO = SGBD.SQlServerRemoto;
            }
            catch (Exception ex)
            {

                // Any failure stops the reading at that point: settings already assigned keep
                // their new values, the others and both fallbacks are skipped, and Run still goes
                // on to configure the connection.
                MessageBox.Show("error._: "+ex.Message);
            }
        }

    }
}
