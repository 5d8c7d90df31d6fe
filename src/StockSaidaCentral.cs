/*
 * Holds one document line (product, price, quantity, taxes, discount) stored in the StockSaida
 * table, and adds a set of static queries that total sales, invoicing and school fees. Get loads
 * an instance from its Codigo. It also sets the Codigo of the three related objects and, when
 * asked, loads them. Inserir and Actualizar write the line back through Motor.Conexao, using the
 * paired column and value lists built by GetCampos and GetValores. The static methods build SQL
 * text, run it through Motor.Conexao.Select, and either read the first cell or return the whole
 * table. Every method catches its own exceptions and falls back to an empty instance, an empty
 * table, false or 0, except ReduzirStock, which shows the error in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SyneVo
{
    public class StockSaidaCentral
    {
        /// <summary>
        /// Table name used by Get, Inserir, Actualizar, GetByDocumento and GetTotalByDocumento; the
        /// other queries name stocksaida or other tables directly in their SQL text.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.StockSaida;

        /// <summary>
        /// Column names taken from the shared constants; Get reads these keys and GetCampos emits
        /// them, so changing a constant changes both what is read and what is written.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string CodEntrada = NPSolucoes.Constante.Campo.CodEntrada;
            public static string Barra = NPSolucoes.Constante.Campo.Barra;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Preco = NPSolucoes.Constante.Campo.Preco;
            public static string Qtdade = NPSolucoes.Constante.Campo.Qtdade;
            public static string Custo = NPSolucoes.Constante.Campo.Custo;
            public static string Total = NPSolucoes.Constante.Campo.Total;
            public static string Taxa = NPSolucoes.Constante.Campo.Taxa;
            public static string Desconto = NPSolucoes.Constante.Campo.Desconto;
            public static string Retencao = NPSolucoes.Constante.Campo.Retencao;
            public static string CodProdutoUnidade = NPSolucoes.Constante.Campo.CodProdutoUnidade;
            public static string Abreviatura = NPSolucoes.Constante.Campo.Abreviatura;
            public static string QtdadeNotaCredito = NPSolucoes.Constante.Campo.QtdadeNotaCredito;
            public static string MotivoIsencao = NPSolucoes.Constante.Campo.MotivoIsencao;
            public static string Isencao = NPSolucoes.Constante.Campo.Isencao;
            public static string TaxaSelo = NPSolucoes.Constante.Campo.TaxaSelo;
            public static string Pedido = NPSolucoes.Constante.Campo.Pedido;
            public static string Observacao = NPSolucoes.Constante.Campo.Observacao;
            public static string TaxaFormacao = NPSolucoes.Constante.Campo.TaxaFormacao;
            public static string Revendedor = NPSolucoes.Constante.Campo.Revendedor;
            public static string Internacional = NPSolucoes.Constante.Campo.Internacional;
            public static string CodContaPrincipal = NPSolucoes.Constante.Campo.CodContaPrincipal;
            public static string CodPlanoConta = NPSolucoes.Constante.Campo.CodPlanoConta;
            public static string Percentual = NPSolucoes.Constante.Campo.Percentual;
            public static string Servico = NPSolucoes.Constante.Campo.Servico;
            public static string Tarifa = NPSolucoes.Constante.Campo.Tarifa;
        }

        /// <summary>
        /// Row key. Zero means the line is not stored yet: Get then returns an empty instance and
        /// Inserir inserts. Any positive value makes Inserir update instead. The key itself is
        /// never among the written columns.
        /// </summary>
        public int Codigo { get; set; }
        public string Barra { get; set; }
        public string Descricao { get; set; }
        public double Preco { get; set; }
        public double Qtdade { get; set; }
        public double Custo { get; set; }
        public double Total { get; set; }
        public double Taxa { get; set; }
        public double Desconto { get; set; }
        public double Retencao { get; set; }
        public string Abreviatura { get; set; }
        /// <summary>
        /// Multiplied by preco in GetTotalFacturado; a value above 0 is what puts the line into
        /// GetProdutoNotaCredito.
        /// </summary>
        public double QtdadeNotaCredito { get; set; }
        public string MotivoIsencao { get; set; }
        public string Isencao { get; set; }
        public double TaxaSelo { get; set; }
        /// <summary>
        /// Inserir sets this to 1 when Cozinha is true; it is written whenever it is zero or more.
        /// </summary>
        public int Pedido { get; set; }
        public string Observacao { get; set; }
        public double TaxaFormacao { get; set; }
        public double Revendedor { get; set; }
        public double Percentual { get; set; }
        public string Internacional { get; set; }
        public int CodContaPrincipal { get; set; }
        public int CodPlanoConta { get; set; }
        public int Servico { get; set; }
        public int Tarifa { get; set; }

        /// <summary>
        /// Related rows. Only their Codigo is needed to write this line, where it becomes
        /// CodDocumento, CodEntrada or CodProdutoUnidade. Get sets that Codigo and fills the rest
        /// only when ciclos is above 0. Each instance creates its own three objects.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public ProdutoUnidadeCentral ProdutoUnidade = new ProdutoUnidadeCentral();
        public StockEntradaCentral Entrada = new StockEntradaCentral();

        public StockSaidaCentral()
        {
        }

        /// <summary>
        /// Sets only the key, through GetNumero, so any value that converter accepts can be passed;
        /// call Get afterwards to load the other fields.
        /// </summary>
        public StockSaidaCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads the row whose key is Codigo into this instance and returns it. On key 0, on no
        /// matching row, or on any exception, it returns a new empty instance instead. Callers must
        /// therefore use the returned object, not the one they called on; after an exception this
        /// one may already hold some copied fields.
        /// </summary>
        public StockSaidaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new StockSaidaCentral();
                }
                // The criterion is the key column name followed by " =" and the number, so key 15
                // gives the column name plus " =15"; only the first returned row is read.
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela,
                    NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new StockSaidaCentral();
                }
                // Foreign keys go into the related objects' Codigo, not into fields of this class,
                // and those objects are not loaded here. Codigo itself is not reread from the row.
                Documento.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodDocumento]);
                Entrada.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodEntrada]);
                ProdutoUnidade.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodProdutoUnidade]);
                Barra = tabela.Rows[0][Campos.Barra].ToString();
                Internacional = tabela.Rows[0][Campos.Internacional].ToString();
                Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                Preco = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.Preco]);
                Qtdade = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.Qtdade]);
                Custo = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.Custo]);
                Total = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.Total]);
                Taxa = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.Taxa]);
                Desconto = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.Desconto]);
                Retencao = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.Retencao]);
                QtdadeNotaCredito = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.QtdadeNotaCredito]);
                Abreviatura = tabela.Rows[0][Campos.Abreviatura].ToString();
                MotivoIsencao = tabela.Rows[0][Campos.MotivoIsencao].ToString();
                Isencao = tabela.Rows[0][Campos.Isencao].ToString();
                TaxaSelo = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.TaxaSelo]);
                Pedido = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Pedido]);
                CodPlanoConta = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodPlanoConta]);
                CodContaPrincipal = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodContaPrincipal]);
                Servico = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Servico]);
                Tarifa = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Tarifa]);
                Observacao = tabela.Rows[0][Campos.Observacao].ToString();
                TaxaFormacao = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.TaxaFormacao]);
                Revendedor = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.Revendedor]);
                Percentual = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][Campos.Percentual]);

                // ciclos sets the depth: 0 or less stops after this row, and a value above 0 also
                // loads Documento, Entrada and ProdutoUnidade.
                if (ciclos <= 0)
                {
                    return this;
                }
                // Each related Get receives the same ciclos value and its return value is
                // discarded, so only what each Get writes into its own object is kept here.
                Documento.Get(ciclos);
                Entrada.Get(ciclos);
                ProdutoUnidade.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                // A fresh instance is returned rather than this, so a half-filled object is never
                // handed back from a failed load.
                return new StockSaidaCentral();
            }
        }

        /// <summary>
        /// Builds the column names for Inserir and Actualizar. It must test the same conditions in
        /// the same order as GetValores, because the two lists are passed side by side and paired
        /// by position; a field added to one must be added at the same place in the other. Related
        /// keys, CodPlanoConta and CodContaPrincipal are included only when above 0. Strings are
        /// included only when non-empty. The other numbers are included when 0 or more, so a zero
        /// is written but a negative value leaves the column out.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();

            try
            {
                if (Documento.Codigo > 0) { Lista.Add(Campos.CodDocumento); }
                if (Entrada.Codigo > 0) { Lista.Add(Campos.CodEntrada); }
                // A null or empty string is left out, so Actualizar cannot set a text column to
                // empty; whatever the row held is not part of the call.
                if (!string.IsNullOrEmpty(Barra)) { Lista.Add(Campos.Barra); }
                if (!string.IsNullOrEmpty(Descricao)) { Lista.Add(Campos.Descricao); }
                if (!string.IsNullOrEmpty(Internacional)) { Lista.Add(Campos.Internacional); }
                // Example: Preco 0 adds the Preco column and the value 0.0; Preco -1 adds neither,
                // and the two lists stay the same length.
                if (Preco >= 0) { Lista.Add(Campos.Preco); }
                if (Qtdade >= 0) { Lista.Add(Campos.Qtdade); }
                if (Custo >= 0) { Lista.Add(Campos.Custo); }
                if (Total >= 0) { Lista.Add(Campos.Total); }
                if (Taxa >= 0) { Lista.Add(Campos.Taxa); }
                if (Desconto >= 0) { Lista.Add(Campos.Desconto); }
                if (Retencao >= 0) { Lista.Add(Campos.Retencao); }
                if (ProdutoUnidade.Codigo > 0) { Lista.Add(Campos.CodProdutoUnidade); }
                if (QtdadeNotaCredito >= 0) { Lista.Add(Campos.QtdadeNotaCredito); }
                if (!string.IsNullOrEmpty(Abreviatura)) { Lista.Add(Campos.Abreviatura); }
                if (!string.IsNullOrEmpty(MotivoIsencao)) { Lista.Add(Campos.MotivoIsencao); }
                if (!string.IsNullOrEmpty(Isencao)) { Lista.Add(Campos.Isencao); }
                if (TaxaSelo >= 0) { Lista.Add(Campos.TaxaSelo); }
                // Pedido, Servico and Tarifa use >= 0 while the account keys below use > 0, so a
                // zero Pedido is written but a zero CodPlanoConta is not.
                if (Pedido >= 0) { Lista.Add(Campos.Pedido); }
                if (CodPlanoConta > 0) { Lista.Add(Campos.CodPlanoConta); }
                if (CodContaPrincipal > 0) { Lista.Add(Campos.CodContaPrincipal); }
                if (!string.IsNullOrEmpty(Observacao)) { Lista.Add(Campos.Observacao); }
                if (TaxaFormacao >= 0) { Lista.Add(Campos.TaxaFormacao); }
                if (Revendedor >= 0) { Lista.Add(Campos.Revendedor); }
                if (Percentual >= 0) { Lista.Add(Campos.Percentual); }
                if (Servico >= 0) { Lista.Add(Campos.Servico); }
                if (Tarifa >= 0) { Lista.Add(Campos.Tarifa); }
            }
            catch (Exception)
            {
            }

            return Lista;
        }

        /// <summary>
        /// Returns the values paired by position with GetCampos, boxed as the property types (int,
        /// double or string).
        /// </summary>
        private List<Object> GetValores()
        {
            List<Object> Lista = new List<Object>();

            try
            {
                if (Documento.Codigo > 0) { Lista.Add(Documento.Codigo); }
                if (Entrada.Codigo > 0) { Lista.Add(Entrada.Codigo); }
                if (!string.IsNullOrEmpty(Barra)) { Lista.Add(Barra); }
                if (!string.IsNullOrEmpty(Descricao)) { Lista.Add(Descricao); }
                if (!string.IsNullOrEmpty(Internacional)) { Lista.Add(Internacional); }
                if (Preco >= 0) { Lista.Add(Preco); }
                if (Qtdade >= 0) { Lista.Add(Qtdade); }
                if (Custo >= 0) { Lista.Add(Custo); }
                if (Total >= 0) { Lista.Add(Total); }
                if (Taxa >= 0) { Lista.Add(Taxa); }
                if (Desconto >= 0) { Lista.Add(Desconto); }
                if (Retencao >= 0) { Lista.Add(Retencao); }
                if (ProdutoUnidade.Codigo > 0) { Lista.Add(ProdutoUnidade.Codigo); }
                if (QtdadeNotaCredito >= 0) { Lista.Add(QtdadeNotaCredito); }
                if (!string.IsNullOrEmpty(Abreviatura)) { Lista.Add(Abreviatura); }
                if (!string.IsNullOrEmpty(MotivoIsencao)) { Lista.Add(MotivoIsencao); }
                if (!string.IsNullOrEmpty(Isencao)) { Lista.Add(Isencao); }
                if (TaxaSelo >= 0) { Lista.Add(TaxaSelo); }
                if (Pedido >= 0) { Lista.Add(Pedido); }
                if (CodPlanoConta > 0) { Lista.Add(CodPlanoConta); }
                if (CodContaPrincipal > 0) { Lista.Add(CodContaPrincipal); }
                if (!string.IsNullOrEmpty(Observacao)) { Lista.Add(Observacao); }
                if (TaxaFormacao >= 0) { Lista.Add(TaxaFormacao); }
                if (Revendedor >= 0) { Lista.Add(Revendedor); }
                if (Percentual >= 0) { Lista.Add(Percentual); }
                if (Servico >= 0) { Lista.Add(Servico); }
                if (Tarifa >= 0) { Lista.Add(Tarifa); }
            }
            catch (Exception)
            {
            }

            return Lista;
        }

        /// <summary>
        /// Writes the line as a new row, or hands off to Actualizar when Codigo is already
        /// positive, in which case Cozinha has no effect. Codigo is not changed after the insert,
        /// so calling Inserir twice on the same instance inserts two rows. Returns false on any
        /// exception.
        /// </summary>
        public Boolean Inserir(Boolean Cozinha)
        {
            Boolean retorno = false;
            if (Codigo > 0) { return Actualizar(); }
            // Pedido is set before GetCampos and GetValores run, so the value 1 lands in both
            // lists.
            if (Cozinha) { this.Pedido = 1; }
            try
            {
                retorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return retorno;
        }

        /// <summary>
        /// Updates the row keyed by Codigo with only the columns GetCampos selects. Returns the
        /// result of Motor.Conexao.Update, or false on an exception.
        /// </summary>
        public Boolean Actualizar()
        {
            Boolean retorno = false;
            try
            {
                retorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return retorno;
        }

        /// <summary>
        /// Returns all columns of the lines carrying the given CodDocumento, in no set order, or an
        /// empty DataTable if the query fails.
        /// </summary>
        public static DataTable GetByDocumento(int CodDocumento)
        {
            DataTable tabela = new DataTable();
            try
            {
                String sql = @"select * from " + Tabela + @" where " +
                    Campos.CodDocumento + @" =" + CodDocumento.ToString() + "";
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Returns the sum of the Total column for one document, or 0 when no row comes back or the
        /// query fails. The value is read by position from the first cell, not through its alias.
        /// </summary>
        public static Double GetTotalByDocumento(int CodDocumento)
        {
            Double retorno = 0;
            DataTable tabela = new DataTable();
            try
            {
                String sql = @"select sum(Total) as Total from " + Tabela + @" where " +
                    Campos.CodDocumento + @" =" + CodDocumento.ToString() + "";
                tabela = Motor.Conexao.Select(sql);
                if (tabela.Rows.Count > 0)
                {
                    retorno = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Returns the lines of a document whose QtdadeNotaCredito is above 0. Taxa and Retencao
        /// come back as amounts rather than rates, computed as preco × qtdade × rate / 100; for
        /// example, preco 200, qtdade 3 and Taxa 14 give 84. desconto and total come back as
        /// stored.
        /// </summary>
        public static DataTable GetProdutoNotaCredito(int CodDocumento)
        {
            DataTable tabela = new DataTable();
            try
            {
                String sql = @"select codigo, descricao, preco, qtdade, abreviatura, desconto, (preco * qtdade * Taxa /100) as Taxa, " +
                    "(preco * qtdade * Retencao /100) as Retencao, total  from stocksaida ";
                sql = sql + " where coddocumento = " + CodDocumento.ToString() + " and qtdadenotacredito> 0";
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Returns the stock entries of a document whose Actual is still above 0, joined with their
        /// document, document type, supplier's entity name, user and stock. Every join is inner, so
        /// an entry lacking a match in any joined table does not appear. codigo is the StockEntrada
        /// key, and documentos.data comes back as Hora.
        /// </summary>
        public static DataTable GetProdutoDevolucao(int CodDocumento)
        {
            DataTable tabela = new DataTable();
            try
            {
                String sql = @"select stockentrada.codigo, documentos.numdocumento, documentos.data as Hora, 
                                tipodocumento.descricao as documento, tipodocumento.financeiro, entidades.nome, 
                                documentos.estado, documentos.Total, usuarios.nome as utilizador,
                                StockEntrada.Qtdade, StockEntrada.Actual
                                from stockentrada
                                join Documentos on StockEntrada.CodDocumento = Documentos.Codigo
                                join TipoDocumento on Documentos.CodTipoDocumento = TipoDocumento.Codigo
                                join Fornecedores on StockEntrada.CodFornecedor = Fornecedores.CodEntidade
                                join Entidades on Entidades.Codigo = Fornecedores.CodEntidade
                                join Usuarios on Usuarios.Codigo = Documentos.CodUsuario
                                join stock on Stock.Codigo = StockEntrada.CodStock
                                where coddocumento = {0} and StockEntrada.Actual > 0";

                // Only the document number is substituted, at placeholder {0}.
                sql = string.Format(sql, CodDocumento);

                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Returns the sum of preco × qtdade over lines of closed documents of the current company
        /// whose type has financeiro CREDITO and whose date lies between Inicio and Termino, with
        /// both ends included by BETWEEN. Stored Total, tax and discount are not used. Returns 0 on
        /// no row or on failure.
        /// </summary>
        public static Double GetTotalSaida(DateTime Inicio, DateTime Termino)
        {
            Double retorno = 0;
            try
            {
                String sql = "select sum(stocksaida.preco * stocksaida.qtdade) as Total from stocksaida";
                sql = sql + " join documentos on documentos.codigo = stocksaida.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql = sql + " where tipodocumento.financeiro like 'CREDITO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and documentos.estado like 'FECHADO'";
                // The dates go through ToString before GetDataMysql here, while the
                // GetTotalFacturado overload passes the DateTime values directly.
                sql = sql + " AND documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "'";
                DataTable tabela = Motor.Conexao.Select(sql);
                if (tabela.Rows.Count > 0)
                {
                    retorno = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Returns the invoiced value of stock lines: preco × QtdadeNotaCredito over closed CREDITO
        /// documents of the current company, leaving out the credit-note document type. That type's
        /// code is looked up by description on every call. Both school totals below add this
        /// result.
        /// </summary>
        public static Double GetTotalFacturado()
        {
            Double retorno = 0;
            try
            {
                String sql = "select sum(preco * QtdadeNotaCredito) as Total from stocksaida join documentos on documentos.codigo = stocksaida.coddocumento";
                sql = sql + " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where  tipodocumento.financeiro like 'CREDITO' and documentos.codempresa="
                     + Motor.Empresa.Codigo.ToString() + " and documentos.estado like 'FECHADO'";
                sql = sql + " and tipodocumento.codigo <>" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.NOTA_DE_CREDITO).Codigo.ToString();
                DataTable tabela = Motor.Conexao.Select(sql);
                // A sum with no GROUP BY yields one row even when nothing matches, so Rows[0] is
                // read without a count check; any failure leaves 0.
                retorno = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Same as the overload without dates, limited to documents dated from dtInicio to
        /// dtTermino, both ends included.
        /// </summary>
        public static Double GetTotalFacturado(DateTime dtInicio, DateTime dtTermino)
        {
            Double retorno = 0;
            try
            {
                String sql = "select sum(preco * QtdadeNotaCredito) as Total from stocksaida join documentos on documentos.codigo = stocksaida.coddocumento";
                sql = sql + " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where  tipodocumento.financeiro like 'CREDITO' and documentos.codempresa="
                     + Motor.Empresa.Codigo.ToString() + " and documentos.estado like 'FECHADO'";
                sql = sql + " and tipodocumento.codigo <>" + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.NOTA_DE_CREDITO).Codigo.ToString();
                sql = sql + " and Documentos.Data between '" + Motor.GetDataMysql(dtInicio) + "' and '" + Motor.GetDataMysql(dtTermino) + "' ;";
                retorno = NPSolucoes.Conversor.GetDouble(Motor.Conexao.Select(sql).Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Returns the sum of Documentos.Total over closed documents of the single type described
        /// as CREDITO. Unlike the totals above, it selects by that one type code rather than by
        /// financeiro, and it has no codempresa condition.
        /// </summary>
        public static Double GetTotalEntrada()
        {
            Double retorno = 0;
            try
            {
                String sql = @"select  sum(Documentos.Total) as Total from Documentos 
							   where Documentos.codtipodocumento = " + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.CREDITO).Codigo.ToString() + " and Documentos.Estado = 'FECHADO';";
                DataTable tabela = Motor.Conexao.Select(sql);
                if (tabela.Rows.Count > 0)
                {
                    retorno = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Same as GetTotalEntrada, limited to Documentos.Data from dtInicio to dtTermino, both
        /// ends included.
        /// </summary>
        public static Double GetTotalEntrada(DateTime dtInicio, DateTime dtTermino)
        {
            Double retorno = 0;
            try
            {
                String sql = string.Format(@"select  sum(Documentos.Total) as Total from Documentos 
							   where Documentos.codtipodocumento ={0} and Documentos.Estado = 'FECHADO'
                                and Documentos.Data between '{1}' and '{2}';", TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.CREDITO).Codigo, Motor.GetDataMysql(dtInicio),
                                Motor.GetDataMysql(dtTermino));
                DataTable tabela = Motor.Conexao.Select(sql);
                if (tabela.Rows.Count > 0)
                {
                    retorno = NPSolucoes.Conversor.GetDouble(tabela.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Returns school fee invoicing: the sum of propinas.Total with status 1 on closed CREDITO
        /// documents of the current company, excluding the credit-note type, plus
        /// GetTotalFacturado() for stock lines.
        /// </summary>
        public static Double GetTotalFacturadoEscolar()
        {
            Double retorno = 0;
            try
            {
                String sql = string.Format(@"select sum(propinas.Total) as Total from propinas 
                                inner join documentos on documentos.Codigo=propinas.CodDocumento
                                inner join tipodocumento on tipodocumento.Codigo=documentos.CodTipoDocumento
                                where  tipodocumento.financeiro like 'CREDITO' and documentos.codempresa={0} and 
                                documentos.estado like 'FECHADO' and 
                                tipodocumento.codigo <>'{1}' 
                                 and Propinas.status = 1 ", Motor.Empresa.Codigo, TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.NOTA_DE_CREDITO).Codigo);
                // If the fee query throws, the stock total is never added and 0 is returned.
                // GetTotalFacturado catches its own errors and returns 0, so the addition itself
                // does not throw.
                retorno = NPSolucoes.Conversor.GetDouble(Motor.Conexao.Select(sql).Rows[0][0]);
                retorno = retorno + GetTotalFacturado();
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Returns the sum of fees whose enrolment has status 1, plus GetTotalFacturado(). No
        /// document state or company condition applies to the fees.
        /// </summary>
        public static Double GetLimiteFaturacaoEscolar()
        {
            Double retorno = 0;
            try
            {
                String sql = @"select sum(propinas.Total) from propinas 
                                inner join MatriculaEscolar on MatriculaEscolar.Codigo=Propinas.CodMatriculaEscolar
                                where MatriculaEscolar.status = 1;";
                retorno = NPSolucoes.Conversor.GetDouble(Motor.Conexao.Select(sql).Rows[0][0]);
                retorno = retorno + GetTotalFacturado();
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Returns the sum of fees whose enrolment has status 0; unlike GetLimiteFaturacaoEscolar,
        /// the stock total is not added.
        /// </summary>
        public static Double GetLimiteFaturacaoEscolarPerdido()
        {
            Double retorno = 0;
            try
            {
                String sql = @"select sum(propinas.Total) from propinas 
                                inner join MatriculaEscolar on MatriculaEscolar.Codigo=Propinas.CodMatriculaEscolar
                                where MatriculaEscolar.status = 0;";
                retorno = NPSolucoes.Conversor.GetDouble(Motor.Conexao.Select(sql).Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Takes Qtdade off a stock entry's Actual, then off its stock's Qtdade. The stock changes
        /// only if the entry update returns true; if the stock update then fails, the entry keeps
        /// its reduction. Nothing here stops either value going below zero, and a negative Qtdade
        /// adds stock. Example: Actual 10, stock 50 and Qtdade 3 give 7 and 47.
        /// </summary>
        public static void ReduzirStock(int CodEntrada, double Qtdade)
        {
            try
            {
                // Get(1) also loads the entry's related objects; Entrada.Stock.Codigo then picks
                // the stock row, which Get(0) reads without its relations.
                StockEntradaCentral Entrada = new StockEntradaCentral(CodEntrada).Get(1);
                Entrada.Actual = Entrada.Actual - Qtdade;
                if (Entrada.Actualizar())
                {
                    StockCentral Stock = new StockCentral(Entrada.Stock.Codigo).Get(0);
                    Stock.Qtdade = Stock.Qtdade - Qtdade;
                    Stock.Actualizar();
                }
            }
            catch (Exception e)
            {
                // Unlike the other methods, this one shows the error to the user with the
                // exception text, and the caller gets no sign of it.
                MessageBox.Show("Erro ao reduzir o stock " + e);
            }
        }
    }
}
