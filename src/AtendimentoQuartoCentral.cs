/*
 * Maps one row of the room-attendance table to an object and writes it back. It also offers static
 * report queries over room, area, reservation and stock-out data. Get fills the fields from the
 * row whose key equals Codigo and, when asked, loads the linked document, tariff and room through
 * their own Get. Inserir and Actualizar write through Motor.Conexao, using column and value lists
 * that GetCampos and GetValores build from whichever fields hold a usable value. The static
 * methods build SQL text and run it through Motor.Conexao.Select; when anything throws they return
 * an empty table, zero or the default DateTime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using NPSolucoes;
using NPSolucoes.Constante;


namespace SyneVo
{
    public class AtendimentoQuartoCentral
    {
        public int Codigo { get; set; }
        public string QuartoDescricao { get; set; }
        public string TarifaDescricao { get; set; }
        public double Preco { get; set; }
        public double Qtdade { get; set; }
        public double Total { get; set; }
        public double Taxa { get; set; }
        public double Desconto { get; set; }
        public double Retencao { get; set; }
        public DateTime Entrada { get; set; }
        public DateTime Saida { get; set; }
        public double TaxaSelo { get; set; }
        public int Migrado { get; set; }
        /// <summary>
        /// These linked objects start non-null, so Get and GetCampos can set and read their Codigo
        /// without null checks. Only Codigo is filled until Get loads them with ciclos above zero.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public TarifaProdutosCentral Tarifa = new TarifaProdutosCentral();
        public QuartoCentral Quarto = new QuartoCentral();

        /// <summary>
        /// Get, Inserir and Actualizar use these names. The static report queries below write their
        /// table and column names as literals instead.
        /// </summary>
        public static string Tabela = Constante.Tabela.AtendimentoQuarto;
        public class Campos
        {
            public Campos(){}
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodTarifa = Constante.Campo.CodTarifa;
            public static string CodQuarto = Constante.Campo.CodQuarto;
            public static string Tarifa = Constante.Campo.Tarifa;
            public static string Quarto = Constante.Campo.Quarto;
            public static string Preco = Constante.Campo.Preco;
            public static string Qtdade = Constante.Campo.Qtdade;
            public static string Total = Constante.Campo.Total;
            public static string Taxa = Constante.Campo.Taxa;
            public static string Desconto = Constante.Campo.Desconto;
            public static string Retencao = Constante.Campo.Retencao;
            public static string Entrada = Constante.Campo.Entrada;
            public static string Saida = Constante.Campo.Saida;
            public static string TaxaSelo = Constante.Campo.TaxaSelo;
            public static string Migrado = Constante.Campo.Migrado;           
        }

        public AtendimentoQuartoCentral()
        {
            
        }

        /// <summary>
        /// Accepts any object and converts it with Conversor.GetNumero, so a boxed id or a database
        /// cell can be passed directly. Call Get afterwards to load the other fields.
        /// </summary>
        public AtendimentoQuartoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclos sets the depth: zero or less stops after this row's own columns, and anything
        /// higher also loads the document, tariff and room, passing the same ciclos on. A zero key,
        /// a missing row or any failure returns a new empty instance, not this, so callers should
        /// test the returned object's Codigo or fields.
        /// </summary>
        public AtendimentoQuartoCentral Get(int ciclos)
        {
            try
            {
                // A zero key cannot match a row, so the query is skipped.
                if (this.Codigo == 0)
                    return new AtendimentoQuartoCentral();

                DataTable Dt;
                Dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo.ToString());

                if (Dt.Rows.Count <= 0)
                    return new AtendimentoQuartoCentral();

                // Only the linked keys are stored here; the linked objects' other fields stay
                // empty unless the ciclos branch below loads them.
                this.Documento.Codigo = Conversor.GetNumero(Dt.Rows[0][AtendimentoQuartoCentral.Campos.CodDocumento]);
                this.Tarifa.Codigo = Conversor.GetNumero(Dt.Rows[0][AtendimentoQuartoCentral.Campos.CodTarifa]);
                this.Quarto.Codigo = Conversor.GetNumero(Dt.Rows[0][AtendimentoQuartoCentral.Campos.CodQuarto]);
                
                this.TarifaDescricao = Dt.Rows[0][AtendimentoQuartoCentral.Campos.Tarifa].ToString();
                this.QuartoDescricao = Dt.Rows[0][AtendimentoQuartoCentral.Campos.Quarto].ToString();
                this.Preco = Conversor.GetDouble(Dt.Rows[0][AtendimentoQuartoCentral.Campos.Preco]);
                this.Qtdade = Conversor.GetDouble(Dt.Rows[0][AtendimentoQuartoCentral.Campos.Qtdade]);
                this.Total = Conversor.GetDouble(Dt.Rows[0][AtendimentoQuartoCentral.Campos.Total]);
                this.Taxa = Conversor.GetDouble(Dt.Rows[0][AtendimentoQuartoCentral.Campos.Taxa]);
                this.Desconto = Conversor.GetDouble(Dt.Rows[0][AtendimentoQuartoCentral.Campos.Desconto]);
                this.Retencao = Conversor.GetDouble(Dt.Rows[0][AtendimentoQuartoCentral.Campos.Retencao]);
                this.Entrada = Conversor.GetDateTime(Dt.Rows[0][AtendimentoQuartoCentral.Campos.Entrada]);
                this.Saida = Conversor.GetDateTime(Dt.Rows[0][AtendimentoQuartoCentral.Campos.Saida]);
                this.TaxaSelo = Conversor.GetDouble(Dt.Rows[0][AtendimentoQuartoCentral.Campos.TaxaSelo]);
                this.Migrado = Conversor.GetNumero(Dt.Rows[0][AtendimentoQuartoCentral.Campos.Migrado]);


                if (ciclos <= 0)
                    return this;

                this.Documento.Get(ciclos);
                this.Tarifa.Get(ciclos);
                this.Quarto.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                return new AtendimentoQuartoCentral();
            }
        }

        /// <summary>
        /// Lists the columns to write in a fixed order that GetValores repeats test for test. The
        /// two lists are paired by position, so any change here must be mirrored there or values
        /// land in the wrong columns.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                // A key of zero or less means no link, and that column is left out of the write.
                if (this.Documento.Codigo > 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.CodDocumento);

                if (this.Tarifa.Codigo > 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.CodTarifa);

                if (this.Quarto.Codigo > 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.CodQuarto);

                if (!string.IsNullOrEmpty(this.TarifaDescricao))
                    Campos.Add(AtendimentoQuartoCentral.Campos.Tarifa);

                if (!string.IsNullOrEmpty(this.QuartoDescricao))
                    Campos.Add(AtendimentoQuartoCentral.Campos.Quarto);

                // Numeric fields are written when zero or positive, so a fresh object writes 0 to
                // each of them. Setting a field negative, for example Preco = -1, leaves that
                // column out.
                if (this.Preco >= 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.Preco);

                if (this.Qtdade >= 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.Qtdade);

                if (this.Total >= 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.Total);

                if (this.Taxa >= 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.Taxa);

                if (this.Desconto >= 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.Desconto);

                if (this.Retencao >= 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.Retencao);

                // The default DateTime counts as unset and drops the column.
                if (this.Entrada != new DateTime())
                    Campos.Add(AtendimentoQuartoCentral.Campos.Entrada);

                if (this.Saida != new DateTime())
                    Campos.Add(AtendimentoQuartoCentral.Campos.Saida);

                if (this.TaxaSelo >= 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.TaxaSelo);

                if (this.Migrado >= 0)
                    Campos.Add(AtendimentoQuartoCentral.Campos.Migrado);
            }
            catch (Exception)
            {
            }
            return Campos;
        }

        /// <summary>
        /// Uses the same tests in the same order as GetCampos, so Valores[i] belongs to Campos[i].
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (this.Documento.Codigo > 0)
                    Valores.Add(this.Documento.Codigo);

                if (this.Tarifa.Codigo > 0)
                    Valores.Add(this.Tarifa.Codigo);

                if (this.Quarto.Codigo > 0)
                    Valores.Add(this.Quarto.Codigo);

                if (!string.IsNullOrEmpty(this.TarifaDescricao))
                    Valores.Add(this.TarifaDescricao);

                if (!string.IsNullOrEmpty(this.QuartoDescricao))
                    Valores.Add(this.QuartoDescricao);

                if (this.Preco >= 0)
                    Valores.Add(this.Preco);

                if (this.Qtdade >= 0)
                    Valores.Add(this.Qtdade);

                if (this.Total >= 0)
                    Valores.Add(this.Total);

                if (this.Taxa >= 0)
                    Valores.Add(this.Taxa);

                if (this.Desconto >= 0)
                    Valores.Add(this.Desconto);

                if (this.Retencao >= 0)
                    Valores.Add(this.Retencao);

                if (this.Entrada != new DateTime())
                    Valores.Add(this.Entrada);

                if (this.Saida != new DateTime())
                    Valores.Add(this.Saida);

                if (this.TaxaSelo >= 0)
                    Valores.Add(this.TaxaSelo);

                if (this.Migrado >= 0)
                    Valores.Add(this.Migrado);
            }
            catch (Exception)
            {
            }
            return Valores;
        }

        /// <summary>
        /// A record that already has a key is updated instead. A new insert leaves Codigo at zero,
        /// because Insert reports only success.
        /// </summary>
        public bool Inserir()
        {
            bool insert = false;

            if (this.Codigo > 0)
                return Actualizar();
            try
            {
                insert = Motor.Conexao.Insert(AtendimentoQuartoCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception ex)
            {
                return false;
            }

            return insert;
        }

        /// <summary>
        /// Writes only the columns GetCampos selects, to the row keyed by Codigo; returns false on
        /// any exception.
        /// </summary>
        public bool Actualizar()
        {
            bool Actualizar = false;
            try
            {
                Actualizar = Motor.Conexao.Update(AtendimentoQuartoCentral.Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception ex)
            {
                return false;
            }

            return Actualizar;
        }

        /// <summary>
        /// Builds a per-document room summary grouped by room, tariff, quantity, price, rates,
        /// total and dates. For preco 100, desconto 10, taxa 14 and Retencao 6.5: descontoTotal is
        /// 10, ImpostoTotal is (100-10)*14/100 = 12.6 and Retencao is (100-10)*6.5/100 = 5.85, each
        /// summed over the grouped rows. These sums use preco alone, and qtdade only splits the
        /// groups. Returns an empty table on failure.
        /// </summary>
        public static DataTable GetByDocumento(int CodDocumento)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string query = "select Quarto,entrada, saida, Tarifa, preco, Total, sum(preco*desconto/100) as descontoTotal, sum((preco - (preco * desconto / 100)) * 1 * Taxa / 100) as ImpostoTotal, taxa,";
                query+= " sum((preco - (preco * 1 * desconto / 100)) * 1 * Retencao / 100) as Retencao from atendimentoquarto where coddocumento=" + CodDocumento
                    + " group by quarto,tarifa, qtdade, preco, taxa,desconto, Total,entrada, saida";
                Tabela = Motor.Conexao.Select(query);
            }
            catch (Exception ex)
            {
            }
            return Tabela;
        }

        /// <summary>
        /// Gives the same kind of summary for event areas read from AtendimentoArea, with area
        /// aliased as Quarto. Here descontoTotal is the desconto percentage itself rather than an
        /// amount, and Retencao is returned as stored.
        /// </summary>
        public static DataTable GetByDocumentoEvento(int CodDocumento)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string query = string.Format(@"select area as Quarto, Desconto,entrada, saida, Tarifa, Total, 
                                desconto, taxa, Retencao, Preco, sum((preco - (preco * desconto / 100)) * 1 * Taxa / 100) as ImpostoTotal, desconto as descontoTotal from AtendimentoArea 
                                where coddocumento={0} group by area,tarifa, qtdade, taxa, preco, Retencao,desconto, Total, entrada, saida", CodDocumento);
                Tabela = Motor.Conexao.Select(query);
            }
            catch (Exception ex)
            {
            }
            return Tabela;
        }

        /// <summary>
        /// Returns a document's reservation lines, joined through the document to its entity to add
        /// the client's Nome and Telefone.
        /// </summary>
        public static DataTable GetByDocumentoReserva(int CodDocumento)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string query = string.Format(@"select Entidades.Nome, Entidades.Telefone, ReservaArea.Desconto,ReservaArea.entrada, ReservaArea.saida, ReservaArea.Tarifa, ReservaArea.preco, ReservaArea.Total
								from ReservaArea 
                                join Documentos on Documentos.Codigo = ReservaArea.CodDocumento
								join entidades on Entidades.Codigo = Documentos.CodEntidade
                                where coddocumento={0} group by area,tarifa, qtdade, preco, taxa,ReservaArea.Total,Desconto,entrada, saida, entidades.Nome, Entidades.Telefone", CodDocumento);
                Tabela = Motor.Conexao.Select(query);
            }
            catch (Exception ex)
            {
            }
            return Tabela;
        }

        /// <summary>
        /// Returns the document's stock-out lines that have a credited quantity. The Taxa column is
        /// replaced by the tax amount: for example, preco 50, qtdade 2 and Taxa 14 give 14.
        /// </summary>
        public static DataTable GetProdutoNotaCredito(int CodDocumento)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string query = "select codigo, descricao, preco, qtdade, abreviatura, desconto, (preco * qtdade * Taxa /100) as Taxa, total  from stocksaida ";
                query += " where coddocumento = " + CodDocumento + " and qtdadenotacredito> 0";
                Tabela = Motor.Conexao.Select(query);
                
            }
            catch (Exception ex)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Sums preco*qtdade over stock-out lines of closed documents of the current company, where
        /// the document type has financeiro CREDITO and the date lies between Inicio and Termino
        /// inclusive. Both dates are formatted by Motor.GetDataMysql. Returns 0 if no row is read
        /// or the query fails.
        /// </summary>
        public static double GetTotalSaida(DateTime Inicio, DateTime Termino)
        {
            double Total = 0;
            try
            {
                string query = "select sum(stocksaida.preco * stocksaida.qtdade) as Total from stocksaida";
                query += " join documentos on documentos.codigo = stocksaida.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                query += " where tipodocumento.financeiro like 'CREDITO' and documentos.codempresa=" + Motor.Empresa.Codigo + " and documentos.estado like 'FECHADO'";
                query += " AND documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "'";
                DataTable Dt = Motor.Conexao.Select(query);
                if (Dt.Rows.Count > 0)
                    Total = Conversor.GetDouble(Dt.Rows[0][0]);
            }
            catch (Exception erro)
            {
            }

            return Total;
        }

        /// <summary>
        /// Sums preco*qtdadenotacredito over closed CREDITO documents of the current company, with
        /// no date range, excluding the type found by description as the credit-note type. Rows[0]
        /// is read without a count check, and a failure there lands in the catch and yields 0.
        /// </summary>
        public static double GetTotalFacturado()
        {
            double Total = 0;
            try
            {
                string query = "select sum(preco * qtdadenotacredito) as Total from stocksaida join documentos on documentos.codigo = stocksaida.coddocumento";
                query += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where " +
                    " tipodocumento.financeiro like 'CREDITO' and documentos.codempresa=" + Motor.Empresa.Codigo + " and documentos.estado like 'FECHADO'";
                query += " and tipodocumento.codigo <>" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.NOTA_DE_CREDITO).Codigo;
                Total = Conversor.GetDouble(Motor.Conexao.Select(query).Rows[0][0]);
            }
            catch (Exception erro)
            {
            }

            return Total;
        }

        /// <summary>
        /// Returns the earliest Entrada among the document's lines for this room, counted only
        /// while the room's state code matches the OCUPADO state. In every other case, including
        /// failure, it returns the default DateTime.
        /// </summary>
        public static DateTime GetEntrada(int CodQuarto, int CodDocumento)
        {
            DateTime Entrada = new DateTime();
            try
            {
                string query = "SELECT MIN(AtendimentoQuarto.Entrada) AS Entrada FROM AtendimentoQuarto join Quartos on Quartos.Codigo = AtendimentoQuarto.CodQuarto";
                query += " where Quartos.CodEstado = " + Motor.GetCodigoPelaDescricao(EstadoQuartoCentral.Tabela, NPSolucoes.Constante.EstadoQuarto.OCUPADO) + " and AtendimentoQuarto.CodQuarto = " + CodQuarto + " and AtendimentoQuarto.CodDocumento=" + CodDocumento;
                DataTable Tabela =  Motor.Conexao.Select(query); 
                if (Tabela.Rows.Count >0)
                    Entrada = Conversor.GetDateTime(Tabela.Rows[0][0]);
            }
            catch (Exception ex)
            {
              
            }
            return Entrada;
        }

        /// <summary>
        /// Returns the latest Saida, with the same occupied-room filter as GetEntrada.
        /// </summary>
        public static DateTime GetSaida(int CodQuarto, int CodDocumento)
        {
            DateTime Saida = new DateTime();
            try
            {
                // The alias reads Entrada, but the value is read by position [0], so only the
                // MAX(Saida) value matters.
                string query = "SELECT MAX(AtendimentoQuarto.Saida) AS Entrada FROM AtendimentoQuarto join Quartos on Quartos.Codigo = AtendimentoQuarto.CodQuarto";
                query += " where Quartos.CodEstado = " + Motor.GetCodigoPelaDescricao(EstadoQuartoCentral.Tabela, NPSolucoes.Constante.EstadoQuarto.OCUPADO) + " and AtendimentoQuarto.CodQuarto = " + CodQuarto + " and AtendimentoQuarto.CodDocumento=" + CodDocumento;
                DataTable Tabela = Motor.Conexao.Select(query);
                if (Tabela.Rows.Count > 0)
                    Saida = Conversor.GetDateTime(Tabela.Rows[0][0]);
            }
            catch (Exception ex)
            {

            }
            return Saida;
        }
    }
}
