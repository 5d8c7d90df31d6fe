/*
 * Central static hub of the application: it holds the shared database connections, the logged-in
 * user, company and configuration state, and helper routines that build SQL text, run it through
 * Conexao (local) or conexaoRemota (remote) and turn the resulting DataTables into numbers,
 * strings or updated static fields. Most methods catch their own exceptions and fall back to a
 * default such as 0, an empty string, an empty table or DateTime's default, so a failure usually
 * shows up as a missing value rather than an error. Several routines depend on earlier calls:
 * GetVersaoBD before ActualizarVersaoBD, CarregarEmpresa before code that reads Motor.Empresa, and
 * a set UtilizadorCodigo before the shift checks. Queries switch between MySQL and SQL Server
 * syntax by reading NPSolucoesSGBD.Definicoes.SGBD.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using NPSolucoesSGBD;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Media;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BarcodeLib;

namespace SyneVo
{
    /// <summary>
    /// Every member of Motor, nested classes included, is static, so all code in the process shares
    /// one set of connections, user data and configuration.
    /// </summary>
    public class Motor
    {
        #region Propriedades Estaticas

        #region "Classes"

        /// <summary>
        /// Local connection used by nearly every query below. AnoFiscal's initializer calls
        /// getDataActual, which reads this field, and static initializers run in textual order, so
        /// this declaration must stay above AnoFiscal.
        /// </summary>
        public static NPMultiSGBD.ConexaoSQLB Conexao = new NPMultiSGBD.ConexaoSQLB();
        /// <summary>
        /// Remote connection used by the methods ending in Remoto, by VerificarInternet and by the
        /// remote version routines.
        /// </summary>
        public static NPMultiSGBD.ConexaoRemota conexaoRemota = new NPMultiSGBD.ConexaoRemota();
        public static MyHttpClient httpClient = new MyHttpClient();

        public static NPSolucoesSGBD.CopiadeSegurancaPosGres CopiaSeguranca = new NPSolucoesSGBD.CopiadeSegurancaPosGres();

        #region "Globais"

        public static bool Logout = false;
        public static UsuarioCentral Utilizador = new UsuarioCentral();
        public static UsuarioCentral UtilizadorRemoto = new UsuarioCentral();
        /// <summary>
        /// VerificarTurnoAberto and CarregarTurno put this value straight into their SQL, so it
        /// must be set before they run.
        /// </summary>
        public static int UtilizadorCodigo = 0;
        public static int UtilizadorCodigoRemoto = 0;
        public static string UtilizadorLogin = "";
        public static string UtilizadorLoginRemoto = "";
        public static string UtilizadorSenha = "";
        public static string UtilizadorSenhaRemoto = "";
        public static string UtilizadorNome = "";
        public static string UtilizadorNomeRemoto = "";
        public static string UtilizadorPerfil = "";
        public static string UtilizadorPerfilRemoto = "";
        public static string EntidadeRemotaBloqueado = "";
        public static string UtizadorCodPerfil = "";
        public static int UtizadorCodPerfilRemoto = 0;
        public static int UtilizadorCodEntidade = 0;
        public static int UtilizadorCodEntidadeRemoto = 0;
        public static int UtilizadorPOS = 0;
        /// <summary>
        /// Set by VerificarTurnoAberto and CarregarTurno from the first column of the open shift
        /// row; neither resets it when no open shift is found, so it keeps the previous value.
        /// </summary>
        public static int CodigoTurnoAberto = 0;
        public static int Modulo = 1;
        /// <summary>
        /// Filled by GetVersaoBD and 0 until then; ActualizarVersaoBD compares it with a threshold,
        /// so the read must come first.
        /// </summary>
        public static int VersaoBd = 0;
        public static int VersaoBdRemoto = 0;
        /// <summary>
        /// Written by both GetVersaoBD and GetVersaoBDRemoto; whichever runs last leaves its
        /// decrypted value here.
        /// </summary>
        public static DateTime UltimoAcesso;
        public static bool Carregando = false;
        /// <summary>
        /// Cleared by Conecta and ConectaRemoto whenever a connection attempt fails.
        /// </summary>
        public static bool CarregaBarra = false;
        public static Thread thread;
        public static string Moeda = "AOA";
        public static string MoedaExteno = "Kwanzas";
        public static string MensagemCertificado = "Processado por programa validado nº FE/49/AGT/2025 Trunfo Software";
        /// <summary>
        /// Built by CabecalhoRelatorio; when building fails there, the value from the previous
        /// document stays in place.
        /// </summary>
        public static string MensagemA4;
        /// <summary>
        /// Reset to empty at the start of each CabecalhoRelatorio call, then set to the document
        /// total written in words.
        /// </summary>
        public static string ValorExtenso;
        public static string ContasBancarias;
        public static bool Primeiravez = false;
        /// <summary>
        /// Computed once, when the class is first used, from the database clock; if getDataActual
        /// gets no row or fails, it returns DateTime's default and this becomes year 1.
        /// </summary>
        public static int AnoFiscal = Motor.getDataActual().Year;
        public static int codigo = 0;
        public static string CurrentCodMoeda = "AOA";
        /// <summary>
        /// DescricaoImposto, TaxaImposto, ValorImposto and Incidencia are written together by
        /// ResumodeImposto as newline-separated texts, one line per tax group, in the same row
        /// order.
        /// </summary>
        public static string DescricaoImposto;
        public static string TaxaImposto;
        public static string ValorImposto;
        public static string Incidencia;
        public static bool GerarEtiquetaTroco = false;

        #endregion

        #endregion

        #region "Global Faturaçao Electronica"

        /// <summary>
        /// Each field holds its own name as text.
        /// </summary>
        public static class ConfiguracaoServidor
        {
            public static string Servidor = "Servidor";
            public static string SGBD = "SGBD";
            public static string SGBDREMOTO = "SGBDREMOTO";
            public static string Usuario = "Usuario";
            public static string BancoDados = "BancoDados";
            public static string UsuarioRemoto = "UsuarioRemoto";
            public static string BancoDadosRemoto = "BancoDadosRemoto";
        }
         public static string NIFObleTec = "5000906808";
        public static string ProductId = "Trunfo";
        public static string ProductVersion = "2.0.0";
        public static bool VersaotestefaturacaoElectronica = false;
        public static string JwsSoftwareSignature = "JWS_SOFTWARE_SIGNATURE_PLACEHOLDER";
        /// <summary>
        /// Overwritten by CarregarEmpresa with one of two validation codes, chosen by the company's
        /// Fe flag.
        /// </summary>
        public static string CodigoValidacaoSoftwarefaturaElectronica = "FE/49/AGT/2025";
        public static string Trunfo = "Trunfo/OBLETECS - COMERCIO GERAL E PRESTAÇAO DE SERVIÇOS, (SU), LDA";
        
        public static string NifGenerico = "999999999";
        public static string NifConsumidorFinal = "Consumidor Final";

        public static string ChavePublica = "ztOf2bIjTtMXXXYf8DsbREQZvkfjEW3WXvfFLz6l9r0DiDRSfhc+7NzBC052X+pCCxmcuRLxQCktO8Jyz6wkPukoQP54Bll9sAyfHbhsVsMyEwLA8RVl/Fl4DlZx8ygiRef2TQQyBeG4MlwVwvTc1Epxj7M/CcglpHZnLR5fTCA=";
        public static string ChavePrivada = "CHAVE_PRIVADA_PLACEHOLDER";
        public static double TotalLicencaParceiro = 0.0;


        #endregion

        //I.2 Familia Configuração
        public static class ConfiguracaoMaquinaLocal
        {
            /// <summary>
            /// Holds its own name as text, like the fields of ConfiguracaoServidor.
            /// </summary>
            public static string Armazem = "Armazem";
        }
        //I.3 Familia Configuração
        public static ConfiguracaoMaquinaCentral ConfiguracaoMaquina = new ConfiguracaoMaquinaCentral();
        /// <summary>
        /// These configuration objects are created once when the class initializes and are shared
        /// process-wide, so replacing or reloading one affects every reader.
        /// </summary>
        public static ConfiguracaoFinanceiraCentral ConfiguracaoFinanceira = new ConfiguracaoFinanceiraCentral();
        public static Sistema.ConfiguracoesEscolarCentral ConfiguracoesEscolar = new Sistema.ConfiguracoesEscolarCentral();
        public static ConfiguracaoEmpresaCentral ConfiguracoesEmpresa = new ConfiguracaoEmpresaCentral();
        public static Sistema.ConfiguracoesContratoCentral ConfiguracoesContrato = new Sistema.ConfiguracoesContratoCentral();
        public static ConfiguracaoVendaCentral ConfiguracaoPostoVenda = new ConfiguracaoVendaCentral();
        public static ConfiguracaoHoteleiraCentral ConfiguracaoHoteleira = new ConfiguracaoHoteleiraCentral();
        public static Sistema.ConfiguracaoEventoCentral ConfiguracaoEvento = new Sistema.ConfiguracaoEventoCentral();
        public static ConfiguracoesHospitalarCentral ConfiguracaoHospitalar = new ConfiguracoesHospitalarCentral();
        public static ConfiguracaoOficinaCentral ConfiguracaoOficina = new ConfiguracaoOficinaCentral();
        public static ConfiguracaoCopiaSegurancaCentral ConfiguracaoCopiaSeguranca = new ConfiguracaoCopiaSegurancaCentral();
        public static EmailConfigCentral ConfiguracaoEmail = new EmailConfigCentral();
        //I.4 Familia Configuração

        public static string PastaBackUps = "CopiaSeguranca";
        public static string PastaSaft = "Saft";
        public static string PastaProdutos = "Produtos";
        /// <summary>
        /// Both paths are built from PastaBackUps during initialization, so assigning PastaBackUps
        /// later does not change them; FicheiroBackUpsTemporario holds the same path.
        /// </summary>
        public static string FicheiroBackUps = PastaBackUps + "//trunfo.sql";
        public static string FicheiroBackUpsTemporario = PastaBackUps + "//trunfo.sql";

        //Classe Stock Entrada Propriedades Estáticas
        public static class StockEntrada
        {
            /// <summary>
            /// These properties are static, so the class holds a single stock entry for the whole
            /// process; a second writer overwrites the values of the first.
            /// </summary>
            public static int CodEntrada { get; set; }
            public static int CodStock { get; set; }
            public static string Descricao { get; set; }
            public static double Custo { get; set; }
            public static double Taxa { get; set; }
            public static double PrecoCompra { get; set; }
            public static double Qtdade { get; set; }
            public static int CodProdutoUnidade { get; set; }
            public static double QtdadeActual { get; set; }
            public static string Lote { get; set; }
            public static int DiasLote { get; set; }
            public static DateTime DataExpiracao { get; set; }
            public static double Revendedor { get; set; }
        }

        //Propriedades Estaticas Escola Emolumentos
        public static class Emolumentos
        {
            /// <summary>
            /// Like the other nested static classes, these values are process-wide and hold only
            /// the last values written.
            /// </summary>
            public static double Matricula
            {
                get;
                set;
            }
            public static double Confirmacao
            {
                get;
                set;
            }
            public static double Mensalidade
            {
                get;
                set;
            }

            public static string Criterio
            {
                get;
                set;
            }
            public static int CodCriterio
            {
                get;
                set;
            }
        }

        //Propriedades Estaticas Provas
        public static class Provas
        {
            /// <summary>
            /// Static values for one test at a time, shared by every reader in the process.
            /// </summary>
            public static int codProva
            {
                get;
                set;
            }
            public static string Formula
            {
                get;
                set;
            }
            public static string Descricao
            {
                get;
                set;
            }
            public static int Periodo
            {
                get;
                set;
            }
        }

        //Propriedades Estaticas Empresas
        public static class Empresa
        {
            /// <summary>
            /// Filled by CarregarEmpresa. DescricaoImposto, Taxa, Incidencia and Valor are not set
            /// there, so they keep whatever other code wrote into them.
            /// </summary>
            public static int Codigo
            {
                get;
                set;
            }
            public static string Descricao
            {
                get;
                set;
            }
            public static string Nif
            {
                get;
                set;
            }
            public static string Registo
            {
                get;
                set;
            }
            public static string Razao
            {
                get;
                set;
            }
            public static string Identificador
            {
                get;
                set;
            }
            public static Image Logotipo
            {
                get;
                set;
            }
            public static string Telefone
            {
                get;
                set;
            }
            public static string Email
            {
                get;
                set;
            }
            public static string Provincia
            {
                get;
                set;
            }
            public static string Cidade
            {
                get;
                set;
            }
            public static string Rua
            {
                get;
                set;
            }
            public static string Edifico
            {
                get;
                set;
            }
            public static int status
            {
                get;
                set;
            }
            public static string Regime
            {
                get;
                set;
            }
            public static string NomeComercial
            {
                get;
                set;
            }
            public static string DescricaoImposto
            {
                get;
                set;
            }
            public static double Taxa
            {
                get;
                set;
            }
            public static double Incidencia
            {
                get;
                set;
            }
            public static double Valor
            {
                get;
                set;
            }
            public static int CodEntidade
            {
                get;
                set;
            }
            public static int ServidorWeb
            {
                get;
                set;
            }
            public static int EmpresaTeste
            {
                get;
                set;
            }
            public static int LicencaTeste
            {
                get;
                set;
            }
            public static int CodEmpresa
            {
                get;
                set;
            }
            public static string ChavePublica
            {
                get;
                set;
            }
            public static string ChavePrivada
            {
                get;
                set;
            }
            public static string Estabelecimento
            {
                get;
                set;
            }
            /// <summary>
            /// CarregarEmpresa reads this through GetBooleano to pick the validation code.
            /// </summary>
            public static int Fe
            {
                get;
                set;
            }
        }
        //Propriedades Estaticas Turma
        public static class Turma
        {
            public static string Codigo
            {
                get;
                set;
            }
        }
        //Propriedades Estaticas Curso
        public static class Curso
        {
            
            public static string CodTurma
            {
                get;
                set;
            }
   
            public static string CodPeriodo
            {
                get;
                set;
            }
        }
        //Propriedades Estaticas Professor
        public static class Professor
        {
            public static string Codigo
            {
                get;
                set;
            }
            public static string CodProfessorDisciplina
            {
                get;
                set;
            }
            public static string CodTurma
            {
                get;
                set;
            }
            public static string CodDisciplina
            {
                get;
                set;
            }
        }

        //Classe Data
        public static string GetDataMysql(string data)
        {
            // Parses through the project's converter, then writes the year, the month without a
            // leading zero and the two-digit day, so month 3, day 5 becomes yyyy-3-05. If parsing
            // throws, the minimum DateTime is formatted instead.
            try
            {
                DateTime dataT = NPSolucoes.Conversor.GetDateTime(data);
                return dataT.ToString("yyyy-M-dd");
            }
            catch (Exception) { return DateTime.MinValue.ToString("yyyy-M-dd"); }
        }

        public static string GetDataMysql(DateTime dt)
        {
            try
            {
                // Same format as the string overload, for a value that is already a DateTime.
                return dt.ToString("yyyy-M-dd");
            }
            catch (Exception) { return DateTime.MinValue.ToString("yyyy-M-dd"); }
        }

        public static string GetDataFEMysql(DateTime dt)
        {
            try
            {
                // Unlike GetDataMysql, the month is always two digits, so month 3, day 5 gives
                // yyyy-03-05.
                return dt.ToString("yyyy-MM-dd");
            }
            catch (Exception) { return DateTime.MinValue.ToString("yyyy-MM-dd"); }
        }

        public static string GetDataHoraMysqlFaturacaoElectronica(DateTime dt)
        {
            try
            {
                // Writes seven fractional second digits and a literal Z; the DateTime is formatted
                // as given, with no conversion of its time zone or Kind.
                return dt.ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff'Z'");
            }
            catch (Exception) { return DateTime.MinValue.ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff'Z'"); }
        }



        public static string RetirarCaracteresEspeciais(string texto)
        {
            try
            {
                // The two strings pair characters by index: the character at position i in
                // comAcentos is replaced by the one at position i in semAcentos, so both must keep
                // the same length and order. Characters not listed, such as ç, pass through
                // unchanged.
                string comAcentos = "àáâãäåÀÁÂÃÄÅèéêëÈÉÊËìíîïÌÍÎÏðÐñÑòóôõöÒÓÔÕÖøØùúûüÙÚÛÜýÝÿ";
                string semAcentos = "aaaaaaAAAAAAeeeeEEEEiiiiIIIIoOnNoooooOOOOOoOuuuuUUUUyYy";
                for (int i = 0; i < comAcentos.Length; i++)
                {
                    // string.Replace swaps every occurrence, so each listed character costs one
                    // pass over the text. A null texto throws here, and the catch returns null.
                    texto = texto.Replace(comAcentos[i], semAcentos[i]);
                }
            }
            catch (Exception) { }
            return texto;
        }

        public static bool validarEmail(string email)
        {
            Regex reg = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (reg.IsMatch(email)) { return true; }
            return false;
        }

        //Actualizar Entradas nulas

        public static void EntradasNulas()
        {
            try
            {
                // Links stock exits that have no entry to an entry of the same product unit. For
                // each exit with a null codentrada, it reads that unit's stock entries and takes
                // the codigo of the last row returned; the query has no ORDER BY, so the database
                // decides which entry that is. Any failure stops the loop silently.
                DataTable dtnull = new DataTable();
                string q = "select * from stocksaida where codentrada is null";
                dtnull = (DataTable)Conexao.Select(q);

                for (int i = 0; i < dtnull.Rows.Count; i++)
                {
                    string CodProdutoUnidade = NPSolucoes.Conversor.GetString(dtnull.Rows[i]["CodProdutoUnidade"]);
                    DataTable dtEntradas = new DataTable();
                    q = "  select * from stockentrada where CodProdutoUnidade = " + CodProdutoUnidade + ";";
                    dtEntradas = (DataTable)Conexao.Select(q);

                    if (dtEntradas.Rows.Count > 0)
                    {
                        // The update covers every null exit of that product unit at once, so later
                        // rows for the same unit find nothing left to update. With no entries, the
                        // exit stays unlinked.
                        string CodEntrada = NPSolucoes.Conversor.GetString(dtEntradas.Rows[dtEntradas.Rows.Count - 1]["codigo"]);
                        Conexao.Update("update stocksaida set codentrada=" + CodEntrada + " where CodProdutoUnidade=" + CodProdutoUnidade + " and codentrada is null ");
                    }
                }
            }
            catch { }
        }

        public static string GetDataTimeMysql(string data)
        {
            try
            {
                // Like GetDataMysql with the time added in 24-hour form: yyyy-M-dd HH:mm:ss.
                DateTime dataT = NPSolucoes.Conversor.GetDateTime(data);
                return dataT.ToString("yyyy-M-dd HH:mm:ss");
            }
            catch (Exception) { return DateTime.MinValue.ToString("yyyy-M-dd HH:mm:ss"); }
        }

        public static string GetDataTimeMysql(DateTime dt)
        {
            try
            {
                return dt.ToString("yyyy-M-dd HH:mm:ss");
            }
            catch (Exception) { return DateTime.MinValue.ToString("yyyy-M-dd HH:mm:ss"); }
        }

        //Classe Data

        //Classe BackUp
        public static bool Restauro(string Caminho) {
            // Returns true only when Conexao.RESTAURO returns without throwing; any exception is
            // shown to the user with its full text, and the result stays false.
            bool Res = false;
            try
            {
                // The backup folder is ensured whatever Caminho points at.
                if (!NPSolucoes.Directorio.Existe(PastaBackUps))
                {
                    NPSolucoes.Directorio.CriarDirectorio(PastaBackUps);
                }

                Conexao.RESTAURO(Caminho);
                Res = true;

            }catch (Exception ex)
            {
                MessageBox.Show("Erro na copia de Segurança" + ex);
            }
            return Res;
        }
        public static void BackupAutomarico(string Caminho)
        {
            try
            {

                // Same folder check as Restauro. The method returns nothing, and errors are
                // reported only through the message box.
                if (!NPSolucoes.Directorio.Existe(PastaBackUps))
                {
                    NPSolucoes.Directorio.CriarDirectorio(PastaBackUps);
                }


                Conexao.BACKUP(Caminho);

                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro na copia de Segurança" + ex);
            }

        }
        //Classe BackUP
        //Classe Verificar Login e Turno
        public static bool VerificarUpdate() { 

                // Always returns false.
                return false;
            
        }
 
        //Classe Verificar Login e Turno
        //Classe Salarios
        public static void AbrirFolhaSalario() {
            try
            {
                // Unlocks the current payroll sheet. It looks for the company's sheet for the
                // database's current month and year that is still locked (Bloqueado=1) and not
                // closed. GerarFolhaSalario creates every month after the first locked, and this
                // method opens the current one. Errors are ignored.
                DateTime DataActual = Motor.getDataActual();
                string query = "select * from Folha where Mes =" + DataActual.Month.ToString() + " and Bloqueado=1 and fechado=0 and Ano=" + DataActual.Year.ToString() + " and codempresa=" + Motor.Empresa.Codigo;
                DataTable dt = (DataTable)Motor.Conexao.Select(query);

                if (dt.Rows.Count > 0) {

                    // Only the first matching sheet is loaded, set to Bloqueada 0 and saved
                    // through Actualizar.
                    FolhaCentral Folha = new FolhaCentral(NPSolucoes.Conversor.GetNumero(dt.Rows[0][0])).Get();
                    Folha.Bloqueada = 0;
                    Folha.Actualizar();
                }

            }
            catch (Exception ex) {
            
            }
        }
        //Classe Salarios

        //I.5 Funções
        public static double GetValorHora(double valor,double Horas) {
            double Res = 0.0;
            try
            {
                // Divides valor by Horas, then scales by 12/52 in decimal arithmetic: valor 5200
                // and Horas 40 give 130 × 12 / 52 = 30. Horas of 0 makes the decimal division
                // throw DivideByZeroException, and the catch returns 0.
                decimal Valor = NPSolucoes.Conversor.GetDecimal(valor) / NPSolucoes.Conversor.GetDecimal(Horas);
                decimal vem = NPSolucoes.Conversor.GetDecimal(12) / NPSolucoes.Conversor.GetDecimal(52);
                Res = NPSolucoes.Conversor.GetDouble(Valor * vem);
            }
            catch (Exception ex) { Res = 0.0; }
            return Res;
         }
        public static int GetDiasNaoUteis(DateTime Data,int Dias)
        {
            int Res = 0;
            try
            {
                // Counts Dias consecutive days starting at Data itself, up to Data plus Dias minus
                // 1. A day counts once if it is a Saturday or Sunday, or otherwise a holiday by
                // IsFeriado, so a Friday start with Dias 3 gives 2 when that Friday is a working
                // day. Dias of 0 or less returns 0.
                for(int i = 0; i < Dias; i++)
                {
                    DateTime Actual = Data.AddDays(i);
                    // DayOfWeek.ToString gives the enum name, which is English whatever the
                    // current culture.
                    if(Actual.DayOfWeek.ToString() == "Saturday" || Actual.DayOfWeek.ToString() == "Sunday")
                    {
                        Res++;
                    }
                    else if(Motor.IsFeriado(Actual))
                    {
                        // Reached only for weekdays; each IsFeriado call reads the whole holiday
                        // table, so a long range costs one query per weekday.
                        Res++;
                    }
                       
                }
            }
            catch (Exception ex){ }

            return Res;
        }
        /// <summary>
        /// Lança saida para as facturas sem saidas
        /// </summary>
        public static void LancarSaida()
        {
            try
            {

                // The left join keeps documents with no StockSaida row, and the null test keeps
                // only those, so each selected document has no stock exit yet. The date range and
                // the document-type limit are written into the query text.
                string q = "SELECT Documentos.Codigo, StockSaida.Codigo , Documentos.Total from Documentos\r\n"+
                ""+
                "left join StockSaida on StockSaida.CodDocumento=Documentos.Codigo\r\n"+

                "where documentos.Data between '2025-10-01' and '2025-10-31'  and Documentos.CodTipoDocumento<3 and StockSaida.Codigo is null";

                DataTable dt = (DataTable)Conexao.Select(q);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // For each document, one exit is recorded through LancarSaidaStock against
                    // fixed stock and product-unit codes, passing the document's Total among the
                    // arguments. Unlike most methods here, exceptions are rethrown to the caller.
                    DocumentoCentral Documento = new DocumentoCentral(dt.Rows[i][0]).Get(0);

                    StockCentral Stock = new StockCentral(28).Get(2);
                    ProdutoUnidadeCentral PU = new ProdutoUnidadeCentral(27).Get(0);

                    Documento.LancarSaidaStock(Stock, PU, 1.0, 0, true, false, NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]), false, "", 0,1);
                }
            }
            catch (Exception ex)
            {

                throw;
            }

        }
        /// <summary>
        /// Retorna o ultimo preco de venda
        /// </summary>
        /// <param name="CodStock">Código do stock .</param>
        /// <param name="CodProdutoUnidade"> Código do Produto unidade .</param>
        public static double GetUltimoPreco(int CodStock,int CodProdutoUnidade)
        {
            double Preco = 0.0;
            try
            {
                // Takes the Preco of the newest exit (highest StockSaida.Codigo) of this product
                // unit whose linked entry belongs to stock CodStock. The inner join drops exits
                // with no codentrada. The default text uses TOP 1 and is replaced by a LIMIT 1
                // form on MySQL. Returns 0 when nothing matches or the query fails.
                string query = "select top 1 Preco from stocksaida join StockEntrada on StockEntrada.Codigo=StockSaida.CodEntrada where StockEntrada.CodStock=" + CodStock.ToString() + " and stocksaida.CodProdutoUnidade=" + CodProdutoUnidade.ToString() + " order by StockSaida.Codigo desc";
                if(NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    query = "select Preco from stocksaida join StockEntrada on StockEntrada.Codigo=StockSaida.CodEntrada where StockEntrada.CodStock=" + CodStock.ToString() + " and stocksaida.CodProdutoUnidade=" + CodProdutoUnidade.ToString() + " order by StockSaida.Codigo desc limit 1";
                }
                DataTable dt = (DataTable)Conexao.Select(query);

                if (dt.Rows.Count > 0)
                {
                    Preco = NPSolucoes.Conversor.GetDouble(dt.Rows[0][0]);
                }

            }
            catch (Exception ex) { }
            return Preco;
        }
        /// <summary>
        /// Retorna o ultimo preco de venda
        /// </summary>
        /// <param name="CodProdutoUnidade"> Código do Produto unidade .</param>
        public static double GetUltimoPrecoProdutoUnidade(int CodProdutoUnidade)
        {
            double Preco = 0.0;
            try
            {
                // Same as GetUltimoPreco without the stock filter; the join to StockEntrada still
                // drops exits that have no entry.
                string query = "select top 1 Preco from stocksaida join StockEntrada on StockEntrada.Codigo=StockSaida.CodEntrada where stocksaida.CodProdutoUnidade=" + CodProdutoUnidade.ToString() + " order by StockSaida.Codigo desc";
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    query = "select Preco from stocksaida join StockEntrada on StockEntrada.Codigo=StockSaida.CodEntrada where stocksaida.CodProdutoUnidade=" + CodProdutoUnidade.ToString() + " order by StockSaida.Codigo desc limit 1";
                }
                DataTable dt = (DataTable)Conexao.Select(query);


                if (dt.Rows.Count > 0)
                {
                    Preco = NPSolucoes.Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception ex) { }
            return Preco;
        }

        /// <summary>
        /// Holidays are stored as month code (CodMes, 1-12) plus day. Each one is rebuilt as a date in
        /// Data's year. A failure while building a date counts as not a holiday.
        /// </summary>
        public static bool IsFeriado(DateTime Data)
        {
            bool Feriado = false;
            try
            {
                // Any exception, including one from an unparseable date built for an earlier row,
                // ends the whole check with false, so the rows after it are never examined.
                DataTable dt = Motor.BuscarTabela(NPSolucoes.Constante.Tabela.Feriados);

                for(int i = 0; i < dt.Rows.Count; i++)
                {
                    
                    // The built text is year-month-day, so Data in year Y with CodMes of month 3
                    // and Dia 5 gives Y-3-5. Both sides go through ToShortDateString, so the time
                    // of day in Data is ignored.
                    if(NPSolucoes.Conversor.GetDateTime(Data.Year.ToString()+"-"+NPSolucoes.Conversor.GetMesNumerico(dt.Rows[i]["CodMes"].ToString()).ToString()+"-"+NPSolucoes.Conversor.GetNumero(dt.Rows[i]["Dia"]).ToString()).ToShortDateString() ==  NPSolucoes.Conversor.GetDateTime(Data).ToShortDateString())
                    {
                      return true;
                    }
                }
                return Feriado;
            }
            catch(Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Retorna a percentagem do lucro após a venda.
        /// </summary>


        public static double GetMargemLucro(double Preco, double Custo)
        {
            double Res = 0.0;
            try
            {
                // Markup over cost as a percentage: Preco 150 and Custo 100 give 150 × 100 / 100 −
                // 100 = 50. Double division does not throw, so Custo 0 yields infinity, or NaN
                // when Preco is also 0, instead of reaching the catch.
                Res = (Preco * 100 / Custo) - 100;
            }
            catch (Exception ex) { }
            return Res;
        }
        //Gerar Folha Salarios
        public static void GerarFolhaSalario()
        {
            // Creates sheets only when none exist yet for this company and the current year.
            // BuscarTabela_com_Criterio returns an empty table on failure, and an empty table also
            // lets generation go ahead.
            DataTable dtresultado = BuscarTabela_com_Criterio(FolhaCentral.Tabela, "codempresa=" + Motor.Empresa.Codigo.ToString() + " and Ano=" + Motor.getDataActual().Year.ToString());

            if (dtresultado.Rows.Count > 0)
            {

                return;

            }  
            try
            {
                // Autorizadas starts at -1, so the first month of the loop brings it to 0 and is
                // the only sheet created unlocked; every later month gets Bloqueada 1.
                int Autorizadas = -1;

                int Bloqueadas = 0;

                DateTime dt = getDataActual();

                int Ano = dt.Year;
                Calendar calendario = new GregorianCalendar();

                // Creates one sheet per month from the current month through December, so a start
                // in month 10 gives sheets for 10, 11 and 12. Each is named month
                // name/year/company trade name.
                for (int i = dt.Month; i < 13; i++)
                {
                    int total = calendario.GetDaysInMonth(Ano, i);

                    Autorizadas = Autorizadas + 1;
                    if (Autorizadas == 0)
                    {
                        Bloqueadas = 0;
                    }
                    else { Bloqueadas = 1; }

                    string Descricao = NPSolucoes.Conversor.GetMesExtenso(i, true) + "/" + Ano.ToString() + "/" + Motor.Empresa.NomeComercial;
                    // The default period runs from day 1 to the month's last day, written as
                    // d/M/yyyy text for the converter to parse.
                    string DataInicio = "01/" + i.ToString() + "/" + Ano.ToString();
                    string DataFim = total.ToString() + "/" + i.ToString() + "/" + Ano.ToString();
                    // When UltimoDia is set, the period runs from the day after cut-off day Dia in
                    // the previous month to day Dia of this month. For month 3 with Dia 20, the
                    // first of month 2 plus 20 days is day 21 of month 2, and the end is day 20 of
                    // month 3. Dia is capped at each month's length, and month 1 reaches back into
                    // December of the previous year.
                    if (ConfiguracoesEmpresa.UltimoDia > 0)
                    {
                        DateTime Anterior = new DateTime(Ano, i, 1).AddMonths(-1);
                        Anterior = Anterior.AddDays(Math.Min(ConfiguracoesEmpresa.Dia, calendario.GetDaysInMonth(Anterior.Year, Anterior.Month)));
                        DataInicio = Anterior.Day.ToString() + "/" + Anterior.Month.ToString() + "/" + Anterior.Year.ToString();
                        DataFim = Math.Min(ConfiguracoesEmpresa.Dia, total).ToString() + "/" + i.ToString() + "/" + Ano.ToString();
                    }

                    // Sheets are inserted one by one; an exception stops the loop, keeps the
                    // sheets already inserted, and is hidden by the catch.
                    new FolhaCentral()
                    {
                        Descricao = Descricao,
                        Mes = i,
                        Ano = Ano,
                        Bloqueada = Bloqueadas,
                        DataInico = NPSolucoes.Conversor.GetDateTime(DataInicio),
                        DataTermino = NPSolucoes.Conversor.GetDateTime(DataFim)

                    }.Inserir();

                }
            }
            catch (Exception ex)
            {
            }
        }
        //Gerar Folha Salarios
        //I.5 Funções


        //I.6 Funções Base Dados

        //Verificar Hora e Data Servidor
        public static DateTime getDataActual()
        {
            DateTime returnModel;
            returnModel = new DateTime();

            try
            {
                // Reads the clock of the database server, not the machine, using
                // current_timestamp() on MySQL and GETDATE() otherwise. The value passes through
                // its string form and the project's converter. With no row or any exception, the
                // result is DateTime's default (year 1).
                string query = "";
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    query = "select current_timestamp()";
                }
                else
                { query = "SELECT GETDATE()"; }

                DataTable dtResultado = (DataTable)Conexao.Select(query);
                if (dtResultado.Rows.Count > 0)
                {
                    returnModel = NPSolucoes.Conversor.GetDateTime(dtResultado.Rows[0][0].ToString());
                }
            }
            catch (Exception ex)
            {

            }
            return returnModel;
        }
        //Verificar Hora e Data Servidor

        //Verificar Hora e Data Remoto
        public static DateTime getDataActualRemoto()
        {
            DateTime returnModel;
            returnModel = new DateTime();

            try
            {
                string query = "";

                // Always uses SQL Server syntax, whatever SGBD says, and reads through the remote
                // connection.
                query = "SELECT GETDATE()";
                

                DataTable dtResultado = (DataTable)conexaoRemota.Select(query);
                if (dtResultado.Rows.Count > 0)
                {
                    returnModel = NPSolucoes.Conversor.GetDateTime(dtResultado.Rows[0][0].ToString());
                }
            }
            catch (Exception ex)
            {

            }
            return returnModel;
        }
        //Verificar Hora e Data Remoto

        //Verificar Data Actual
        public static string getDateString()
        {
            string ret = ""; 
            try
            {

                string query = "";
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    // Casts to a date on the server, then reformats through GetDataMysql as
                    // yyyy-M-dd; returns an empty string on failure.
                    query = "select CAST(current_timestamp() as date)";
                }
                else
                { query = "SELECT CAST(GETDATE() as date)"; }

                DataTable dtResultado = (DataTable)Conexao.Select(query);
                if (dtResultado.Rows.Count > 0)
                {
                    ret = GetDataMysql(dtResultado.Rows[0][0].ToString());
                }
            }
            catch (Exception ex)
            {

            }
            return ret;
        }
        //Verificar Data Actual


        #endregion

        #region Metodos esstaticos

        public static DataTable BuscarTabela(string Tabela)
        {
            // Reads a whole table ordered by codigo, so the table must have that column. The
            // Select call sits outside the try, so its exceptions reach the caller; only a failed
            // cast is swallowed, returning the empty table.
            DataTable returnModel = new DataTable();
            object obj = new object();
            obj = Conexao.Select("SELECT * FROM " + Tabela+" order by codigo");
            try
            {
                returnModel = (DataTable)obj;
            }
            catch (Exception ex) {  }
            return returnModel;
        }

        public static DataTable BuscarTabelaRemoto(string Tabela)
        {
            // Remote counterpart of BuscarTabela with no ORDER BY, so rows come in the server's
            // own order; the same exception rule applies.
            DataTable returnModel = new DataTable();
            object obj = new object();
            obj = conexaoRemota.Select("SELECT * FROM " + Tabela);
            try
            {
                returnModel = (DataTable)obj;
            }
            catch (Exception ex) {  }
            return returnModel;
        }

        public static DataTable ResumodeImposto(int Numero)
        {
            DataTable returnModel = new DataTable();
            try
            {
                string xfiltro = "";
                string xvalores = "";
                string xtaxa = "";
                string xvalor = "";

                // Groups the document's stock exits by tax description and rate. Each line's net
                // price is preco minus desconto percent; Total sums net price × qtdade, and Valor
                // sums taxa percent of that. A line at preco 1000, desconto 10, qtdade 2 and taxa
                // 14 gives net 900, Total 1800 and Valor 252.
                string query = "select impostotaxa.Descricao as abreviatura, stocksaida.Taxa, sum(stocksaida.taxa * (stocksaida.preco - (stocksaida.preco * stocksaida.desconto / 100)) * stocksaida.qtdade / 100) as Valor, sum((stocksaida.Preco - (stocksaida.preco * stocksaida.desconto / 100)) * stocksaida.qtdade) as Total from stocksaida";
                query += " join produtounidade on produtounidade.codigo = stocksaida.codProdutounidade join produtos on produtos.codigo = produtounidade.codproduto";
                query += " join Impostotaxa on impostotaxa.codigo = produtos.codtaxa join impostos on impostos.codigo = impostotaxa.codimposto where stocksaida.coddocumento = " + Numero.ToString() + " group by impostotaxa.Descricao, stocksaida.Taxa";

                returnModel = (DataTable)Conexao.Select(query);

                // Builds one newline-separated text per column, with each number formatted N2 in
                // the current culture, and stores them in the static fields only after the loop;
                // if the query fails, those fields keep the previous document's text.
                for (int i = 0; i < returnModel.Rows.Count; i++)
                {
                    xfiltro += returnModel.Rows[i]["abreviatura"].ToString() + "\n";
                    xvalores += NPSolucoes.Conversor.GetDouble(returnModel.Rows[i]["Total"]).ToString("N2") + "\n";
                    xtaxa += NPSolucoes.Conversor.GetDouble(returnModel.Rows[i]["Taxa"]).ToString("N2") + "\n";
                    xvalor += NPSolucoes.Conversor.GetDouble(returnModel.Rows[i]["Valor"]).ToString("N2") + "\n";
                }

                DescricaoImposto = xfiltro;
                Incidencia = xvalores;
                ValorImposto = xvalor;
                TaxaImposto = xtaxa;

                // Second pass over lines with TaxaFormacao above 0, using the same net-price rule
                // with TaxaFormacao as the percentage.
                query = @"select sum(stocksaida.TaxaFormacao * (stocksaida.preco - (stocksaida.preco * stocksaida.desconto / 100)) * stocksaida.qtdade / 100) as Valor, sum((stocksaida.Preco - (stocksaida.preco * stocksaida.desconto / 100)) * stocksaida.qtdade) as Total from stocksaida where stocksaida.coddocumento=" + Numero.ToString() + " and TaxaFormacao>0";

                DataTable dtresultado = (DataTable)Conexao.Select(query);

                // The extra row is added only when its Valor is positive. Its values follow the
                // column order abreviatura, Taxa, Valor, Total, and its rate comes from
                // ConfiguracaoFinanceira, not from the lines. It is added after the static texts
                // were built, so they do not include it.
                if (dtresultado.Rows.Count > 0 && NPSolucoes.Conversor.GetDouble(dtresultado.Rows[0]["Valor"]) > 0)
                {
                    string descri = "Taxa de Formação " + ConfiguracaoFinanceira.TaxaFormacao.ToString() + "%";
                    returnModel.Rows.Add(descri, ConfiguracaoFinanceira.TaxaFormacao, NPSolucoes.Conversor.GetDouble(dtresultado.Rows[0]["Valor"]), NPSolucoes.Conversor.GetDouble(dtresultado.Rows[0]["Total"]));
                }
            }
            catch (Exception ex) { }

            return returnModel;
        }

        /// <summary>
        /// Room lines have no quantity column. Each line counts once, with its discount applied.
        /// The line's codtarifa is a TarifaProdutos code; the rate is its product's tax.
        /// </summary>
        public static DataTable ResumodeImpostoHoteleiro(int Numero)
        {
            DataTable returnModel = new DataTable();
            try
            {
                // Example: preco 5000, desconto 20 and taxa 14 give net 4000, Total 4000 and Valor
                // 560. Unlike ResumodeImposto, this method leaves the static tax texts untouched.
                string query = "select impostotaxa.Descricao as abreviatura, atendimentoquarto.Taxa, sum(atendimentoquarto.taxa * (atendimentoquarto.preco - (atendimentoquarto.preco * atendimentoquarto.desconto / 100)) / 100) as Valor, sum((atendimentoquarto.Preco - (atendimentoquarto.preco * atendimentoquarto.desconto / 100))) as Total from atendimentoquarto"
                + " join tarifaprodutos on tarifaprodutos.codigo = atendimentoquarto.codtarifa join produtos on produtos.codigo = tarifaprodutos.codproduto join Impostotaxa on impostotaxa.codigo = produtos.codtaxa join impostos on impostos.codigo = impostotaxa.codimposto ";
                query += " where atendimentoquarto.coddocumento = " + Numero.ToString() + " group by impostotaxa.Descricao, atendimentoquarto.Taxa";

                returnModel = (DataTable)Conexao.Select(query);
            }
            catch (Exception ex) {  }

            return returnModel;
        }
        public static DataTable ResumodeImpostoEvento(int Numero)
        {
            DataTable returnModel = new DataTable();
            try
            {
                // Event reservations apply no discount and no quantity: Total is the sum of Preco,
                // and Valor is taxa percent of it, so Preco 2000 at taxa 14 gives Valor 280. The
                // tax-rate row is reached through TarifasEvento.codtaxa directly, not through a
                // product.
                string query = string.Format("select impostotaxa.Descricao as abreviatura, ReservaArea.Taxa, " +
                                    "sum(ReservaArea.taxa * (ReservaArea.preco) / 100) as Valor, " +
                                    "sum((ReservaArea.Preco)) as Total from ReservaArea " +
                                    "join TarifasEvento on TarifasEvento.codigo = ReservaArea.codtarifa " +
                                    "join Impostotaxa on impostotaxa.codigo = TarifasEvento.codtaxa " +
                                    "join impostos on impostos.codigo = impostotaxa.codimposto "+
                                    "where ReservaArea.coddocumento = {0} " +
                                    " group by impostotaxa.Descricao, ReservaArea.Taxa", Numero);
                returnModel = (DataTable)Conexao.Select(query);
            }
            catch (Exception ex) { }

            return returnModel;
        }

        #endregion
        public static KeyValuePair<bool, string> RetornaPar(bool Result, string Msg)
        {

            return new KeyValuePair<bool, string>(Result, Msg);

        }


        public static bool VerificarTurnoAberto()
        {
            bool Res = false;
            try
            {

                // Looks for a TurnoVendedor row of UtilizadorCodigo whose estado matches ABERTO;
                // the LIKE has no wildcard, so it acts as an equality test. On a match, the first
                // column of the first row becomes CodigoTurnoAberto and true is returned; with no
                // match, CodigoTurnoAberto is left as it was.
                string query = "select * from TurnoVendedor where codusuario=" + Motor.UtilizadorCodigo.ToString() + " and estado like 'ABERTO'";
                DataTable dtTurno = (DataTable)Conexao.Select(query);

                if (dtTurno.Rows.Count > 0)
                {
                    CodigoTurnoAberto = NPSolucoes.Conversor.GetNumero(dtTurno.Rows[0][0]);
                    Res = true;
                }
            }
            catch (Exception ex)
            {

            }
            return Res;
        }


        public static void CarregarTurno()
        {
            try
            {
                // Same lookup as VerificarTurnoAberto with no result returned; only
                // CodigoTurnoAberto changes.
                string query = "select * from TurnoVendedor where codusuario=" + Motor.UtilizadorCodigo.ToString() + " and estado like 'ABERTO'";
                DataTable dtTurno = (DataTable)Conexao.Select(query);

                if (dtTurno.Rows.Count > 0)
                {
                    CodigoTurnoAberto = NPSolucoes.Conversor.GetNumero(dtTurno.Rows[0][0]);
                }
            }
            catch (Exception ex)
            {

            }

        }


        public static bool VerificarInternet()
        {
            bool Res = false;
            try
            {
                // Treats reaching the remote database as being online: true only when the remote
                // Modulo table returns at least one row. An exception from the remote Select
                // passes through BuscarTabelaRemoto and is caught here, giving false.
                DataTable dtModulo = Motor.BuscarTabelaRemoto(ModuloCentral.Tabela);
                if (dtModulo.Rows.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
            }


            return Res;
        }

        public static double GetIRT(double Valor)
        {
            double Res = 0;
            try
            {
                DataTable dt = new DataTable();
                // Chooses the row with the greatest codigo whose Rendimento is at most Valor, so
                // the right bracket is found only when codigo rises with Rendimento. The tax is
                // Taxa percent of the amount above Excesso, plus the fixed Parcela: Valor 200000
                // with Taxa 16, Excesso 150000 and Parcela 12500 gives 0.16 × 50000 + 12500 =
                // 20500.
                string query = "SELECT*from TabelaIrt where Rendimento <= " + NPSolucoes.Conversor.GetDoubleAssinatura(Valor) + " ORDER BY codigo desc LIMIT 1";
                // The default text is MySQL syntax; SQL Server gets TOP(1). No matching row, as
                // with a Valor below every Rendimento, returns 0.
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    query = "SELECT top(1) * from TabelaIrt where Rendimento <= " + NPSolucoes.Conversor.GetDoubleAssinatura(Valor) + " ORDER BY codigo desc";
                }
                dt = (DataTable)Motor.Conexao.Select(query);
                if (dt.Rows.Count > 0)
                {
                    double Excesso = NPSolucoes.Conversor.GetDouble(dt.Rows[0]["Excesso"]);
                    double Parcela = NPSolucoes.Conversor.GetDouble(dt.Rows[0]["Parcela"]);
                    Res = ((NPSolucoes.Conversor.GetDouble(dt.Rows[0]["Taxa"])) / 100) * (Valor - Excesso) + Parcela;
                }
                return Res;
            }
            catch (Exception ex)
            {
                return 0d;
            }
        }

        public static DataTable CabecalhoRelatorio(int CodDocumento)
        {
            DataTable returnModel = new DataTable();
            ValorExtenso = "";
            try
            {

                // Loads the document first; its TipoDocumento decides below whether the hash
                // prefix is shown.
                DocumentoCentral doc = new DocumentoCentral(CodDocumento).Get(1);

                // Inner joins on usuarios, tipodocumento, entidades and Cambio mean that a
                // document missing any of those rows yields no row. Rows[0] then throws, the outer
                // catch returns the empty result, and ValorExtenso stays empty.
                string query = "select tipodocumento.descricao as tipo, Entidades.Codigo as Codentidade, documentos.data, documentos.hora, documentos.localentrega, documentos.numerovenda as Numero, documentos.Barra, documentos.Total, documentos.porpagar, documentos.Numdocumento, documentos.Datavencimento, documentos.via, documentos.sigla, documentos.hash, documentos.Nome, documentos.Morada, documentos.Retido, documentos.ContraValor, Cambio.Cambio, documentos.ContraMoeda, usuarios.Nome as Usuario, entidades.contribuinte, documentos.Foto, documentos.observacao, documentos.Mesa, documentos.Referencia from documentos";
                query += " join usuarios on usuarios.codigo = documentos.CodUsuario join tipodocumento on tipodocumento.codigo = documentos.codTipodocumento join entidades on entidades.codigo=documentos.codentidade join Cambio on Cambio.Codigo=Documentos.CodCambio where documentos.codigo = " + CodDocumento.ToString();

                // When an order row exists for the document, the header takes the order's Numero
                // as NumeroVenda; this form lacks the Codentidade and Referencia columns of the
                // default query.
                if(new PedidoDocumentoCentral(PedidoDocumentoCentral.GetCodigoByDocumento(CodDocumento)).Get().Codigo != 0)
                {
                    query = "select tipodocumento.descricao as tipo, documentos.data, documentos.hora, documentos.localentrega, documentos.numerovenda as Numero, PedidoDocumento.Numero as NumeroVenda, documentos.Barra, documentos.Total, documentos.porpagar, documentos.Numdocumento, documentos.Datavencimento, documentos.via, documentos.sigla, documentos.hash, documentos.Nome, documentos.Morada, documentos.Retido, documentos.ContraValor, Cambio.Cambio, documentos.ContraMoeda, usuarios.Nome as Usuario, entidades.contribuinte, documentos.Foto, documentos.observacao, documentos.Mesa from documentos";
                    query += " join usuarios on usuarios.codigo = documentos.CodUsuario join tipodocumento on tipodocumento.codigo = documentos.codTipodocumento join entidades on entidades.codigo=documentos.codentidade join Cambio on Cambio.Codigo=Documentos.CodCambio join PedidoDocumento on PedidoDocumento.CodDocumento = documentos.Codigo where documentos.codigo = " + CodDocumento.ToString();
                }

              


                returnModel = (DataTable)Conexao.Select(query);
                try
                {
                    // For documents other than receipts, MensagemA4 starts with the hash
                    // characters at positions 0, 10, 20 and 30, then a dash, MensagemCertificado
                    // and the company regime; a hash beginning ABCDEFGHIJKLMNOPQRSTUVWXYZabcdef
                    // gives AKUe. A hash shorter than 31 characters makes Substring throw, and the
                    // inner catch keeps the previous MensagemA4.
                    string HashValidcacap = returnModel.Rows[0]["hash"].ToString();
                    if (doc.TipoDocumento.Codigo != TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.RECIBO).Codigo)
                    {
                        MensagemA4 = HashValidcacap.Substring(0,1) +HashValidcacap.Substring(10, 1)+HashValidcacap.Substring(20, 1)+HashValidcacap.Substring(30, 1)  +"-"+Motor.MensagemCertificado +" | " + Motor.Empresa.Regime;
                    }
                    else
                    {
                        MensagemA4 = Motor.MensagemCertificado;
                    }
                }
                catch (Exception ex) { }

                // Writes the first row's Total in words, with MoedaExteno as the currency name.
                ValorExtenso = NPSolucoes.Conversor.Extenso(NPSolucoes.Conversor.GetDecimal(NPSolucoes.Conversor.GetDouble(returnModel.Rows[0]["Total"])), MoedaExteno);


            }
            catch (Exception ex)
            {
            }
            return returnModel;
        }

        public static int TemFeria(int CodFeria, DateTime Data)
        {
            int Tem = 0;
            try
            {
                // Returns 1 when FeriaDataCentral has any row for this leave code and date, else
                // 0; exceptions are rethrown, not turned into 0.
                if (FeriaDataCentral.GetFeriaData(CodFeria, Data).Rows.Count > 0)
                {
                    Tem = 1;
                }
            }
            catch (Exception EX)
            {
                Tem = 0;
                throw;
            }
            return Tem;
        }

        public static double AdicionarQuantidadeUnidade(int CodProdutoUnidade, double Qtdade)
        {
            double Result = 0;
            try
            {
                // Converts a count of this unit into base quantity by multiplying by the unit's
                // Qtdade, so 3 units of a 12-piece unit give 36. Returns 0 if loading the unit
                // fails.
                ProdutoUnidadeCentral PU = new ProdutoUnidadeCentral(CodProdutoUnidade).Get(0);

                Result = PU.Qtdade * Qtdade;
            }
            catch (Exception ex) { }
            return Result;
        }
        public static double AdicionarCustoVendaUnidade(int CodProdutoUnidade)
        {
            double Result = 0;
            try
            {
                ProdutoUnidadeCentral PU = new ProdutoUnidadeCentral(CodProdutoUnidade).Get(0);

                // Returns the unit's stored Custo, or 0 if loading the unit fails.
                Result = PU.Custo;
            }
            catch (Exception ex) { }
            return Result;
        }
        public static double BuscarQuantidadeUnidade(int CodProdutoUnidade, double stock)
        {
            double Result = 0;
            try
            {
                ProdutoUnidadeCentral PU = new ProdutoUnidadeCentral(CodProdutoUnidade).Get(0);

                // Inverse of AdicionarQuantidadeUnidade: 36 base pieces in a 12-piece unit give 3.
                // A Qtdade of 0 yields infinity or NaN rather than an exception, since this is
                // double division.
                Result = stock / PU.Qtdade;
            }
            catch (Exception ex) { }
            return Result;
        }
        public static double AdicionarQuantidadeUnidadeSaida(int CodProdutoUnidade, double stock)
        {
            double Result = 0;
            try
            {
                ProdutoUnidadeCentral PU = new ProdutoUnidadeCentral(CodProdutoUnidade).Get(0);

                // Same multiplication as AdicionarQuantidadeUnidade.
                Result = stock * PU.Qtdade;
                return Result;
            }
            catch (Exception ex) { }
            return Result;
        }


        #region "GetSet Propriedades"


        /// <summary>
        /// This getter and the ones after it read the shared NPSolucoesSGBD.Definicoes settings
        /// directly, and the setters below write to them.
        /// </summary>
        public static string ServidorBD() {
            return NPSolucoesSGBD.Definicoes.ServidorBD;        
        }

        public static string UsuarioBD()
        {
            return NPSolucoesSGBD.Definicoes.UsuarioBdSincronizacao;
        }

        public static string BancoDadoBD()
        {
            return NPSolucoesSGBD.Definicoes.BancoDadosBDSincronizacao;
        }
        public static string SQLBBD()
        {
            return NPSolucoesSGBD.Definicoes.SGBD;
        }

        public static string SQLBBDREMOTO()
        {
            return NPSolucoesSGBD.Definicoes.SGBDREMOTO;
        }

        public static void ServidorBD(string Servidor, string SQLB)
        {

            // Only non-empty arguments are applied, so null or an empty string leaves the current
            // setting.
            if (!string.IsNullOrEmpty(Servidor))
            {
                NPSolucoesSGBD.Definicoes.ServidorBD = Servidor;
            }
            if (!string.IsNullOrEmpty(SQLB))
            {
                NPSolucoesSGBD.Definicoes.SGBD = SQLB;
            }
        }

        public static void ServidorBDRemoto(string Servidor)
        {
            
                // Unlike ServidorBD, the value is assigned even when it is null or empty.
                NPSolucoesSGBD.Definicoes.SGBDREMOTO = Servidor;
           
        }

        public static void ServidorBDSincronizador(string Servidor, string usuaro, string Banco)
        {
            // Writes the same Definicoes.ServidorBD as the local setter, so calling this also
            // changes the local server name; each argument is applied only when non-empty.
            if (!string.IsNullOrEmpty(Servidor))
            {
                NPSolucoesSGBD.Definicoes.ServidorBD = Servidor;
            }
            if (!string.IsNullOrEmpty(usuaro))
            {
                NPSolucoesSGBD.Definicoes.UsuarioBdSincronizacao = usuaro;
            }
            if (!string.IsNullOrEmpty(Banco))
            {
                NPSolucoesSGBD.Definicoes.BancoDadosBDSincronizacao = Banco;
            }                      
        }



        public static void CarregarEmpresa(int CodEmpresa)
        {
            try
            {
                // Copies the loaded company into the static Motor.Empresa field by field; if
                // loading or copying throws, the fields set so far stay, and the rest keep their
                // previous values.
                EmpresaCentral Empresa = new EmpresaCentral(CodEmpresa).Get();

                Motor.Empresa.Codigo = Empresa.Codigo;
                Motor.Empresa.Descricao = Empresa.Descricao;
                Motor.Empresa.NomeComercial = Empresa.NomeComercial;
                Motor.Empresa.Nif = Empresa.Nif;
                Motor.Empresa.Registo = Empresa.Registo;
                Motor.Empresa.Razao = Empresa.Razao;
                Motor.Empresa.Identificador = Empresa.Identificador;
                Motor.Empresa.Logotipo = Empresa.Logotipo;
                Motor.Empresa.Telefone = Empresa.Telefone;
                Motor.Empresa.Email = Empresa.Email;
                Motor.Empresa.Provincia = Empresa.Provincia;
                Motor.Empresa.Cidade = Empresa.Cidade;
                Motor.Empresa.Rua = Empresa.Rua;
                Motor.Empresa.Edifico = Empresa.Edifico;
                Motor.Empresa.status = Empresa.status;
                Motor.Empresa.Regime = Empresa.Regime;
                Motor.Empresa.CodEntidade = Empresa.CodEntidade;
                Motor.Empresa.CodEmpresa = Empresa.CodEmpresa;
                Motor.Empresa.ServidorWeb = Empresa.ServidorWeb;
                Motor.Empresa.EmpresaTeste = Empresa.EmpresaTeste;
                Motor.Empresa.LicencaTeste = Empresa.LicencaTeste;
                Motor.Empresa.ChavePrivada = Empresa.ChavePrivada;
                Motor.Empresa.ChavePublica = Empresa.ChavePublica;
                Motor.Empresa.Estabelecimento = Empresa.Estabelecimento;
                Motor.Empresa.Fe = Empresa.Fe;

                // A company with electronic invoicing off uses the other validation code.
                if (!NPSolucoes.Conversor.GetBooleano(Empresa.Fe))
                {
                    Motor.CodigoValidacaoSoftwarefaturaElectronica = "375/AGT/2022";
                }
                else
                {
                    Motor.CodigoValidacaoSoftwarefaturaElectronica = "FE/49/AGT/2025";
                }
            }
            catch (Exception ex) { }

        }





        public static bool NaoTemEmpresa()
        {
            try
            {
                // Returns false as soon as the company table has a row; an empty table or any
                // failure, including one from the Select inside BuscarTabela, returns true.
                DataTable dt = Motor.BuscarTabela(EmpresaCentral.Tabela);
                if (dt.Rows.Count > 0)
                {
                    return false;
                }
            }
            catch (Exception EX)
            {

            }
            return true;
        }

    
        public static bool Conecta()
        {
           
            // DATABASE_EXISTS runs before any connection attempt. If the connection test fails,
            // CarregaBarra is cleared, the user is told to configure the server, and false is
            // returned; otherwise Conecta runs a second time, and that result is returned.
            Conexao.DATABASE_EXISTS();
            if (!Conexao.Conecta())
            {
                CarregaBarra = false;
                MessageBox.Show("Sem conexão com o servidor. Deve fazer a configuração com o servidor", "Configurar Servidor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
         return Conexao.Conecta();
        
        }

        public static bool ConectaRemoto(bool ServidorSQL) {
            // Tries the remote connection; on failure, CarregaBarra is cleared and false is
            // returned without a message, otherwise the result of a second Conecta call is
            // returned.
            if (ServidorSQL)
            {
                if (!conexaoRemota.Conecta())
                {
                    CarregaBarra = false;
                    
                    return false;
                }

               return conexaoRemota.Conecta();
            }
            else {
                if (!conexaoRemota.Conecta())
                {
                    CarregaBarra = false;

                    return false;
                }
            
            return conexaoRemota.Conecta();
            }
        }


        #region Validar Formula
        public static bool validarFormula(string formula)
        {
            try
            {
                // Replaces each test description with its code in codigo order, removes spaces and
                // appends +10, then accepts the formula when the result is above 0, so any value
                // above -10 passes. With P1 as code 1 and P2 as code 2, (P1 + P2)*2 becomes
                // (1+2)*2+10, which gives 16. A description contained in a later one, such as P1
                // inside P10, is replaced inside it first.
                DataTable dtProva = BuscarTabela(ProvaCentral.Tabela);
                for (int i = 0; i < dtProva.Rows.Count; i++)
                {
                    formula = formula.Replace(dtProva.Rows[i][ProvaCentral.Campos.Descricao].ToString(), dtProva.Rows[i][ProvaCentral.Campos.Codigo].ToString());
                }
                string formulaTotal = "";

                for (int i = 0; i < formula.Length; i++)
                {
                    if (!formula[i].Equals(' '))
                    {
                        formulaTotal += formula[i];
                    }
                }
                formulaTotal += "+10";
                if (NPSolucoes.Conversor.GetDouble(calcularFormula(formulaTotal)) > 0)
                {
                    return true;
                }
            }
            catch (Exception ex) { }
            return false;
        }

        public static object calcularFormula(string formula)
        {
            object resultado = null;
            try
            {
                // Resolves parentheses from the last '(' outward: the text after the last '(' up
                // to its first ')' is evaluated, every identical group is replaced by its value,
                // and the method recurses, so (1+(2*3)) becomes (1+6) and then 7. Text without '('
                // goes straight to calcularExpressao. Errors return null.
                string[] parenteses = formula.Split('(');

                if (parenteses.Length > 1)
                {
                    string[] calculo = parenteses[parenteses.Length - 1].Split(')');
                    // A '(' with no ')' after it would never be replaced, so the formula is refused.
                    if (calculo.Length < 2) return resultado;

                    double retorno = (double)calcularExpressao(calculo[0]);
                    formula = formula.Replace("(" + calculo[0] + ")", retorno.ToString());
                    return calcularFormula(formula);
                }
                else
                {                    
                    return calcularExpressao(formula);
                }

            }
            catch (Exception ex) { }
            return resultado;
        }


        public static object calcularExpressao(string exp)
        {
            // Evaluates a flat expression recursively, one leading operand at a time. For + and -
            // it returns the operand plus the value of the rest, with - kept on the rest as a
            // sign; for *, x and / it folds the next number into the operand and evaluates that
            // with the rest. So 2*3+4 gives 6+4 = 10, and 5-2*3 gives 5 + (-6) = -1.
            double resStr = double.MinValue;
            try
            {
                // Dots become commas before parsing, so decimals are read as the current culture
                // reads a comma.
                exp = exp.Replace(".", ",");
                int p = 0;
                string[] lstNum = exp.Split('+', '/', '*', '-', 'x');
                try
                {
                // A leading minus makes the first split piece empty, so double.Parse fails; the
                // fallback then reads the next piece through the converter and negates it, turning
                // -3 into resStr -3 with p set to 1.
                resStr = double.Parse(lstNum[p].ToString());
                }
                catch (Exception exx) { resStr = NPSolucoes.Conversor.GetDouble(lstNum[p].ToString());
                    if (exp[0].Equals('-'))
                    {
                        p++;
                        resStr = -1 * NPSolucoes.Conversor.GetDouble(lstNum[p].ToString());

                    }
                }

                // Rewrites the first operand as the parsed value's own text, so the operator sits
                // right after resStr.ToString(); 02+3 becomes 2+3, with the operator at index 1.
                exp = exp.Replace((p > 0 ? "-" : "") + lstNum[p].ToString(), resStr.ToString());

                // For the last operand there is no character at that index, Substring throws, and
                // the outer catch returns resStr; this is how every recursion ends.
                char op = exp.Substring(resStr.ToString().Length, 1)[0];

                string resto = exp.Substring(resStr.ToString().Length + 1);

                string[] lstresto = resto.Split('+', '-', '*', 'x', '/');

                if (op.Equals('+'))
                {
                    return (double)resStr + (double)calcularExpressao(resto);
                }
                else
                {
                    if (op.Equals('-'))
                    {
                        return (double)resStr + (double)calcularExpressao(op + resto);
                    }
                    else
                    {
                        if (op.Equals('/'))
                        {
                            // A zero divisor stops evaluation of this operand and everything after
                            // it in the same call, so 1+4/0+5 evaluates to 1.
                            if (NPSolucoes.Conversor.GetDouble(lstresto[0]) == 0)
                            {
                                return 0;
                            }
                            // Division and multiplication fold the next number into resStr, then
                            // the consumed number's text is cut from resto, and the remainder is
                            // evaluated behind the new value, so 8/2/2 becomes 4/2 and then 2.
                            resStr = (double)resStr / NPSolucoes.Conversor.GetDouble(lstresto[0]);
                            return calcularExpressao(resStr + resto.Substring(resto.IndexOf(lstresto[0].ToString()) + lstresto[0].Length));
                        }
                        else
                        {
                            if (op.Equals('*'))
                            {
                                resStr = (double)resStr * NPSolucoes.Conversor.GetDouble(lstresto[0]);
                                return calcularExpressao(resStr + resto.Substring(resto.IndexOf(lstresto[0].ToString()) + lstresto[0].Length));
                            }
                            else
                            {
                                if (op.Equals('x'))
                                {
                                    // x is accepted as a second multiplication sign.
                                    resStr = (double)resStr * NPSolucoes.Conversor.GetDouble(lstresto[0]);
                                    return calcularExpressao(resStr + resto.Substring(resto.IndexOf(lstresto[0].ToString()) + lstresto[0].Length));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { }

            return resStr;

        }


        #endregion

        public static DataTable GetGraficoCreditoDebito()
        {
            DataTable dt = new DataTable();
            // Sums the totals of documents whose estado matches FECHADO, one row per financeiro
            // value of their document type.
            string query = "select tipodocumento.financeiro, sum(documentos.total) as Total from documentos join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento ";
            query += " where documentos.estado like'FECHADO' group by tipodocumento.financeiro";
            DataTable dtResultado = new DataTable();
            try
            {
                dt = (DataTable)Motor.Conexao.Select(query);
            }
            catch (Exception ex) { }
            return dt;
        }


        public static DataTable GetGraficoCreditoDebitoData(DateTime Inicio, DateTime Termino)
        {
            DataTable dt = new DataTable();
            string query = "select tipodocumento.financeiro, sum(documentos.total) as Total from documentos join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento ";
            // Dates are turned into text with the current culture and read back by GetDataMysql,
            // then compared with between, which includes both ends.
            query += " where documentos.estado like'FECHADO' and documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "' group by tipodocumento.financeiro";
            DataTable dtResultado = new DataTable();
            try
            {
                dt = (DataTable)Motor.Conexao.Select(query);
            }
            catch (Exception ex) { }
            return dt;
        }

        public static double getTotalSaidas()
        {
            double Resultado = 0;

            string Query;
            // Sums the totals of closed documents that have a documentosaida row joined to a
            // motivosaida row; returns 0 on failure.
            Query = "select sum(documentos.total) as total from documentos join documentosaida on documentosaida.coddocumento = documentos.codigo";
            Query += " join motivosaida on motivosaida.codigo = documentosaida.codmotivo where documentos.estado like'FECHADO'";
            try
            {
                Resultado = NPSolucoes.Conversor.GetDouble(((DataTable)(Conexao.Select(Query))).Rows[0][0]);

            }
            catch (Exception ex) { }
            return Resultado;


        }
        public static double getTotalDocumentos(string Inicio, string Termino)
        {
            double Resultado = 0;

            string Query;
            // Sums closed documents whose type's financeiro is CREDITO within the given dates;
            // both strings pass through GetDataMysql before going into the query.
            Query = " select sum(documentos.total) as total from documentos  join tipodocumento on tipodocumento.codigo = documentos.CodTipodocumento";
            Query = Query + "  where documentos.estado like 'FECHADO' and tipodocumento.financeiro LIKE 'CREDITO' and documentos.data between '" + Motor.GetDataMysql(Inicio) + "' and '" + Motor.GetDataMysql(Termino) + "'";

            try
            {
                Resultado = NPSolucoes.Conversor.GetDouble(((DataTable)(Conexao.Select(Query))).Rows[0][0]);

            }
            catch (Exception ex) { }

            return Resultado;
        }

        public static double GetSaldoGrafico(DateTime Inicio, DateTime Termino)
        {

            double Saldo = 0.0;
            try
            {

                // Rows whose financeiro is exactly CREDITO (case-sensitive) add to Credito; every
                // other value, including an empty one, counts as debit. CREDITO 1000 and DEBITO
                // 300 give a balance of 700.
                string query = "select tipodocumento.financeiro, sum(documentos.total) as Total from documentos ";
                query += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento ";
                query += " where documentos.estado like'FECHADO' and documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "' group by tipodocumento.financeiro";
                DataTable dt = (DataTable)Motor.Conexao.Select(query);
                double Credito = 0.0;
                double Debito = 0.0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["financeiro"].ToString().Equals("CREDITO"))
                    {
                        Credito = Credito + NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]);
                    }
                    else
                    {
                        Debito = Debito + NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]);
                    }
                }

                Saldo = Credito - Debito;

            }
            catch (Exception ex) { }
            return Saldo;
        }

        public static double GetFluxoCaixa()
        {
            double Saldo = 0.0;
            try
            {

                // Same balance as GetSaldoGrafico, over all closed documents with no date range.
                string query = "select tipodocumento.financeiro, sum(documentos.total) as Total from documentos ";
                query += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento ";
                query += " where documentos.estado like'FECHADO' group by tipodocumento.financeiro";
                DataTable dt = (DataTable)Motor.Conexao.Select(query);
                double Credito = 0.0;
                double Debito = 0.0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["financeiro"].ToString().Equals("CREDITO"))
                    {
                        Credito = Credito + NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]);
                    }
                    else
                    {
                        Debito = Debito + NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]);
                    }
                }

                Saldo = Credito - Debito;

            }
            catch (Exception ex) { }
            return Saldo;
        }

        public static string GetDataPostGres(string data)
        {
            try
            {
                // Same format as GetDataMysql.
                DateTime dataT = NPSolucoes.Conversor.GetDateTime(data);
                return dataT.ToString("yyyy-M-dd");
            }
            catch (Exception) { return DateTime.MinValue.ToString("yyyy-M-dd"); }
        }

        #region Familia Modulo

        public static void ActualizarVersaoBD()
        {
            // Works on the first row of the version table only; with no row, nothing is written.
            DataTable dt = Motor.BuscarTabela(VersaoCentral.Tabela);

            if (dt.Rows.Count > 0)
            {
                // VersaoBd is read from the database by GetVersaoBD and is 0 before that runs, so
                // calling this first takes the branch and deletes every IsencaoIva row with Codigo
                // above 0.
                if (Motor.VersaoBd < 284)
                {
                    //Necessario para colocar iva_es
                    Motor.Conexao.Delete(NPSolucoes.Constante.Tabela.IsencaoIva, "Codigo>0");
                }
                // Then writes the program's VersaoBD into that row and saves it; Get and Actulizar
                // take false here and true in the remote variant.
                VersaoCentral Versao = new VersaoCentral(NPSolucoes.Conversor.GetNumero(dt.Rows[0][0])).Get(false);
                Versao.Versao = NPSolucoes.App.VersaoBD;
                Versao.Actulizar(false);
            }
        }
                public static void ActualizarVersaoBDRemota()
        {
            // Remote counterpart: updates the first remote version row to VersaoBDRemoto, with no
            // IsencaoIva step.
            DataTable dt = Motor.BuscarTabelaRemoto(VersaoCentral.Tabela);

            if (dt.Rows.Count > 0)
            {
                
                VersaoCentral Versao = new VersaoCentral(NPSolucoes.Conversor.GetNumero(dt.Rows[0][0])).Get(true);
                Versao.Versao = NPSolucoes.App.VersaoBDRemoto;
                Versao.Actulizar(true);
            }
        }


        public static bool GetVersaoBD()
        {
            bool Result = false;
            try
            {

                // Returns true whenever the version table has a row, even if loading that row
                // gives Codigo 0; only a loaded row updates VersaoBd and UltimoAcesso.
                // UltimoAcesso is stored encrypted and is decrypted before parsing.
                DataTable dt = Motor.BuscarTabela(VersaoCentral.Tabela);

                if (dt.Rows.Count > 0)
                {
                    Result = true;
                    VersaoCentral Versao = new VersaoCentral(NPSolucoes.Conversor.GetNumero(dt.Rows[0][0])).Get(false);
                    if (Versao.Codigo > 0)
                    {
                        Motor.VersaoBd = NPSolucoes.Conversor.GetNumero(Versao.Versao);
                        UltimoAcesso = NPSolucoes.Conversor.GetDateTime(NPSolucoes.Criptografia.decriptografar(Versao.UltimoAcesso, true));
                    }
                }
            }
            catch { }
            return Result;
        }

        public static void GetVersaoBDRemoto()
        {
            
            try
            {
                // Reads the remote version row into VersaoBdRemoto; it also overwrites
                // UltimoAcesso, the same field GetVersaoBD sets.
                DataTable dt = Motor.BuscarTabelaRemoto(VersaoCentral.Tabela);

                if (dt.Rows.Count > 0)
                {
                    VersaoCentral Versao = new VersaoCentral(NPSolucoes.Conversor.GetNumero(dt.Rows[0][0])).Get(true);
                    if (Versao.Codigo > 0)
                    {
                        Motor.VersaoBdRemoto = NPSolucoes.Conversor.GetNumero(Versao.Versao);
                        UltimoAcesso = NPSolucoes.Conversor.GetDateTime(NPSolucoes.Criptografia.decriptografar(Versao.UltimoAcesso, true));
                    }
                }
            }
            catch { }
            
        }



       

        #endregion

        #region FuncoesComuns(Pesquisa,Gravar,Eliminar)

        /// <summary>
        /// Doubles single quotes, and backslashes on MySQL, so the value stays inside a quoted SQL literal. Null becomes an
        /// empty string.
        /// </summary>
        private static string EscaparTexto(string texto)
        {
            texto = texto ?? "";
            if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL) texto = texto.Replace("\\", "\\\\");
            // For example, d'agua becomes d''agua. The LIKE wildcards % and _ are not escaped, so
            // in the callers below they still match any text.
            return texto.Replace("'", "''");
        }

        public static Func<string, DataTable> BuscarFamilias()
        {
            // Returns a function rather than a table; each call of that function runs a fresh
            // contains-search on the family descricao.
            return descricao =>
            {
                return Motor.BuscarTabelaByDescricao(FamiliaCentral.Tabela, "descricao", descricao);
            };
        }

        public static DataTable BuscarTabelaByDescricao(string Tabela, string campo, string descricao)
        {
            DataTable returnModel = new DataTable();
            try
            {
                // Only descricao is escaped; Tabela and campo go into the SQL as given. Wrapping
                // the text in % makes a contains-search, so gua matches Agua.
                string query = "SELECT * FROM " + Tabela + " WHERE " + campo + " like '%" + EscaparTexto(descricao) + "%'";

                returnModel = (DataTable)Motor.Conexao.Select(query);
            }
            catch (Exception ex) { }
            return returnModel;
        }

        public static Func<string, string, DataTable> BuscarByCriterio()
        {
            // The criteria text goes after WHERE exactly as given, so callers build and escape it
            // themselves.
            return (Tabela, criterios) =>
            {
                DataTable returnModel = new DataTable();
                try
                {
                    string query = "SELECT * FROM " + Tabela + " WHERE " + criterios;

                    returnModel = (DataTable)Motor.Conexao.Select(query);
                }
                catch (Exception ex) { }
                return returnModel;
            };
        }
        public static Func<string, bool> DeleteFamilia()
        {
            return Codigo =>
            {
                // Deletes by CriterioCodigo, which puts Codigo into the condition unquoted, so 5
                // gives the condition Codigo = 5.
                return Motor.Conexao.Delete(FamiliaCentral.Tabela, CriterioCodigo(Codigo));
            };
        }

        public static string CriterioCodigo(string Codigo)
        {
            return " Codigo = " + Codigo;
        }
        public static Func<string, string, bool> Delete()
        {
            return (Tabela, criterios) =>
            {
                return Motor.Conexao.Delete(Tabela, criterios);
            };
        }

        public static DataTable BuscarTabela_com_CriterioRemoto(string Tabela, string criterios)
        {
            DataTable returnModel = new DataTable();
            try
            {
                // Same as BuscarTabela_com_Criterio but on the remote connection; failures return
                // an empty table.
                string query = "SELECT * FROM " + Tabela + " WHERE " + criterios;

                returnModel = (DataTable)Motor.conexaoRemota.Select(query);
            }
            catch (Exception ex) { }
            return returnModel;

        }

        public static DataTable BuscarTabela_com_CriterioRemotoSQL(string Tabela, string criterios)
        {
            DataTable returnModel = new DataTable();
            try
            {
                // Same query and remote connection as BuscarTabela_com_CriterioRemoto.
                string query = "SELECT * FROM " + Tabela + " WHERE " + criterios;

                returnModel = (DataTable)Motor.conexaoRemota.Select(query);
            }
            catch (Exception ex) { }
            return returnModel;

        }

        public static DataTable BuscarTabela_com_Criterio(string Tabela, string criterios)
        {
            DataTable returnModel = new DataTable();
            try
            {
                // The criteria go in unescaped; any failure returns an empty table, which callers
                // such as GerarFolhaSalario read as no rows.
                string query = "SELECT * FROM " + Tabela + " WHERE " + criterios;

                returnModel = (DataTable)Motor.Conexao.Select(query);
            }
            catch (Exception ex) { }
            return returnModel;
        }

        public static int BuscarCodigoPelaDescricao(string Tabela, string Descricao)
        {
            int Resultado = 0;
            try
            {
                // LIKE without wildcards acts as a whole-value match; the first row's codigo is
                // returned, or 0 when nothing matches or the query fails.
                string query = "SELECT * FROM " + Tabela + " WHERE  " + NPSolucoes.Constante.Campo.Descricao + " like '" + EscaparTexto(Descricao) + "'";

                DataTable dtresultado = (DataTable)Motor.Conexao.Select(query);
                if (dtresultado.Rows.Count > 0)
                {
                    Resultado = NPSolucoes.Conversor.GetNumero(dtresultado.Rows[0][NPSolucoes.Constante.Campo.Codigo]);
                }
            }
            catch (Exception ex) { }
            return Resultado;
        }
        public static int BuscarCodigoPelaDescricaoRemota(string Tabela, string Descricao)
        {
            int Resultado = 0;
            try
            {
                // Remote counterpart of BuscarCodigoPelaDescricao, with the same escaping and the
                // same 0 fallback.
                string query = "SELECT * FROM " + Tabela + " WHERE  " + NPSolucoes.Constante.Campo.Descricao + " like '" + EscaparTexto(Descricao) + "'";

                DataTable dtresultado = (DataTable)Motor.conexaoRemota.Select(query);
                if (dtresultado.Rows.Count > 0)
                {
                    Resultado = NPSolucoes.Conversor.GetNumero(dtresultado.Rows[0][NPSolucoes.Constante.Campo.Codigo]);
                }
            }
            catch (Exception ex) { }
            return Resultado;
        }


        public static int BuscarCodigoPeloNome(string Tabela, string Nome)
        {
            int Resultado = 0;
            try
            {
                // Same as BuscarCodigoPelaDescricao, matching the Nome column instead.
                string query = "SELECT * FROM " + Tabela + " WHERE  " + NPSolucoes.Constante.Campo.Nome + " like '" + EscaparTexto(Nome) + "'";

                DataTable dtresultado = (DataTable)Motor.Conexao.Select(query);
                if (dtresultado.Rows.Count > 0)
                {
                    Resultado = NPSolucoes.Conversor.GetNumero(dtresultado.Rows[0][NPSolucoes.Constante.Campo.Codigo]);
                }
            }
            catch (Exception ex) { }
            return Resultado;
        }

         public static string BuscarDescricaoPorCodigo(string Tabela, int Codigo)
        {
            DataTable dtresultado = new DataTable();
            string Resultado = "";
            try
            {
                // Returns the Descricao of the row with this codigo, or an empty string when there
                // is none or the query fails.
                string query = "SELECT * FROM " + Tabela + " WHERE " + NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString();

                dtresultado = (DataTable)Motor.Conexao.Select(query);
                if(dtresultado.Rows.Count > 0)
                {
                    Resultado = dtresultado.Rows[0][NPSolucoes.Constante.Campo.Descricao].ToString();
                }
            }
            catch(Exception ex) { }
            return Resultado;
        }

        public static DataTable getDocumentoEntradaImprimir(int CodDocumento)
        {
            DataTable returnModel = new DataTable();
            try
            {

                // Header data for printing an entry document; documentos.data is returned under
                // the alias Hora.
                string query = "select documentos.codigo, documentos.numdocumento, documentos.data as Hora, tipodocumento.descricao as documento, tipodocumento.financeiro, entidades.nome, documentos.estado, documentos.total, usuarios.nome as utilizador from documentos";
                query += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento join entidades on entidades.codigo = documentos.codentidade join usuarios on usuarios.codigo = documentos.codusuario";
                query += " where documentos.codigo =" + CodDocumento.ToString();
                returnModel = (DataTable)Conexao.Select(query);
            }
            catch (Exception ex) { }
            return returnModel;
        }

        public static string GetDescricaoPorCodigo(string Tabela, int Codigo)
        {
            DataTable dtresultado = new DataTable();
            string Resultado = "";
            try
            {
                // Differs from BuscarDescricaoPorCodigo only in quoting the code, leaving the
                // comparison to the database's conversion rules.
                string query = "SELECT * FROM " + Tabela + " WHERE " + NPSolucoes.Constante.Campo.Codigo + " = '" + Codigo.ToString() + "'";


                dtresultado = (DataTable)Motor.Conexao.Select(query);
                if (dtresultado.Rows.Count > 0)
                {
                    Resultado = dtresultado.Rows[0][NPSolucoes.Constante.Campo.Descricao].ToString();
                }
            }
            catch (Exception ex) { }
            return Resultado;
        }

        public static int GetCodigoPelaDescricao(string Tabela, string Descricao)
        {
            DataTable dtresultado = new DataTable();
            int Resultado = 0;
            try
            {
                string query = "SELECT * FROM " + Tabela + " WHERE " + NPSolucoes.Constante.Campo.Descricao + " like '" + EscaparTexto(Descricao) + "'";

                dtresultado = (DataTable)Motor.Conexao.Select(query);
                if (dtresultado.Rows.Count > 0)
                {
                    Resultado = NPSolucoes.Conversor.GetNumero(dtresultado.Rows[0][NPSolucoes.Constante.Campo.Codigo]);
                }
            }
            catch (Exception ex) { }
            return Resultado;
        }

        public static int GetCodigoPelaClausula(string Tabela, string Clausula)
        {
            DataTable dtresultado = new DataTable();
            int Resultado = 0;
            try
            {
                // The clause is used as given; returns the first matching codigo, or 0.
                string query = "SELECT * FROM " + Tabela + " WHERE " + Clausula;

                dtresultado = (DataTable)Motor.Conexao.Select(query);
                if (dtresultado.Rows.Count > 0)
                {
                    Resultado = NPSolucoes.Conversor.GetNumero(dtresultado.Rows[0][NPSolucoes.Constante.Campo.Codigo]);
                }
            }
            catch (Exception ex) { }
            return Resultado;
        }

        #region (GerarBarra) 

        //Metodo Estatico
        //Instanciar Biblioteca de Codigo de Barras
        public static string GerarBarra(int CodProduto)
        {
            string Res = "";
            try
            {
                // The code comes from CodBarraFactura. Encode is called only to check it and its
                // image is discarded; any rejection makes the method return an empty string.
                string Codigo = CodBarraFactura(CodProduto.ToString());
               
                new BarcodeLib.Barcode().Encode(BarcodeLib.TYPE.EAN13, Codigo);
                return Codigo;
            }
            catch (Exception ex)
            {
               
               
            }
            return Res;
        }

        //Funcao para codificacao Numerica - Codigo de barras
        public static string CodBarraFactura(string CodDocumento)
        {
            string returnModel = CodDocumento;
            Random Random = new Random();
            try
            {
                // Left-pads the code with zeros to at least 4 digits, then prefixes 8 random
                // digits: 57 becomes 0057, and the result looks like 123456780057, 12 digits in
                // all. Codes longer than 4 digits are not shortened, so the result grows with
                // them.
                while (returnModel.Length < 4)
                {
                    returnModel = "0" + returnModel;
                }               

            }
            catch (Exception ex)
            {

            }
            // Random.Next's upper bound is exclusive, so the prefix runs from 10000000 to 99999998
            // and always has 8 digits. A null CodDocumento throws on Length and is caught, and
            // then only the 8 digits are returned.
            return Random.Next(10000000, 99999999).ToString()+returnModel;
        }

        #endregion

        public static int GetCodigoPelaDescricaoRemoto(string Tabela, string Descricao)
        {
            DataTable dtresultado = new DataTable();
            int Resultado = 0;
            try
            {
                // Remote counterpart of GetCodigoPelaDescricao; the first matching codigo, or 0.
                string query = "SELECT * FROM " + Tabela + " WHERE " + NPSolucoes.Constante.Campo.Descricao + " like '" + EscaparTexto(Descricao) + "'";

                dtresultado = (DataTable)conexaoRemota.Select(query);
                if (dtresultado.Rows.Count > 0)
                {
                    Resultado = NPSolucoes.Conversor.GetNumero(dtresultado.Rows[0][NPSolucoes.Constante.Campo.Codigo]);
                }
            }
            catch (Exception ex) { }
            return Resultado;
        }

        #endregion 

        #endregion

        public static class Carrega
        {
            /// <summary>
            /// These properties are static, so each holds one shared value for the whole process
            /// until something overwrites it.
            /// </summary>
            public static bool Alterou
            {
                get;
                set;
            }
            public static bool Ticket
            {
                get;
                set;
            }
            public static bool A4
            {
                get;
                set;
            }
            public static bool A5
            {
                get;
                set;
            }
            public static bool ImprimirVisualizar
            {
                get;
                set;
            }
            public static string Descricao
            {
                get;
                set;
            }
            public static string Descritivo
            {
                get;
                set;
            }
            public static string Obs
            {
                get;
                set;
            }
            public static int TipoCurso
            {
                get;
                set;
            }
            public static string Codigo
            {
                get;
                set;
            }
            /// <summary>
            /// A field created once during class initialization, unlike the auto-properties around
            /// it, which start at their type's default.
            /// </summary>
            public static TipoDocumentoCentral TipoDocumento = new TipoDocumentoCentral();
            public static double Numerario
            {
                get;
                set;
            }
            public static string NomeCliente
            {
                get;
                set;
            }
            public static double NumerarioFornecedor
            {
                get;
                set;
            }
            public static Image FotoAnulado
            {
                get;
                set;
            }
            public static Image Imagem
            {
                get;
                set;
            }
            public static bool PercentualValor
            {
                get;
                set;
            }
            public static bool Global
            {
                get;
                set;
            }
            public static int CodFormaConta
            {
                get;
                set;
            }
            public static bool CaixaMensagem
            {
                get;
                set;
            }
            public static string MensagemProcessamento
            {
                get;
                set;
            }

            public static int CodigoFamilia
            {
                get;
                set;
            }
            public static int CodigoUnidade
            {
                get;
                set;
            }
            public static string CodigoProduto
            {
                get;
                set;
            }

            public static string CodigoStockSaida
            {
                get;
                set;
            }
        }
    }

}
