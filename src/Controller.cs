
/*
 * Static helpers count the rows of local or remote tables through Motor and create the database
 * schema, locally with a Postgres generator and remotely with a MySQL one. SELECT, LEFTJOIN and
 * INNERJOIN ignore their arguments and return null. Before each count fetches its table, the
 * counting methods set Motor.Carrega's processing message to name that table.
 */
using NPMultiSGBD;
using NPSolucoes;
using NPSolucoesSGBD;
using QRCoder;


using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SyneVo
{
    public class Controller
    {
        public static string Erro { get; set; }
               

        public static object SELECT(string sql)
        {
            return null;
        }

        public static object LEFTJOIN(string tabelas, string[] campos, string[] criterios, string[] criterios_)
        {
            return null;
        }

        public static object INNERJOIN(string tabelas, string[] campos, string[] criterios, string[] criterios_)
        {
            return null;
        }

        /// <summary>
        /// Returns the fetched table's row count. Any exception is caught and also yields 0, so a
        /// result of 0 can mean an empty table or a failed fetch.
        /// </summary>
        public static int ContaRegisto(string Tabela)
        {
            try
            {
                Motor.Carrega.MensagemProcessamento = Tabela;

                DataTable dt = new DataTable();
                dt = Motor.BuscarTabela(Tabela);

                return dt.Rows.Count;
            }
            catch (Exception)
            {

            }
            return 0;
        }

        /// <summary>
        /// Works like ContaRegisto, but reads through Motor.BuscarTabelaRemoto and shows
        /// "Iniciando: " plus the table name as the message.
        /// </summary>
        public static int ContaRegistoRemoto(string Tabela)
        {
            try
            {
                Motor.Carrega.MensagemProcessamento = "Iniciando: "+Tabela;

                DataTable dt = new DataTable();
                dt = Motor.BuscarTabelaRemoto(Tabela);

                return dt.Rows.Count;
            }
            catch (Exception)
            {

            }
            return 0;
        }

        /// <summary>
        /// Builds the local schema in the database named by Definicoes.BancoDadosNome, while
        /// CriarTabelasRemota uses Definicoes.BancoDadosNomeRemotoSQL.
        /// </summary>
        public static void CriarTabelas()
        {
            GerarBancoPostgres g = new GerarBancoPostgres();
            g.CriarTabelas(Definicoes.BancoDadosNome);

        }

        public static void CriarTabelasRemota()
        {
            GerarBancoMySqlRemoto g = new GerarBancoMySqlRemoto();
            g.CriarTabelas(Definicoes.BancoDadosNomeRemotoSQL);

        }
    }
}
