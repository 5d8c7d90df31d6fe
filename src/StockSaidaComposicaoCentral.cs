/*
 * Maps one row of the stock-exit composition table to an object and back, and offers static
 * queries that total sales, invoiced amounts, credit entries and school fees. An instance is
 * filled by Get from its Codigo and saved by Inserir or Actualizar. Both build their column list
 * with GetCampos and their value list with GetValores from the same property state, so the two
 * must stay in the same order. Related objects for the document, stock entry and product unit hold
 * only their codes until Get is called with a positive cycle count. Most failures are swallowed
 * and become an empty object, an empty table, false or zero.
 */
using BarcodeLib;
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SyneVo
{
    public class StockSaidaComposicaoCentral
    {
        /// <summary>
        /// Primary key. Zero means the row is not yet stored: Get then returns an empty object, and
        /// Inserir inserts instead of updating.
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
        
        
        public string Abreviatura{ get; set; }
        public double QtdadeNotaCredito { get; set; }

        public string MotivoIsencao { get; set; }
        public string Isencao { get; set; }
        public double TaxaSelo { get; set; }
        public int Pedido { get; set; }
        public string Observacao { get; set; }
        public double TaxaFormacao { get; set; }
        public double Revendedor { get; set; }
        public double Percentual { get; set; }


        public string Internacional { get; set; }
        public int CodContaPrincipal { get; set; }
        public int CodPlanoConta { get; set; }



        /// <summary>
        /// The related objects start with code zero. Get sets their codes from the row, and
        /// GetCampos writes a related code column only when that code is above zero.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public ProdutoUnidadeCentral ProdutoUnidade = new ProdutoUnidadeCentral();
        public StockEntradaCentral Entrada = new StockEntradaCentral();
        /// <summary>
        /// Table name used by Get, Inserir, Actualizar and GetByDocumento. The static totals and
        /// listings further down name their tables directly in the SQL text.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.StockSaidaComposicao;

        /// <summary>
        /// Column-name constants, used both to read DataRow values in Get and to name the columns
        /// sent when saving.
        /// </summary>
        public class Campos
        {
            public Campos() { }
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
            public static string Abreviatura= NPSolucoes.Constante.Campo.Abreviatura;
            public static string QtdadeNotaCredito= NPSolucoes.Constante.Campo.QtdadeNotaCredito;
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
        }

        public StockSaidaComposicaoCentral() { }
        /// <summary>
        /// Accepts any object that holds a code and converts it with Conversor.GetNumero before
        /// storing it.
        /// </summary>
        public StockSaidaComposicaoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads the row whose code equals Codigo and copies each column into the properties. When
        /// ciclos is above zero it also loads the linked document, stock entry and product unit,
        /// passing the same ciclos on to them. A zero Codigo, a missing row or any exception yields
        /// a new empty object instead of this one, so callers should use the returned instance
        /// rather than the one they called on.
        /// </summary>
        public StockSaidaComposicaoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new StockSaidaComposicaoCentral();
                }

                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + Codigo.ToString());

                // Only the first returned row is read; all values go through Conversor or
                // ToString.
                if (Dt.Rows.Count > 0)
                {
                    Documento.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodDocumento]);
                    Entrada.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodEntrada]);
                    ProdutoUnidade.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodProdutoUnidade]);
                    Barra = Dt.Rows[0][Campos.Barra].ToString();
                    Internacional = Dt.Rows[0][Campos.Internacional].ToString();
                    Descricao = Dt.Rows[0][Campos.Descricao].ToString();
                    Preco = Conversor.GetDouble(Dt.Rows[0][Campos.Preco]);
                    Qtdade = Conversor.GetDouble(Dt.Rows[0][Campos.Qtdade]);
                    Custo = Conversor.GetDouble(Dt.Rows[0][Campos.Custo]);
                    Total = Conversor.GetDouble(Dt.Rows[0][Campos.Total]);
                    Taxa = Conversor.GetDouble(Dt.Rows[0][Campos.Taxa]);
                    Desconto = Conversor.GetDouble(Dt.Rows[0][Campos.Desconto]);
                    Retencao = Conversor.GetDouble(Dt.Rows[0][Campos.Retencao]);

                    QtdadeNotaCredito = Conversor.GetDouble(Dt.Rows[0][Campos.QtdadeNotaCredito]);
                    Abreviatura = Dt.Rows[0][Campos.Abreviatura].ToString();
                    MotivoIsencao = Dt.Rows[0][Campos.MotivoIsencao].ToString();
                    Isencao = Dt.Rows[0][Campos.Isencao].ToString();
                    TaxaSelo = Conversor.GetDouble(Dt.Rows[0][Campos.TaxaSelo]);
                    Pedido = Conversor.GetNumero(Dt.Rows[0][Campos.Pedido]);

                    CodPlanoConta = Conversor.GetNumero(Dt.Rows[0][Campos.CodPlanoConta]);
                    CodContaPrincipal = Conversor.GetNumero(Dt.Rows[0][Campos.CodContaPrincipal]);
                    Observacao = Dt.Rows[0][Campos.Observacao].ToString();
                    TaxaFormacao = Conversor.GetDouble(Dt.Rows[0][Campos.TaxaFormacao]);
                    Revendedor = Conversor.GetDouble(Dt.Rows[0][Campos.Revendedor]);
                    Percentual = Conversor.GetDouble(Dt.Rows[0][Campos.Percentual]);
                    // Returning here leaves the related objects holding just the codes set above.
                    if (ciclos <= 0)
                    {
                        return this;
                    }
                    Documento.Get(ciclos);
                    Entrada.Get(ciclos);
                    ProdutoUnidade.Get(ciclos);

                    return this;
                }
                return new StockSaidaComposicaoCentral();
            }
            catch (Exception) { return new StockSaidaComposicaoCentral(); }
        }

        /// <summary>
        /// Builds the column names to save and skips values treated as unset: codes at or below
        /// zero, null or empty strings, and negative numbers. Numeric fields left at their default
        /// of zero are still written, so a new object saves zeros for every price, quantity and
        /// rate it was not given. GetValores must apply the same tests in the same order, because
        /// Insert and Update pair names and values by position.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> CamposLista = new List<string>();
            try
            {
                if (Documento.Codigo > 0){ CamposLista.Add(Campos.CodDocumento); }
                if (Entrada.Codigo > 0){ CamposLista.Add(Campos.CodEntrada); }
                if (!String.IsNullOrEmpty(Barra)){ CamposLista.Add(Campos.Barra); }
                if (!String.IsNullOrEmpty(Descricao)){ CamposLista.Add(Campos.Descricao); }
                if (!String.IsNullOrEmpty(Internacional)){ CamposLista.Add(Campos.Internacional); }
                if (Preco >= 0) { CamposLista.Add(Campos.Preco); }
                if (Qtdade >= 0) { CamposLista.Add(Campos.Qtdade); }
                if (Custo >= 0) { CamposLista.Add(Campos.Custo); }
                if (Total >= 0) { CamposLista.Add(Campos.Total); }
                if (Taxa >= 0) { CamposLista.Add(Campos.Taxa); }
                if (Desconto >= 0) { CamposLista.Add(Campos.Desconto); }
                if (Retencao >= 0) { CamposLista.Add(Campos.Retencao); }
                if (ProdutoUnidade.Codigo > 0){ CamposLista.Add(Campos.CodProdutoUnidade); }
                if (QtdadeNotaCredito >= 0) { CamposLista.Add(Campos.QtdadeNotaCredito); }
                if (!String.IsNullOrEmpty(Abreviatura)) { CamposLista.Add(Campos.Abreviatura); }
                if (!String.IsNullOrEmpty(MotivoIsencao)) { CamposLista.Add(Campos.MotivoIsencao); }
                if (!String.IsNullOrEmpty(Isencao)) { CamposLista.Add(Campos.Isencao); }
                if (TaxaSelo >= 0) { CamposLista.Add(Campos.TaxaSelo); }
                if (Pedido >= 0) { CamposLista.Add(Campos.Pedido); }
                if (CodPlanoConta > 0) { CamposLista.Add(Campos.CodPlanoConta); }
                if (CodContaPrincipal > 0) { CamposLista.Add(Campos.CodContaPrincipal); }
                if (!String.IsNullOrEmpty(Observacao)) { CamposLista.Add(Campos.Observacao); }
                if (TaxaFormacao >= 0) { CamposLista.Add(Campos.TaxaFormacao); }
                if (Revendedor >= 0) { CamposLista.Add(Campos.Revendedor); }
                if (Percentual >= 0) { CamposLista.Add(Campos.Percentual); }
            }
            catch (System.Exception) { }
            return CamposLista;
        }
        /// <summary>
        /// Mirrors GetCampos test for test. For example, with Barra empty and Preco 10, Barra is
        /// skipped in both lists and Preco lands at the same index in each.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> CamposLista = new List<object>();
            try
            {
                if (Documento.Codigo > 0) { CamposLista.Add(Documento.Codigo); }
                if (Entrada.Codigo > 0) { CamposLista.Add(Entrada.Codigo); }
                if (!String.IsNullOrEmpty(Barra)) { CamposLista.Add(Barra); }
                if (!String.IsNullOrEmpty(Descricao)) { CamposLista.Add(Descricao); }
                if (!String.IsNullOrEmpty(Internacional)) { CamposLista.Add(Internacional); }
                if (Preco >= 0) { CamposLista.Add(Preco); }
                if (Qtdade >= 0) { CamposLista.Add(Qtdade); }
                if (Custo >= 0) { CamposLista.Add(Custo); }
                if (Total >= 0) { CamposLista.Add(Total); }
                if (Taxa >= 0) { CamposLista.Add(Taxa); }
                if (Desconto >= 0) { CamposLista.Add(Desconto); }
                if (Retencao >= 0) { CamposLista.Add(Retencao); }
                if (ProdutoUnidade.Codigo > 0) { CamposLista.Add(ProdutoUnidade.Codigo); }
                if (QtdadeNotaCredito >= 0) { CamposLista.Add(QtdadeNotaCredito); }
                if (!String.IsNullOrEmpty(Abreviatura)) { CamposLista.Add(Abreviatura); }
                if (!String.IsNullOrEmpty(MotivoIsencao)) { CamposLista.Add(MotivoIsencao); }
                if (!String.IsNullOrEmpty(Isencao)) { CamposLista.Add(Isencao); }
                if (TaxaSelo >= 0) { CamposLista.Add(TaxaSelo); }
                if (Pedido >= 0) { CamposLista.Add(Pedido); }
                if (CodPlanoConta > 0) { CamposLista.Add(CodPlanoConta); }
                if (CodContaPrincipal > 0) { CamposLista.Add(CodContaPrincipal); }
                if (!String.IsNullOrEmpty(Observacao)) { CamposLista.Add(Observacao); }
                if (TaxaFormacao >= 0) { CamposLista.Add(TaxaFormacao); }
                if (Revendedor >= 0) { CamposLista.Add(Revendedor); }
                if (Percentual >= 0) { CamposLista.Add(Percentual); }
            }
            catch (System.Exception) { }
            return CamposLista;
        }
        /// <summary>
        /// Saves the object. A positive Codigo sends it to Actualizar instead; otherwise a new row
        /// is inserted. When Cozinha is true, Pedido is set to 1 before the lists are built, so the
        /// insert carries that value. On the update path Cozinha has no effect. Any exception gives
        /// false.
        /// </summary>
        public bool Inserir(bool Cozinha)
        {
            bool Inserido = false;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            if(Cozinha)
            {
                Pedido = 1;
            }
            try
            {
                Inserido = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception  ) { return false; }
            return Inserido;
        }
        public bool Actualizar()
        {
            bool Actualizado = false;
            try
            {
                // Updates the row identified by Codigo with only the columns GetCampos selected,
                // so columns it skipped keep their stored values.
                Actualizado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception ) { return false; }
            return Actualizado;
        }

        /// <summary>
        /// Returns every row of this table that belongs to the given document, or an empty table if
        /// the query throws.
        /// </summary>
        public static DataTable GetByDocumento(int CodDocumento)
        {
            DataTable dt = new DataTable();
            try
            {
                string Select = "select * from " + Tabela + " where " + Campos.CodDocumento + " =" + CodDocumento.ToString();
                dt = (DataTable)Motor.Conexao.Select(Select);
            }
            catch (Exception) { }
            return dt;
        }

        /// <summary>
        /// Lists the stocksaida lines of the given document that still have a credit-note quantity
        /// above zero. The returned Taxa column is a tax amount, not the rate: price 200, quantity
        /// 3 and rate 14 give 200*3*14/100 = 84.
        /// </summary>
        public static DataTable GetProdutoNotaCredito(int CodDocumento)
        {
            DataTable Dt = new DataTable();
            try
            {
                string sql = "select codigo, descricao, preco, qtdade, abreviatura, desconto, (preco * qtdade * Taxa /100) as Taxa, total  from stocksaida ";
                sql = sql + " where coddocumento = " + CodDocumento.ToString()+ " and qtdadenotacredito> 0";
                Dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception) { }
            return Dt;
        }

        /// <summary>
        /// Lists the stock entries of the given document whose Actual quantity is above zero. Each
        /// row carries the document number, date, type, supplier name, state, total and user.
        /// Because the joins are inner joins, an entry lacking any of these linked rows is left
        /// out.
        /// </summary>
        public static DataTable GetProdutoDevolucao(int CodDocumento)
        {
            DataTable Dt = new DataTable();
            try
            {
                string sql = string.Format(@"select stockentrada.codigo, documentos.numdocumento, documentos.data as Hora, 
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
                                where coddocumento = {0} and StockEntrada.Actual > 0", CodDocumento);
                Dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception) { }
            return Dt;
        }

        /// <summary>
        /// Sums price times quantity over stocksaida lines whose document is closed, belongs to the
        /// current company, has a CREDITO financial type and is dated within the range. For
        /// example, lines of 100×2 and 50×1 give 250. Zero is returned when no row comes back or
        /// the query fails.
        /// </summary>
        public static double GetTotalSaida(DateTime Inicio, DateTime Termino)
        {
            double Total = 0;
            try
            {
                string sql = "select sum(stocksaida.preco * stocksaida.qtdade) as Total from stocksaida";
                sql = sql + " join documentos on documentos.codigo = stocksaida.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql = sql + " where tipodocumento.financeiro like 'CREDITO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and documentos.estado like 'FECHADO'";
                sql = sql + " AND documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "'";

                DataTable dtConsulta = (DataTable)Motor.Conexao.Select(sql);
                if (dtConsulta.Rows.Count > 0)
                {
                    Total = Conversor.GetDouble(dtConsulta.Rows[0][0]);
                }
            }
            catch (Exception) { }
            return Total;
        }
        
        /// <summary>
        /// Sums price times credit-note quantity, not Qtdade, over closed CREDITO documents of the
        /// current company, leaving out the credit-note document type itself, with no date limit.
        /// Rows[0] is read without a count check, so a result with no rows throws into the catch
        /// and returns zero.
        /// </summary>
        public static double GetTotalFacturado()
        {
            double Total = 0;
            try
            {
                string sql = "select sum(preco * QtdadeNotaCredito) as Total from stocksaida join documentos on documentos.codigo = stocksaida.coddocumento";
                sql = sql + " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where  tipodocumento.financeiro like 'CREDITO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and documentos.estado like 'FECHADO'";
                sql = sql + " and tipodocumento.codigo <>" + TipoDocumentoCentral.GetByDescricao(TipoDocumentos.NOTA_DE_CREDITO).Codigo.ToString();

                DataTable Dt = (DataTable)Motor.Conexao.Select(sql);
                Total = Conversor.GetDouble(Dt.Rows[0][0]);
            }
            catch (Exception) { }
            return Total;
        }

        /// <summary>
        /// Same total as the overload above, restricted to documents dated between the two dates,
        /// which are formatted with Motor.GetDataMysql.
        /// </summary>
        public static double GetTotalFacturado(DateTime dtInicio, DateTime dtTermino)
        {
            double Total = 0;
            try
            {
                string sql = "select sum(preco * QtdadeNotaCredito) as Total from stocksaida join documentos on documentos.codigo = stocksaida.coddocumento";
                sql = sql + " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where  tipodocumento.financeiro like 'CREDITO' and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and documentos.estado like 'FECHADO'";
                sql = sql + " and tipodocumento.codigo <>" + TipoDocumentoCentral.GetByDescricao(TipoDocumentos.NOTA_DE_CREDITO).Codigo.ToString();
                sql = sql + " and Documentos.Data between '" + Motor.GetDataMysql(dtInicio) + "' and '" + Motor.GetDataMysql(dtTermino) + "' ;";
                Total = Conversor.GetDouble(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]) ;
            }
            catch (Exception) { }
            return Total;
        }

        /// <summary>
        /// Adds up the Total of each closed document whose type is the one found by the CREDITO
        /// description. Unlike the invoicing totals, the query has no company condition.
        /// </summary>
        public static double GetTotalEntrada()
        {
            double Total = 0;
            try
            {
                string sql = @"select  sum(Documentos.Total) as Total from Documentos 
							   where Documentos.codtipodocumento = " + TipoDocumentoCentral.GetByDescricao(TipoDocumentos.CREDITO).Codigo.ToString() + " and Documentos.Estado = 'FECHADO';";
                DataTable Dt = (DataTable)Motor.Conexao.Select(sql);
                if (Dt.Rows.Count > 0)
                {
                    Total = Conversor.GetDouble(Dt.Rows[0][0]);
                }
            }
            catch (Exception) { }
            return Total;
        }

        /// <summary>
        /// Date-bounded form of GetTotalEntrada. The type code and both formatted dates are placed
        /// into the query by string.Format.
        /// </summary>
        public static double GetTotalEntrada(DateTime dtInicio, DateTime dtTermino)
        {

            double Total = 0;
            try
            {
                string sql = string.Format( @"select  sum(Documentos.Total) as Total from Documentos 
							   where Documentos.codtipodocumento ={0} and Documentos.Estado = 'FECHADO'
                                and Documentos.Data between '{1}' and '{2}';", TipoDocumentoCentral.GetByDescricao(TipoDocumentos.CREDITO).Codigo, Motor.GetDataMysql(dtInicio), Motor.GetDataMysql(dtTermino));
                DataTable Dt = (DataTable)Motor.Conexao.Select(sql);
                if (Dt.Rows.Count > 0)
                {
                    Total = Conversor.GetDouble(Dt.Rows[0][0]);
                }
            }
            catch (Exception) { }
            return Total;
        }
        /// <summary>
        /// Sums the totals of fee records with status 1 on closed CREDITO documents of the current
        /// company, excluding credit notes, then adds GetTotalFacturado. For example, fees of 3000
        /// plus 1200 invoiced give 4200. If the fee query throws, the addition is skipped and zero
        /// is returned.
        /// </summary>
        public static double GetTotalFacturadoEscolar()
        {
            double Total = 0;
            try
            {
                string sql = string.Format(@"select sum(propinas.Total) as Total from propinas 
                                inner join documentos on documentos.Codigo=propinas.CodDocumento
                                inner join tipodocumento on tipodocumento.Codigo=documentos.CodTipoDocumento
                                where  tipodocumento.financeiro like 'CREDITO' and documentos.codempresa={0} and 
                                documentos.estado like 'FECHADO' and 
                                tipodocumento.codigo <>'{1}' 
                                 and Propinas.status = 1 ", Motor.Empresa.Codigo, TipoDocumentoCentral.GetByDescricao(TipoDocumentos.NOTA_DE_CREDITO).Codigo);
                Total = Conversor.GetDouble(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
                Total += GetTotalFacturado();
            }
            catch (Exception) { }
            return Total;
        }
        /// <summary>
        /// Sums the fees of enrolments with status 1, whatever their document, and adds
        /// GetTotalFacturado to the result.
        /// </summary>
        public static double GetLimiteFaturacaoEscolar()
        {
            double Total = 0;
            try
            {
                string sql = @"select sum(propinas.Total) from propinas 
                                inner join MatriculaEscolar on MatriculaEscolar.Codigo=Propinas.CodMatriculaEscolar
                                where MatriculaEscolar.status = 1;";
                Total = Conversor.GetDouble(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
                Total += GetTotalFacturado();
            }
            catch (Exception) { }
            return Total;
        }

        /// <summary>
        /// Sums the fees of enrolments with status 0. Unlike the two methods above, nothing is
        /// added to this sum.
        /// </summary>
        public static double GetLimiteFaturacaoEscolarPerdido()
        {
            double Total = 0;
            try
            {
                string sql = @"select sum(propinas.Total) from propinas 
                                inner join MatriculaEscolar on MatriculaEscolar.Codigo=Propinas.CodMatriculaEscolar
                                where MatriculaEscolar.status = 0;";
                Total = Conversor.GetDouble(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
            }
            catch (Exception) { }
            return Total;
        }
        /// <summary>
        /// Takes Qtdade off the stock entry's Actual quantity, then off the quantity of the stock
        /// record the entry points to. The stock is changed only if the entry update returned true.
        /// For example, Actual 10, stock 50 and Qtdade 3 leave 7 and 47, while a negative Qtdade
        /// raises both values. Errors are shown in a message box and not rethrown.
        /// </summary>
        public static void ReduzirStock(int CodEntrada, double Qtdade)
        {
            try
            {
                StockEntradaCentral Entrada = new StockEntradaCentral(CodEntrada).Get(1);
                Entrada.Actual= Entrada.Actual - Qtdade;
                if (Entrada.Actualizar())
                {
                    StockCentral Stock = new StockCentral(Entrada.Stock.Codigo).Get(0);
                    Stock.Qtdade = (Stock.Qtdade - Qtdade);
                    Stock.Actualizar();
                }
            }
            catch (Exception Ex) { MessageBox.Show("Erro ao reduzir o stock " + Ex); }
        }
    }
}
