/*
 * Loads and saves one row of the machine configuration table, matched on this computer's CPU and
 * motherboard identifiers and on the current company code from Motor.Empresa. Get fills the
 * instance from the first matching row. When that row's Arquivo column is 1, Get takes several
 * values from the local file "Maquina" after it passes through Criptografia.decriptografar.
 * GetCampos and GetValores build parallel column and value lists under identical conditions and in
 * identical order. Inserir and Actualizar hand those lists to Motor.Conexao. Inserir turns into an
 * update whenever Codigo is already positive.
 */
using SyneVo.Sistema;
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SyneVo
{
    public class ConfiguracaoMaquinaCentral
    {
        /// <summary>
        /// Table name used by Inserir and Actualizar. Get names the table with a literal in its own
        /// SQL, and inside Get a local variable called Tabela hides this field.
        /// </summary>
        public static string Tabela = Constante.Tabela.ConfiguracaoMaquina;
        /// <summary>
        /// Row key. It is never part of the column list. A value above 0 makes Inserir update this
        /// row instead of inserting.
        /// </summary>
        public int Codigo { get; set; }
        public string Ticket { get; set; }
        public string Secundaria { get; set; }
        public int TicketPequena { get; set; }
        public int Ticket2 { get; set; }
        public string A4 { get; set; }
        public int A5 { get; set; }
        public string CPU { get; set; }
        public string MotherBoard { get; set; }
        public int PadraoImpressao { get; set; }
        public string Observacao { get; set; }
        public int CodFilial { get; set; }
        public int Arquivo { get; set; }
        public Image Cabecalho { get; set; }
        public Image Rodape { get; set; }
        /// <summary>
        /// Only the Codigo of these nested objects is read or written here; it is stored as a
        /// foreign key.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();
        public ModeloFaturaCentral Modelo = new ModeloFaturaCentral();
        public IdiomaCentral Idioma = new IdiomaCentral();
        /// <summary>
        /// Column names taken from Constante.Campo. PadraoImpressora maps to the ImpressoraPadrao
        /// constant, so the property and column names differ.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string Ticket = Constante.Campo.Ticket;
            public static string TicketPequena = Constante.Campo.TicketPequena;
            public static string Ticket2 = Constante.Campo.Ticket2;
            public static string A4 = Constante.Campo.A4;
            public static string A5 = Constante.Campo.A5;
            public static string PadraoImpressora = Constante.Campo.ImpressoraPadrao;
            public static string CPU = Constante.Campo.CPU;
            public static string MotherBoard = Constante.Campo.Motherboard;
            public static string Observacao = Constante.Campo.Observacao;
            public static string CodFilial = Constante.Campo.CodFilial;
            public static string Arquivo = Constante.Campo.Arquivo;
            public static string Secundaria = Constante.Campo.Secundaria;
            public static string CodModelo = Constante.Campo.CodModelo;
            public static string Cabecalho = Constante.Campo.Cabecalho;
            public static string Rodape = Constante.Campo.Rodape;
            public static string CodIdioma = Constante.Campo.CodIdioma;
            public Campos() { }
        }
        public ConfiguracaoMaquinaCentral() { }
        /// <summary>
        /// Accepts any object and converts it with Conversor.GetNumero, so a DataRow cell or a
        /// string key can be passed straight in.
        /// </summary>
        public ConfiguracaoMaquinaCentral(Object Codigo) {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this when a row matches. When no row matches, or any exception occurs, it
        /// returns a fresh empty instance, so callers must use the return value. After a failure
        /// part-way through filling, this may be left half-filled while the returned object is
        /// empty.
        /// </summary>
        public ConfiguracaoMaquinaCentral Get() {
            try {
                // Each single quote in a hardware id is doubled so the value stays inside its SQL
                // string literal. A null id becomes an empty string, which matches only rows
                // stored with empty ids.
                string sql = "select*from configuracaoMaquina where cpu = '" + (PC.GetCPUId() ?? "").Replace("'", "''") + "' and motherboard = '" + (PC.GetMotherBoardId() ?? "").Replace("'", "''") 
                    + "' and CodEmpresa = " + Motor.Empresa.Codigo;
                var Tabela = (DataTable)Motor.Conexao.Select(sql);
                // Only the first row is read, even if several rows share the same hardware and
                // company.
                if (Tabela.Rows.Count > 0) {
                    //Usando Maquina no formato do Seguranca
                    if (Conversor.GetNumero(Tabela.Rows[0][Campos.Arquivo]) == 1) {
                        try {
                            var texto = Directorio.txt_LerTodoArquivo("Maquina");
                            var texto2 = Criptografia.decriptografar(texto, true);
                            // The text is split on '\n' and fields are taken by position: 0
                            // Ticket, 1 A4, 2 Observacao, 3 CodFilial, 5 Empresa.Codigo, 6 CPU, 7
                            // MotherBoard. Index 4 is not read. A file with fewer than 8 lines
                            // throws IndexOutOfRangeException, which the catch below handles.
                            string[] campos = texto2.Split('\n');
                            // Codigo, Secundaria, the printer integers, the model, the language
                            // and the images still come from the database row even in file mode.
                            Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.Codigo]);
                            Ticket = campos[0];
                            Secundaria = Tabela.Rows[0][Campos.Secundaria].ToString();
                            Empresa.Codigo = Conversor.GetNumero(campos[5]);
                            A4 = campos[1];
                            PadraoImpressao = Conversor.GetNumero(Tabela.Rows[0][Campos.PadraoImpressora]);
                            A5 = Conversor.GetNumero(Tabela.Rows[0][Campos.A5]);
                            TicketPequena = Conversor.GetNumero(Tabela.Rows[0][Campos.TicketPequena]);
                            Ticket2 = Conversor.GetNumero(Tabela.Rows[0][Campos.Ticket2]);
                            CodFilial = Conversor.GetNumero(campos[3]);
                            Arquivo = Conversor.GetNumero(Tabela.Rows[0][Campos.Arquivo]);
                            CPU = campos[6];
                            MotherBoard = campos[7];
                            Observacao = campos[2];
                            Modelo.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodModelo]);
                            Idioma.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodIdioma]);
                            Cabecalho = Conversor.ImageFromBytes(Tabela.Rows[0][Campos.Cabecalho]);
                            Rodape = Conversor.ImageFromBytes(Tabela.Rows[0][Campos.Rodape]);
                            return this;
                        }
                        catch (Exception er) {
                            // After showing the error, execution falls through to the row-based
                            // fill below. That fill overwrites every field, so nothing assigned
                            // from the file before the failure survives.
                            MessageBox.Show(er.Message);
                        }
                    }
                    // Row-only path: every property comes from the matched row.
                    Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.Codigo]);
                    Ticket = Tabela.Rows[0][Campos.Ticket].ToString();
                    Secundaria = Tabela.Rows[0][Campos.Secundaria].ToString();
                    // CodEmpresa is converted through ToString before GetNumero, unlike the other
                    // integer columns.
                    Empresa.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodEmpresa].ToString());
                    A4 = Tabela.Rows[0][Campos.A4].ToString();
                    PadraoImpressao = Conversor.GetNumero(Tabela.Rows[0][Campos.PadraoImpressora]);
                    A5 = Conversor.GetNumero(Tabela.Rows[0][Campos.A5]);
                    TicketPequena = Conversor.GetNumero(Tabela.Rows[0][Campos.TicketPequena]);
                    Ticket2 = Conversor.GetNumero(Tabela.Rows[0][Campos.Ticket2]);
                    CodFilial = Conversor.GetNumero(Tabela.Rows[0][Campos.CodFilial]);
                    Arquivo = Conversor.GetNumero(Tabela.Rows[0][Campos.Arquivo]);
                    CPU = Tabela.Rows[0][Campos.CPU].ToString();
                    MotherBoard = Tabela.Rows[0][Campos.MotherBoard].ToString();
                    Observacao = Tabela.Rows[0][Campos.Observacao].ToString();
                    Modelo.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodModelo]);
                    Idioma.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodIdioma]);
                    // Header and footer images are rebuilt from the byte columns by
                    // Conversor.ImageFromBytes.
                    Cabecalho = Conversor.ImageFromBytes(Tabela.Rows[0][Campos.Cabecalho]);
                    Rodape = Conversor.ImageFromBytes(Tabela.Rows[0][Campos.Rodape]);
                    return this;
                }
            }
            catch (Exception) { }
            // Reached when no row matches or the query or a conversion throws.
            return new ConfiguracaoMaquinaCentral();
        }
        /// <summary>
        /// Must stay in step with GetValores: same conditions, same order. Reference codes count
        /// only when above 0, integer settings when at least 0 (so the default 0 is written and
        /// only negatives are skipped), strings when not null or empty, and images when not null.
        /// For example, a default instance with only Ticket set yields Ticket, PadraoImpressora,
        /// A5, TicketPequena, Ticket2, CodFilial and Arquivo.
        /// </summary>
        private List<string> GetCampos()
        {
            var Campos = new List<string>();
            try
            {
                if (Empresa.Codigo > 0)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.CodEmpresa);

                }
                if (Modelo.Codigo > 0)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.CodModelo);

                }
                if (Idioma.Codigo > 0)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.CodIdioma);

                }
                if (!string.IsNullOrEmpty(Ticket))
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.Ticket);

                }
                if (!string.IsNullOrEmpty(A4))
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.A4);

                }
                if (PadraoImpressao >= 0)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.PadraoImpressora);

                }
                if (A5 >= 0)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.A5);

                }
                if (TicketPequena >= 0)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.TicketPequena);

                }
                if (Ticket2 >= 0)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.Ticket2);

                }
                if (CodFilial >= 0)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.CodFilial);

                }
                if (Arquivo >= 0)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.Arquivo);

                }
                if (!string.IsNullOrEmpty(CPU))
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.CPU);

                }
                if (!string.IsNullOrEmpty(MotherBoard))
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.MotherBoard);

                }
                if (!string.IsNullOrEmpty(Observacao))
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.Observacao);

                }
                if (!string.IsNullOrEmpty(Secundaria))
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.Secundaria);

                }
                if (Cabecalho != null)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.Cabecalho);

                }
                if (Rodape != null)
                {
                    Campos.Add(ConfiguracaoMaquinaCentral.Campos.Rodape);

                }
            }
            catch (Exception) { }
            return Campos;
        }
        /// <summary>
        /// Produces the values matching GetCampos one for one. Images are turned into byte arrays
        /// by Conversor.ImagemParaByte for storage.
        /// </summary>
        private List<Object> GetValores()
        {
            var Valores = new List<Object>();
            try
            {
                if (Empresa.Codigo > 0)
                {
                    Valores.Add(Empresa.Codigo);

                }
                if (Modelo.Codigo > 0)
                {
                    Valores.Add(Modelo.Codigo);

                }
                if (Idioma.Codigo > 0)
                {
                    Valores.Add(Idioma.Codigo);

                }
                if (!string.IsNullOrEmpty(Ticket))
                {
                    Valores.Add(Ticket);

                }
                if (!string.IsNullOrEmpty(A4))
                {
                    Valores.Add(A4);

                }
                if (PadraoImpressao >= 0)
                {
                    Valores.Add(PadraoImpressao);

                }
                if (A5 >= 0)
                {
                    Valores.Add(A5);

                }
                if (TicketPequena >= 0)
                {
                    Valores.Add(TicketPequena);

                }
                if (Ticket2 >= 0)
                {
                    Valores.Add(Ticket2);

                }
                if (CodFilial >= 0)
                {
                    Valores.Add(CodFilial);

                }
                if (Arquivo >= 0)
                {
                    Valores.Add(Arquivo);

                }
                if (!string.IsNullOrEmpty(CPU))
                {
                    Valores.Add(CPU);

                }
                if (!string.IsNullOrEmpty(MotherBoard))
                {
                    Valores.Add(MotherBoard);

                }
                if (!string.IsNullOrEmpty(Observacao))
                {
                    Valores.Add(Observacao);

                }
                if (!string.IsNullOrEmpty(Secundaria))
                {
                    Valores.Add(Secundaria);

                }
                if (Cabecalho != null)
                {
                    Valores.Add(Conversor.ImagemParaByte(Cabecalho));
                }
                if (Rodape != null)
                {
                    Valores.Add(Conversor.ImagemParaByte(Rodape));
                }
            }
            catch (Exception) { }
            return Valores;
        }
        /// <summary>
        /// Returns the new row code, or 0 on failure. When Codigo is already positive it returns
        /// the Actualizar boolean run through Conversor.GetNumero rather than a row code.
        /// </summary>
        public int Inserir()
        {
            if (Codigo > 0)
                return Conversor.GetNumero(Actualizar());
            try
            {
                // Company and hardware ids are stamped before the lists are built, so they are
                // included in the insert and a later Get on this machine can find the row.
                Empresa.Codigo = Motor.Empresa.Codigo;
                CPU = PC.GetCPUId();
                MotherBoard = PC.GetMotherBoardId();
                // InsertGetCodigo receives the parallel lists and returns the generated key, which
                // becomes Codigo.
                var devolver = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                Codigo = Conversor.GetNumero(devolver);
            }
            catch (Exception) {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Updates the row whose key is Codigo with the current column and value lists. An
        /// exception gives false.
        /// </summary>
        public Boolean Actualizar()
        {
            Boolean Actualizou = false;
            try {
                Actualizou = Motor.Conexao.Update(Tabela
                    , GetCampos()
                    , GetValores()
                     , Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Actualizou;
        }

    }
}
