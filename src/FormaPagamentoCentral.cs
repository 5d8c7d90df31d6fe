/*
 * Reads and writes two kinds of database records through the shared Motor connection and the
 * Constante table and column names. FormaPagamentoCentral loads one payment-form row by its code
 * and saves its description. Its static queries net credit against debit payment totals of closed
 * documents for the current company, split into payment form 1 versus forms above 1, and
 * optionally narrowed to a till or a bank account. MapaIrtCentral follows the same record pattern
 * for a wide row of payroll amounts linked to a salary, and also returns a joined report table for
 * one payroll sheet. In both classes a caller sets Codigo, calls Get to fill the instance, then
 * calls Inserir, which inserts when Codigo is not positive and otherwise updates; GetCampos and
 * GetValores build the parallel column and value lists for those writes.
 */
using NPSolucoes.Constante;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SyneVo;

namespace SyneVo
{
    /// <summary>
    /// Holds one payment-form row (code and description). The instance methods load and save that
    /// row, while the static methods compute balances and touch no instance state.
    /// </summary>
    public class FormaPagamentoCentral
    {
        /// <summary>
        /// Table name used by Get, Inserir and Actualizar. It is a public static field that is not
        /// readonly, so reassigning it redirects every instance of this class.
        /// </summary>
        public static  string Tabela=Constante.Tabela.FormaPagamento;
        /// <summary>
        /// Column names for this table, exposed as static strings so the read path and the write
        /// path use the same names.
        /// </summary>
        public class Campos
        {
            public Campos()
            { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }
        /// <summary>
        /// Zero means no row. Get returns an empty object for it, and Inserir takes the insert path
        /// for any value of zero or below.
        /// </summary>
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public FormaPagamentoCentral()
        {
        }
        /// <summary>
        /// Accepts any object and converts it through Conversor.GetNumero, so callers need no cast
        /// before calling Get.
        /// </summary>
        public FormaPagamentoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Fills this instance's Descricao from the row whose code matches Codigo and returns this.
        /// On a zero code, a missing row or an exception it returns a fresh object with Codigo 0
        /// instead, so callers must use the returned object rather than assume this instance was
        /// loaded.
        /// </summary>
        public FormaPagamentoCentral Get()
        {
            try
            {
                // Skips the query when no code is set; the fresh object keeps Codigo at 0 and
                // Descricao null.
                if (Codigo == 0)
                    return new FormaPagamentoCentral();
                // The criterion is built as text; for example, Codigo 3 gives the column name
                // followed by " =3". Codigo is an int, so only digits and a minus sign can enter
                // the string.
                DataTable tab = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                // Only the first row is read; if several rows match, the rest are ignored.
                if (tab.Rows.Count <= 0)
                    return new FormaPagamentoCentral();
                 // ToString turns a database null into an empty string, which GetCampos and
                 // GetValores later treat as "no description".
                 Descricao = tab.Rows[0][Campos.Descricao].ToString();
                 return this;
            }
            catch (Exception)
            {
                // Any exception from the lookup or the conversion is swallowed and reported the
                // same way as a missing row.
                return new FormaPagamentoCentral();
            }
        }

        /// <summary>
        /// Builds the column list for Insert and Update. It must keep the same conditions in the
        /// same order as GetValores, because the two lists are matched by position.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                // A null or empty description leaves both lists empty, so Insert or Update then
                // receives no columns at all.
                if(!string.IsNullOrEmpty(Descricao))
                    campos.Add(Campos.Descricao);
            }
            catch (Exception)
            {
            }
            return campos;
        }
        /// <summary>
        /// Value list paired index by index with GetCampos.
        /// </summary>
        List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    valores.Add(Descricao);
            }
            catch (Exception)
            {
            }
            return valores;
        }
        /// <summary>
        /// Saves the row. A positive Codigo is routed to Actualizar; otherwise a new row is
        /// inserted with only the description column. Returns false on an exception or when the
        /// Insert call reports failure.
        /// </summary>
        public bool Inserir()
        {
            bool RetorneValue = false;
            // This is the same check Get uses for "has a row", so calling Inserir on a loaded
            // object updates it instead of adding a second row.
            if (Codigo > 0)
                return Actualizar();
            try
            {
                // Codigo is not among the inserted columns, and nothing here reads back a new key,
                // so after the insert this object's Codigo keeps its old value.
                RetorneValue = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return RetorneValue;
        }
        /// <summary>
        /// Writes the description back, passing Codigo to Update separately from the column lists.
        /// Codigo is not checked here, so a zero code reaches Update unchanged.
        /// </summary>
        public bool Actualizar()
        {
            bool RetorneValue = false;
            try
            {
                RetorneValue = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return RetorneValue;
        }
        /// <summary>
        /// Net balance of payment form 1 across all closed documents of the current company. All
        /// five balance methods share one shape: the SQL groups summed payment values by the
        /// document type's Financeiro column, then the loop adds the groups labelled CREDITO and
        /// subtracts every other group.
        /// </summary>
        public static double BuscarSaldoNumerario()
        {
            double Total = 0;
            try
            {                
                // Sums valor per Financeiro group; with no matching payments the query returns no
                // rows and the result stays 0.
                string sql = "select sum(valor) as Total, tipodocumento.Financeiro from pagamentos";
                sql += " join documentos on documentos.codigo = pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                // This inner join keeps only payments whose codturno matches a turnovendedor row;
                // payments without one are left out of the cash total.
                sql += " join turnovendedor on turnovendedor.codigo=pagamentos.codturno ";
                // "like 'FECHADO'" has no wildcard, so it matches that exact state text. The
                // company filter comes from Motor.Empresa at call time.
                sql += " where documentos.estado like 'FECHADO' and pagamentos.codformapagamento = 1 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString();
                // Grouping yields at most one row per distinct Financeiro value, for example one
                // CREDITO row and one DEBITO row.
                sql += " group by tipodocumento.Financeiro";
                DataTable Dados = (DataTable)Motor.Conexao.Select(sql);
                double Credito = 0;
                double Debito = 0;
                // Example: rows (CREDITO, 1500) and (DEBITO, 400) give Credito 1500, Debito 400
                // and a result of 1100. A row with any other label, including an empty or null
                // Financeiro, counts as debit.
                for (int i = 0; i < Dados.Rows.Count; i++)
                {
                    // String.Equals here is ordinal and case-sensitive, so a value such as
                    // "Credito" counts as debit.
                    if (Dados.Rows[i]["Financeiro"].ToString().Equals("CREDITO"))
                        Credito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                    else
                        Debito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                }
                // The result is not clamped; a negative value means debits exceed credits.
                Total = Credito - Debito;
            }
            catch
            {
                // An exception while building or running the query returns 0, the same value as a
                // company with no payments.
                Total = 0;
            }
            return Total;
        }
        /// <summary>
        /// The same cash balance as BuscarSaldoNumerario, narrowed to payments linked to one till
        /// through pagamentocaixa.
        /// </summary>
        public static double BuscarSaldoNumerarioCaixa(int CodCaixa)
        {
            double Total = 0;
            try
            {
                string sql = "select sum(valor) as Total, tipodocumento.Financeiro from pagamentos";
                sql += " join documentos on documentos.codigo = pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                // The extra inner join to pagamentocaixa drops cash payments that have no till
                // link, so the per-till results summed over all tills need not equal
                // BuscarSaldoNumerario.
                sql += " join turnovendedor on turnovendedor.codigo=pagamentos.codturno join pagamentocaixa on pagamentocaixa.codpagamento=Pagamentos.Codigo ";
                // CodCaixa is an int, so it is appended as plain digits next to the company
                // filter.
                sql += " where documentos.estado like 'FECHADO' and pagamentos.codformapagamento = 1 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and pagamentoCaixa.CodCaixa=" + CodCaixa.ToString();
                sql += " group by tipodocumento.Financeiro";
                DataTable Dados = (DataTable)Motor.Conexao.Select(sql);
                double Credito = 0;
                double Debito = 0;
                for (int i = 0; i < Dados.Rows.Count; i++)
                {
                    if (Dados.Rows[i]["Financeiro"].ToString().Equals("CREDITO"))
                        Credito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                    else
                        Debito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                }
                Total = Credito - Debito;
            }
            catch
            {
                Total = 0;
            }
            return Total;
        }
        /// <summary>
        /// Net balance of payment forms above 1 for one link, meaning the pagamentoconta rows whose
        /// codFormaconta equals the argument. Unlike the cash queries, there is no turnovendedor
        /// join here.
        /// </summary>
        public static double BuscarSaldoBancarioFormaConta(int codformaConta)
        {
            double Total = 0;
            try
            {
                string sql = "select sum(valor) as Total, tipodocumento.Financeiro from pagamentos";
                sql += " join documentos on documentos.codigo = pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                // This inner join excludes payments that have no pagamentoconta row.
                sql += " join pagamentoconta on pagamentoconta.codpagamento=pagamentos.codigo";
                // "codformapagamento > 1" is the complement of the "= 1" used by the cash queries,
                // so a payment counts toward either the cash balances or the bank balances, never
                // both.
                sql += " where documentos.estado like 'FECHADO' and pagamentoconta.codFormaconta=" + codformaConta.ToString() + " and pagamentos.codformapagamento > 1 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " group by tipodocumento.Financeiro";
                DataTable Dados = (DataTable)Motor.Conexao.Select(sql);
                double Credito = 0;
                double Debito = 0;
                for (int i = 0; i < Dados.Rows.Count; i++)
                {
                    if (Dados.Rows[i]["Financeiro"].ToString().Equals("CREDITO"))
                        Credito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                    else
                        Debito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                }
                Total = Credito - Debito;
            }
            catch
            {
                Total = 0;
            }
            return Total;
        }
        /// <summary>
        /// Bank balance for one bank account across all of its method links, counting closed
        /// documents only, like the cash and per-link queries.
        /// </summary>
        public static double BuscarSaldoBancarioConta(int codConta)
        {
            // Credit and debit totals are netted exactly as in BuscarSaldoNumerario; 0 comes back
            // both when there are no rows and on any exception.
            double Total = 0;
            try
            {
                string sql = "select sum(valor) as Total, tipodocumento.Financeiro from pagamentos";
                sql += " join documentos on documentos.codigo = pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql += " join pagamentoconta on pagamentoconta.codpagamento=pagamentos.codigo";
                // formapagamentocontabancaria maps each codformaconta to its codconta, so this
                // query collects every link of the account, whereas BuscarSaldoBancarioFormaConta
                // filters on a single link.
                sql += " join formapagamentocontabancaria on formapagamentocontabancaria.codigo = pagamentoconta.codformaconta ";
                // Only the account code and the company code vary; both are ints formatted as
                // digits.
                sql += " where documentos.estado like 'FECHADO' and formapagamentocontabancaria.codconta =" + codConta.ToString() + " and pagamentos.codformapagamento > 1 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " group by tipodocumento.Financeiro";
                DataTable Dados = (DataTable)Motor.Conexao.Select(sql);
                double Credito = 0;
                double Debito = 0;
                for (int i = 0; i < Dados.Rows.Count; i++)
                {
                    if (Dados.Rows[i]["Financeiro"].ToString().Equals("CREDITO"))
                        Credito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                    else
                        Debito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                }
                Total = Credito - Debito;
            }
            catch
            {
                Total = 0;
            }
            return Total;
        }
        /// <summary>
        /// Bank balance for one account limited to payments tied to one till; like
        /// BuscarSaldoBancarioConta, it counts closed documents only.
        /// </summary>
        public static double BuscarSaldoBancarioContaCaixa(int codConta, int CodCaixa)
        {
            // The result is Credito minus Debito over the grouped rows, or 0 on an empty result or
            // an exception.
            double Total = 0;
            try
            {
                string sql = "select sum(valor) as Total, tipodocumento.Financeiro from pagamentos";
                sql += " join documentos on documentos.codigo = pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                sql += " join pagamentoconta on pagamentoconta.codpagamento=pagamentos.codigo";
                // Combines the account route of BuscarSaldoBancarioConta with the till join of
                // BuscarSaldoNumerarioCaixa. A payment must have both a pagamentoconta link and a
                // pagamentocaixa link to be counted.
                sql += " join formapagamentocontabancaria on formapagamentocontabancaria.codigo = pagamentoconta.codformaconta join pagamentocaixa on pagamentocaixa.codpagamento=Pagamentos.Codigo";
                sql += " where documentos.estado like 'FECHADO' and formapagamentocontabancaria.codconta =" + codConta.ToString() + " and pagamentos.codformapagamento > 1 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and pagamentoCaixa.CodCaixa=" + CodCaixa.ToString() + " group by tipodocumento.Financeiro";
                DataTable Dados = (DataTable)Motor.Conexao.Select(sql);
                double Credito = 0;
                double Debito = 0;
                for (int i = 0; i < Dados.Rows.Count; i++)
                {
                    if (Dados.Rows[i]["Financeiro"].ToString().Equals("CREDITO"))
                        Credito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                    else
                        Debito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                }
                Total = Credito - Debito;
            }
            catch
            {
                Total = 0;
            }
            return Total;
        }
        /// <summary>
        /// Net bank balance of all payment forms above 1 for the current company, with no account
        /// or till join. Payments that lack a pagamentoconta row therefore count here but not in
        /// the per-account queries.
        /// </summary>
        public static double BuscarSaldoBancario()
        {
            double Total = 0;
            try
            {
                string sql = "select sum(valor) as Total, tipodocumento.Financeiro from pagamentos";
                sql += " join documentos on documentos.codigo = pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento";
                // Applies the same closed-state and company filters as the other balance queries.
                sql += " where documentos.estado like 'FECHADO' and pagamentos.codformapagamento > 1 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " group by tipodocumento.Financeiro";
                DataTable Dados = (DataTable)Motor.Conexao.Select(sql);
                double Credito = 0;
                double Debito = 0;
                for (int i = 0; i < Dados.Rows.Count; i++)
                {
                    if (Dados.Rows[i]["Financeiro"].ToString().Equals("CREDITO"))
                        Credito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                    else
                        Debito += Conversor.GetDouble(Dados.Rows[i]["Total"]);
                }
                Total = Credito - Debito;
            }
            catch
            {
                Total = 0;
            }
            return Total;
        }
    }



    /// <summary>
    /// Holds one payroll map row tied to a salary through Salario.Codigo, with load, save and a
    /// report query. The write path follows the FormaPagamentoCentral pattern with many more
    /// columns.
    /// </summary>
    public class MapaIrtCentral
    {
        /// <summary>
        /// Table name shared by Get, Inserir and Actualizar.
        /// </summary>
        public static string Tabela=Constante.Tabela.MapaIrt;
        /// <summary>
        /// Column names for the map table; CodSalario is the link column, written from
        /// Salario.Codigo.
        /// </summary>
        public class Campos
        {
            public Campos()
            { }
            public static string Codigo=Constante.Campo.Codigo;
            public static string CodSalario = Constante.Campo.codSalario;
            public static string SubAlimentacao = Constante.Campo.SubAlimentacao;
            public static string SubTransporte = Constante.Campo.SubTransporte;
            public static string AbonoFamilia = Constante.Campo.AbonoFamilia;
            public static string Reembolso_Despesas = Constante.Campo.Reembolso_Despesas;
            public static string Outros = Constante.Campo.Outros;
            public static string Calculo_Manual = Constante.Campo.Calculo_Manual;
            public static string Excesso_Subsídios_Nao_Sujeitos = Constante.Campo.Excesso_Subsídios_Nao_Sujeitos;
            public static string Abono_Falhas = Constante.Campo.Abono_Falhas;
            public static string Subsidio_Renda_Casa = Constante.Campo.Subsidio_Renda_Casa;
            public static string Compensacao_Rescisao = Constante.Campo.Compensacao_Rescisao;
            public static string Ferias = Constante.Campo.Ferias;
            public static string HoraExtra = Constante.Campo.HoraExtra;
            public static string Subsidio_Atavio = Constante.Campo.Subsidio_Atavio;
            public static string Subsidio_Representacao = Constante.Campo.Subsidio_Representacao;
            public static string Premios = Constante.Campo.Premios;
            public static string Subsidio_Natal = Constante.Campo.Subsidio_Natal;
            public static string Outros_Subsídios_Sujeitos = Constante.Campo.Outros_Subsídios_Sujeitos;
            public static string Iliquido = Constante.Campo.Iliquido;
            public static string Calculo_Manual_Base_TribSegSocial = Constante.Campo.Calculo_Manual_Base_TribSegSocial;
            public static string Base_Tributável_SegurancaSocial = Constante.Campo.Base_Tributável_SegurancaSocial;
            public static string Nao_Sujeito_Seguranca_Social = Constante.Campo.Nao_Sujeito_Seguranca_Social;
            public static string Contribuicao_Seguranca_Social = Constante.Campo.Contribuicao_Seguranca_Social;
            public static string Base_Tributavel_IRT = Constante.Campo.Base_Tributavel_IRT;
            public static string Isento_IRT = Constante.Campo.Isento_IRT;
            public static string IRT_Apurado = Constante.Campo.IRT_Apurado;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// Created together with the object, so Get and GetCampos can read Salario.Codigo without a
        /// null check, unless a caller assigns null to this public field.
        /// </summary>
        public SalarioCentral Salario = new SalarioCentral();
        public double SubAlimentacao { get; set; }
        public double SubTransporte { get; set; }
        public double AbonoFamilia { get; set; }
        public double Reembolso_Despesas { get; set; }
        public double Outros { get; set; }
        public string Calculo_Manual { get; set; }
        public double Excesso_Subsídios_Nao_Sujeitos { get; set; }
        public double Abono_Falhas { get; set; }
        public double Subsidio_Renda_Casa { get; set; }
        public double Compensacao_Rescisao { get; set; }
        public double Ferias { get; set; }
        public double HoraExtra { get; set; }
        public double Subsidio_Atavio { get; set; }
        public double Subsidio_Representacao { get; set; }
        public double Premios { get; set; }
        public double Subsidio_Natal { get; set; }
        public double Outros_Subsídios_Sujeitos { get; set; }
        public double Iliquido { get; set; }
        public string Calculo_Manual_Base_TribSegSocial { get; set; }
        public double Base_Tributável_SegurancaSocial { get; set; }
        public string Nao_Sujeito_Seguranca_Social { get; set; }
        public double Contribuicao_Seguranca_Social { get; set; }
        public double Base_Tributavel_IRT { get; set; }
        public string Isento_IRT { get; set; }
        public double IRT_Apurado { get; set; }

        public MapaIrtCentral()
        {
        }
        /// <summary>
        /// Converts the code through Conversor.GetNumero, as the payment-form constructor does.
        /// </summary>
        public MapaIrtCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Loads the row for Codigo into this instance and, when Ciclo is non-zero, also calls
        /// Salario.Get for that cycle. Returns this on success, and a fresh empty object on a zero
        /// code, a missing row or an exception.
        /// </summary>
        public MapaIrtCentral Get(int Ciclo)
        {
            try
            {
                // With no code set, nothing is queried and the caller gets defaults: zero amounts
                // and null text fields.
                if (Codigo == 0)
                    return new MapaIrtCentral();
                DataTable tab = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tab.Rows.Count <= 0)
                    return new MapaIrtCentral();
                // Only the salary code is copied here; Salario.Get runs afterwards, and only when
                // a cycle is given.
                Salario.Codigo = Conversor.GetNumero(tab.Rows[0][Campos.CodSalario]);
                SubAlimentacao = Conversor.GetDouble(tab.Rows[0][Campos.SubAlimentacao]);
                SubTransporte = Conversor.GetDouble(tab.Rows[0][Campos.SubTransporte]);
                AbonoFamilia = Conversor.GetDouble(tab.Rows[0][Campos.AbonoFamilia]);
                Reembolso_Despesas = Conversor.GetDouble(tab.Rows[0][Campos.Reembolso_Despesas]);
                Outros = Conversor.GetDouble(tab.Rows[0][Campos.Outros]);
                // Flag-like columns are kept as text via ToString, so a database null becomes an
                // empty string, which GetCampos then leaves out of writes.
                Calculo_Manual = tab.Rows[0][Campos.Calculo_Manual].ToString();
                Excesso_Subsídios_Nao_Sujeitos = Conversor.GetDouble(tab.Rows[0][Campos.Excesso_Subsídios_Nao_Sujeitos]);
                Abono_Falhas = Conversor.GetDouble(tab.Rows[0][Campos.Abono_Falhas]);
                Subsidio_Renda_Casa = Conversor.GetDouble(tab.Rows[0][Campos.Subsidio_Renda_Casa]);
                Compensacao_Rescisao = Conversor.GetDouble(tab.Rows[0][Campos.Compensacao_Rescisao]);
                Ferias = Conversor.GetDouble(tab.Rows[0][Campos.Ferias]);
                HoraExtra = Conversor.GetDouble(tab.Rows[0][Campos.HoraExtra]);
                Subsidio_Atavio = Conversor.GetDouble(tab.Rows[0][Campos.Subsidio_Atavio]);
                Subsidio_Representacao = Conversor.GetDouble(tab.Rows[0][Campos.Subsidio_Representacao]);
                Premios = Conversor.GetDouble(tab.Rows[0][Campos.Premios]);
                Subsidio_Natal = Conversor.GetDouble(tab.Rows[0][Campos.Subsidio_Natal]);
                Outros_Subsídios_Sujeitos = Conversor.GetDouble(tab.Rows[0][Campos.Outros_Subsídios_Sujeitos]);
                Iliquido = Conversor.GetDouble(tab.Rows[0][Campos.Iliquido]);
                Calculo_Manual_Base_TribSegSocial = tab.Rows[0][Campos.Calculo_Manual_Base_TribSegSocial].ToString();
                Base_Tributável_SegurancaSocial = Conversor.GetDouble(tab.Rows[0][Campos.Base_Tributável_SegurancaSocial]);
                Nao_Sujeito_Seguranca_Social = tab.Rows[0][Campos.Nao_Sujeito_Seguranca_Social].ToString();
                Contribuicao_Seguranca_Social = Conversor.GetDouble(tab.Rows[0][Campos.Contribuicao_Seguranca_Social]);
                Base_Tributavel_IRT = Conversor.GetDouble(tab.Rows[0][Campos.Base_Tributavel_IRT]);
                Isento_IRT = tab.Rows[0][Campos.Isento_IRT].ToString();
                IRT_Apurado = Conversor.GetDouble(tab.Rows[0][Campos.IRT_Apurado]);

                // A Ciclo of 0 skips the salary load, leaving Salario with only its Codigo set.
                if (Ciclo == 0)
                    return this;
                // The return value of Salario.Get is discarded, so the map keeps this same Salario
                // instance.
                Salario.Get(Ciclo);
                return this;
            }
            catch (Exception)
            {
                // An exception from any column read, such as a column name the table lacks,
                // discards everything loaded so far.
                return new MapaIrtCentral();
            }
        }

        /// <summary>
        /// Builds the column list for writes, paired by position with GetValores; any condition
        /// changed here must be changed identically there.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                // The salary link is written only when positive, so an unset Salario leaves the
                // column out.
                if (Salario.Codigo > 0)
                    campos.Add(Campos.CodSalario);
                // Amount columns use >= 0, so a zero amount is still written while a negative
                // amount is left out of the write.
                if (SubAlimentacao >= 0)
                    campos.Add(Campos.SubAlimentacao);
                if (SubTransporte >= 0)
                    campos.Add(Campos.SubTransporte);
                if (AbonoFamilia >= 0)
                    campos.Add(Campos.AbonoFamilia);
                if (Reembolso_Despesas >= 0)
                    campos.Add(Campos.Reembolso_Despesas);
                if (Outros >= 0)
                    campos.Add(Campos.Outros);
                // Text columns are included only when non-empty. Inserir fills Calculo_Manual and
                // Calculo_Manual_Base_TribSegSocial first, so on insert those two columns are
                // always present.
                if (!string.IsNullOrEmpty(Calculo_Manual))
                    campos.Add(Campos.Calculo_Manual);
                if (Excesso_Subsídios_Nao_Sujeitos >= 0)
                    campos.Add(Campos.Excesso_Subsídios_Nao_Sujeitos);
                if (Abono_Falhas >= 0)
                    campos.Add(Campos.Abono_Falhas);
                if (Subsidio_Renda_Casa >= 0)
                    campos.Add(Campos.Subsidio_Renda_Casa);
                if (Compensacao_Rescisao >= 0)
                    campos.Add(Campos.Compensacao_Rescisao);
                if (Ferias >= 0)
                    campos.Add(Campos.Ferias);
                if (HoraExtra >= 0)
                    campos.Add(Campos.HoraExtra);
                if(Subsidio_Atavio>=0)
                    campos.Add(Campos.Subsidio_Atavio);
                if (Subsidio_Representacao >= 0)
                    campos.Add(Campos.Subsidio_Representacao);
                if (Premios >= 0)
                    campos.Add(Campos.Premios);
                if (Subsidio_Natal >= 0)
                    campos.Add(Campos.Subsidio_Natal);
                if (Outros_Subsídios_Sujeitos >= 0)
                    campos.Add(Campos.Outros_Subsídios_Sujeitos);
                if (Iliquido >= 0)
                    campos.Add(Campos.Iliquido);
                if (!string.IsNullOrEmpty(Calculo_Manual_Base_TribSegSocial))
                    campos.Add(Campos.Calculo_Manual_Base_TribSegSocial);
                if (Base_Tributável_SegurancaSocial >= 0)
                    campos.Add(Campos.Base_Tributável_SegurancaSocial);
                if (!string.IsNullOrEmpty(Nao_Sujeito_Seguranca_Social))
                    campos.Add(Campos.Nao_Sujeito_Seguranca_Social);
                if (Contribuicao_Seguranca_Social >= 0)
                    campos.Add(Campos.Contribuicao_Seguranca_Social);
                if (Base_Tributavel_IRT>=0)
                    campos.Add(Campos.Base_Tributavel_IRT);
                if (!string.IsNullOrEmpty(Isento_IRT))
                    campos.Add(Campos.Isento_IRT);
                if (IRT_Apurado >= 0)
                    campos.Add(Campos.IRT_Apurado);
                
            }
            catch (Exception)
            {
            }
            return campos;
        }
        /// <summary>
        /// Value list aligned with GetCampos: it uses the same conditions in the same order and
        /// holds the property values themselves.
        /// </summary>
        List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Salario.Codigo > 0)
                    valores.Add(Salario.Codigo);
                if (SubAlimentacao >= 0)
                    valores.Add(SubAlimentacao);
                if (SubTransporte >= 0)
                    valores.Add(SubTransporte);
                if (AbonoFamilia >= 0)
                    valores.Add(AbonoFamilia);
                if (Reembolso_Despesas >= 0)
                    valores.Add(Reembolso_Despesas);
                if (Outros >= 0)
                    valores.Add(Outros);
                if (!string.IsNullOrEmpty(Calculo_Manual))
                    valores.Add(Calculo_Manual);
                if (Excesso_Subsídios_Nao_Sujeitos >= 0)
                    valores.Add(Excesso_Subsídios_Nao_Sujeitos);
                if (Abono_Falhas >= 0)
                    valores.Add(Abono_Falhas);
                if (Subsidio_Renda_Casa >= 0)
                    valores.Add(Subsidio_Renda_Casa);
                if (Compensacao_Rescisao >= 0)
                    valores.Add(Compensacao_Rescisao);
                if (Ferias >= 0)
                    valores.Add(Ferias);
                if (HoraExtra >= 0)
                    valores.Add(HoraExtra);
                if (Subsidio_Atavio >= 0)
                    valores.Add(Subsidio_Atavio);
                if (Subsidio_Representacao >= 0)
                    valores.Add(Subsidio_Representacao);
                if (Premios >= 0)
                    valores.Add(Premios);
                if (Subsidio_Natal >= 0)
                    valores.Add(Subsidio_Natal);
                if (Outros_Subsídios_Sujeitos >= 0)
                    valores.Add(Outros_Subsídios_Sujeitos);
                if (Iliquido >= 0)
                    valores.Add(Iliquido);
                if (!string.IsNullOrEmpty(Calculo_Manual_Base_TribSegSocial))
                    valores.Add(Calculo_Manual_Base_TribSegSocial);
                if (Base_Tributável_SegurancaSocial >= 0)
                    valores.Add(Base_Tributável_SegurancaSocial);
                if (!string.IsNullOrEmpty(Nao_Sujeito_Seguranca_Social))
                    valores.Add(Nao_Sujeito_Seguranca_Social);
                if (Contribuicao_Seguranca_Social >= 0)
                    valores.Add(Contribuicao_Seguranca_Social);
                if (Base_Tributavel_IRT >= 0)
                    valores.Add(Base_Tributavel_IRT);
                if (!string.IsNullOrEmpty(Isento_IRT))
                    valores.Add(Isento_IRT);
                if (IRT_Apurado >= 0)
                    valores.Add(IRT_Apurado);

            }
            catch (Exception)
            {
            }
            return valores;
        }
        /// <summary>
        /// A positive Codigo goes to Actualizar. Otherwise both manual-calculation flags are forced
        /// to "N" and a new row is inserted.
        /// </summary>
        public bool Inserir()
        {
            bool RetorneValue = false;
            if (Codigo > 0)
                return Actualizar();
            // These assignments happen only on the insert path and overwrite any value the caller
            // set; they remain on the object even if the insert fails. Actualizar keeps whatever
            // the flags hold.
            Calculo_Manual = "N";
            Calculo_Manual_Base_TribSegSocial = "N";
            try
            {
                // Returns false if GetCampos, GetValores or Insert throws; otherwise returns
                // whatever Insert reports.
                RetorneValue = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return RetorneValue;
        }
        /// <summary>
        /// Updates the row with every column GetCampos selects. Amounts default to 0 and pass the
        /// &gt;= 0 check, so an object not filled by Get writes 0 into those columns.
        /// </summary>
        public bool Actualizar()
        {
            bool RetorneValue = false;
            try
            {
                // Codigo is passed to Update apart from the column lists.
                RetorneValue = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return RetorneValue;
        }

        /// <summary>
        /// Returns one row per map entry whose salary belongs to sheet codFolha, joined with
        /// employee, entity, municipality, province and sheet data for reporting.
        /// </summary>
        public static DataTable BuscarMapa(int codFolha)
        {
            DataTable Dados = new DataTable();
            try
            {
                
                // Columns are selected by literal names here rather than through Campos, so
                // renaming a column in Constante does not change this query.
                string sql = "select Entidades.Contribuinte, Entidades.Nome,Funcionarios.SegurancaSocial, Provincia.Abreviatura as Provincia, Municipio.Descricao as Municipio, Salarios.SalarioBase, Salarios.TotalDesconto,";
                sql+=" MapaIrt.SubAlimentacao, MapaIrt.SubTransporte, MapaIrt.AbonoFamilia, MapaIrt.Reembolso_Despesas, MapaIrt.Outros, MapaIrt.Calculo_Manual, MapaIrt.Excesso_Subsidios_Nao_Sujeitos, MapaIrt.Abono_Falhas,";
                sql += " MapaIrt.Subsidio_Renda_Casa, MapaIrt.Compensacao_Rescisao, MapaIrt.Ferias, MapaIrt.HoraExtra, MapaIrt.Subsidio_Atavio, MapaIrt.Subsidio_Representacao, MapaIrt.Premios,";
                sql += " MapaIrt.Subsidio_Natal, MapaIrt.Outros_Subsidios_Sujeitos, MapaIrt.Iliquido, MapaIrt.Calculo_Manual_Base_TribSegSocial, MapaIrt.Base_Tributavel_SegurancaSocial, MapaIrt.Nao_Sujeito_Seguranca_Social,";
                sql += " MapaIrt.Contribuicao_Seguranca_Social, MapaIrt.Base_Tributavel_IRT, MapaIrt.Isento_IRT, MapaIrt.IRT_Apurado, Folha.Ano, Folha.Mes from MapaIrt";
                // All joins are inner, so a map row is dropped when any link in the chain salary,
                // sheet, contract, employee, entity, municipality, province is missing.
                sql += " join Salarios on Salarios.Codigo=MapaIrt.codSalario join Folha on Folha.Codigo = Salarios.CodFolha join FuncionarioContrato on FuncionarioContrato.Codigo=Salarios.CodFuncionarioContrato";
                sql += " join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade";
                // codFolha is an int appended as digits. Unlike the balance queries, this query
                // has no company filter.
                sql += " join Municipio on Municipio.Codigo=Funcionarios.CodMunicipio join Provincia on Provincia.Codigo=Municipio.CodProvincia where Salarios.CodFolha="+codFolha.ToString();
                Dados = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            // On an exception the caller gets the empty DataTable created at the start, with no
            // columns, rather than null.
            return Dados;
        }
    }

}
