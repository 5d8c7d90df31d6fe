/*
 * Maps one row of the documents table onto a DocumentoCentral object and holds the static queries
 * and workflows built around that table. Criar opens a document in the ABERTO state after checking
 * the system clock and the seller's shift. The LancarSaidaStock variants, LancarQuarto,
 * LancarArea, ReservarQuarto and ReservarArea attach stock exits, room and area lines to
 * this.Codigo. FecharDocumento then closes the document, numbers it, stores a QR image and a
 * chained hash. Inserir and Actualizar take their columns from GetCampos and their values from
 * GetValores, and Get reloads a row and can load related objects too. Most queries are
 * concatenated strings run through Motor.Conexao, choose their SQL dialect from Definicoes.SGBD,
 * and return a default value when they throw.
 */
using SyneVo.Entidades;
using NPSolucoes;
using NPSolucoesSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SyneVo
{
    public partial class DocumentoCentral
    {
        /// <summary>
        /// Table name shared by Inserir, Actualizar, Eliminar, Get and the static queries that
        /// build their SQL from it.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Documentos;
        /// <summary>
        /// Column names for the documents table. GetCampos builds its insert and update lists from
        /// these names, and Get reads row values by them. They are mutable static strings, so a
        /// reassignment anywhere changes every later query.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Data = NPSolucoes.Constante.Campo.Data;
            public static string Hora = NPSolucoes.Constante.Campo.Hora;
            public static string CodUsuario = NPSolucoes.Constante.Campo.CodUsuario;
            public static string CodEntidade = NPSolucoes.Constante.Campo.CodEntidade;
            public static string CodTurno = NPSolucoes.Constante.Campo.CodTurno;
            public static string CodTipoDocumento = NPSolucoes.Constante.Campo.CodTipoDocumento;
            public static string Total = NPSolucoes.Constante.Campo.Total;
            public static string Estado = NPSolucoes.Constante.Campo.Estado;
            public static string NumDocumento = NPSolucoes.Constante.Campo.NumDocumento;
            public static string DataVencimento = NPSolucoes.Constante.Campo.DataVencimento;
            public static string Sigla = NPSolucoes.Constante.Campo.Sigla;
            public static string Via = NPSolucoes.Constante.Campo.Via;
            public static string Hash = NPSolucoes.Constante.Campo.Hash;
            public static string CodModulo = NPSolucoes.Constante.Campo.CodModulo;
            public static string Nome = NPSolucoes.Constante.Campo.Nome;
            public static string Morada = NPSolucoes.Constante.Campo.Morada;
            public static string PorPagar = NPSolucoes.Constante.Campo.PorPagar;
            public static string LocalEntrega = NPSolucoes.Constante.Campo.LocalEntrega;
            public static string NumeroVenda = NPSolucoes.Constante.Campo.NumeroVenda;
            public static string Ano = NPSolucoes.Constante.Campo.Ano;
            public static string Retificado = NPSolucoes.Constante.Campo.Retificado;
            public static string Facturado = NPSolucoes.Constante.Campo.Facturado;
            public static string Foto = NPSolucoes.Constante.Campo.Foto;
            public static string Observacao = NPSolucoes.Constante.Campo.Observacao;
            public static string Barra = NPSolucoes.Constante.Campo.Barra;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string ContraMoeda = NPSolucoes.Constante.Campo.ContraMoeda;
            public static string ContraValor = NPSolucoes.Constante.Campo.ContraValor;
            public static string Mesa = NPSolucoes.Constante.Campo.Mesa;
            public static string Retido = NPSolucoes.Constante.Campo.Retido;
            public static string Pendente = NPSolucoes.Constante.Campo.Pendente;
            public static string CodFilial = NPSolucoes.Constante.Campo.CodFilial;
            public static string CodCambio = NPSolucoes.Constante.Campo.CodCambio;
            public static string Referencia = NPSolucoes.Constante.Campo.Referencia;
            public static string Sincronizado = NPSolucoes.Constante.Campo.Sincronizado;
            public static string RequestID = NPSolucoes.Constante.Campo.RequestID;
            public static string Validado = NPSolucoes.Constante.Campo.Validado;          
        }
        public DocumentoCentral()
        { }
        /// <summary>
        /// Converts the given value with Conversor.GetNumero and keeps only the key. Callers follow
        /// it with Get(n) to fill the other fields, as FecharDocumento and GravarQR do.
        /// </summary>
        public DocumentoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Primary key. Zero means the row has not been stored. Inserir sets it from the generated
        /// id, Get returns an empty object when it is zero or less, and Actualizar and Eliminar
        /// target the row with this value.
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// The default DateTime means "not set": GetCampos then omits the column, so an update
        /// leaves the stored date as it is. Criar and FecharDocumento give Data and Hora the same
        /// instant.
        /// </summary>
        public DateTime Data { get; set; }

        public DateTime Hora { get; set; }
        /// <summary>
        /// The related objects are created up front so their Codigo can be assigned without a null
        /// check. Get(0) fills only their codes, and Get with ciclos above zero also loads their
        /// own fields.
        /// </summary>
        public UsuarioCentral Usuario = new UsuarioCentral();
        public EntidadeCentral Entidade = new EntidadeCentral();
        public TurnoVendedorCentral Turno = new TurnoVendedorCentral();
        public TipoDocumentoCentral TipoDocumento = new TipoDocumentoCentral();
        public EmpresaCentral Empresa = new EmpresaCentral();

        /// <summary>
        /// Set only when a document is closed. It holds the exchange currency's abbreviation, and
        /// ContraValor holds Total divided by that exchange rate. Get never reads ContraMoeda back,
        /// so after a reload it stays null and Actualizar leaves the stored column unchanged.
        /// </summary>
        public string ContraMoeda { get; set; }
        public double ContraValor { get; set; }
        /// <summary>
        /// Zero and positive totals are written. A negative value is left out of GetCampos, so the
        /// column keeps its old value.
        /// </summary>
        public double Total { get; set; }

        public string Estado { get; set; }
        public string NumDocumento { get; set; }
        /// <summary>
        /// Filled when the document is closed, as the closing date plus
        /// Motor.ConfiguracaoPostoVenda.Prazo days.
        /// </summary>
        public DateTime DataVencimento { get; set; }
        public string Sigla { get; set; }
        /// <summary>
        /// Written only when above zero, so setting Via back to 0 on a loaded document does not
        /// clear the stored value.
        /// </summary>
        public int Via { get; set; }
        public string Hash { get; set; }
        /// <summary>
        /// Its code is written only on insert, since GetCampos adds CodModulo only when Inserir is
        /// true.
        /// </summary>
        public ModuloCentral Modulo = new ModuloCentral();
        public string Nome { get; set; }
        public string Morada { get; set; }
        /// <summary>
        /// Amount still owed on the document. GravarDocumentoRecibo and
        /// GravarDocumentoReciboMultiplos subtract each receipt from it.
        /// </summary>
        public double PorPagar { get; set; }
        public string LocalEntrega { get; set; }
        /// <summary>
        /// Daily sequence for the document type, set at closing from GetNumeroVenda(int). It is
        /// written only when above zero.
        /// </summary>
        public int NumeroVenda { get; set; }

        public int Ano { get; set; }
        /// <summary>
        /// Retificado and Facturado are integer flags. The queries in this class filter on them
        /// being 0, for example documents not yet invoiced or not rectified.
        /// </summary>
        public int Retificado { get; set; }
        public int Facturado { get; set; }
        /// <summary>
        /// Foto and Barra are stored as byte arrays through Conversor.ImagemParaByte and read back
        /// through Conversor.ImageFromBytes. Barra holds the QR image built by GravarQR.
        /// </summary>
        public System.Drawing.Image Foto { get; set; }
        public string Observacao { get; set; }
        public string Referencia { get; set; }
        public System.Drawing.Image Barra { get; set; }

        public CambioCentral Cambio = new CambioCentral();

        /// <summary>
        /// Text such as "MESA 5", set by the Criar overload that takes a table number.
        /// DocumentoAberto only matches rows where this column is null.
        /// </summary>
        public string Mesa { get; set; }
        public string RequestID { get; set; }
        public double Retido { get; set; }
        public int Pendente { get; set; }
        public string Validado { get; set; }
        public int CodFilial { get; set; }
        public int Sincronizado { get; set; }

        /// <summary>
        /// Escapes a value placed inside single quotes in concatenated SQL. Null becomes an empty
        /// string, and each single quote is doubled, so O'Brien becomes O''Brien. On MySQL
        /// backslashes are doubled first, so a\b becomes a\\b.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            string retorno = valor ?? "";
            if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
            {
                retorno = retorno.Replace("\\", "\\\\");
            }
            return retorno.Replace("'", "''");
        }

        /// <summary>
        /// Strips everything except ASCII letters, digits and underscore, so the result can only be
        /// a bare column name. For example "Nome " becomes "Nome", and null becomes an empty
        /// string.
        /// </summary>
        private static string EscaparCampo(string campo)
        {
            return Regex.Replace(campo ?? "", "[^A-Za-z0-9_]", "");
        }

        //Totais
        public static int TotalProformaOrcamentoNotificacoes()
        {
            // Counts closed pro forma and quotation documents of the current company that are not
            // invoiced and not yet expired. The result is 0 when the query or a type lookup
            // throws.
            int retorno = 0;
            try
            {
                // The current-time function differs by dialect: now() on MySQL, getdate()
                // otherwise. It is spliced into the WHERE clause so the comparison runs on the
                // database clock.
                string Date = "";
                string sql = "select documentos.codigo, tipodocumento.descricao from documentos join tipodocumento on tipodocumento.codigo=documentos.codtipodocumento";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    Date = " now() ";
                }
                else
                {
                    Date = " getdate() ";
                }
                // Each type code is looked up by description through
                // TipoDocumentoCentral.GetByDescricao on every call, so a missing type throws here
                // and the method returns 0.
                sql += " where facturado=0 and datavencimento>=" + Date + " and documentos.estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo + " AND (documentos.CodTipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.PROFORMA).Codigo + " or documentos.codtipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.ORCAMENTO).Codigo + ")";
                retorno = ((DataTable)Motor.Conexao.Select(sql)).Rows.Count;
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Opens a new document in the ABERTO state and stores it at once. Every failed check shows
        /// a message and returns a fresh object whose Codigo is 0, so callers must check Codigo
        /// before posting lines to it.
        /// </summary>
        public static DocumentoCentral Criar(int CodOperacao, int CodEntidade)
        {
            // The exchange row for the configured financial currency is loaded with Get(1) before
            // the try block, so a failure here reaches the caller instead of the message below.
            CambioCentral cambio = new CambioCentral(CambioCentral.GetCodigoCambioMoeda(Motor.ConfiguracaoFinanceira.Moeda.Codigo)).Get(1);
            TipoDocumentoCentral tpd = new TipoDocumentoCentral(CodOperacao).Get();
            DocumentoCentral retorno = new DocumentoCentral();

            try
            {
                // Refuses to open the document when the type has no series while both the type (Fe
                // equal to 1) and the company require electronic invoicing. The series is needed
                // later, when FecharDocumento builds NumDocumento.
                if (string.IsNullOrEmpty(TipoDocumentoCentral.GetByDescricao(tpd.Descricao).Serie) && TipoDocumentoCentral.GetByDescricao(tpd.Descricao).Fe == 1 && Conversor.GetBooleano(Motor.Empresa.Fe))
                {
                    MessageBox.Show("Deve solicitar um número de série para este tipo de documento", tpd.Descricao);
                    return new DocumentoCentral();
                }
                // Reads the Hora of the newest document by highest codigo. If it is later than the
                // current time, the clock has gone back and the document is refused, which keeps
                // document times in order for numbering and hash chaining.
                string sql = "SELECT hora FROM documentos order by codigo desc limit 1";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    sql = "SELECT top(1) hora FROM documentos order by codigo desc";
                }
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                DateTime data = Motor.getDataActual();

                if (dt.Rows.Count > 0 && Conversor.GetDateTime(dt.Rows[0][0]) > data)
                {
                    MessageBox.Show("Verifique a data do sistema", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return new DocumentoCentral();
                }
                // VerificarTurno also rewrites Motor.CodigoTurnoAberto from the matching row, so
                // the shift code assigned below comes from that lookup.
                if (!VerificarTurno())
                {
                    MessageBox.Show("Turno não encontrado por favor reinicie o sistema", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return new DocumentoCentral();
                }
                // Only entity codes above 3 trigger a customer lookup. For lower codes
                // Motor.Carrega.NomeCliente keeps whatever was stored there last, and that value
                // becomes the document's Nome.
                if (CodEntidade > 3)
                {
                    EntidadeCentral cli = new EntidadeCentral(CodEntidade).Get(0);
                    if (cli.Codigo > 0)
                    {
                        Motor.Carrega.NomeCliente = cli.Nome;
                    }
                }
                retorno.TipoDocumento.Codigo = CodOperacao;
                retorno.Usuario.Codigo = Motor.Utilizador.Codigo;
                retorno.Estado = NPSolucoes.Constante.Estado.Aberto;

                retorno.Turno.Codigo = Motor.CodigoTurnoAberto;
                retorno.Data = data;
                retorno.Hora = data;
                retorno.Entidade.Codigo = CodEntidade;
                retorno.Nome = Motor.Carrega.NomeCliente;
                retorno.Empresa.Codigo = Motor.Empresa.Codigo;
                // Zero values are set on purpose. GetCampos writes numeric fields that are zero or
                // above, so these columns are stored as 0 rather than left out. Via = 0 is the
                // exception, because Via is written only when above zero.
                retorno.Total = 0;
                retorno.Modulo.Codigo = Motor.Modulo;
                retorno.Cambio.Codigo = cambio.Codigo;
                retorno.PorPagar = 0;
                retorno.Sigla = Motor.Moeda;
                retorno.Retificado = 0;
                retorno.Facturado = 0;
                retorno.Retido = 0;
                retorno.Via = 0;
                retorno.Sincronizado = 0;
                // The result of Inserir is not checked. When the insert fails, Codigo stays 0 and
                // the object is still returned.
                retorno.Inserir();


            }
            catch (Exception ex)
            {
                // On an exception the partly filled object is returned, possibly with Codigo 0,
                // after the message is shown.
                MessageBox.Show("Erro a criar Documento \n\n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Sum of Total over closed documents of the current company whose type is CREDITO on the
        /// financial side. It returns 0 when the query throws.
        /// </summary>
        public static double GetTotalReceita()
        {
            double retorno = 0;
            try
            {
                string sql = "select SUM(Total) as total from Documentos join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento where Documentos.Estado like 'FECHADO' AND TipoDocumento.Financeiro like 'CREDITO' and documentos.CodEmpresa=" + Motor.Empresa.Codigo;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Same sum as GetTotalReceita, but over document types marked DEBITO.
        /// </summary>
        public static double GetTotalCusto()
        {
            double retorno = 0;
            try
            {
                string sql = "select SUM(Total) as total from Documentos join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento where Documentos.Estado like 'FECHADO' AND TipoDocumento.Financeiro like 'DEBITO' and documentos.CodEmpresa=" + Motor.Empresa.Codigo;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Confirms that Motor.CodigoTurnoAberto names an ABERTO shift of the current user. When it
        /// does, the first column of the matched row is written back to Motor.CodigoTurnoAberto and
        /// the method returns true. No row or any error gives false.
        /// </summary>
        public static bool VerificarTurno()
        {
            bool retorno = false;
            try
            {
                string selectTurno = string.Format("select * from TurnoVendedor where codusuario={0} and codigo={1} and estado like 'ABERTO'", Motor.UtilizadorCodigo, Motor.CodigoTurnoAberto);
                DataTable dtTurno = (DataTable)Motor.Conexao.Select(selectTurno);
                if (dtTurno.Rows.Count > 0)
                {
                    Motor.CodigoTurnoAberto = Conversor.GetNumero(dtTurno.Rows[0][0]);
                    retorno = true;
                }
            }
            catch
            {
            }
            return retorno;
        }
        /// <summary>
        /// Same flow as the two-argument Criar, without the series check. It also labels the
        /// document with a table number, so for NumeroMesa 5 Mesa becomes "MESA 5".
        /// </summary>
        public static DocumentoCentral Criar(int CodOperacao, int CodEntidade, int NumeroMesa)
        {
            CambioCentral cambio = new CambioCentral(CambioCentral.GetCodigoCambioMoeda(Motor.ConfiguracaoFinanceira.Moeda.Codigo)).Get(1);

            DocumentoCentral retorno = new DocumentoCentral();
            try
            {
                string sql = "SELECT hora FROM documentos order by codigo desc limit 1";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    sql = "SELECT top(1) hora FROM documentos order by codigo desc";
                }
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                DateTime data = Motor.getDataActual();

                if (dt.Rows.Count > 0 && Conversor.GetDateTime(dt.Rows[0][0]) > data)
                {
                    MessageBox.Show("Verifique a data do sistema", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return new DocumentoCentral();
                }
                if (!VerificarTurno())
                {
                    MessageBox.Show("Turno não encontrado por favor reinicie o sistema", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return new DocumentoCentral();
                }
                if (CodEntidade > 3)
                {
                    EntidadeCentral cli = new EntidadeCentral(CodEntidade).Get(0);
                    if (cli.Codigo > 0)
                    {
                        Motor.Carrega.NomeCliente = cli.Nome;
                    }
                }
                retorno.TipoDocumento.Codigo = CodOperacao;
                retorno.Usuario.Codigo = Motor.Utilizador.Codigo;
                retorno.Estado = NPSolucoes.Constante.Estado.Aberto;

                retorno.Turno.Codigo = Motor.CodigoTurnoAberto;
                retorno.Data = data;
                retorno.Hora = data;
                retorno.Entidade.Codigo = CodEntidade;
                retorno.Nome = Motor.Carrega.NomeCliente;
                retorno.Empresa.Codigo = Motor.Empresa.Codigo;
                retorno.Total = 0;
                retorno.Modulo.Codigo = Motor.Modulo;
                retorno.Cambio.Codigo = cambio.Codigo;
                retorno.PorPagar = 0;
                retorno.Sigla = Motor.Moeda;
                retorno.Retificado = 0;
                retorno.Facturado = 0;
                retorno.Retido = 0;
                retorno.Via = 0;
                retorno.Sincronizado = 0;
                // Because Mesa is set, DocumentoAberto never finds this document, since that query
                // requires mesa to be null.
                retorno.Mesa = "MESA " + NumeroMesa;
                retorno.Inserir();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro a criar Documento \n\n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Opens a document using the given exchange code instead of the configured currency. It
        /// skips the series check and the customer-name lookup, so Nome stays null and is not
        /// written on insert. Via keeps its default of 0.
        /// </summary>
        public static DocumentoCentral Criar(int CodOperacao, int CodEntidade, int CodCambio, bool ProformaFatura)
        {
            // The exchange row is loaded before the try block, so a failing CodCambio lookup
            // reaches the caller.
            CambioCentral cambio = new CambioCentral(CodCambio).Get(1);
            DocumentoCentral retorno = new DocumentoCentral();
            try
            {
                string sql = "SELECT hora FROM documentos order by codigo desc limit 1";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    sql = "SELECT top(1) hora FROM documentos order by codigo desc";
                }
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                DateTime data = Motor.getDataActual();

                if (dt.Rows.Count > 0 && Conversor.GetDateTime(dt.Rows[0][0]) > data)
                {
                    MessageBox.Show("Verifique a data do sistema", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return new DocumentoCentral();
                }
                if (!VerificarTurno())
                {
                    MessageBox.Show("Turno não encontrado por favor reinicie o sistema", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return new DocumentoCentral();
                }
                retorno.TipoDocumento.Codigo = CodOperacao;
                retorno.Usuario.Codigo = Motor.Utilizador.Codigo;
                retorno.Estado = NPSolucoes.Constante.Estado.Aberto;
                retorno.Turno.Codigo = Motor.CodigoTurnoAberto;
                retorno.Data = data;
                retorno.Hora = data;
                retorno.Entidade.Codigo = CodEntidade;
                retorno.Empresa.Codigo = Motor.Empresa.Codigo;
                retorno.Total = 0;
                retorno.Modulo.Codigo = Motor.Modulo;
                retorno.Cambio.Codigo = cambio.Codigo;
                retorno.PorPagar = 0;
                retorno.Sigla = Motor.Moeda;
                retorno.Retificado = 0;
                retorno.Facturado = 0;
                retorno.Retido = 0;
                retorno.Sincronizado = 0;
                retorno.Inserir();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro a criar Documento \n\n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Closes an open document: it sets the final total and dates, gives it a sequential
        /// number, saves it, then stores the QR image and the chained hash. The order matters. The
        /// hash must be computed from the saved and reloaded NumDocumento, Data and Hora, so it can
        /// only run after Actualizar has succeeded. It returns false when saving the document or
        /// its hash fails, or when any step throws.
        /// </summary>
        public static bool FecharDocumento(int NumeroDocumento, double Total, string Morada, string Observacao)
        {
            try
            {
                BarcodeLib.Barcode b = new BarcodeLib.Barcode();
                // The same row is loaded twice. Factura uses Get(2) so its Cambio, TipoDocumento
                // and their own related objects are filled. Documento uses Get(0) and is the copy
                // that gets changed and saved.
                DocumentoCentral Factura = new DocumentoCentral(NumeroDocumento).Get(2);
                DocumentoCentral Documento = new DocumentoCentral(NumeroDocumento).Get(0);

                double Retido = 0;
                // The retention amount is taken from the document's service lines only when
                // informative retention is configured above zero. Otherwise Retido is stored as 0.
                if (Motor.ConfiguracaoFinanceira.RetencaoInformativa > 0)
                {
                    Retido = GetTotalRetencao(NumeroDocumento);
                }

                // Exchange rates of zero or below fall back to 1, so ContraValor then equals
                // Total. For example, Total 11000 at rate 550 gives ContraValor 20.
                double CambioCambial = 1;
                if (Factura.Cambio.Cambio > 0)
                {
                    CambioCambial = Factura.Cambio.Cambio;
                }
                double ContraValorAlterado = Total / CambioCambial;
                Documento.Total = Total;
                Documento.Estado = NPSolucoes.Constante.Estado.Fechado;
                Documento.Data = Motor.getDataActual();
                Documento.Hora = Motor.getDataActual();
                // Due date is the current time plus the configured term in days, so a Prazo of 30
                // puts it thirty days after closing.
                Documento.DataVencimento = Motor.getDataActual().AddDays(Motor.ConfiguracaoPostoVenda.Prazo);
                Documento.Via = 0;
                // GetNumeroVenda counts only closed documents of this type dated today. This
                // document is still open at this point, so it is not counted, and the first close
                // of the day gets 1.
                Documento.NumeroVenda = GetNumeroVenda(Factura.TipoDocumento.Codigo);
                Documento.Nome = Factura.Nome;
                Documento.Morada = Morada;
                Documento.LocalEntrega = " Os bens/serviços foram colocados a disposição do adquirente na data "
              + Conversor.GetFormatoDataDocumentos(Documento.Data) + "  e local do documento";

                Documento.Ano = Motor.getDataActual().Year;
                Documento.Observacao = Observacao;
                Documento.ContraMoeda = Factura.Cambio.Moeda.Abreviatura;
                Documento.ContraValor = Conversor.GetDouble(ContraValorAlterado);
                Documento.Retido = Retido;
                Documento.Pendente = 0;
                Documento.CodFilial = Motor.ConfiguracaoMaquina.CodFilial;
                // When the type has no series stored, a fallback series is built from the type's
                // abbreviation followed by a fixed suffix.
                string Serie = new TipoDocumentoCentral(Factura.TipoDocumento.Codigo).Get().Serie;
                if (string.IsNullOrEmpty(Serie))
                {
                    Serie = Factura.TipoDocumento.Abreviatura + "6325S2T";
                }
                // NumDocumento has the form "abbreviation series/number". For example,
                // abbreviation FT, series A1 and next number 12 give "FT A1/12", built by
                // NumeroOrdemDocumento.
                Documento.NumDocumento = NumeroOrdemDocumento(NumeroDocumentoEmpresaCentral.GetProximoDocumento(Factura.TipoDocumento, Documento.Ano), new TipoDocumentoCentral(Factura.TipoDocumento.Codigo).Get().Abreviatura, Serie);

                if (Documento.Actualizar())
                {
                    // Reloaded with Get(1) so the hash below uses the values as stored, and
                    // TipoDocumento and the other related objects carry their loaded fields.
                    Documento = new DocumentoCentral(NumeroDocumento).Get(1);
                    // GravarQR reloads and saves the row itself, so assigning Barra here only
                    // keeps the image on this in-memory copy.
                    Documento.Barra = GravarQR(Documento.Codigo);

                    // The previous hash is taken from the newest closed document of the same type
                    // and company, from this year, with a lower codigo. Each hash therefore
                    // depends on the one before it, and the first document of the year gets an
                    // empty previous hash.
                    string hashUltramo = GetUltimoHash(Documento.TipoDocumento.Codigo, Documento.Codigo);
                    // The company's Fe flag chooses between the electronic-invoicing hash and the
                    // standard hash. Both take the same date, time, number, total and previous
                    // hash.
                    if (Conversor.GetBooleano(Motor.Empresa.Fe))
                    {
                        Documento.Hash = InvoiceF.CriarHashFaturacaoElectronica(Conversor.FormatoData(Documento.Data), SaftMotor.FormatData(Documento.Hora), Documento.NumDocumento, Documento.Total, hashUltramo);
                    }
                    else
                    {
                        Documento.Hash = InvoiceF.CriarHash(Conversor.FormatoData(Documento.Data), SaftMotor.FormatData(Documento.Hora), Documento.NumDocumento, Documento.Total, hashUltramo);
                    }

                    return GravarHash(Documento.Codigo, Documento.Hash);
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        public static Image GravarQR(int CodDocumento)
        {
            try
            {
                // Reads the stored NumDocumento, so this must run after the document has been
                // numbered and saved. A null NumDocumento throws at the Replace below, and the
                // catch then shows an error and returns null.
                DocumentoCentral doc = new DocumentoCentral(CodDocumento).Get(0);

                string empNif = Motor.Empresa.Nif;
                string numDocumento = doc.NumDocumento;
                // The document parameter has its spaces encoded as %20.
                string numDocumentoEscapado = numDocumento.Replace(" ", "%20");
                string baseURL = "https://quiosqueagt.minfin.gov.ao/facturacao-eletronica/consultar-fe";

                // The emissor and document parameters follow the base address after one "?".
                string URLQRCode = baseURL;
                string dadosQR = URLQRCode + "?emissor=" + empNif + "&document=" + numDocumentoEscapado;

                // Builds the QR bitmap. That method rethrows on failure, so the catch below shows
                // a second message and null is returned.
                Bitmap qrbitmap = GerarQRCodeComLogoAsync(dadosQR);

                if (qrbitmap != null)
                {                    
                    // The row is loaded again and only Barra is changed before Actualizar. Get
                    // never sets Hash or ContraMoeda and GetCampos never writes Hash, so the
                    // update leaves the hash column alone. Fields that are empty or defaults are
                    // also left out.
                    DocumentoCentral atualizar = new DocumentoCentral(CodDocumento).Get(0);
                    atualizar.Barra = qrbitmap;
                    atualizar.Actualizar();
                }

                return qrbitmap;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }
        /// <summary>
        /// Builds the QR image with a logo in the centre and returns it at once.
        /// </summary>
        private static Bitmap GerarQRCodeComLogoAsync(string dadosQR)
        {
            try
            {
                NPSolucoesSGBD.NPCripto cripto = new NPSolucoesSGBD.NPCripto();
                System.Drawing.Image logoOriginal = cripto.PicAGT.Image;

                // All four resources, the logo image included, are disposed when the block ends.
                // The bitmap that is returned is a new copy made inside the block, so it is still
                // usable afterwards.
                using (logoOriginal)
                using (var qrGenerator = new QRCoder.QRCodeGenerator())
                using (var qrCodeData = qrGenerator.CreateQrCode(dadosQR, QRCoder.QRCodeGenerator.ECCLevel.M, true))
                using (var qrCode = new QRCoder.QRCode(qrCodeData))
                {
                    // QRCoder's arguments here are 11 pixels per module, black on white, the logo
                    // at 19 percent of the image width, a 1-pixel border around the logo, and the
                    // quiet zone drawn.
                    Bitmap qrWithLogo = qrCode.GetGraphic(11, Color.Black, Color.White, (Bitmap)logoOriginal, 19, 1, true);
                    // The image is rescaled to a fixed 350 by 350 pixels whatever the QR version,
                    // so denser codes get smaller modules.
                    Bitmap finalBitmap = new Bitmap(qrWithLogo, new Size(350, 350));
                    return finalBitmap;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao gerar QR Code: " + ex.Message);
                // The error is both shown and rethrown with the original as its inner exception,
                // so the caller's catch decides what to return.
                throw new Exception("Falha ao gerar QR Code: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Left-pads the given code with zeros to at least eight characters and puts the current
        /// four-digit year in front. For "123" the result is the year followed by "00000123". Codes
        /// longer than eight characters are kept whole.
        /// </summary>
        public static string CodBarraFactura(string CodDocumento)
        {
            string codigo = CodDocumento;
            try
            {
                // A null code makes Length throw inside the try, so the result is just the year
                // followed by the still-null code, which adds nothing.
                while (codigo.Length < 8)
                {
                    codigo = "0" + codigo;
                }
            }
            catch (Exception)
            {
            }
            return Motor.getDataActual().Year.ToString() + codigo;
        }

        public static string GetUltimoHash(object CodTipoDocumento, int CodDocumento)
        {
            try
            {
                // The year's bounds are built as dd/MM/yyyy strings and converted by
                // Motor.GetDataMysql. Using the current year means the chain restarts every
                // calendar year.
                string DataInicio = "01/01/" + Motor.getDataActual().Year.ToString();
                string DataTermino = "31/12/" + Motor.getDataActual().Year.ToString();

                string sql = "select Hash from documentos where Codtipodocumento = " + CodTipoDocumento + " and codigo< " + CodDocumento.ToString() + " and codEmpresa=" + Motor.Empresa.Codigo + " and estado like 'FECHADO' and data between '" + Motor.GetDataMysql(DataInicio) + "' and '" + Motor.GetDataMysql(DataTermino) + "' order by codigo desc limit 1 ";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    // The same query in SQL Server syntax: TOP(1) replaces LIMIT 1 and the filters
                    // are the same.
                    sql = "select top(1) Hash from documentos where Codtipodocumento = " + CodTipoDocumento + " and codigo< " + CodDocumento.ToString() + " and codEmpresa=" + Motor.Empresa.Codigo + " and estado like 'FECHADO' and data between '" + Motor.GetDataMysql(DataInicio) + "' and '" + Motor.GetDataMysql(DataTermino) + "' order by codigo desc";
                }

                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    // The value is read by the Hash column name. When there is no earlier
                    // document, or the query fails, an empty string is returned instead.
                    return dt.Rows[0][DocumentoCentral.Campos.Hash].ToString();
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Returns the abbreviation, a space, the series, a slash and the number, for example "FR
        /// B2/7". If the branch lookup throws, the result is an empty string.
        /// </summary>
        public static string NumeroOrdemDocumento(object numero, string Abre, string Serie)
        {
            try
            {
                string Identificador = Motor.Empresa.Identificador;
                FilialCentral filial = new FilialCentral(Motor.ConfiguracaoMaquina.CodFilial).Get(0);
                if (filial.Codigo > 0)
                {
                    Identificador = filial.Identificador;
                }
                return Abre + " " + Serie + "/" + numero;
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static DataTable RetornoNumeroDocumento(string Numero)
        {
            DataTable retorno = new DataTable();
            try
            {
                // NumDocumento is matched with LIKE, so % or _ in the input still act as wildcards
                // after escaping. The result is limited to the current company and the machine's
                // branch.
                string sql = "select*from " + Tabela + " where " + DocumentoCentral.Campos.NumDocumento + " like '" + EscaparTexto(Numero) + "' and codEmpresa=" + Motor.Empresa.Codigo + " and CodFilial=" + Motor.ConfiguracaoMaquina.CodFilial;
                retorno = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Returns one more than the number of closed documents of the type dated today for the
        /// company. For example, four closed today gives 5. Any failure returns 1.
        /// </summary>
        public static int GetNumeroVenda(int CodTipoDocumento)
        {
            int retorno = 1;
            try
            {
                string sql = "select count(*) as Numero from " + Tabela + " where " + DocumentoCentral.Campos.CodTipoDocumento + " =" + CodTipoDocumento + " and codEmpresa=" + Motor.Empresa.Codigo + " and " + DocumentoCentral.Campos.Data + " ='" + Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()) + "' and " + DocumentoCentral.Campos.Estado + " like '" + NPSolucoes.Constante.Estado.Fechado + "'";
                // Rows[0] always exists because a COUNT without GROUP BY returns one row.
                retorno = Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]) + 1;

            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Inserts using the column and value lists from GetCampos(true) and GetValores(true) and
        /// stores the generated key in Codigo. It returns true only when that key is above zero,
        /// and false on any exception.
        /// </summary>
        public bool Inserir()
        {
            try
            {
                string id = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(true), GetValores(true));
                Codigo = Conversor.GetNumero(id);
                if (Codigo > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Updates the row whose key is Codigo using only the fields GetCampos(false) selects.
        /// Empty strings, default dates, zero codes, negative amounts and CodModulo are left as
        /// stored.
        /// </summary>
        public bool Actualizar()
        {
            try
            {
                return Motor.Conexao.Update(Tabela, GetCampos(false), GetValores(false), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes only the document row. Lines, payments and receipts that refer to it are not
        /// touched here.
        /// </summary>
        public bool Eliminar()
        {
            try
            {
                return Motor.Conexao.Delete(Tabela, DocumentoCentral.Campos.Codigo + "=" + Codigo);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Picks which columns to write from which fields hold a value: dates that are not the
        /// default, codes and Via above zero, non-empty strings, non-null images, and amounts and
        /// flags at zero or above. This list must stay in the same order and under the same
        /// conditions as GetValores, or values land in the wrong columns. Hash has no entry, so
        /// only GravarHash stores it.
        /// </summary>
        IList<string> GetCampos(bool Inserir)
        {
            List<string> retorno = new List<string>();
            try
            {
                #region Campos
                if (Data != new DateTime())
                {
                    retorno.Add(DocumentoCentral.Campos.Data);
                }
                if (Hora != new DateTime())
                {
                    retorno.Add(DocumentoCentral.Campos.Hora);
                }
                if (Usuario.Codigo > 0)
                {
                    retorno.Add(DocumentoCentral.Campos.CodUsuario);
                }
                if (Entidade.Codigo > 0)
                {
                    retorno.Add(DocumentoCentral.Campos.CodEntidade);
                }
                if (Turno.Codigo > 0)
                {
                    retorno.Add(DocumentoCentral.Campos.CodTurno);
                }
                if (TipoDocumento.Codigo > 0)
                {
                    retorno.Add(DocumentoCentral.Campos.CodTipoDocumento);
                }
                if (Empresa.Codigo > 0)
                {
                    retorno.Add(DocumentoCentral.Campos.CodEmpresa);
                }
                // Zero passes this test, so a new document stores Total 0. Only negative totals
                // are skipped.
                if (Total >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.Total);
                }
                if (!string.IsNullOrEmpty(Estado))
                {
                    retorno.Add(DocumentoCentral.Campos.Estado);
                }
                if (!string.IsNullOrEmpty(NumDocumento))
                {
                    retorno.Add(DocumentoCentral.Campos.NumDocumento);
                }
                if (DataVencimento != new DateTime())
                {
                    retorno.Add(DocumentoCentral.Campos.DataVencimento);
                }
                if (!string.IsNullOrEmpty(Sigla))
                {
                    retorno.Add(DocumentoCentral.Campos.Sigla);
                }
                if (Via > 0)
                {
                    retorno.Add(DocumentoCentral.Campos.Via);
                }
                // CodModulo is included only on insert, so an update never changes a document's
                // module.
                if (Inserir)
                {
                    retorno.Add(DocumentoCentral.Campos.CodModulo);
                }
                if (!string.IsNullOrEmpty(Nome))
                {
                    retorno.Add(DocumentoCentral.Campos.Nome);
                }
                if (!string.IsNullOrEmpty(Morada))
                {
                    retorno.Add(DocumentoCentral.Campos.Morada);
                }
                if (PorPagar >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.PorPagar);
                }
                if (!string.IsNullOrEmpty(LocalEntrega))
                {
                    retorno.Add(DocumentoCentral.Campos.LocalEntrega);
                }
                if (NumeroVenda > 0)
                {
                    retorno.Add(DocumentoCentral.Campos.NumeroVenda);
                }
                if (Ano >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.Ano);
                }
                if (Retificado >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.Retificado);
                }
                if (Facturado >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.Facturado);
                }
                if (Foto != null)
                {
                    retorno.Add(DocumentoCentral.Campos.Foto);
                }
                if (!string.IsNullOrEmpty(Observacao))
                {
                    retorno.Add(DocumentoCentral.Campos.Observacao);
                }
                if (!string.IsNullOrEmpty(Referencia))
                {
                    retorno.Add(DocumentoCentral.Campos.Referencia);
                }
                if (Barra != null)
                {
                    retorno.Add(DocumentoCentral.Campos.Barra);
                }
                if (!string.IsNullOrEmpty(ContraMoeda))
                {
                    retorno.Add(DocumentoCentral.Campos.ContraMoeda);
                }
                if (ContraValor >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.ContraValor);
                }
                if (Retido >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.Retido);
                }
                if (!string.IsNullOrEmpty(Mesa))
                {
                    retorno.Add(DocumentoCentral.Campos.Mesa);
                }
                if (!string.IsNullOrEmpty(RequestID))
                {
                    retorno.Add(DocumentoCentral.Campos.RequestID);
                }
                if (Pendente >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.Pendente);
                }
                if (CodFilial >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.CodFilial);
                }
                if (Sincronizado >= 0)
                {
                    retorno.Add(DocumentoCentral.Campos.Sincronizado);
                }
                if (Cambio.Codigo > 0)
                {
                    retorno.Add(DocumentoCentral.Campos.CodCambio);
                }
                if (!string.IsNullOrEmpty(Validado))
                {
                    retorno.Add(DocumentoCentral.Campos.Validado);
                }
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show("erro em getcampos DocumentoCentral.\n" + ex.Message);

            }

            return retorno;
        }

        /// <summary>
        /// Builds the values in the same order and under the same conditions as GetCampos. Images
        /// are converted to bytes here, while the related objects contribute only their Codigo.
        /// </summary>
        IList<object> GetValores(bool Inserir)
        {
            List<object> retorno = new List<object>();
            try
            {
                #region Campos
                if (Data != new DateTime())
                {
                    retorno.Add(Data);
                }
                if (Hora != new DateTime())
                {
                    retorno.Add(Hora);
                }
                if (Usuario.Codigo > 0)
                {
                    retorno.Add(Usuario.Codigo);
                }
                if (Entidade.Codigo > 0)
                {
                    retorno.Add(Entidade.Codigo);
                }
                if (Turno.Codigo > 0)
                {
                    retorno.Add(Turno.Codigo);
                }
                if (TipoDocumento.Codigo > 0)
                {
                    retorno.Add(TipoDocumento.Codigo);
                }
                if (Empresa.Codigo > 0)
                {
                    retorno.Add(Empresa.Codigo);
                }
                if (Total >= 0)
                {
                    retorno.Add(Total);
                }
                if (!string.IsNullOrEmpty(Estado))
                {
                    retorno.Add(Estado);
                }
                if (!string.IsNullOrEmpty(NumDocumento))
                {
                    retorno.Add(NumDocumento);
                }
                if (DataVencimento != new DateTime())
                {
                    retorno.Add(DataVencimento);
                }
                if (!string.IsNullOrEmpty(Sigla))
                {
                    retorno.Add(Sigla);
                }
                if (Via > 0)
                {
                    retorno.Add(Via);
                }
                if (Inserir)
                {
                    retorno.Add(Modulo.Codigo);
                }
                if (!string.IsNullOrEmpty(Nome))
                {
                    retorno.Add(Nome);
                }
                if (!string.IsNullOrEmpty(Morada))
                {
                    retorno.Add(Morada);
                }
                if (PorPagar >= 0)
                {
                    retorno.Add(PorPagar);
                }
                if (!string.IsNullOrEmpty(LocalEntrega))
                {
                    retorno.Add(LocalEntrega);
                }
                if (NumeroVenda > 0)
                {
                    retorno.Add(NumeroVenda);
                }
                if (Ano >= 0)
                {
                    retorno.Add(Ano);
                }
                if (Retificado >= 0)
                {
                    retorno.Add(Retificado);
                }
                if (Facturado >= 0)
                {
                    retorno.Add(Facturado);
                }
                if (Foto != null)
                {
                    retorno.Add(Conversor.ImagemParaByte(Foto));
                }
                if (!string.IsNullOrEmpty(Observacao))
                {
                    retorno.Add(Observacao);
                }
                if (!string.IsNullOrEmpty(Referencia))
                {
                    retorno.Add(Referencia);
                }
                if (Barra != null)
                {
                    retorno.Add(Conversor.ImagemParaByte(Barra));
                }
                if (!string.IsNullOrEmpty(ContraMoeda))
                {
                    retorno.Add(ContraMoeda);
                }
                if (ContraValor >= 0)
                {
                    retorno.Add(ContraValor);
                }
                if (Retido >= 0)
                {
                    retorno.Add(Retido);
                }
                if (!string.IsNullOrEmpty(Mesa))
                {
                    retorno.Add(Mesa);
                }
                if (!string.IsNullOrEmpty(RequestID))
                {
                    retorno.Add(RequestID);
                }
                if (Pendente >= 0)
                {
                    retorno.Add(Pendente);
                }
                if (CodFilial >= 0)
                {
                    retorno.Add(CodFilial);
                }
                if (Sincronizado >= 0)
                {
                    retorno.Add(Sincronizado);
                }
                if (Cambio.Codigo > 0)
                {
                    retorno.Add(Cambio.Codigo);
                }
                if (!string.IsNullOrEmpty(Validado))
                {
                    retorno.Add(Validado);
                }
                #endregion
            }
            catch (Exception ex)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Loads the row for Codigo into this object and returns this. ciclos controls depth: 0
        /// fills the related objects with codes only, while 1 also calls Get on each of them with
        /// depth 0, and so on. It returns an empty object when Codigo is zero or less or no row
        /// matches, and null when anything throws.
        /// </summary>
        public DocumentoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                {
                    return new DocumentoCentral();
                }
                string campoCodigo = DocumentoCentral.Campos.Codigo + " = " + Codigo.ToString();
                // Looks the row up through Motor.BuscarTabela_com_Criterio with a "codigo = n"
                // filter, so at most one row is expected and only the first is read.
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, campoCodigo);
                if (dt.Rows.Count > 0)
                {
                    Entidade.Codigo = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.CodEntidade]);
                    TipoDocumento.Codigo = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.CodTipoDocumento]);
                    Empresa.Codigo = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.CodEmpresa]);
                    Turno.Codigo = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.CodTurno]);
                    Usuario.Codigo = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.CodUsuario]);

                    Data = Conversor.GetDateTime(dt.Rows[0][DocumentoCentral.Campos.Data]);
                    DataVencimento = Conversor.GetDateTime(dt.Rows[0][DocumentoCentral.Campos.DataVencimento]);
                    Estado = dt.Rows[0][DocumentoCentral.Campos.Estado].ToString();
                    // Hora is converted to text and parsed again, while Data is converted straight
                    // from the cell.
                    Hora = Conversor.GetDateTime(dt.Rows[0][DocumentoCentral.Campos.Hora].ToString());
                    NumDocumento = dt.Rows[0][DocumentoCentral.Campos.NumDocumento].ToString();
                    Sigla = dt.Rows[0][DocumentoCentral.Campos.Sigla].ToString();
                    Total = Conversor.GetDouble(dt.Rows[0][DocumentoCentral.Campos.Total]);
                    Retido = Conversor.GetDouble(dt.Rows[0][DocumentoCentral.Campos.Retido]);
                    Via = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.Via]);
                    Hash = dt.Rows[0][DocumentoCentral.Campos.Hash].ToString();
                    Modulo.Codigo = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.CodModulo]);
                    Nome = dt.Rows[0][DocumentoCentral.Campos.Nome].ToString();
                    Morada = dt.Rows[0][DocumentoCentral.Campos.Morada].ToString();
                    PorPagar = Conversor.GetDouble(dt.Rows[0][DocumentoCentral.Campos.PorPagar]);
                    LocalEntrega = dt.Rows[0][DocumentoCentral.Campos.LocalEntrega].ToString();
                    NumeroVenda = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.NumeroVenda]);
                    Ano = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.Ano]);
                    Retificado = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.Retificado]);
                    Facturado = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.Facturado]);
                    CodFilial = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.CodFilial]);
                    Sincronizado = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.Sincronizado]);
                    Pendente = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.Pendente]);

                    Foto = Conversor.ImageFromBytes(dt.Rows[0][DocumentoCentral.Campos.Foto]);
                    Observacao = dt.Rows[0][DocumentoCentral.Campos.Observacao].ToString();
                    Referencia = dt.Rows[0][DocumentoCentral.Campos.Referencia].ToString();
                    Barra = Conversor.ImageFromBytes(dt.Rows[0][DocumentoCentral.Campos.Barra]);

                    ContraValor = Conversor.GetDouble(dt.Rows[0][DocumentoCentral.Campos.ContraValor]);
                    Cambio.Codigo = Conversor.GetNumero(dt.Rows[0][DocumentoCentral.Campos.CodCambio]);

                    Mesa = dt.Rows[0][DocumentoCentral.Campos.Mesa].ToString();

                    RequestID = dt.Rows[0][DocumentoCentral.Campos.RequestID].ToString();
                    Validado = dt.Rows[0][DocumentoCentral.Campos.Validado].ToString();


                    // With ciclos at zero or below, related objects keep only the codes set above.
                    if (ciclos <= 0)
                    {
                        return this;
                    }
                    if (ciclos > 0)
                    {
                        // The depth is lowered once before the cascade, so Get(2) calls
                        // Entidade.Get(1), Turno.Get(1), Usuario.Get(1) and Cambio.Get(1).
                        // TipoDocumento.Get() and Empresa.Get() take no depth argument.
                        ciclos--;
                        Entidade.Get(ciclos);
                        TipoDocumento.Get();
                        Turno.Get(ciclos);
                        Usuario.Get(ciclos);
                        Empresa.Get();
                        Cambio.Get(ciclos);
                    }

                    return this;
                }
            }
            catch (Exception)
            {
                return null;
            }
            return new DocumentoCentral();
        }


        /// <summary>
        /// Returns the key of an ABERTO document of the given type for the current user, company
        /// and module that has no Mesa, or 0 when there is none or the query fails. Only the first
        /// matching row is used.
        /// </summary>
        public static int DocumentoAberto(int CodTipoDocumento)
        {
            int Codigo = 0;
            try
            {
                string sql = "select Codigo from documentos where estado like 'ABERTO' and documentos.codtipodocumento=" + CodTipoDocumento + " and codEmpresa=" + Motor.Empresa.Codigo + " and documentos.codusuario=" + Motor.UtilizadorCodigo + " and documentos.codmodulo=" + Motor.Modulo + " and mesa is null";
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    Codigo = Conversor.GetNumero(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return Codigo;
        }
        /// <summary>
        /// Sums the quantity already posted on this document for one stock entry and unit, counting
        /// only products with Dimensao 0 and, when Pedido is true, only order lines. With no such
        /// lines Rows[0] throws and the catch returns 0.
        /// </summary>
        private double QtdadeSaida(int CodStock, int CodEntrada, int CodProdutoUnidade, bool Pedido)
        {
            double qtdade = 0;
            try
            {
                string select = "select sum(stocksaida.qtdade) as qtdade from stocksaida join stockentrada on stockentrada.codigo = stocksaida.codentrada";
                select += " join Stock on Stock.Codigo=StockEntrada.CodStock join Produtos on Produtos.Codigo=Stock.CodProduto";
                select += " where stocksaida.coddocumento = " + Codigo + " and Produtos.Dimensao=0 and stockentrada.codstock = " + CodStock + " and stockentrada.codigo=" + CodEntrada + " and stocksaida.codprodutounidade=" + CodProdutoUnidade;
                if (Pedido)
                {
                    select += " and stocksaida.pedido=1";
                }
                select += " group by stocksaida.codentrada";
                DataTable dt = (DataTable)Motor.Conexao.Select(select);
                qtdade = Conversor.GetDouble(dt.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return qtdade;
        }

        //Listagem de Documentos do Cliente
        public static int GetNumeroDocumentos(int CodEntidade)
        {
            int retorno = 0;
            try
            {
                string sql = "select count(*) from documentos join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento ";
                sql += " where codentidade = " + CodEntidade + " and documentos.codempresa=" + Motor.Empresa.Codigo + " and documentos.estado like 'FECHADO' and documentos.retificado = 0 and tipodocumento.financeiro like 'CREDITO' AND tipodocumento.stock like 'DEBITO'";
                retorno = Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Total received so far across all Recibo rows for the document, read through the column
        /// alias Total. It returns 0 on failure.
        /// </summary>
        public static double Recuperado(int CodFactura)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(recebido) as Total from recibo where coddocumento=" + CodFactura;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0]["Total"]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        //Total de desconto do Documento
        public static double GetTotalDesconto(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(Preco* Desconto*qtdade/100) as total from stocksaida where codDocumento=" + CodDocumento;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        //Total de desconto do Documento
        public static double GetTotalDescontoHoteleiro(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(Preco* Desconto*1/100) as total from atendimentoquarto where codDocumento=" + CodDocumento;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        //Total ilíquido do Documento
        public static double GetTotalIliquido(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(Preco* qtdade) as total from stocksaida where codDocumento=" + CodDocumento;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        //Total ilíquido do Documento
        public static double GetTotalIliquidoHoteleiro(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(Preco) as total from atendimentoquarto where codDocumento=" + CodDocumento;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        //Total ilíquido do Documento
        public static double GetTotalIliquidoEvento(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(Preco) as total from AtendimentoArea where codDocumento=" + CodDocumento;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        public static bool LancarSalario(int codDocumento, int CodFuncionario)
        {

            return false;
        }
        //Total de imposto do Documento
        public static double GetTotalImposto(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select * from stocksaida where codDocumento=" + CodDocumento;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    StockSaidaCentral saida = new StockSaidaCentral(Conversor.GetNumero(dt.Rows[i][StockSaidaCentral.Campos.Codigo])).Get(0);
                    retorno += (((saida.Preco - ((saida.Preco * saida.Desconto) / 100)) * saida.Taxa * saida.Qtdade) / 100) + (((saida.Preco - ((saida.Preco * saida.Desconto) / 100)) * saida.TaxaFormacao * saida.Qtdade) / 100);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Same per-line loop as GetTotalImposto, but adding only the TaxaFormacao part.
        /// </summary>
        public static double GetTotalImpostoFormacao(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select * from stocksaida where codDocumento=" + CodDocumento;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    StockSaidaCentral saida = new StockSaidaCentral(Conversor.GetNumero(dt.Rows[i][StockSaidaCentral.Campos.Codigo])).Get(0);
                    retorno += (((saida.Preco - ((saida.Preco * saida.Desconto) / 100)) * saida.TaxaFormacao * saida.Qtdade) / 100);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        //Total de imposto do Documento
        public static double GetTotalImpostoHoteleiro(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum((Preco-(Preco * Desconto /100)) * Taxa * 1/100) as Total from atendimentoquarto where codDocumento=" + CodDocumento;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        //Total de imposto do Documento
        public static double GetTotalImpostoEvento(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum((Preco-(Preco * Desconto /100)) * Taxa * 1/100) as Total from AtendimentoArea where codDocumento=" + CodDocumento;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        //Regista os detalhes de recibo
        public static double GravarDocumentoRecibo(int codDocumento, int codRecibo)
        {
            double retorno = 0;
            try
            {
                string tipo = "parcial";
                double Recuperado = DocumentoCentral.Recuperado(codDocumento);
                double Recebido = PagamentoCentral.GetValorReciboActual(codRecibo);
                retorno = Recebido;
                DocumentoCentral factura = new DocumentoCentral(codDocumento).Get(1);
                // For example, with PorPagar 10000 and 4000 received, PorPagar becomes 6000 and
                // the description says "parcial".
                factura.PorPagar = factura.PorPagar - Recebido;

                // The test is for exact equality with zero on doubles. Only a microcredit document
                // whose balance reaches exactly 0 has its operation marked LIQUIDADA.
                if (factura.PorPagar == 0 && factura.TipoDocumento.Codigo == TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.Microcredito).Codigo)
                {
                    MicroCredito.OperacaoCentral.UpdateSituacaoByDocumento(codDocumento, Motor.BuscarCodigoPelaDescricao(MicroCredito.SituacaoCentral.Tabela, NPSolucoes.Constante.Situacao.LIQUIDADA));
                }

                factura.Actualizar();

                double NotaCredito = 0;
                double Desconto = 0;
                double Imposto = 0;
                double Retido = 0;
                Imposto = DocumentoCentral.GetTotalImposto(codDocumento);
                Desconto = DocumentoCentral.GetTotalDesconto(codDocumento);
                NotaCredito = DocumentoCentral.GetNotaCredito(codDocumento);
                Retido = DocumentoCentral.GetTotalRetencao(codDocumento);
                // "total" is used only when this receipt equals the full document Total, not when
                // it merely clears the remaining balance.
                if (Recebido == factura.Total)
                {
                    tipo = "total";
                }

                string Descricao = "Recibo referente ao pagamento " + tipo + " da seguinte Factura nº " + factura.NumDocumento;
                // The local array Campos hides the nested Campos class inside this method. Its
                // order must match Valores one to one.
                string[] Campos = { "coddocumento", "CodRecibo", "descricao", "Retido", "Recuperado", "Recebido", "Total", "NotaCredito", "Desconto", "Imposto" };
                object[] Valores = { codDocumento, codRecibo, Descricao, Retido, Recuperado, Recebido, factura.Total, NotaCredito, Desconto, Imposto };
                Motor.Conexao.Insert("Recibo", Campos, Valores);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Same as GravarDocumentoRecibo, but the amount is passed in rather than read from the
        /// current receipt, and there is no microcredit check. Because tipo starts empty, a partial
        /// payment leaves a double space in the description.
        /// </summary>
        public static double GravarDocumentoReciboMultiplos(int codDocumento, int codRecibo, double Recebido)
        {
            double retorno = 0;
            try
            {
                double Recuperado = DocumentoCentral.Recuperado(codDocumento);
                string tipo = "";
                retorno = Recebido;
                DocumentoCentral factura = new DocumentoCentral(codDocumento).Get(1);
                factura.PorPagar = factura.PorPagar - Recebido;
                factura.Actualizar();

                double NotaCredito = 0;
                double Desconto = 0;
                double Imposto = 0;
                double Retido = 0;
                Imposto = DocumentoCentral.GetTotalImposto(codDocumento);
                Desconto = DocumentoCentral.GetTotalDesconto(codDocumento);
                NotaCredito = DocumentoCentral.GetNotaCredito(codDocumento);
                Retido = DocumentoCentral.GetTotalRetencao(codDocumento);
                if (Recebido == factura.Total)
                {
                    tipo = "total";
                }

                string Descricao = "Recibo referente ao pagamento " + tipo + " da seguinte Factura nº " + factura.NumDocumento;
                string[] Campos = { "coddocumento", "CodRecibo", "descricao", "Retido", "Recuperado", "Recebido", "Total", "NotaCredito", "Desconto", "Imposto" };
                object[] Valores = { codDocumento, codRecibo, Descricao, Retido, Recuperado, Recebido, factura.Total, NotaCredito, Desconto, Imposto };
                Motor.Conexao.Insert("Recibo", Campos, Valores);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Sums the Total of the credit-note documents linked to this document through
        /// documentonotacredito, joining on codnotacredito. It returns 0 on failure.
        /// </summary>
        public static double GetNotaCredito(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(documentos.total) as Total from documentonotacredito join documentos on documentos.codigo=documentonotacredito.codnotacredito\r\n" +
                    "where documentonotacredito.coddocumento=" + CodDocumento;

                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        //Adicionar Observacao
        public static void AdicionarObservacao(int CodDocumento, string Observacao)
        {
            try
            {
                DocumentoCentral doc = new DocumentoCentral(CodDocumento).Get(0);
                doc.Observacao = Observacao;
                doc.Actualizar();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the second argument in Referencia, whatever its parameter name. As with
        /// AdicionarObservacao, an empty value leaves the stored reference unchanged.
        /// </summary>
        public static void AdicionarReferencia(int CodDocumento, string Observacao)
        {
            try
            {
                DocumentoCentral doc = new DocumentoCentral(CodDocumento).Get(0);
                doc.Referencia = Observacao;
                doc.Actualizar();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The argument is compared with recibo.codrecibo, so it is a receipt code. The result has
        /// one row per document settled by that receipt, with the amounts stored for each.
        /// </summary>
        public static DataTable DetalheRecibo(int Coddocumento)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select recibo.Retido, recibo.recuperado, recibo.recebido, documentos.numdocumento, documentos.total,recibo.desconto, recibo.Imposto, recibo.NotaCredito, Documentos.NumDocumento, Documentos.Data, TipoDocumento.Descricao as Tipo from recibo";
                sql += " join documentos on documentos.codigo = recibo.coddocumento join TipoDocumento on TipoDocumento.Codigo = Documentos.CodTipoDocumento where recibo.codrecibo = " + Coddocumento;
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Deletes only the document row. Stock exit lines and stock quantities are not restored by
        /// this method.
        /// </summary>
        public static bool AnularDocumentoSaidaStock(int CodDocumento)
        {
            bool retorno = false;
            try
            {
                retorno = Motor.Conexao.Delete(Tabela, "Codigo=" + CodDocumento);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Sum of Total over the entity's closed, unrectified documents whose type is CREDITO on
        /// the financial side and DEBITO on the stock side, for the current company.
        /// </summary>
        public static double GetTotalDocumentoEntidade(int CodEntidade)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(documentos.total) from documentos join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql += " where codentidade = " + CodEntidade + " and documentos.estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo + " and documentos.retificado = 0 and tipodocumento.financeiro like 'CREDITO' AND tipodocumento.stock like 'DEBITO'";
                retorno = Conversor.GetDouble(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Open balance across the company, under the same type filters as
        /// GetTotalDocumentoEntidade, summing porpagar.
        /// </summary>
        public static double GetTotalPorPagar()
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(documentos.porpagar) from documentos join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql += " where documentos.estado like 'FECHADO' and documentos.retificado = 0 and documentos.codempresa=" + Motor.Empresa.Codigo + " and tipodocumento.financeiro like 'CREDITO' AND tipodocumento.stock like 'DEBITO'";
                retorno = Conversor.GetDouble(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Same as GetTotalPorPagar but limited to one entity.
        /// </summary>
        public static double GetTotalPorPagarEntidade(int codEntidade)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(documentos.porpagar) from documentos join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql += " where codentidade = " + codEntidade + " and documentos.estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo + " and documentos.retificado = 0 and tipodocumento.financeiro like 'CREDITO' AND tipodocumento.stock like 'DEBITO'";
                retorno = Conversor.GetDouble(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        //Pagamento
        public static DataTable GetTotalPorPagarEntidade(string Nome, string campo)
        {
            DataTable d = new DataTable();
            try
            {
                string sql = string.Format(@"select Entidades.Codigo, Entidades.Nome, sum(documentos.porpagar) as Total,
                                count(documentos.Codigo) as Pagamentos
                                from documentos 
                                join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento 
                                join entidades on entidades.Codigo = documentos.CodEntidade
                                where  documentos.estado like 'FECHADO' and documentos.codempresa={0} 
                                and documentos.retificado = 0 and tipodocumento.financeiro like 'CREDITO' 
                                AND tipodocumento.stock like 'DEBITO' and documentos.porpagar > 0 and entidades.{1} like '%{2}%'
                                group by Entidades.Codigo, Entidades.Nome;", Motor.Empresa.Codigo, EscaparCampo(campo), EscaparTexto(Nome));

                sql += " ";
                d = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return d;
        }

        /// <summary>
        /// True when any invoice or microcredit document still has a balance. There is no company
        /// or state filter, unlike the other balance queries.
        /// </summary>
        public static bool TemFacturas()
        {
            bool retorno = false;
            try
            {
                string sql = "select*from documentos where (codtipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.FACTURA).Codigo + " or codtipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.Microcredito).Codigo + ") and porpagar>0";

                if (((DataTable)Motor.Conexao.Select(sql)).Rows.Count > 0)
                {
                    retorno = true;
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Records a payment against this document. Change is Recebido minus Valor, so 1000
        /// received for 750 gives 250, and underpayment gives a negative value. When CodFormaConta
        /// is above zero an account link row is added, without checking its result. It returns true
        /// once the payment row is inserted.
        /// </summary>
        public bool EfectuarPagamento(int CodFormaPagamento, string Descricao, double Valor, double Recebido, int CodFormaConta, double ContraValor, double Taxa, string Moeda)
        {
            bool retorno = false;
            try
            {
                double troco = Recebido - Valor;
                DateTime Hoje = Motor.getDataActual();
                PagamentoCentral pagar = new PagamentoCentral();

                pagar.Documento.Codigo = this.Codigo;
                pagar.FormaPagamento.Codigo = CodFormaPagamento;
                pagar.Descricao = Descricao;
                pagar.Valor = Valor;
                pagar.Recebido = Recebido;
                pagar.Troco = troco;
                pagar.Data = Hoje;
                pagar.Hora = Hoje;
                pagar.Moeda = Moeda;
                pagar.ContraValor = ContraValor;
                pagar.Taxa = Taxa;
                pagar.TemCartao = 0;
                if (pagar.Inserir())
                {
                    if (CodFormaConta > 0)
                    {
                        PagamentoFormaContaCentral pc = new PagamentoFormaContaCentral();
                        pc.Pagamento.Codigo = pagar.Codigo;
                        pc.FormaPagamento.Codigo = CodFormaConta;
                        pc.Inserir();
                    }
                    retorno = true;

                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Same as the other EfectuarPagamento but marks TemCartao 1 and links the payment to a
        /// card. Cartao must not be null, because its Codigo is read after the payment row has
        /// already been inserted.
        /// </summary>
        public bool EfectuarPagamento(int CodFormaPagamento, string Descricao, double Valor, double Recebido, double ContraValor, double Taxa, string Moeda, CartaoEntidadeCentral Cartao)
        {
            bool retorno = false;
            try
            {
                double troco = Recebido - Valor;
                DateTime Hoje = Motor.getDataActual();
                PagamentoCentral pagar = new PagamentoCentral();

                pagar.Documento.Codigo = this.Codigo;
                pagar.FormaPagamento.Codigo = CodFormaPagamento;
                pagar.Descricao = Descricao;
                pagar.Valor = Valor;
                pagar.Recebido = Recebido;
                pagar.Troco = troco;
                pagar.Data = Hoje;
                pagar.Hora = Hoje;
                pagar.Moeda = Moeda;
                pagar.ContraValor = ContraValor;
                pagar.Taxa = Taxa;
                pagar.TemCartao = 1;
                if (pagar.Inserir())
                {
                    PagamentoEntidadeCartaoCentral p = new PagamentoEntidadeCartaoCentral();
                    p.Pagamento.Codigo = pagar.Codigo;
                    p.CartaoEntidade.Codigo = Cartao.Codigo;
                    p.Inserir();
                    retorno = true;

                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Sum of payments made against closed DEBITO documents of the company, leaving out the
        /// transfer-debit type. Errors are shown in a message box and 0 is returned.
        /// </summary>
        public static double GetTotalCustoGeral()
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(pagamentos.Valor) as Total from pagamentos join documentos on pagamentos.coddocumento=documentos.codigo join tipodocumento on tipodocumento.codigo = documentos.codTipoDocumento";
                sql += " where documentos.estado like 'FECHADO' AND tipodocumento.financeiro like 'DEBITO' and tipodocumento.codigo<> " + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.TransferenciaDebito).Codigo + " and documentos.codempresa =" + Motor.Empresa.Codigo;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Same sum limited to documents whose Data falls between the two dates, both ends
        /// included.
        /// </summary>
        public static double GetTotalCustoGeral(DateTime dtInicio, DateTime dtTermino)
        {
            double retorno = 0;
            try
            {
                string sql = string.Format(@"select sum(pagamentos.Valor) as Total from pagamentos join documentos on pagamentos.coddocumento=documentos.codigo join tipodocumento on tipodocumento.codigo = documentos.codTipoDocumento
                    where documentos.estado like 'FECHADO' AND tipodocumento.financeiro like 'DEBITO' and tipodocumento.codigo<>{0} and documentos.codempresa = {1} and Documentos.Data between '{2}' and '{3}'", TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.TransferenciaDebito).Codigo, Motor.Empresa.Codigo, Motor.GetDataMysql(dtInicio), Motor.GetDataMysql(dtTermino));

                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return retorno;
        }

        //Promocoes
        public static double DescontoGeralPromocao(double Total)
        {
            double taxa = 0;
            try
            {
                // Total is formatted with the invariant culture so MySQL always sees a decimal
                // point. The SQL Server query below uses the current culture instead.
                string sql = "select promocao.descricao, promocao.qtdade, promocao.taxa from promocao where codtipopromocao=2 and qtdade<=" + Total.ToString(System.Globalization.CultureInfo.InvariantCulture) + " and promocao.status=1 and promocao.datatermino >= now() order by qtdade desc";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    sql = "select promocao.descricao, promocao.qtdade, promocao.taxa from promocao where codtipopromocao=2 and qtdade<=" + Total + " and promocao.status=1 and promocao.datatermino >= GETDATE() order by qtdade desc";
                }
                DataTable promocao = (DataTable)Motor.Conexao.Select(sql);
                if (promocao.Rows.Count > 0)
                {
                    for (int i = 0; i < promocao.Rows.Count; i++)
                    {
                        double qtdade = Conversor.GetDouble(promocao.Rows[i]["qtdade"]);
                        taxa = Conversor.GetDouble(promocao.Rows[i]["taxa"]);
                        // The SQL already keeps only thresholds up to Total, so the first row
                        // always passes this test.
                        if (qtdade <= Total)
                        {
                            return taxa;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return taxa;
        }

        /// <summary>
        /// Like DescontoGeralPromocao, this only counts active promotions (status = 1). On MySQL
        /// it compares with the current date rather than the current date and time.
        /// </summary>
        public static bool TemDescontoTotal(double Total)
        {
            bool retorno = false;
            try
            {
                // The first query is a default that one of the two dialect branches below
                // replaces.
                string sql = "select promocao.descricao, promocao.qtdade, promocao.taxa from promocao where codtipopromocao=2 and qtdade<=" + Total + " and promocao.status=1 and promocao.datatermino >= now()";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    sql = "select promocao.descricao, promocao.qtdade, promocao.taxa from promocao where codtipopromocao=2 and qtdade<=" + Total + " and promocao.status=1 and promocao.datatermino >= GETDATE()";
                }
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    sql = "select promocao.descricao, promocao.qtdade, promocao.taxa from promocao where codtipopromocao=2 and qtdade<=" + Total.ToString(System.Globalization.CultureInfo.InvariantCulture) + " and promocao.status=1 and promocao.datatermino >= current_date()";
                }
                if (((DataTable)Motor.Conexao.Select(sql)).Rows.Count > 0)
                {
                    retorno = true;
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Returns the rate of the highest per-product promotion whose minimum quantity is reached.
        /// With promotions at 10 units for 15 and 5 units for 8, Qtdade 7 gives 8 and Qtdade 3
        /// gives 0. Unlike DescontoGeralPromocao, the threshold is checked in the loop rather than
        /// in SQL.
        /// </summary>
        public static double GetDesconto(StockCentral stock, double Qtdade)
        {
            double taxa = 0;
            try
            {
                string sql = "select promocao.descricao, promocao.qtdade, promocao.taxa from promocao join promocaoproduto on promocaoproduto.codpromocao = promocao.codigo";
                sql += " where promocao.datatermino >= now() and promocao.status=1 and promocaoproduto.codproduto = " + stock.Produto.Codigo + " order by qtdade desc";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    sql = "select promocao.descricao, promocao.qtdade, promocao.taxa from promocao join promocaoproduto on promocaoproduto.codpromocao = promocao.codigo";
                    sql += " where promocao.datatermino >= GETDATE() and promocao.status=1 and promocaoproduto.codproduto = " + stock.Produto.Codigo + " order by qtdade desc";
                }
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    sql = "select promocao.descricao, promocao.qtdade, promocao.taxa from promocao join promocaoproduto on promocaoproduto.codpromocao = promocao.codigo";
                    sql += " where promocao.datatermino >= current_date() and promocao.status=1 and promocaoproduto.codproduto = " + stock.Produto.Codigo + " order by qtdade desc";
                }
                DataTable promocao = (DataTable)Motor.Conexao.Select(sql);


                if (promocao.Rows.Count > 0)
                {
                    double qtdade = 0;
                    double taxaPromocao = 0;
                    for (int i = 0; i < promocao.Rows.Count; i++)
                    {
                        qtdade = Conversor.GetDouble(promocao.Rows[i]["qtdade"]);
                        taxaPromocao = Conversor.GetDouble(promocao.Rows[i]["taxa"]);
                        if (qtdade <= Qtdade)
                        {
                            return taxaPromocao;
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            return taxa;
        }

        /// <summary>
        /// Posts a credit-note line copied from an existing stock exit for the given quantity. It
        /// also sets this.Total in memory to that line's net value without saving the document. For
        /// example, Preco 100, Desconto 10 and Qtdade 2 give a discount of 20 and Total 180. Stock
        /// quantities are not changed here.
        /// </summary>
        public bool LancarSaidaStockNotaCredito(StockSaidaCentral stockSaidaNota, double Qtdade)
        {
            bool Retorno = false;
            try
            {
                double Desconto = (stockSaidaNota.Preco * stockSaidaNota.Desconto * Qtdade) / 100;
                this.Total = (stockSaidaNota.Preco * Qtdade) - Desconto;
                StockSaidaCentral stockSaida = new StockSaidaCentral();
                stockSaida.Codigo = 0;
                stockSaida.Documento.Codigo = this.Codigo;
                stockSaida.Entrada.Codigo = stockSaidaNota.Entrada.Codigo;
                stockSaida.ProdutoUnidade.Codigo = stockSaidaNota.ProdutoUnidade.Codigo;
                stockSaida.Barra = stockSaidaNota.Barra;
                stockSaida.Descricao = stockSaidaNota.Descricao;
                stockSaida.Preco = stockSaidaNota.Preco;
                stockSaida.Qtdade = Qtdade;
                stockSaida.Custo = stockSaidaNota.Custo;
                stockSaida.Total = Total;
                stockSaida.Desconto = stockSaidaNota.Desconto;
                stockSaida.Taxa = stockSaidaNota.Taxa;
                stockSaida.Retencao = stockSaidaNota.Retencao;
                stockSaida.Abreviatura = stockSaidaNota.ProdutoUnidade.Unidade.Abreviatura;
                stockSaida.QtdadeNotaCredito = Qtdade;
                stockSaida.TaxaSelo = Motor.ConfiguracaoFinanceira.TaxaSelo;
                if (stockSaidaNota.Entrada.Stock.Produto.CodIsencaoIva > 0)
                {
                    // The exemption text comes from the second and third columns of the exemption
                    // row, read by position, so the column order of that table matters.
                    DataTable dtIsencao = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.IsencaoIva, "codigo=" + stockSaidaNota.Entrada.Stock.Produto.CodIsencaoIva);
                    stockSaida.MotivoIsencao = dtIsencao.Rows[0][1].ToString();
                    stockSaida.Isencao = dtIsencao.Rows[0][2].ToString();
                }
                stockSaida.Inserir(Conversor.GetBooleano(stockSaida.Entrada.Stock.Produto.Cozinha));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao lançar " + ex);
            }
            return Retorno;
        }

        //Hotelaria
        public bool ReservarQuarto(QuartoCentral Quarto, TarifaProdutosCentral Tarifa, DateTime Inicio, DateTime Termino, ProdutoUnidadeCentral ProduoUnidade)
        {
            bool Retorno = false;
            try
            {
                // The day count comes from Conversor.GetNumero applied to the fractional
                // TotalDays. A count of zero inserts no reservation.
                int Dias = Conversor.GetNumero((Termino.Subtract(Inicio).TotalDays));
                ReservaQuartoCentral Reserva;
                for (int i = 0; i < Dias; i++)
                {
                    double Preco = ProduoUnidade.PrecoVenda;
                    Preco = Preco / ((Tarifa.Produto.Taxa.Taxa / 100) + 1);
                    double Qtdade = Tarifa.Horas;

                    // The configured entry value minus the current day's date gives an offset in
                    // hours. That offset is the entry hour only when the configured value converts
                    // to a DateTime on that same day.
                    TimeSpan Entrada = Conversor.GetDateTime(Motor.ConfiguracaoHoteleira.Entrada) - Conversor.GetDate(Motor.getDataActual().ToShortDateString());

                    double Imposto = 0;
                    DateTime DataEntrada = Conversor.GetDate(Inicio).AddHours(Entrada.TotalHours);
                    DateTime DataSaida = new DateTime();
                    string sqlDesconto = "select * from reservaquarto where coddocumento=" + Codigo + " and codquarto=" + Quarto.Codigo + " order by codigo desc limit 1";
                    if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                    {
                        sqlDesconto = "select top(1) * from reservaquarto where coddocumento=" + Codigo + " and codquarto=" + Quarto.Codigo + " order by codigo desc";
                    }
                    DataTable dtDesconto = (DataTable)Motor.Conexao.Select(sqlDesconto);
                    // When this document already has a reservation for the room, the new day
                    // starts at that reservation's Saida, so the days in the loop follow on one
                    // after another.
                    if (dtDesconto.Rows.Count > 0)
                    {
                        DataEntrada = Conversor.GetDateTime(dtDesconto.Rows[0]["Saida"]);
                        DataSaida = DataEntrada;
                    }
                    else
                    {
                        TimeSpan Saida = Conversor.GetDateTime(Motor.ConfiguracaoHoteleira.Saida) - Conversor.GetDate(System.DateTime.Now.ToShortDateString());
                        // With a 24-hour tariff and Hora set to 0, the first day's exit base is
                        // the configured exit time on the entry date. The 24 hours added below
                        // then put checkout at that time on the next day.
                        if (Qtdade == 24 && Motor.ConfiguracaoHoteleira.Hora == 0)
                        {
                            DataSaida = Conversor.GetDate(DataEntrada.ToShortDateString()).AddHours(Saida.TotalHours); ;
                        }
                        else
                        {
                            DataSaida = DataEntrada;
                        }
                    }

                    double Total = Preco;

                    double TaxaSelo = Motor.ConfiguracaoFinanceira.TaxaSelo;
                    double Taxa = Tarifa.Produto.Taxa.Taxa;


                    Reserva = new ReservaQuartoCentral();
                    Reserva.Codigo = 0;
                    Reserva.Documento.Codigo = this.Codigo;
                    Reserva.Estado.Codigo = Motor.GetCodigoPelaDescricao(EstadoReservaCentral.Tabela, NPSolucoes.Constante.Reserva.NOVA);
                    Reserva.Tarifa.Codigo = Tarifa.Codigo;
                    Reserva.Quarto.Codigo = Quarto.Codigo;
                    Reserva.TarifaDescricao = Tarifa.Produto.Descricao;
                    Reserva.QuartoDescricao = Quarto.Descricao;
                    Reserva.Preco = Preco;
                    Reserva.Qtdade = Qtdade;
                    Reserva.Total = Total;
                    Reserva.Taxa = Taxa;
                    Reserva.Entrada = DataEntrada;
                    // The exit is the base time plus the tariff's hours. For example, entry at
                    // 14:00 with a base of 12:00 on the same date and 24 hours gives 12:00 the
                    // next day.
                    Reserva.Saida = DataSaida.AddHours(Qtdade);
                    Reserva.Data = DataEntrada;
                    Reserva.DataInicio = DataEntrada;
                    Reserva.Inserir();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao lançar " + ex);

            }
            return Retorno;
        }

        //Evento
        public bool ReservarArea(Evento.AreaCentral Area, Evento.TarifaEventoCentral Tarifa, DateTime Inicio, DateTime Termino)
        {
            bool Retorno = false;
            try
            {
                int Dias = Conversor.GetNumero((Termino.Subtract(Inicio).TotalDays));
                if (Motor.ConfiguracaoEvento.Hora == 0 && Dias == 0)
                {
                    Dias = 1;
                }
                double Preco = Tarifa.Precovenda;
                Preco = Preco / ((Tarifa.Taxa.Taxa / 100) + 1);
                double Qtdade = Tarifa.Horas;

                TimeSpan Entrada;
                DateTime DataEntrada = Conversor.GetDateTime(Motor.ConfiguracaoEvento.Entrada);
                Entrada = DataEntrada - Conversor.GetDate(Motor.getDataActual().ToShortDateString());
                double Imposto = 0;
                DataEntrada = Conversor.GetDate(Inicio).AddHours(Entrada.TotalHours);
                // With Hora set to 0 and a tariff under 24 hours, the reservation starts at the
                // exact Inicio instead of the configured entry hour on that date.
                if (Motor.ConfiguracaoEvento.Hora == 0 && Qtdade < 24)
                {
                    DataEntrada = Inicio;
                }
                DateTime DataSaida = new DateTime();
                DateTime DataDoConfig = Conversor.GetDateTime(Motor.ConfiguracaoEvento.Saida);
                TimeSpan Saida = DataDoConfig - Conversor.GetDate(System.DateTime.Now.ToShortDateString());
                // With Hora set to 0 the exit is Termino, or for a 24-hour tariff the configured
                // exit hour on the day after entry. Otherwise it is the configured exit hour on
                // the entry date.
                if (Motor.ConfiguracaoEvento.Hora == 0)
                {
                    DataSaida = Termino;
                    if (Qtdade == 24)
                    {
                        DataSaida = Conversor.GetDate(DataEntrada.AddDays(1).ToShortDateString()).AddHours(Saida.TotalHours);
                    }
                }
                else
                {
                    DataSaida = Conversor.GetDate(DataEntrada.ToShortDateString()).AddHours(Saida.TotalHours);
                }

                double Total = Preco;

                double TaxaSelo = Motor.ConfiguracaoFinanceira.TaxaSelo;
                double Taxa = Tarifa.Taxa.Taxa;

                Evento.ReservaAreaCentral reserva = new Evento.ReservaAreaCentral();
                reserva.Codigo = 0;
                reserva.Documento.Codigo = this.Codigo;
                reserva.Estado.Codigo = Motor.GetCodigoPelaDescricao(EstadoReservaCentral.Tabela, NPSolucoes.Constante.Reserva.NOVA);
                reserva.Tarifa.Codigo = Tarifa.Codigo;
                reserva.Area.Codigo = Area.Codigo;
                reserva.TarifaDescricao = Tarifa.Descricao;
                reserva.AreaDescricao = Area.Descricao;
                reserva.Preco = Preco;
                reserva.Qtdade = Qtdade;
                reserva.Total = Total;
                reserva.Taxa = Taxa;
                reserva.Entrada = DataEntrada;
                reserva.Saida = DataSaida;
                reserva.Data = DataEntrada;
                // The string form of Inserir's result is written into the shared
                // Motor.Carrega.Codigo, overwriting whatever it held before.
                Motor.Carrega.Codigo = reserva.Inserir().ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("1Erro ao lançar " + ex);
            }
            return Retorno;
        }

        /// <summary>
        /// Adds a room line to this document and returns the insert result. The price is
        /// PrecoVenda, or Preco when ImpostoPreco is above zero, with tax removed afterwards.
        /// Without Reserva, a room already reserved at the check-in time is refused with a message.
        /// </summary>
        public bool LancarQuarto(QuartoCentral Quarto, TarifaProdutosCentral Tarifa, DateTime DataCheckin, bool Reserva, ProdutoUnidadeCentral ProduoUnidade)
        {
            bool Retorno = false;
            try
            {
                double Preco = 0;
                Preco = ProduoUnidade.PrecoVenda;
                if (Motor.ConfiguracaoFinanceira.ImpostoPreco > 0)
                {
                    Preco = ProduoUnidade.Preco;
                }
                Preco = Preco / ((Tarifa.Produto.Taxa.Taxa / 100) + 1);
                double Qtdade = Tarifa.Horas;
                double Desconto = 0;
                double Imposto = 0;
                double Retencao = 0;
                double Total = 0;

                double TotalDesconto = Preco * Desconto * Qtdade / 100;
                double TotalImposto = Preco * Imposto * Qtdade / 100;
                DateTime dtEntradaCheckin = DataCheckin;
                DateTime DataSaida = new DateTime();
                string sqlDesconto = "select * from atendimentoquarto where coddocumento=" + Codigo + " and codquarto=" + Quarto.Codigo + " order by codigo desc limit 1";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    sqlDesconto = "select top(1) * from atendimentoquarto where coddocumento=" + Codigo + " and codquarto=" + Quarto.Codigo + " order by codigo desc";
                }
                DataTable dtDesconto = (DataTable)Motor.Conexao.Select(sqlDesconto);
                // A previous line for the same room on this document supplies both the discount
                // rate and the new check-in, which is that line's Saida, so nights continue from
                // the last one.
                if (dtDesconto.Rows.Count > 0)
                {
                    Desconto = Conversor.GetDouble(dtDesconto.Rows[0]["Desconto"]);
                    TotalDesconto = (Preco * Qtdade) * Desconto / 100;
                    dtEntradaCheckin = Conversor.GetDateTime(dtDesconto.Rows[0]["Saida"]);
                    DataSaida = dtEntradaCheckin;
                }
                else
                {
                    TimeSpan Saida = Conversor.GetDateTime(Motor.ConfiguracaoHoteleira.Saida) - Conversor.GetDate(System.DateTime.Now.ToShortDateString());
                    if (Qtdade == 24 && Motor.ConfiguracaoHoteleira.Hora == 0)
                    {
                        DataSaida = Conversor.GetDate(dtEntradaCheckin.ToShortDateString()).AddHours(Saida.TotalHours); ;
                    }
                    else
                    {
                        DataSaida = dtEntradaCheckin;
                    }
                }
                Total = Preco - TotalDesconto;
                double TaxaSelo = Motor.ConfiguracaoFinanceira.TaxaSelo;

                // Stamp tax applies only to tariffs with no tax rate. Any tax rate above zero sets
                // TaxaSelo to 0.
                if (Tarifa.Produto.Taxa.Taxa > 0)
                {
                    TaxaSelo = 0;
                }
                // The reservation check uses dtEntradaCheckin, so when the stay continues from an
                // earlier line it checks that line's exit time, not the DataCheckin argument.
                if (!Reserva)
                {
                    if (ReservaQuartoCentral.QuartoReservadoCheckin(Quarto.Codigo, dtEntradaCheckin))
                    {
                        MessageBox.Show("Este quarto encontra-se reservado até a data " + dtEntradaCheckin, "Reserva", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                AtendimentoQuartoCentral atendimento = new AtendimentoQuartoCentral();
                atendimento.Codigo = 0;
                atendimento.Documento.Codigo = Codigo;
                atendimento.Tarifa.Codigo = Tarifa.Codigo;
                atendimento.Quarto.Codigo = Quarto.Codigo;
                atendimento.TarifaDescricao = Tarifa.Produto.Descricao;
                atendimento.QuartoDescricao = Quarto.Descricao;
                atendimento.Preco = Preco;
                atendimento.Qtdade = Qtdade;
                atendimento.Total = Total;
                atendimento.Desconto = Desconto;
                atendimento.Taxa = Tarifa.Produto.Taxa.Taxa;
                atendimento.Retencao = Retencao;
                atendimento.Entrada = dtEntradaCheckin;
                atendimento.Saida = DataSaida.AddHours(Qtdade);
                atendimento.TaxaSelo = TaxaSelo;
                Retorno = atendimento.Inserir();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao lançar " + ex);
            }
            return Retorno;
        }

        //Evento
        public bool LancarArea(Evento.AreaCentral Area, Evento.TarifaEventoCentral Tarifa, DateTime DataCheckin, int codigo)
        {
            bool Retorno = false;
            try
            {
                double Preco = 0;
                Preco = Tarifa.Precovenda;
                if (Motor.ConfiguracaoFinanceira.ImpostoPreco > 0)
                {
                    Preco = Tarifa.Preco;
                }
                Preco = Preco / ((Tarifa.Taxa.Taxa / 100) + 1);
                double Qtdade = Tarifa.Horas;
                double Desconto = 0;
                double Imposto = 0;
                double Retencao = 0;
                double Total = 0;

                double TotalDesconto = Preco * Desconto * Qtdade / 100;
                double TotalImposto = Preco * Imposto * Qtdade / 100;
                DateTime dtEntradaCheckin = DataCheckin;
                DateTime DataSaida = new DateTime();
                string sqlDesconto = "select * from AtendimentoArea where coddocumento=" + Codigo + " and codarea=" + Area.Codigo + " order by codigo desc limit 1";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    sqlDesconto = "select top(1) * from AtendimentoArea where coddocumento=" + Codigo + " and codarea=" + Area.Codigo + " order by codigo desc";
                }
                DataTable dtDesconto = (DataTable)Motor.Conexao.Select(sqlDesconto);
                if (dtDesconto.Rows.Count > 0)
                {
                    Desconto = Conversor.GetDouble(dtDesconto.Rows[0]["Desconto"]);
                    TotalDesconto = (Preco * Qtdade) * Desconto / 100;
                    dtEntradaCheckin = Conversor.GetDateTime(dtDesconto.Rows[0]["Saida"]);
                    DataSaida = dtEntradaCheckin;
                }
                else
                {
                    TimeSpan Saida = Conversor.GetDateTime(Motor.ConfiguracaoEvento.Saida) - Conversor.GetDate(System.DateTime.Now.ToShortDateString());
                    if (Qtdade == 24 && Motor.ConfiguracaoEvento.Hora == 0)
                    {
                        DataSaida = Conversor.GetDate(dtEntradaCheckin.ToShortDateString()).AddHours(Saida.TotalHours); ;
                    }
                    else
                    {
                        DataSaida = dtEntradaCheckin;
                    }
                }
                Total = Preco - TotalDesconto;
                double TaxaSelo = Motor.ConfiguracaoFinanceira.TaxaSelo;

                if (Tarifa.Taxa.Taxa > 0)
                {
                    TaxaSelo = 0;
                }
                if (Evento.ReservaAreaCentral.AreaReservadoCheckin(Area.Codigo, dtEntradaCheckin))
                {
                    MessageBox.Show("Este quarto encontra-se reservado até a data " + dtEntradaCheckin, "Reserva", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                Evento.AtendimentoAreaCentral atendimento = new Evento.AtendimentoAreaCentral();
                atendimento.Codigo = 0;
                atendimento.Documento.Codigo = Codigo;
                atendimento.Tarifa.Codigo = Tarifa.Codigo;
                atendimento.Area.Codigo = Area.Codigo;
                atendimento.TarifaDescricao = Tarifa.Descricao;
                atendimento.AreaDescricao = Area.Descricao;
                atendimento.Preco = Preco;
                atendimento.Qtdade = Qtdade;
                atendimento.Total = Total;
                atendimento.Desconto = Desconto;
                atendimento.Taxa = Tarifa.Taxa.Taxa;
                atendimento.Retencao = Retencao;
                atendimento.Entrada = dtEntradaCheckin;
                atendimento.Saida = DataSaida.AddHours(Qtdade);
                atendimento.TaxaSelo = TaxaSelo;
                atendimento.Reserva = codigo;
                Retorno = atendimento.Inserir();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao lançar " + ex);
            }
            return Retorno;
        }

        /// <summary>
        /// Posts a composite-product line from the oldest stock entry with stock available. The
        /// price has tax removed and is rounded to two decimals. The quantity already on the
        /// document is added to the new amount, and when stock is tracked the entry is adjusted by
        /// the difference.
        /// </summary>
        public bool LancarSaidaStockProdutoComposto(StockCentral stock, string Descricao, ProdutoUnidadeCentral produtoUnidade, double Qtdade, double Desconto, bool StockIsento, bool TemRetencao, double Preco, bool Pedido, int CodPlanoConta, double Percencual)
        {
            bool Retorno = false;
            try
            {
                double qtdadeSaida = 0;
                // The value goes through "N2" formatting, so 114 at 14 percent becomes "100.00"
                // before Conversor.GetDouble reads it back using the current culture.
                Preco = Conversor.GetDouble((Preco / ((stock.Produto.Taxa.Taxa / 100) + 1)).ToString("N2"));
                StockEntradaCentral entrada = StockEntrada(stock.Codigo, StockIsento);
                if (entrada.Codigo == 0)
                {
                    MessageBox.Show("Não foi encontrada entrada para este produto", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (stock.Produto.Lote > 0)
                {
                    StockEntradaLoteCentral lote = new StockEntradaLoteCentral().GetByEntrada(entrada.Codigo);
                    // An entry whose lot has expired, on or before now, is refused before any
                    // quantity is worked out.
                    if (Motor.getDataActual() >= lote.DataExpiracao)
                    {
                        MessageBox.Show("Os produtos com o Lote: " + lote.Descricao + " encontram-se expirados deste a seguinte data: " + lote.DataExpiracao.ToShortDateString());
                        return false;
                    }
                }

                qtdadeSaida = QtdadeSaida(stock.Codigo, entrada.Codigo, produtoUnidade.Codigo, Pedido);
                Qtdade += qtdadeSaida;

                // The available amount counts what this document already holds. For example,
                // Actual 3, 2 already posted and 4 new give Qtdade 6 against 5 available, so the
                // user is asked first. Accepting sets Qtdade to Actual.
                if (entrada.Actual + qtdadeSaida < Qtdade && stock.Produto.Servico == 0 && !StockIsento && stock.Produto.Kit == 0)
                {
                    if (MessageBox.Show("Só é possivel adicionar numa primeira fase a quantidade" + entrada.Actual + " + Posteriomente lançar novamento o produto para tirar a quantidade " + (Qtdade - entrada.Actual) + " \n Deseja continuar?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        Qtdade = entrada.Actual;
                    }
                }
                Desconto = GetDesconto(stock, Qtdade);
                double Imposto = 0;
                int codigo = 0;
                double Retencao = 0;
                int Pedido1 = 0;
                double Desconto1 = Preco * Desconto * Qtdade / 100;
                double TotalImposto = Preco * Imposto * Qtdade / 100;
                double Total = (Preco * Qtdade) - Desconto1;
                // Retention applies to services only when TemRetencao is set and the document's
                // service total plus this line reaches the configured threshold.
                if (stock.Produto.Servico > 0 & TemRetencao)
                {
                    if (TotalValorAplicarRetencaoDocumento(Codigo) + Total >= Motor.ConfiguracaoFinanceira.ValorRetencao)
                    {
                        Retencao = Motor.ConfiguracaoFinanceira.TaxaRetencao;
                    }
                }
                double TaxaSelo = Motor.ConfiguracaoFinanceira.TaxaSelo;
                if (stock.Produto.Taxa.Taxa > 0)
                {
                    TaxaSelo = 0;
                }
                double TaxaFormacao = Motor.ConfiguracaoFinanceira.TaxaFormacao;
                if (stock.Produto.TaxaFormacao == 0)
                {
                    TaxaFormacao = 0;
                }
                StockSaidaComposicaoCentral saida = new StockSaidaComposicaoCentral();
                saida.Codigo = codigo;
                saida.Documento.Codigo = this.Codigo;
                saida.Entrada.Codigo = entrada.Codigo;
                saida.ProdutoUnidade.Codigo = produtoUnidade.Codigo;
                saida.Barra = (stock.Produto.Barra);
                saida.Internacional = (stock.Produto.Internacional);
                saida.Descricao = stock.Produto.Descricao;
                saida.Observacao = Descricao;
                saida.Preco = Preco;
                saida.Qtdade = Qtdade;
                saida.Custo = StockEntradaCentral.GetCustoEntrada(entrada.Codigo, produtoUnidade);
                saida.Total = Total;
                saida.Desconto = Desconto;
                saida.Taxa = stock.Produto.Taxa.Taxa;
                saida.Retencao = Retencao;
                saida.Abreviatura = produtoUnidade.Unidade.Abreviatura;
                saida.QtdadeNotaCredito = Qtdade;
                saida.TaxaSelo = TaxaSelo;
                saida.Pedido = Pedido1;
                saida.TaxaFormacao = TaxaFormacao;
                saida.Revendedor = entrada.Revendedor;
                saida.CodPlanoConta = CodPlanoConta;
                saida.Percentual = Percencual;
                if (stock.Produto.CodIsencaoIva > 0)
                {
                    DataTable dtIsencao = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.IsencaoIva, "codigo=" + stock.Produto.CodIsencaoIva);
                    saida.MotivoIsencao = dtIsencao.Rows[0][1].ToString();
                    saida.Isencao = dtIsencao.Rows[0][2].ToString();
                }
                // Stock moves only after a successful insert and only for tracked goods. The
                // quantity already posted is first returned to the entry and the stock, then the
                // full new quantity is taken from the entry. With 2 already posted and 3 new, 2
                // are added back and 5 removed, so the net change is 3 in the line's units.
                if (saida.Inserir(Conversor.GetBooleano(stock.Produto.Cozinha)) && !StockIsento && stock.Produto.Servico == 0 && stock.Produto.Kit == 0)
                {
                    double QtdadeMover = Motor.AdicionarQuantidadeUnidadeSaida(produtoUnidade.Codigo, qtdadeSaida);
                    StockEntradaCentral.AumetarEntrada(entrada.Codigo, QtdadeMover);
                    StockCentral.AumetarStock(entrada.Stock.Codigo, QtdadeMover);
                    StockSaidaComposicaoCentral.ReduzirStock(entrada.Codigo, Motor.AdicionarQuantidadeUnidadeSaida(produtoUnidade.Codigo, Qtdade));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao lançar " + ex);
            }
            return Retorno;
        }
        /// <summary>
        /// Posts a stock line from the oldest entry with stock available, merged with any line of
        /// the same entry and unit already on the document. Tax is removed from the price and the
        /// result rounded to two decimals. Accepting a shortfall caps Qtdade at Actual plus the
        /// amount already posted.
        /// </summary>
        public bool LancarSaidaStock(StockCentral stock, string Descricao, ProdutoUnidadeCentral produtoUnidade, double Qtdade, double Desconto, bool StockIsento, bool TemRetencao, double Preco, bool Pedido, int CodPlanoConta, double Percencual, int Servico)
        {
            bool Retorno = false;
            try
            {
                double qtdadeSaida = 0;
                double PrecoTaxa = Preco / ((stock.Produto.Taxa.Taxa / 100) + 1);
                Preco = Conversor.GetDouble(PrecoTaxa.ToString("N2"));
                StockEntradaCentral entrada = StockEntrada(stock.Codigo, StockIsento);
                if (entrada.Codigo == 0)
                {
                    MessageBox.Show("Não foi encontrada entrada para este produto", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (stock.Produto.Lote > 0)
                {
                    StockEntradaLoteCentral lote = new StockEntradaLoteCentral().GetByEntrada(entrada.Codigo);
                    if (Motor.getDataActual() >= lote.DataExpiracao)
                    {
                        MessageBox.Show("Os produtos com o Lote: " + lote.Descricao + " encontram-se expirados deste a seguinte data: " + lote.DataExpiracao.ToShortDateString());
                        return false;
                    }
                }
                qtdadeSaida = QtdadeSaida(stock.Codigo, entrada.Codigo, produtoUnidade.Codigo, Pedido);
                Qtdade += qtdadeSaida;
                if (entrada.Actual + qtdadeSaida < Qtdade && stock.Produto.Servico == 0 && !StockIsento && stock.Produto.Kit == 0)
                {
                    if (MessageBox.Show("Só é possivel adicionar numa primeira fase a quantidade" + entrada.Actual + " + Posteriomente lançar novamento o produto para tirar a quantidade " + (Qtdade - entrada.Actual) + " \n Deseja continuar?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        Qtdade = entrada.Actual + qtdadeSaida;
                    }
                }
                Desconto = GetDesconto(stock, Qtdade);
                double Imposto = 0;
                int codigo = 0;
                double Retencao = 0;
                int Pedido1 = 0;
                double Desconto1 = Preco * Desconto * Qtdade / 100;
                double TotalImposto = Preco * Imposto * Qtdade / 100;
                // Finds an existing line for the same stock, entry and unit on this document,
                // counting only products with Dimensao 0. When found, its code and order flag are
                // reused.
                string sqlqtdade = " select stocksaida.codigo, stocksaida.Desconto, stocksaida.pedido from stocksaida join stockentrada on stockentrada.codigo = stocksaida.codentrada";
                sqlqtdade += " join Stock on Stock.Codigo=StockEntrada.CodStock join Produtos on Produtos.Codigo=Stock.CodProduto";
                sqlqtdade += "  where stockentrada.codstock = " + stock.Codigo + " and codentrada = " + entrada.Codigo + " and stocksaida.Coddocumento = " + Codigo;
                sqlqtdade += " and Produtos.Dimensao=0 and stocksaida.codprodutounidade=" + produtoUnidade.Codigo;
                if (Pedido)
                {
                    sqlqtdade += " and stocksaida.pedido=1";
                }
                DataTable dt = (DataTable)Motor.Conexao.Select(sqlqtdade);
                if (dt.Rows.Count > 0)
                {
                    codigo = Conversor.GetNumero(dt.Rows[0][0]);
                    Pedido1 = Conversor.GetNumero(dt.Rows[0][2]);
                    Desconto = Conversor.GetDouble(dt.Rows[0][1]);
                    // The stored discount wins unless it is zero, in which case the promotion rate
                    // for the combined quantity applies. The discount is then worked out again on
                    // the full quantity.
                    if (Desconto == 0)
                    {
                        Desconto = GetDesconto(stock, Qtdade);
                    }
                    Desconto1 = Preco * Qtdade * Desconto / 100;
                }
                double Total = (Preco * Qtdade) - Desconto1;
                if (stock.Produto.Servico > 0 & TemRetencao)
                {
                    if (TotalValorAplicarRetencaoDocumento(Codigo) + Total >= Motor.ConfiguracaoFinanceira.ValorRetencao)
                    {
                        Retencao = Motor.ConfiguracaoFinanceira.TaxaRetencao;
                    }
                }
                double TaxaSelo = Motor.ConfiguracaoFinanceira.TaxaSelo;
                // The training-tax rate is kept only for products with TaxaFormacao set, and stamp
                // tax only for products with no tax rate.
                double TaxaFormacao = Motor.ConfiguracaoFinanceira.TaxaFormacao;
                if (stock.Produto.TaxaFormacao == 0)
                {
                    TaxaFormacao = 0;
                }
                if (stock.Produto.Taxa.Taxa > 0)
                {
                    TaxaSelo = 0;
                }
                StockSaidaCentral saida = new StockSaidaCentral();
                saida.Codigo = codigo;
                saida.Documento.Codigo = this.Codigo;
                saida.Entrada.Codigo = entrada.Codigo;
                saida.ProdutoUnidade.Codigo = produtoUnidade.Codigo;
                saida.Barra = (stock.Produto.Barra);
                saida.Internacional = (stock.Produto.Internacional);
                saida.Descricao = stock.Produto.Descricao;
                saida.Observacao = Descricao;
                saida.Preco = Preco;
                saida.Qtdade = Qtdade;
                saida.Custo = StockEntradaCentral.GetCustoEntrada(entrada.Codigo, produtoUnidade);
                saida.Total = Total;
                saida.Desconto = Desconto;
                saida.Taxa = stock.Produto.Taxa.Taxa;
                saida.Retencao = Retencao;
                saida.Abreviatura = produtoUnidade.Unidade.Abreviatura;
                saida.QtdadeNotaCredito = Qtdade;
                saida.TaxaSelo = TaxaSelo;
                saida.Pedido = Pedido1;
                saida.TaxaFormacao = TaxaFormacao;
                saida.Revendedor = entrada.Revendedor;
                saida.CodPlanoConta = CodPlanoConta;
                saida.Percentual = Percencual;
                saida.Servico = Servico;
                saida.Tarifa = 0;
                if (stock.Produto.CodIsencaoIva > 0)
                {
                    DataTable dtIsencao = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.IsencaoIva, "codigo=" + stock.Produto.CodIsencaoIva);
                    saida.MotivoIsencao = dtIsencao.Rows[0][1].ToString();
                    saida.Isencao = dtIsencao.Rows[0][2].ToString();
                }
                // Same stock movement as the composite version: the old quantity goes back to the
                // entry and stock, then the full new quantity is removed.
                if (saida.Inserir(Conversor.GetBooleano(stock.Produto.Cozinha)) && !StockIsento && stock.Produto.Servico == 0 && stock.Produto.Kit == 0)
                {
                    double QtdadeMover = Motor.AdicionarQuantidadeUnidadeSaida(produtoUnidade.Codigo, qtdadeSaida);
                    StockEntradaCentral.AumetarEntrada(entrada.Codigo, QtdadeMover);
                    StockCentral.AumetarStock(entrada.Stock.Codigo, QtdadeMover);
                    StockSaidaCentral.ReduzirStock(entrada.Codigo, Motor.AdicionarQuantidadeUnidadeSaida(produtoUnidade.Codigo, Qtdade));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao lançar " + ex);
            }
            return Retorno;
        }
        /// <summary>
        /// In this version the stock check happens before the quantity already on the document is
        /// added, and kits are not excluded. When stock is booked, only the quantity added now is
        /// taken off the entry.
        /// </summary>
        public bool LancarSaidaStock(StockCentral stock, ProdutoUnidadeCentral produtoUnidade, double Qtdade, double Desconto, bool StockIsento, bool TemRetencao, double Preco, bool Pedido, string Observacao, double Percentual, int Servico)
        {
            bool Retorno = false;
            try
            {
                double qtdadeSaida = 0;
                double PrecoTaxa = Preco / ((stock.Produto.Taxa.Taxa / 100) + 1);
                Preco = Conversor.GetDouble(PrecoTaxa.ToString("N2"));
                StockEntradaCentral entrada = StockEntrada(stock.Codigo, StockIsento);
                if (entrada.Codigo == 0)
                {
                    MessageBox.Show("Não foi encontrada entrada para este produto", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (entrada.Actual < Qtdade && stock.Produto.Servico == 0 && !StockIsento)
                {
                    if (MessageBox.Show("Só é possivel adicionar numa primeira fase a quantidade" + entrada.Actual + " + Posteriomente lançar novamento o produto para tirar a quantidade " + (Qtdade - entrada.Actual) + " \n Deseja continuar?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        Qtdade = entrada.Actual;
                    }
                }
                Desconto = GetDesconto(stock, Qtdade);
                double Imposto = 0;
                int codigo = 0;
                double Retencao = 0;
                int Pedido1 = 0;
                double Desconto1 = Preco * Desconto * Qtdade / 100;
                double TotalImposto = Preco * Imposto * Qtdade / 100;
                // The quantity already posted is read only after the promotion rate was worked
                // out, so that rate uses the new quantity alone. It is worked out again only when
                // an existing line has a discount of zero.
                qtdadeSaida = QtdadeSaida(stock.Codigo, entrada.Codigo, produtoUnidade.Codigo, Pedido);
                Qtdade += qtdadeSaida;
                string sqlqtdade = " select stocksaida.codigo, stocksaida.Desconto, stocksaida.pedido from stocksaida join stockentrada on stockentrada.codigo = stocksaida.codentrada ";
                sqlqtdade += "  where stockentrada.codstock = " + stock.Codigo + " and codentrada = " + entrada.Codigo + " and stocksaida.Coddocumento = " + Codigo;
                sqlqtdade += " and stocksaida.codprodutounidade=" + produtoUnidade.Codigo;
                if (Pedido)
                {
                    sqlqtdade += " and stocksaida.pedido=1";
                }
                DataTable dt = (DataTable)Motor.Conexao.Select(sqlqtdade);
                if (dt.Rows.Count > 0)
                {
                    codigo = Conversor.GetNumero(dt.Rows[0][0]);
                    Pedido1 = Conversor.GetNumero(dt.Rows[0][2]);
                    Desconto = Conversor.GetDouble(dt.Rows[0][1]);
                    if (Desconto == 0)
                    {
                        Desconto = GetDesconto(stock, Qtdade);
                    }
                    Desconto1 = Preco * Qtdade * Desconto / 100;
                }
                double Total = (Preco * Qtdade) - Desconto1;
                if (stock.Produto.Servico > 0 & TemRetencao)
                {
                    if (TotalValorAplicarRetencaoDocumento(Codigo) + Total >= Motor.ConfiguracaoFinanceira.ValorRetencao)
                    {
                        Retencao = Motor.ConfiguracaoFinanceira.TaxaRetencao;
                    }
                }
                double TaxaSelo = Motor.ConfiguracaoFinanceira.TaxaSelo;
                if (stock.Produto.Taxa.Taxa > 0)
                {
                    TaxaSelo = 0;
                }
                StockSaidaCentral saida = new StockSaidaCentral();
                saida.Codigo = codigo;
                saida.Documento.Codigo = this.Codigo;
                saida.Entrada.Codigo = entrada.Codigo;
                saida.ProdutoUnidade.Codigo = produtoUnidade.Codigo;
                saida.Barra = (stock.Produto.Barra);
                saida.Internacional = (stock.Produto.Internacional);
                saida.Descricao = stock.Produto.Descricao;
                saida.Preco = Preco;
                saida.Qtdade = Qtdade;
                saida.Custo = StockEntradaCentral.GetCustoEntrada(entrada.Codigo, produtoUnidade);
                saida.Total = Total;
                saida.Desconto = Desconto;
                saida.Taxa = stock.Produto.Taxa.Taxa;
                saida.Retencao = Retencao;
                saida.Abreviatura = produtoUnidade.Unidade.Abreviatura;
                saida.QtdadeNotaCredito = Qtdade;
                saida.TaxaSelo = TaxaSelo;
                saida.Pedido = Pedido1;
                saida.Revendedor = entrada.Revendedor;
                saida.Observacao = Observacao;
                saida.Percentual = Percentual;
                saida.Servico = Servico;
                saida.Tarifa = 0;
                if (stock.Produto.CodIsencaoIva > 0)
                {
                    DataTable dtIsencao = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.IsencaoIva, "codigo=" + stock.Produto.CodIsencaoIva);
                    saida.MotivoIsencao = dtIsencao.Rows[0][1].ToString();
                    saida.Isencao = dtIsencao.Rows[0][2].ToString();
                }
                if (saida.Inserir(Conversor.GetBooleano(stock.Produto.Cozinha)) && !StockIsento && stock.Produto.Servico == 0)
                {
                    Motor.AdicionarQuantidadeUnidadeSaida(produtoUnidade.Codigo, Qtdade);
                    // The entry is reduced only by the newly added quantity, converted by unit.
                    // With 2 already posted and 3 new, Qtdade is 5 and the reduction is 3.
                    StockSaidaCentral.ReduzirStock(entrada.Codigo, Motor.AdicionarQuantidadeUnidadeSaida(produtoUnidade.Codigo, Qtdade - qtdadeSaida));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao lançar " + ex);
            }
            return Retorno;
        }

        /// <summary>
        /// Behaves like the LancarSaidaStock overload that takes Observacao, but marks the line
        /// with Tarifa 1 and names the product and stock code when no entry is found.
        /// </summary>
        public bool LancarSaidaStockHotel(StockCentral stock, ProdutoUnidadeCentral produtoUnidade, double Qtdade, double Desconto, bool StockIsento, bool TemRetencao, double Preco, bool Pedido, string Observacao, double Percentual, int Servico)
        {
            bool Retorno = false;
            try
            {
                double qtdadeSaida = 0;
                Preco = Conversor.GetDouble((Preco / ((stock.Produto.Taxa.Taxa / 100) + 1)).ToString("N2"));
                StockEntradaCentral entrada = StockEntrada(stock.Codigo, StockIsento);
                if (entrada.Codigo == 0)
                {
                    MessageBox.Show("Não foi encontrada entrada para este produto\n" + stock.Produto.Descricao + "\ncodigo " + stock.Codigo, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (entrada.Actual < Qtdade && stock.Produto.Servico == 0 && !StockIsento)
                {
                    if (MessageBox.Show("Só é possivel adicionar numa primeira fase a quantidade" + entrada.Actual + " + Posteriomente lançar novamento o produto para tirar a quantidade " + (Qtdade - entrada.Actual) + " \n Deseja continuar?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        Qtdade = entrada.Actual;
                    }
                }
                Desconto = GetDesconto(stock, Qtdade);
                double Imposto = 0;
                int codigo = 0;
                double Retencao = 0;
                int Pedido1 = 0;
                double Desconto1 = Preco * Desconto * Qtdade / 100;
                double TotalImposto = Preco * Imposto * Qtdade / 100;
                qtdadeSaida = QtdadeSaida(stock.Codigo, entrada.Codigo, produtoUnidade.Codigo, Pedido);
                Qtdade += qtdadeSaida;
                string sqlqtdade = " select stocksaida.codigo, stocksaida.Desconto, stocksaida.pedido from stocksaida join stockentrada on stockentrada.codigo = stocksaida.codentrada ";
                sqlqtdade += "  where stockentrada.codstock = " + stock.Codigo + " and codentrada = " + entrada.Codigo + " and stocksaida.Coddocumento = " + Codigo;
                sqlqtdade += " and stocksaida.codprodutounidade=" + produtoUnidade.Codigo;
                if (Pedido)
                {
                    sqlqtdade += " and stocksaida.pedido=1";
                }
                DataTable dt = (DataTable)Motor.Conexao.Select(sqlqtdade);
                if (dt.Rows.Count > 0)
                {
                    codigo = Conversor.GetNumero(dt.Rows[0][0]);
                    Pedido1 = Conversor.GetNumero(dt.Rows[0][2]);
                    Desconto = Conversor.GetDouble(dt.Rows[0][1]);
                    if (Desconto == 0)
                    {
                        Desconto = GetDesconto(stock, Qtdade);
                    }
                    Desconto1 = Preco * Qtdade * Desconto / 100;
                }
                double Total = (Preco * Qtdade) - Desconto1;
                if (stock.Produto.Servico > 0 & TemRetencao)
                {
                    if (TotalValorAplicarRetencaoDocumento(Codigo) + Total >= Motor.ConfiguracaoFinanceira.ValorRetencao)
                    {
                        Retencao = Motor.ConfiguracaoFinanceira.TaxaRetencao;
                    }
                }
                double TaxaSelo = Motor.ConfiguracaoFinanceira.TaxaSelo;
                if (stock.Produto.Taxa.Taxa > 0)
                {
                    TaxaSelo = 0;
                }
                StockSaidaCentral saida = new StockSaidaCentral();
                saida.Codigo = codigo;
                saida.Documento.Codigo = this.Codigo;
                saida.Entrada.Codigo = entrada.Codigo;
                saida.ProdutoUnidade.Codigo = produtoUnidade.Codigo;
                saida.Barra = (stock.Produto.Barra);
                saida.Internacional = (stock.Produto.Internacional);
                saida.Descricao = stock.Produto.Descricao;
                saida.Preco = Preco;
                saida.Qtdade = Qtdade;
                saida.Custo = StockEntradaCentral.GetCustoEntrada(entrada.Codigo, produtoUnidade);
                saida.Total = Total;
                saida.Desconto = Desconto;
                saida.Taxa = stock.Produto.Taxa.Taxa;
                saida.Retencao = Retencao;
                saida.Abreviatura = produtoUnidade.Unidade.Abreviatura;
                saida.QtdadeNotaCredito = Qtdade;
                saida.TaxaSelo = TaxaSelo;
                saida.Pedido = Pedido1;
                saida.Revendedor = entrada.Revendedor;
                saida.Observacao = Observacao;
                saida.Percentual = Percentual;
                saida.Servico = Servico;
                saida.Tarifa = 1;
                if (stock.Produto.CodIsencaoIva > 0)
                {
                    DataTable dtIsencao = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.IsencaoIva, "codigo=" + stock.Produto.CodIsencaoIva);
                    saida.MotivoIsencao = dtIsencao.Rows[0][1].ToString();
                    saida.Isencao = dtIsencao.Rows[0][2].ToString();
                }
                if (saida.Inserir(Conversor.GetBooleano(stock.Produto.Cozinha)) && !StockIsento && stock.Produto.Servico == 0)
                {
                    Motor.AdicionarQuantidadeUnidadeSaida(produtoUnidade.Codigo, Qtdade);
                    StockSaidaCentral.ReduzirStock(entrada.Codigo, Motor.AdicionarQuantidadeUnidadeSaida(produtoUnidade.Codigo, Qtdade - qtdadeSaida));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao lançar " + ex);
            }
            return Retorno;
        }
        /// <summary>
        /// Sum of line totals for service products on the given document. Adding a new service
        /// line's total to this amount decides whether retention starts to apply.
        /// </summary>
        public double TotalValorAplicarRetencaoDocumento(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(stocksaida.total) as Total from stocksaida join stockEntrada on stockentrada.codigo = stocksaida.codentrada";
                sql += " join stock on stock.codigo = stockentrada.codstock join produtos on produtos.codigo = stock.codproduto";
                sql += " where produtos.servico = 1 and stocksaida.codDocumento = " + CodDocumento;

                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0]["Total"]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Retention amount over the document's service lines as total × Retencao / 100. For
        /// example, a line of 20000 at 6.5 gives 1300.
        /// </summary>
        public static double GetTotalRetencao(int CodDocumento)
        {
            double retorno = 0;
            try
            {
                string sql = "select sum(stocksaida.total * stockSaida.Retencao/100) as Total from stocksaida join stockEntrada on stockentrada.codigo = stocksaida.codentrada";
                sql += " join stock on stock.codigo = stockentrada.codstock join produtos on produtos.codigo = stock.codproduto where produtos.servico = 1 and stocksaida.codDocumento = " + CodDocumento;

                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetDouble(dt.Rows[0]["Total"]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;

        }
        /// <summary>
        /// Copies an existing exit line onto this document using the current oldest entry for its
        /// stock. The cost per unit is the entry's Custo divided by its unit quantity, so 1200 for
        /// a unit of 12 gives 100. Stock is reduced unless Isento is set.
        /// </summary>
        public bool LancarSaidaStockDocumento(StockSaidaCentral stock, bool Isento)
        {
            bool Retorno = false;
            try
            {
                StockEntradaCentral entrada = StockEntrada(stock.Entrada.Stock.Codigo, Isento);
                StockSaidaCentral saida = new StockSaidaCentral();
                saida.Codigo = 0;
                saida.Documento.Codigo = this.Codigo;
                saida.Entrada.Codigo = entrada.Codigo;
                saida.ProdutoUnidade.Codigo = stock.ProdutoUnidade.Codigo;
                saida.Barra = (stock.Barra);
                saida.Descricao = stock.Descricao;
                saida.Preco = stock.Preco;
                saida.Qtdade = stock.Qtdade;
                saida.Custo = entrada.Custo / entrada.ProdutoUnidade.Qtdade;
                saida.Total = stock.Total;
                saida.Desconto = stock.Desconto;
                saida.Taxa = stock.Taxa;
                saida.Retencao = stock.Retencao;
                saida.Abreviatura = stock.Abreviatura;
                saida.QtdadeNotaCredito = stock.Qtdade;
                saida.Servico = stock.Servico;
                saida.Tarifa = 0;

                if (saida.Inserir(Conversor.GetBooleano(entrada.Stock.Produto.Cozinha)) && !Isento)
                {
                    StockSaidaCentral.ReduzirStock(entrada.Codigo, Motor.AdicionarQuantidadeUnidadeSaida(stock.ProdutoUnidade.Codigo, stock.Qtdade));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao lançar " + ex);
            }
            return Retorno;
        }
        /// <summary>
        /// Chooses the entry to take stock from: the lowest codigo with actual above 0, so the
        /// oldest is used first. For exempt stock, services and kits the oldest entry is taken
        /// whatever its balance. With no match, Rows[0] throws and an empty entry with Codigo 0 is
        /// returned, which the callers check.
        /// </summary>
        StockEntradaCentral StockEntrada(int CodStock, bool Isento)
        {
            StockEntradaCentral entrada = new StockEntradaCentral();
            // The stock is loaded before the try block, so a failure here reaches the caller.
            StockCentral Stock = new StockCentral(CodStock).Get(1);
            try
            {
                string sql = "select *from stockentrada where codstock=" + CodStock + " and actual>0 order by codigo asc limit 1";
                if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    sql = "select top(1) *from stockentrada where codstock=" + CodStock + " and actual>0 order by codigo asc";
                }
                if (Isento || Stock.Produto.Servico == 1 || Stock.Produto.Kit == 1)
                {
                    sql = "select *from stockentrada where codstock=" + CodStock + " order by codigo asc limit 1";
                    if (Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                    {
                        sql = "select top(1) *from stockentrada where codstock=" + CodStock + " order by codigo asc";
                    }
                }
                entrada = new StockEntradaCentral(Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0])).Get(1);
            }
            catch (Exception)
            {
            }
            return entrada;
        }

        /// <summary>
        /// Rewrites an exit line's quantity, total and discount rate. The total is (Preco − Preco ×
        /// Desconto / 100) × Qtdade, so Preco 100, Desconto 10 and Qtdade 3 give 270. Preco itself
        /// is not stored.
        /// </summary>
        public static void ActualizaStockSaida(int Codigo, double Qtdade, double Preco, double Desconto, double Imposto)
        {
            try
            {
                StockSaidaCentral activo = new StockSaidaCentral(Codigo).Get(0);
                double Desconto1 = Desconto * Preco / 100;
                double Imposto1 = (Preco - Desconto1) * Imposto / 100;
                double Total = (Preco - Desconto1) * Qtdade;
                activo.Qtdade = Qtdade;
                activo.Total = Total;
                activo.Desconto = Desconto;
                activo.Actualizar();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Same recalculation as ActualizaStockSaida, applied to a room line.
        /// </summary>
        public static void ActualizaQuartos(int Codigo, double Qtdade, double Preco, double Desconto, double Imposto)
        {
            try
            {
                AtendimentoQuartoCentral activo = new AtendimentoQuartoCentral(Codigo).Get(0);

                double Desconto1 = Desconto * Preco / 100;
                double Imposto1 = (Preco - Desconto1) * Imposto / 100;
                double Total = (Preco - Desconto1) * Qtdade;
                activo.Qtdade = Qtdade;
                activo.Total = Total;
                activo.Desconto = Desconto;
                activo.Actualizar();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Counts every closed pro forma and quotation document of the company, invoiced or not.
        /// </summary>
        public static int GetTotalDocumentosProformaOrcamento()
        {
            int retorno = 0;
            try
            {
                string sql = "select count (*) as Total from documentos  where estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo + " AND (CodTipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.PROFORMA).Codigo + " or codtipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.ORCAMENTO).Codigo + ")";
                retorno = Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Same count filtered by the Facturado flag, with the bool converted to a number for the
        /// SQL.
        /// </summary>
        public static int GetTotalDocumentosProformaOrcamentoFacturado(bool Facturado)
        {
            int retorno = 0;
            try
            {
                string sql = "select count (*) as Total from documentos where estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo + " and Facturado =" + Conversor.GetNumero(Facturado) + " AND (CodTipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.PROFORMA).Codigo + " or codtipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.ORCAMENTO).Codigo + ")";
                retorno = Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Returns the closed, uninvoiced pro forma and quotation rows whose due date is still
        /// ahead. It uses now() on every dialect and a strict greater-than, unlike
        /// TotalProformaOrcamentoNotificacoes.
        /// </summary>
        public static DataTable MostrarProformaOrcamentoNotificacao()
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select*from documentos where datavencimento>now() and estado like 'FECHADO' and documentos.codempresa=" + Motor.Empresa.Codigo + " and facturado=0 AND (documentos.CodTipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.PROFORMA).Codigo + " or documentos.codtipodocumento=" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.ORCAMENTO).Codigo + ")";
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }


        //----------------administrador--------------
        public static void ReduzirStock(int CodEntrada, double Qtdade)
        {
            try
            {
                StockEntradaCentral entrada = new StockEntradaCentral(CodEntrada).Get(1);
                entrada.Actual = entrada.Actual - Qtdade;
                if (entrada.Actualizar())
                {
                    StockCentral stock = new StockCentral(entrada.Stock.Codigo).Get(0);
                    stock.Qtdade = stock.Qtdade - Qtdade;
                    stock.Actualizar();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao reduzir o stock " + ex);
            }
        }

        /// <summary>
        /// Counts purchase documents of the company with a balance still due, whatever their state.
        /// </summary>
        public static int TotalContaPagar()
        {
            int retorno = 0;
            string sqlSetor = "select count(*) as Total from documentos";
            sqlSetor += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
            sqlSetor += " where documentos.codtipodocumento =" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.COMPRA).Codigo + " and documentos.codempresa=" + Motor.Empresa.Codigo + " and documentos.PorPagar>0";
            try
            {
                DataTable dt = (DataTable)Motor.Conexao.Select(sqlSetor);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetNumero(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Counts closed CREDITO documents of the company with a balance still due.
        /// </summary>
        public static int TotalContaReceber()
        {
            int retorno = 0;
            string sqlSetor = "select count(*) as Total from documentos join tipodocumento on tipodocumento.codigo=documentos.codtipodocumento where porpagar>0 and documentos.estado like 'FECHADO' and tipodocumento.financeiro like 'CREDITO' and documentos.codempresa=" + Motor.Empresa.Codigo;

            try
            {
                DataTable dt = (DataTable)Motor.Conexao.Select(sqlSetor);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetNumero(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Counts obraviatura rows whose work has no end date and started at the current date, so a
        /// work with several of these rows counts more than once. There is no try block, so query
        /// errors reach the caller.
        /// </summary>
        public static int TotalObrasPendentes()
        {
            string sql = "SELECT obras.DataPrevista FROM obraviatura      ";
            sql += "join obras on obras.Codigo= obraviatura.CodObra    ";
            sql += "join documentos on documentos.codigo=obras.coddocumento  ";
            sql += "where documentos.CodEmpresa=" + Motor.Empresa.Codigo + " and obras.DataTermino is null and obras.DataInicio='" + Motor.GetDataMysql(Motor.getDataActual().ToString()) + "'";

            return Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows.Count);
        }
        /// <summary>
        /// Same row count, for open works whose planned date is before the current time.
        /// </summary>
        public static int TotalObrasAtrasadas()
        {
            string sql = "SELECT obras.DataPrevista FROM obraviatura      ";
            sql += "join obras on obras.Codigo= obraviatura.CodObra    ";
            sql += "join documentos on documentos.codigo=obras.coddocumento  ";
            sql += " where documentos.CodEmpresa=" + Motor.Empresa.Codigo + " and obras.DataTermino is null and obras.DataPrevista<'" + Motor.GetDataMysql(Motor.getDataActual().ToString()) + "'";

            return Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows.Count);
        }
        /// <summary>
        /// Counts products marked ServicoTecnico in the company's warehouses that have no
        /// technician assigned. Grouping by description makes this a count of distinct
        /// descriptions.
        /// </summary>
        public static int Totalservicostecnicos()
        {
            string sql = "select * from produtos as p      ";
            sql += "join stock on stock.CodProduto=p.Codigo    ";
            sql += "join armazem on armazem.Codigo=stock.CodArmazem  ";
            sql += "where not exists  ";
            sql += "(select tecnicoproduto.Codigo from tecnicoproduto where tecnicoproduto.CodProduto=p.Codigo) and armazem.CodEmpresa=" + Motor.Empresa.Codigo + "  and ServicoTecnico=1 group by p.Descricao";

            return Conversor.GetNumero(((DataTable)Motor.Conexao.Select(sql)).Rows.Count);
        }



        /// <summary>
        /// Returns commitments dated today or later whose notification time has passed and whose
        /// notification status is 1.
        /// </summary>
        public static DataTable GetAgendaNotificacao()
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = string.Format(@"select compromisso.Codigo, compromisso.Descricao, compromisso.Data, compromisso.Hora from CompromissoNotificacao
                                join compromisso on compromisso.Codigo =CompromissoNotificacao.CodCompromisso
                                where CompromissoNotificacao.Hora <= '{0}' and CompromissoNotificacao.status = 1 and compromisso.Data >= '{1}';",
                             Motor.GetDataTimeMysql(Motor.getDataActual()), Motor.GetDataMysql(Motor.getDataActual()));

                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch
            { }
            return dt;
        }

        /// <summary>
        /// Customer lifetime value = average purchase value (this year's sales over their count) ×
        /// purchase frequency × average customer duration in years. For example, 2 × 3 × 1.5 = 9. These are double divisions, so a zero
        /// customer count gives Infinity or NaN here rather than an exception.
        /// </summary>
        public static double GetLTV()
        {
            double retorno = 0;
            try
            {
                // Evaluated left to right as (sum ÷ count) × frequency × duration. For example,
                // sales of 60000 over 30 documents, frequency 3 and duration 1.5 give 2000 × 3 ×
                // 1.5 = 9000.
                retorno = GetValorMedioCompra() / GetNumeroVenda() * GetFrequenciaCompra() * DuracaoMediaCliente();
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Average years since registration for customers who bought this year. Only entities above
        /// code 3 that are flagged as customers count, on CREDITO documents, with no company
        /// filter. The year's bounds are given as dd-MM-yyyy strings.
        /// </summary>
        public static double DuracaoMediaCliente()
        {
            double retorno = 0;
            try
            {
                DateTime dtInicio = Motor.getDataActual();
                string DataInicio = "01-01-" + dtInicio.Year;
                string DataTermino = "31-12-" + dtInicio.Year;
                double Duracao = 0;
                // Grouped by registration date. Each group adds the years since that date once per
                // customer that shares it, before the total is divided by the number of distinct
                // customers.
                string sql = "select COUNT (distinct codentidade) as total, Entidades.DataRegisto from Documentos join Entidades on Entidades.Codigo=Documentos.CodEntidade join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento where Entidades.Codigo>3 and Entidades.Cliente=1 and TipoDocumento.Financeiro like 'CREDITO'";
                sql += " and Documentos.Data between '" + Motor.GetDataMysql(DataInicio) + "' and '" + Motor.GetDataMysql(DataTermino) + "'";
                sql += " group by Entidades.DataRegisto";
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                         TimeSpan diferenca = dtInicio.Subtract(Conversor.GetDate(dt.Rows[i]["DataRegisto"]));
                         // For example, 2 customers registered 730 days ago add 4 years and 1
                         // customer registered 365 days ago adds 1. Dividing the total of 5 by 3
                         // distinct customers gives about 1.67.
                         Duracao += Conversor.GetDouble(dt.Rows[i]["total"]) * diferenca.TotalDays/365;
                    }
                }
                retorno = Duracao / GetNumeroDistintoCliente();
            }
            catch
            {
            }
            return retorno;
        }
        /// <summary>
        /// Returns the sum of this year's closed CREDITO document totals for the company, not an
        /// average. GetLTV divides it by GetNumeroVenda.
        /// </summary>
        public static double GetValorMedioCompra()
        {
            DateTime Data = Motor.getDataActual();
            string DataInicio = "01-01-" + Data.Year;
            string DataTermino = "31-12-" + Data.Year;

            double Total = 0;
            try
            {
                string sql = "select SUM(Documentos.Total) as Total from Documentos join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento";
                sql += " where TipoDocumento.Financeiro='CREDITO' and Documentos.Estado like 'FECHADO' and Documentos.Data between '" + Motor.GetDataMysql(DataInicio) + "' and '" + Motor.GetDataMysql(DataTermino) + "' and Documentos.codempresa=" + Motor.Empresa.Codigo;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    Total = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return Total;
        }

        /// <summary>
        /// Number of this year's closed CREDITO documents of the company, returned as a double so
        /// the divisions in GetLTV and GetFrequenciaCompra stay floating-point.
        /// </summary>
        public static double GetNumeroVenda()
        {
            DateTime Data = Motor.getDataActual();
            string DataInicio = "01-01-" + Data.Year;
            string DataTermino = "31-12-" + Data.Year;

            double Total = 0;
            try
            {
                string sql = "select count(Documentos.Total) as Total from Documentos join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento";
                sql += " where TipoDocumento.Financeiro='CREDITO' and Documentos.Estado like 'FECHADO' and Documentos.Data between '" + Motor.GetDataMysql(DataInicio) + "' and '" + Motor.GetDataMysql(DataTermino) + "' and Documentos.codempresa=" + Motor.Empresa.Codigo;
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    Total = Conversor.GetDouble(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return Total;
        }
        /// <summary>
        /// Purchases per customer: GetNumeroVenda divided by GetNumeroDistintoCliente. The
        /// numerator counts every entity of the company, while the denominator counts only
        /// customers above code 3 across all companies. Zero customers gives Infinity or NaN, not
        /// an exception.
        /// </summary>
        public static double GetFrequenciaCompra()
        {
            double retorno = 0;
            try
            {
                retorno = GetNumeroVenda() / GetNumeroDistintoCliente();
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Distinct customers above code 3, flagged as customers, with CREDITO documents dated this
        /// year. No company or state filter is applied.
        /// </summary>
        public static double GetNumeroDistintoCliente()
        {
            double retorno = 0;
            try
            {
                DateTime dtInicio = Motor.getDataActual();
                string DataInicio = "01-01-" + dtInicio.Year;
                string DataTermino = "31-12-" + dtInicio.Year;
                double Distintos = 0;

                string sql = "select COUNT (distinct codentidade) as total from Documentos join Entidades on Entidades.Codigo=Documentos.CodEntidade join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento where Entidades.Codigo>3 and Entidades.Cliente=1 and TipoDocumento.Financeiro like 'CREDITO'";
                sql += " and Documentos.Data between '" + Motor.GetDataMysql(DataInicio) + "' and '" + Motor.GetDataMysql(DataTermino) + "'";
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    Distintos = Conversor.GetDouble(dt.Rows[0][0]);
                }
                retorno = Distintos;
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Same distinct-customer count over the given date range, both ends included.
        /// </summary>
        public static double GetNumeroDistintoClienteData(DateTime Inicio, DateTime Termino)
        {
            double retorno = 0;
            try
            {

                double Distintos = 0;

                string sql = "select COUNT (distinct codentidade) as total from Documentos join Entidades on Entidades.Codigo=Documentos.CodEntidade join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento where Entidades.Codigo>3 and Entidades.Cliente=1 and TipoDocumento.Financeiro like 'CREDITO'";
                sql += " and Documentos.Data between '" + Motor.GetDataMysql(Inicio) + "' and '" + Motor.GetDataMysql(Termino) + "'";
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    Distintos = Conversor.GetDouble(dt.Rows[0][0]);
                }
                retorno = Distintos;
            }
            catch (Exception)
            {
            }
            return retorno;
        }
        /// <summary>
        /// Same count, keeping only customers who both registered and bought within the range.
        /// </summary>
        public static double GetNumeroDistintoClienteNovoData(DateTime Inicio, DateTime Termino)
        {
            double retorno = 0;
            try
            {

                double Distintos = 0;

                string sql = "select COUNT (distinct codentidade) as total from Documentos join Entidades on Entidades.Codigo=Documentos.CodEntidade join TipoDocumento on TipoDocumento.Codigo=Documentos.CodTipoDocumento where Entidades.Codigo>3 and Entidades.Cliente=1 and TipoDocumento.Financeiro like 'CREDITO'";
                sql += " and Documentos.Data between '" + Motor.GetDataMysql(Inicio) + "' and '" + Motor.GetDataMysql(Termino) + "'";
                sql += " and Entidades.DataRegisto between '" + Motor.GetDataMysql(Inicio) + "' and '" + Motor.GetDataMysql(Termino) + "'";
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    Distintos = Conversor.GetDouble(dt.Rows[0][0]);
                }
                retorno = Distintos;
            }
            catch (Exception)
            {
            }
            return retorno;
        }
    }
}
