/*
 * Maps database rows to objects that load, insert and update one row each, and adds static queries
 * that return payment lists and totals. Each object starts from a code. Get fills its fields from
 * the row with that code, and Inserir or Actualizar writes back only the fields that GetCampos and
 * GetValores select. Those two lists must stay matched by position. Related objects such as the
 * document, payment form, shift, tax and company hold only a code until their own Get is called.
 * Most methods wrap their work in a catch-all and return an empty table, zero, false or a blank
 * object instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes;

namespace SyneVo
{
    /// <summary>
    /// Row object for one payment. The scalar properties mirror columns, and Documento,
    /// FormaPagamento and TurnoVendedor carry the related codes. Static methods query payments by
    /// document, shift, bank account, entity and date range, and instance methods load and save one
    /// row.
    /// </summary>
    public class PagamentoCentral
    {
        /// <summary>
        /// Table name used by GetByDocumento, Get, Inserir and Actualizar. The hand-written SQL in
        /// the other queries names the pagamentos table directly.
        /// </summary>
        public static string Tabela = Constante.Tabela.Pagamentos;

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public double Valor { get; set; }
        public double Recebido { get; set; }
        public double Troco { get; set; }
        public DateTime Data { get; set; }
        public DateTime Hora { get; set; }
        public double ContraValor { get; set; }
        public double Taxa { get; set; }
        public string Moeda { get; set; }
        public int CodPlanoConta { get; set; }
        public int CodContaPrincipal { get; set; }
        /// <summary>
        /// Card flag stored as an int: GetPagamentoEntidade keeps rows with 0 and
        /// GetPagamentoEntidadeCartao keeps rows with 1. GetCampos includes it whenever it is not
        /// negative, so the default 0 is written on every insert and update.
        /// </summary>
        public int TemCartao { get; set; }
        /// <summary>
        /// Created up front so Get can set Documento.Codigo without a null check. Its other fields
        /// stay unloaded unless Get is called with ciclos above zero.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public FormaPagamentoCentral FormaPagamento = new FormaPagamentoCentral();
        /// <summary>
        /// Inserir overwrites this code with Motor.CodigoTurnoAberto, so a shift code set by the
        /// caller is not kept on insert.
        /// </summary>
        public TurnoVendedorCentral TurnoVendedor = new TurnoVendedorCentral();
        /// <summary>
        /// Column names keyed by property. CodDocumento, CodForma and CodTurno name the columns
        /// behind the nested objects' codes.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodForma = Constante.Campo.CodFormaPagamento;
            public static string CodTurno = Constante.Campo.CodTurno;
            public static string Valor = Constante.Campo.Valor;
            public static string Recebido = Constante.Campo.Recebido;
            public static string Troco = Constante.Campo.Troco;
            public static string Data = Constante.Campo.Data;
            public static string Hora = Constante.Campo.Hora;
            public static string ContraValor = Constante.Campo.ContraValor;
            public static string Taxa = Constante.Campo.Taxa;
            public static string Moeda = Constante.Campo.Moeda;
            public static string CodPlanoConta = Constante.Campo.CodPlanoConta;
            public static string CodContaPrincipal = Constante.Campo.CodContaPrincipal;
            public static string TemCartao = Constante.Campo.TemCartao;
        }
        public PagamentoCentral()
        { }
        /// <summary>
        /// Only stores the code, converted by Conversor.GetNumero. Call Get afterwards to read the
        /// row.
        /// </summary>
        public PagamentoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Builds a criterion equating the document column to CodDocumento and passes it to
        /// Motor.BuscarTabela_com_Criterio. On any exception the empty table created first is
        /// returned, so a caller sees failure the same way as a document with no payments.
        /// </summary>
        public static DataTable GetByDocumento(int CodDocumento)
        {
            DataTable tabela = new DataTable();
            try
            {
               tabela= Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodDocumento+"="+ CodDocumento);
            }
            catch (Exception)
            { }
            return tabela;
        }

        /// <summary>
        /// Sums payment values for one shift, grouped by the financeiro value of each payment's
        /// document type, giving one row per distinct value with columns financeiro and valor.
        /// Example: a shift with credit payments of 100 and 50 and a debit of 30 gives rows CREDITO
        /// 150 and DEBITO 30.
        /// </summary>
        public static DataTable GetFluxoTurnoVendedor(int codCaixa)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "select tipodocumento.financeiro, sum(pagamentos.valor) as valor from pagamentos join documentos on documentos.codigo = pagamentos.coddocumento";
                sql = sql + " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where pagamentos.codturno = " + codCaixa + " group by tipodocumento.financeiro";

                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return tabela;
        }

        /// <summary>
        /// Same grouping as GetFluxoTurnoVendedor, restricted to financeiro 'CREDITO'. The LIKE
        /// pattern has no wildcard, so the result holds at most one row.
        /// </summary>
        public static DataTable GetEntradasTurnoVendedor(int codCaixa)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "select tipodocumento.financeiro, sum(pagamentos.valor) as valor from pagamentos join documentos on documentos.codigo = pagamentos.coddocumento";
                sql = sql + " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where tipodocumento.financeiro like 'CREDITO' and pagamentos.codturno = " + codCaixa + " group by tipodocumento.financeiro";
                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return tabela;
        }
        /// <summary>
        /// Lists payments made through one bank account. pagamentoconta links a payment to a
        /// formapagamentocontabancaria row, whose codconta is matched. Both dates are turned to
        /// text and formatted by Motor.GetDataMysql, and BETWEEN includes both ends of the range.
        /// </summary>
        public static DataTable GetPagamentoContaBancaria(int CodConta,DateTime Inicio,DateTime Termino)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = @"select Pagamentos.codigo, Pagamentos.hora, pagamentos.descricao, pagamentos.valor, tipodocumento.financeiro, usuarios.nome from pagamentos";
                sql+=" join documentos on documentos.codigo=pagamentos.coddocumento join usuarios on usuarios.codigo = documentos.codusuario";
                sql+=" join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql+=" join pagamentoconta on pagamentoconta.codpagamento = pagamentos.codigo join formapagamentocontabancaria on formapagamentocontabancaria.codigo = pagamentoconta.codformaconta";
                sql+=" where formapagamentocontabancaria.codconta = "+CodConta+" and pagamentos.data between '"+Motor.GetDataMysql(Inicio.ToString())+"' and '"+Motor.GetDataMysql(Termino.ToString())+"'";
                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return tabela;
        }
        /// <summary>
        /// Same columns as GetPagamentoContaBancaria, but selects payments whose CodFormaPagamento
        /// is 1, the same form code GetSaldoNumerario totals. There is no shift or entity filter.
        /// </summary>
        public static DataTable GetPagamentoNumerario(DateTime Inicio, DateTime Termino)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = @"select Pagamentos.codigo, Pagamentos.hora, pagamentos.descricao, pagamentos.valor, tipodocumento.financeiro, usuarios.nome from pagamentos";
                sql+=" join documentos on documentos.codigo=pagamentos.coddocumento join usuarios on usuarios.codigo = documentos.codusuario";
                sql+=" join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql+=" where Pagamentos.CodFormaPagamento =1 and pagamentos.data between '"+Motor.GetDataMysql(Inicio.ToString())+"' and '"+Motor.GetDataMysql(Termino.ToString())+"'";
                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return tabela;
        }
        /// <summary>
        /// Lists an entity's payments in the date range, found through documentos.codentidade, and
        /// keeps only rows with TemCartao 0. GetPagamentoEntidadeCartao is the same query for
        /// TemCartao 1.
        /// </summary>
        public static DataTable GetPagamentoEntidade(DateTime Inicio, DateTime Termino, int CodEntidade)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = @"select Pagamentos.codigo, Pagamentos.hora, pagamentos.descricao, pagamentos.valor, tipodocumento.financeiro, usuarios.nome from pagamentos";
                sql+=" join documentos on documentos.codigo=pagamentos.coddocumento join usuarios on usuarios.codigo = documentos.codusuario";
                sql+=" join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql += " where pagamentos.TemCartao=0 and documentos.codentidade = "+CodEntidade+" and pagamentos.data between '"+Motor.GetDataMysql(Inicio.ToString())+"' and '"+Motor.GetDataMysql(Termino.ToString())+"'";
                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return tabela;
        }
        public static DataTable GetPagamentoEntidadeCartao(DateTime Inicio, DateTime Termino, int CodEntidade)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = @"select Pagamentos.codigo, Pagamentos.hora, pagamentos.descricao, pagamentos.valor, tipodocumento.financeiro, usuarios.nome from pagamentos";
                sql+=" join documentos on documentos.codigo=pagamentos.coddocumento join usuarios on usuarios.codigo = documentos.codusuario";
                sql+=" join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql += " where pagamentos.TemCartao=1 and documentos.codentidade = " + CodEntidade + " and pagamentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "'";
                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return tabela;
        }
        /// <summary>
        /// Returns a balance over all time for payments with form code 1, with no date or shift
        /// filter. It returns 0 on any failure or when no such payments exist.
        /// </summary>
        public static double GetSaldoNumerario()
        {
            double saldo = 0;
            try
            {
                string sql = @"select sum(pagamentos.valor) as Total, tipodocumento.financeiro from pagamentos";
                sql+=" join documentos on documentos.codigo = pagamentos.coddocumento join usuarios on usuarios.codigo = documentos.codusuario";
                sql+=" join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where Pagamentos.CodFormaPagamento = 1 group by TipoDocumento.Financeiro";
               DataTable resultado = (DataTable)Motor.Conexao.Select(sql);
               double credito = 0;
               double debito = 0;
                  
               // Every non-CREDITO group is added to the debit side, so all of them are
               // subtracted. Example: CREDITO 500 and DEBITO 120
               // give 380.
               for (int i = 0; i < resultado.Rows.Count; i++)
               {
                   if (resultado.Rows[i]["financeiro"].ToString()=="CREDITO")
                   {
                       // Assignment rather than addition is enough here because the query groups
                       // by financeiro, so at most one row can be CREDITO.
                       credito = Conversor.GetDouble(resultado.Rows[i]["Total"]);
                   }
                   else
                   {
                       debito += Conversor.GetDouble(resultado.Rows[i]["Total"]);
                   }
               }

               saldo = credito - debito;
            }
            catch (Exception)
            { }
            return saldo;
        }
        /// <summary>
        /// Returns one row per payment-form description with the summed value of the shift's credit
        /// payments, ordered from smallest to largest total.
        /// </summary>
        public static DataTable PagamentosRecebidoTurno(int CodCaixa)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = @"select formapagamento.descricao, sum(pagamentos.valor) as Total from pagamentos";
                sql+=" join formapagamento on formapagamento.codigo = pagamentos.codformapagamento join documentos on documentos.codigo = pagamentos.coddocumento";
                sql+=" join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where tipodocumento.financeiro like 'CREDITO' and pagamentos.codturno = "+CodCaixa.ToString();
                sql+=" group by formapagamento.descricao order by Total";

                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return tabela;
        }
        /// <summary>
        /// Unlike PagamentosRecebidoTurno, returns each credit payment of the shift as its own row.
        /// The value is aliased Total so both results share that column name.
        /// </summary>
        public static DataTable PagamentosRecebido(int CodCaixa)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = @"select Pagamentos.Descricao, Pagamentos.Valor as Total from Pagamentos join Documentos on Documentos.Codigo = Pagamentos.CodDocumento";
                sql+=" join TipoDocumento on TipoDocumento.Codigo = Documentos.CodTipoDocumento where TipoDocumento.Financeiro = 'CREDITO' and Pagamentos.CodTurno ="+CodCaixa.ToString();
                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return tabela;
        }
        /// <summary>
        /// Mirror of PagamentosRecebido for financeiro 'DEBITO', listing the shift's outgoing
        /// payments one per row.
        /// </summary>
        public static DataTable PagamentosTrurnoSaida(int CodCaixa)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = @"select Pagamentos.Descricao, Pagamentos.Valor as Total from Pagamentos join Documentos on Documentos.Codigo = Pagamentos.CodDocumento";
                sql+=" join TipoDocumento on TipoDocumento.Codigo = Documentos.CodTipoDocumento where TipoDocumento.Financeiro = 'DEBITO' and Pagamentos.CodTurno ="+CodCaixa.ToString();
                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return tabela;
        }
        /// <summary>
        /// Sums the entity's payments on documents whose estado is FECHADO and whose retificado is
        /// 0. An aggregate without GROUP BY yields one row even when nothing matches, so Rows[0][0]
        /// exists. Any error leaves the result at 0.
        /// </summary>
        public static double GetTotalPagoEntidade(int codEntidade)
        {
            double total = 0;
            try
            {
                string sql = @"select sum(pagamentos.valor) as total from Pagamentos join documentos on documentos.codigo = pagamentos.coddocumento";
                sql+=" where codentidade = "+codEntidade+" and documentos.estado like 'FECHADO' and documentos.retificado = 0";
               total= Conversor.GetDouble(((DataTable)Motor.Conexao.Select(sql)).Rows[0][0]);
            }
            catch (Exception)
            { }
            return total;
        }
        /// <summary>
        /// Returns the value of a document's newest payment, taken as the one with the highest
        /// codigo. It returns 0 when the document has no payments or the query fails.
        /// </summary>
        public static double GetValorReciboActual(int CodDocumento)
        {
            double valor = 0;
            try
            {
                string sql = "select valor from pagamentos where coddocumento="+CodDocumento.ToString()+" order by codigo desc limit 1";
                // SQL Server has no LIMIT clause, so for that engine the query is rebuilt with
                // TOP(1) and the same ordering.
                if (NPSolucoesSGBD.Definicoes.SGBD==Constante.SGBD.SQlServer)
	            {
                  sql = "select top(1) valor from pagamentos where coddocumento="+CodDocumento.ToString()+" order by codigo desc"; 
	            }

                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count>0)
                {
                    valor = Conversor.GetDouble(dt.Rows[0][0]);
                    
                }
            }
            catch (Exception)
            {
            }

            return valor;
        }

        /// <summary>
        /// Loads this payment from its row and returns this. When Codigo is 0, no row exists or
        /// anything throws, a new blank object is returned instead, so callers must use the return
        /// value. ciclos sets how deep related objects load: Get(1) fills the payment, then calls
        /// Documento.Get(0) and FormaPagamento.Get(). Get(0) fills only the payment's own columns
        /// and codes.
        /// </summary>
        public PagamentoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                    return new PagamentoCentral();
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (tabela.Rows.Count <= 0)
                    return new PagamentoCentral();

                this.Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                this.Documento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodDocumento]);
                this.FormaPagamento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodForma]);
                this.TurnoVendedor.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodTurno]);
                // Date and time are read from separate columns and kept as two DateTime values.
                this.Data = Conversor.GetDateTime(tabela.Rows[0][Campos.Data]);
                this.Hora = Conversor.GetDateTime(tabela.Rows[0][Campos.Hora]);


                this.Valor = Conversor.GetDouble(tabela.Rows[0][Campos.Valor]);
                this.Recebido = Conversor.GetDouble(tabela.Rows[0][Campos.Recebido]);
                this.Troco = Conversor.GetDouble(tabela.Rows[0][Campos.Troco]);
                this.ContraValor = Conversor.GetDouble(tabela.Rows[0][Campos.ContraValor]);
                this.Moeda = tabela.Rows[0][Campos.Moeda].ToString();
                this.Taxa = Conversor.GetDouble(tabela.Rows[0][Campos.Taxa]);
                this.CodContaPrincipal = Conversor.GetNumero(tabela.Rows[0][Campos.CodContaPrincipal]);
                this.CodPlanoConta = Conversor.GetNumero(tabela.Rows[0][Campos.CodPlanoConta]);
                this.TemCartao = Conversor.GetNumero(tabela.Rows[0][Campos.TemCartao]);

            // A zero or negative depth stops here, leaving Documento and FormaPagamento with only
            // their codes.
            if (ciclos <= 0)
            {
                return this;
            }

            if(ciclos > 0)
            {
             ciclos--;
             Documento.Get(ciclos);
             // FormaPagamento.Get takes no depth argument, so the payment form loads the same way
             // at any ciclos above zero.
             FormaPagamento.Get();
            }

                return this;
            }
            catch (Exception)
            {
                return new PagamentoCentral();
            }
        }

        /// <summary>
        /// Returns the full newest payment row of a document. SQL Server gets a "top(1)" form of
        /// the query, as in GetValorReciboActual.
        /// </summary>
        public static DataTable BuscarUltimoPagamento(int CodDocuemnto)
        {
            DataTable table       = new DataTable();
            try
            {
                 string  sql = "select *from pagamentos where coddocumento="+CodDocuemnto.ToString()+" order by codigo desc limit 1";
                if (NPSolucoesSGBD.Definicoes.SGBD==Constante.SGBD.SQlServer)
                {
                  // On SQL Server the document code is passed as parameter @p0, and the table is
                  // returned straight away without using the LIMIT query built above.
                  return Motor.Conexao.Select("select top(1) * from pagamentos where coddocumento=@p0 order by codigo desc", CodDocuemnto);
                }
                table           = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            { }
            return table;
        }
        /// <summary>
        /// Lists the columns to write, skipping fields that look unset: empty text, codes and Valor
        /// or Recebido of 0 or below, and default dates. Troco, ContraValor, Taxa and TemCartao are
        /// kept when 0 or above, so their defaults of 0 are always written. GetValores must apply
        /// the same tests in the same order, because the two lists are paired by index.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    campos.Add(Campos.Descricao);
                if (Documento.Codigo>0)
                    campos.Add(Campos.CodDocumento);
                if (FormaPagamento.Codigo>0)
                    campos.Add(Campos.CodForma);
                if (TurnoVendedor.Codigo>0)
                    campos.Add(Campos.CodTurno);
                if (Data!=default(DateTime))
                    campos.Add(Campos.Data);
                 if (Hora!=default(DateTime))
                    campos.Add(Campos.Hora);
                if (Valor>0)
                    campos.Add(Campos.Valor);
                if (Recebido>0)
                    campos.Add(Campos.Recebido);
                if (Troco>=0)
                    campos.Add(Campos.Troco);
                if (ContraValor>=0)
                    campos.Add(Campos.ContraValor);
                if (Taxa>=0)
                    campos.Add(Campos.Taxa);
                if (CodPlanoConta>0)
                   campos.Add(Campos.CodPlanoConta);
                if (CodContaPrincipal>0)
                    campos.Add(Campos.CodContaPrincipal);
                if (TemCartao>=0)
                    campos.Add(Campos.TemCartao);
                if (!string.IsNullOrEmpty(Moeda))
                    campos.Add(Campos.Moeda);
                    
                
                
               }
            catch (Exception)
            { }
            return campos;
        }
        /// <summary>
        /// Produces values in the same order as GetCampos. Example: with only Descricao "Venda" and
        /// Valor 100 set, the columns are Descricao, Valor, Troco, ContraValor, Taxa and TemCartao,
        /// and the values are "Venda", 100, 0, 0, 0, 0.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                 if (!string.IsNullOrEmpty(Descricao))
                    valores.Add(Descricao);
                if (Documento.Codigo>0)
                    valores.Add(Documento.Codigo);
                if (FormaPagamento.Codigo>0)
                    valores.Add(FormaPagamento.Codigo);
                if (TurnoVendedor.Codigo>0)
                    valores.Add(TurnoVendedor.Codigo);
                if (Data!=default(DateTime))
                    valores.Add(Data);
                 if (Hora!=default(DateTime))
                    valores.Add(Hora);
                if (Valor>0)
                    valores.Add(Valor);
                if (Recebido>0)
                    valores.Add(Recebido);
                if (Troco>=0)
                    valores.Add(Troco);
                if (ContraValor>=0)
                    valores.Add(ContraValor);
                if (Taxa>=0)
                    valores.Add(Taxa);
                 if (CodPlanoConta>0)
                   valores.Add(CodPlanoConta);
                if (CodContaPrincipal>0)
                    valores.Add(CodContaPrincipal);
                if (TemCartao>=0)
                    valores.Add(TemCartao);
                if (!string.IsNullOrEmpty(Moeda))
                    valores.Add(Moeda);
            }
            catch (Exception)
            { }
            return valores;
        }

        /// <summary>
        /// Saves the payment. If a code is already set it delegates to Actualizar; otherwise it
        /// inserts the row with the open shift and keeps the new code.
        /// </summary>
        public bool Inserir()
        {
            bool inserido = false;

            if (this.Codigo > 0)
                return Actualizar();


            // Every new payment is tied to the shift in Motor.CodigoTurnoAberto, replacing any
            // shift code set before.
            TurnoVendedor.Codigo = Motor.CodigoTurnoAberto;

            try
            {
                // InsertGetCodigo takes the paired lists and yields the new row's code. A result
                // of 0 or less is reported as a failed insert and is still stored in Codigo.
                this.Codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));

                if (this.Codigo > 0)
                {
                    inserido = true;
                    
                }
            }
            catch (Exception)
            {
                return false;
            }
            return inserido;
        }

        /// <summary>
        /// Writes the selected columns to the row whose code is Codigo. Fields that GetCampos skips
        /// are not passed to Update, so setting Descricao to empty or Valor to 0 does not reach the
        /// row through this call.
        /// </summary>
        public bool Actualizar()
        {
            bool actualizado = false;

            try
            {
                actualizado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return actualizado;
        }
    }
    /// <summary>
    /// Row object for a tax rate: a description, a rate and the code of its tax. It follows the
    /// same Get, GetCampos, GetValores, Inserir and Actualizar pattern as PagamentoCentral.
    /// </summary>
    public class TaxaImpostoCentral
    {
        public static string Tabela = Constante.Tabela.ImpostoTaxa;

        public  int Codigo { get; set; }
        public double Taxa { get; set; }
        public string Descricao { get; set; }
        public ImpostoCental Imposto = new ImpostoCental();
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Taxa = Constante.Campo.Taxa;
            public static string CodImposto = Constante.Campo.CodImposto;

        }
        public TaxaImpostoCentral()
        { }

        public TaxaImpostoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills description, rate and tax code from the row. A ciclo of 0 stops there, while any
        /// other value, negative included, also calls Imposto.Get(). It returns a blank new object
        /// on code 0, a missing row or an error.
        /// </summary>
        public TaxaImpostoCentral Get(int ciclo)
        {
            try
            {
                if (this.Codigo == 0)
                    return new TaxaImpostoCentral();
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (tabela.Rows.Count <= 0)
                    return new TaxaImpostoCentral();

                this.Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                this.Taxa = Conversor.GetDouble(tabela.Rows[0][Campos.Taxa]);
                this.Imposto.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodImposto].ToString());

                if (ciclo == 0)
                {
                    return this;
                }
                this.Imposto.Get();
                return this;
            }
            catch (Exception)
            {
                return new TaxaImpostoCentral();
            }
        }
        /// <summary>
        /// Columns for insert or update, matched by position with GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    campos.Add(Campos.Descricao);
                // A Taxa of 0 is still written; only negative rates are left out of both lists.
                if (this.Taxa >= 0)
                    campos.Add(Campos.Taxa);
                if (this.Imposto.Codigo > 0)
                    campos.Add(Campos.CodImposto);

            }
            catch (Exception)
            { }
            return campos;
        }
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    valores.Add(Descricao);
                if (this.Taxa >= 0)
                    valores.Add(Taxa);
                if (this.Imposto.Codigo > 0)
                    valores.Add(this.Imposto.Codigo);


            }
            catch (Exception)
            { }
            return valores;
        }

        /// <summary>
        /// Uses Insert, which reports only success. Codigo therefore remains 0 after inserting, and
        /// a later Inserir on the same object takes the insert path again.
        /// </summary>
        public bool Inserir()
        {
            bool inserido = false;

            if (this.Codigo > 0)
                return Actualizar();

            try
            {
                inserido = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return inserido;
        }

        /// <summary>
        /// Updates by Codigo and returns false on any exception. Fields skipped by GetCampos are
        /// not sent.
        /// </summary>
        public bool Actualizar()
        {
            bool actualizado = false; ;

            try
            {
                actualizado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return actualizado;
        }
    }
    /// <summary>
    /// Row object for an agenda: a date and a company code. Static helpers find an agenda by date
    /// and check whether AgendasHorario has rows for an agenda and a medico code.
    /// </summary>
    public class AgendaCentral
    {
        public static string Tabela = Constante.Tabela.Agendas;
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string Data = Constante.Campo.Data;
            


        }
        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public EmpresaCentral Empresa = new EmpresaCentral();

        public AgendaCentral()
        { }

        public AgendaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Takes no depth argument. It fills Empresa.Codigo and Data but never loads the company
        /// itself, and returns a blank object on code 0, a missing row or an error.
        /// </summary>
        public AgendaCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                    return new AgendaCentral();
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (tabela.Rows.Count <= 0)
                    return new AgendaCentral();

                this.Empresa.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodEmpresa].ToString());
                this.Data = Conversor.GetDateTime(tabela.Rows[0][Campos.Data]);

                return this;
            }
            catch (Exception)
            {
                return new AgendaCentral();
            }
        }
        /// <summary>
        /// Only a positive company code and a non-default date are written, and GetValores repeats
        /// these tests in the same order.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Empresa.Codigo > 0)
                    campos.Add(Campos.CodEmpresa);
                if (Data!=default(DateTime))
                    campos.Add(Campos.Data);

            }
            catch (Exception)
            { }
            return campos;
        }
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Empresa.Codigo > 0)
                    valores.Add(Empresa.Codigo);
                if (Data!=default(DateTime))
                    valores.Add(Data);


            }
            catch (Exception)
            { }
            return valores;
        }

        /// <summary>
        /// Returns the new code, or 0 on failure. When Codigo is already set it returns
        /// Actualizar's result instead, which is 1 or 0 rather than a code.
        /// </summary>
        public int Inserir()
        {
            int novo = 0;

            if (this.Codigo > 0)
                return Actualizar();

                // New agendas always take the company of Motor.Empresa, replacing any company code
                // set on the object.
                Empresa.Codigo=Motor.Empresa.Codigo;

            try
            {
                novo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = novo;
            }
            catch (Exception)
            {
                return 0;
            }
            return novo;
        }

        /// <summary>
        /// Reports success as 1 and failure or error as 0, so it fits Inserir's int return.
        /// </summary>
        public int Actualizar()
        {
            int actualizado = 0;

            try
            {
                if (Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo))
                {
                    actualizado = 1;

                }
            }
            catch (Exception)
            {
                return 0;
            }
            return actualizado;
        }
        /// <summary>
        /// Takes the date as text, formats it with Motor.GetDataMysql and compares it for equality
        /// with the Data column. It returns the first column of the first matching row, or 0 when
        /// nothing matches. When several agendas share a date, the first row the database returns
        /// wins.
        /// </summary>
        public static int GetCodAgenda(string data)
        {
            int codigo = 0;
            try
            {
                string sql = "select*from Agendas where Data ='"+Motor.GetDataMysql(data)+"'";
                DataTable tabela = (DataTable)Motor.Conexao.Select(sql);
                if (tabela.Rows.Count>0)
                {
                    codigo = Conversor.GetNumero(tabela.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return codigo;
        }

        /// <summary>
        /// Returns true when AgendasHorario has at least one row for this agenda and medico code.
        /// It returns false when there is none or the query throws. The join to Agendas also
        /// requires the agenda row itself to exist.
        /// </summary>
        public static bool VerificarAgenda(int CodAgenda,int codMedico)
        {
            bool ava = false;
            try
            {

                string sql = string.Format(@"select * from AgendasHorario
                                join Agendas on Agendas.Codigo=AgendasHorario.CodAgenda
                                where Agendas.Codigo = {0} and AgendasHorario.CodMedico ={1}
                                ;",CodAgenda,codMedico);

                if (((DataTable)Motor.Conexao.Select(sql)).Rows.Count>0)
                {
                    ava = true;
                }


            }
            catch (Exception)
            {
            }
            return ava;
        }
        }
}
