/*
 * Manages a seller's cash-register shift: opening it, loading and saving its row, closing it with
 * a computed balance, and building reports for one shift. AberturaCaixa creates and inserts an
 * open shift for the current user and company. FechodeCaixa later reloads it, computes the balance
 * through SaldoTurno and MinhasEntradasSaida, assigns a closing number from NumeroOrdemDocumento
 * and saves it through Actualizar. Saving goes through GetCampos and GetValores, whose parallel
 * tests decide which columns are written. The remaining static methods run SQL filtered by the
 * shift code and return DataTables, which are mostly empty when a query fails.
 */
using NPMultiSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SyneVo
{
    public class TurnoVendedorCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TurnoVendedor;

        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Abertura = NPSolucoes.Constante.Campo.Abertura;
            public static string Fecho = NPSolucoes.Constante.Campo.Fecho;
            public static string Inicial = NPSolucoes.Constante.Campo.Inicial;
            public static string Informado = NPSolucoes.Constante.Campo.Informado;
            public static string Saldo = NPSolucoes.Constante.Campo.Saldo;
            public static string Excesso = NPSolucoes.Constante.Campo.Excesso;
            public static string Quebra = NPSolucoes.Constante.Campo.Quebra;
            public static string Estado = NPSolucoes.Constante.Campo.Estado;
            /// <summary>
            /// Numero maps to the sale-number column constant, not to a column constant named after
            /// the property.
            /// </summary>
            public static string Numero = NPSolucoes.Constante.Campo.NumeroVenda;
            public static string Ano = NPSolucoes.Constante.Campo.Ano;
            public static string CodUsuario = NPSolucoes.Constante.Campo.CodUsuario;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string Observacao = NPSolucoes.Constante.Campo.Observacao;
        }

        public int Codigo { get; set; }
        public DateTime Abertura { get; set; }
        public DateTime Fecho { get; set; }
        public double Informado { get; set; }
        public double Saldo { get; set; }
        public double Excesso { get; set; }
        public double Quebra { get; set; }
        public string Estado { get; set; }
        public string Observacao { get; set; }
        public int Ano { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// Both related objects are created up front so Get, GetCampos and GetValores can read
        /// their Codigo without null checks. Only their Codigo is set unless Get is called with
        /// ciclos above zero.
        /// </summary>
        public UsuarioCentral usuario = new UsuarioCentral();
        public EmpresaCentral Empresa = new EmpresaCentral();


        public TurnoVendedorCentral()
        {
        }

        public TurnoVendedorCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclos controls how deep related records are loaded. At 0 only the user and company
        /// codes are copied; above 0 both are fully loaded, and the same ciclos value is passed on
        /// to the user's Get. A non-positive Codigo, no row or any exception returns a new empty
        /// shift with Codigo 0; on success this instance is filled and returned.
        /// </summary>
        public TurnoVendedorCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                {
                    return new TurnoVendedorCentral();
                }
                else
                {
                    DataTable Resultado = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.TurnoVendedor, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString());
                    if (Resultado.Rows.Count > 0)
                    {
                        this.usuario.Codigo = NPSolucoes.Conversor.GetNumero(Resultado.Rows[0][Campos.CodUsuario]);
                        this.Empresa.Codigo = NPSolucoes.Conversor.GetNumero(Resultado.Rows[0][Campos.CodEmpresa]);
                        // Date and number columns go through the Conversor helpers, so null
                        // database values become whatever defaults those helpers produce.
                        this.Abertura = NPSolucoes.Conversor.GetDateTime(Resultado.Rows[0][Campos.Abertura]);
                        this.Fecho = NPSolucoes.Conversor.GetDateTime(Resultado.Rows[0][Campos.Fecho]);
                        this.Informado = NPSolucoes.Conversor.GetDouble(Resultado.Rows[0][Campos.Informado]);
                        this.Saldo = NPSolucoes.Conversor.GetDouble(Resultado.Rows[0][Campos.Saldo]);
                        this.Excesso = NPSolucoes.Conversor.GetDouble(Resultado.Rows[0][Campos.Excesso]);
                        this.Quebra = NPSolucoes.Conversor.GetDouble(Resultado.Rows[0][Campos.Quebra]);
                        this.Estado = Resultado.Rows[0][Campos.Estado].ToString();
                        this.Observacao = Resultado.Rows[0][Campos.Observacao].ToString();
                        this.Ano = NPSolucoes.Conversor.GetNumero(Resultado.Rows[0][Campos.Ano]);
                        this.Numero = Resultado.Rows[0][Campos.Numero].ToString();

                        if (ciclos > 0)
                        {
                            this.usuario.Get(ciclos);
                            this.Empresa.Get();
                        }
                        return this;
                    }
                    return new TurnoVendedorCentral();
                }
            }
            catch (Exception ex)
            {
                return new TurnoVendedorCentral();
            }
        }

        /// <summary>
        /// These tests decide what is written. Dates are left out while they equal the default
        /// DateTime, doubles are included when zero or more (so a fresh 0 is written), text only
        /// when non-empty, and Ano and the two related codes only when positive. A negative Quebra
        /// or Excesso is therefore omitted and keeps its stored value on update. GetValores must
        /// repeat exactly these tests in this order.
        /// </summary>
        private List<string> GetCampos()
        {
            List<String> lista = new List<string>();
            try
            {
                if (this.Abertura != new DateTime())
                {
                    lista.Add(Campos.Abertura);
                }
                if (this.Fecho != new DateTime())
                {
                    lista.Add(Campos.Fecho);
                }
                if (this.Informado >= 0)
                {
                    lista.Add(Campos.Informado);
                }
                if (this.Saldo >= 0)
                {
                    lista.Add(Campos.Saldo);
                }
                if (this.Excesso >= 0)
                {
                    lista.Add(Campos.Excesso);
                }
                if (this.Quebra >= 0)
                {
                    lista.Add(Campos.Quebra);
                }
                if (!string.IsNullOrEmpty(this.Estado))
                {
                    lista.Add(Campos.Estado);
                }
                if (!string.IsNullOrEmpty(this.Observacao))
                {
                    lista.Add(Campos.Observacao);
                }
                if (this.Ano > 0)
                {
                    lista.Add(Campos.Ano);
                }
                if (!string.IsNullOrEmpty(this.Numero))
                {
                    lista.Add(Campos.Numero);
                }
                if (this.usuario.Codigo > 0)
                {
                    lista.Add(Campos.CodUsuario);
                }
                if (this.Empresa.Codigo > 0)
                {
                    lista.Add(Campos.CodEmpresa);
                }
                return lista;
            }
            catch (Exception ex)
            {
            }
            return lista;
        }

        /// <summary>
        /// Mirrors GetCampos: position i of this list is the value for column i of that one.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {
                if (this.Abertura != new DateTime())
                {
                    lista.Add(this.Abertura);
                }
                if (this.Fecho != new DateTime())
                {
                    lista.Add(this.Fecho);
                }
                if (this.Informado >= 0)
                {
                    lista.Add(this.Informado);
                }
                if (this.Saldo >= 0)
                {
                    lista.Add(this.Saldo);
                }
                if (this.Excesso >= 0)
                {
                    lista.Add(this.Excesso);
                }
                if (this.Quebra >= 0)
                {
                    lista.Add(this.Quebra);
                }
                if (!string.IsNullOrEmpty(this.Estado))
                {
                    lista.Add(this.Estado);
                }
                if (!string.IsNullOrEmpty(this.Observacao))
                {
                    lista.Add(this.Observacao);
                }
                if (this.Ano > 0)
                {
                    lista.Add(this.Ano);
                }
                if (!string.IsNullOrEmpty(this.Numero))
                {
                    lista.Add(this.Numero);
                }
                if (this.usuario.Codigo > 0)
                {
                    lista.Add(this.usuario.Codigo);
                }
                if (this.Empresa.Codigo > 0)
                {
                    lista.Add(this.Empresa.Codigo);
                }
                return lista;
            }
            catch (Exception ex)
            {
            }
            return lista;
        }

        /// <summary>
        /// A positive Codigo turns the call into an update. Otherwise the new key arrives as text
        /// and is parsed into Codigo, and only a key above zero counts as inserted. Exceptions
        /// return false.
        /// </summary>
        public bool Inserir()
        {
            bool Inserido = false;
            try
            {
                if (this.Codigo > 0)
                {
                    return this.Actualizar();
                }
                string Respota = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                this.Codigo = NPSolucoes.Conversor.GetNumero(Respota);
                if (this.Codigo > 0)
                {
                    Inserido = true;
                }
            }

            catch (Exception ex)
            {
                return false;
            }

            return Inserido;
        }

        public bool Actualizar()
        {
            bool Editado = false;
            try
            {
                Editado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception ex)
            {
                return false;
            }
            return Editado;
        }

        /// <summary>
        /// Closes a shift. Get(0) reloads the row without fully loading the user and company, but
        /// it still copies their codes, so the update writes them back. Quebra and Excesso are
        /// mirror images: with a computed Saldo of 100 and an informed Total of 80, Quebra is 20
        /// and Excesso is -20, so GetCampos drops Excesso and only Quebra is updated. Any
        /// exception, including one rethrown by SaldoTurno, returns false.
        /// </summary>
        public static bool FechodeCaixa(double Total, int CodCaixa, string Observacao)
        {
            bool Fechado = false;
            try
            {
                TurnoVendedorCentral Caixa = new TurnoVendedorCentral(CodCaixa).Get(0);
                double Saldo = SaldoTurno(CodCaixa);
                Caixa.Saldo = Saldo;
                Caixa.Fecho = Motor.getDataActual();
                Caixa.Informado = Total;
                Caixa.Quebra = Saldo - Total;
                Caixa.Excesso = Total - Saldo;
                Caixa.Estado = "FECHADO";
                Caixa.Observacao = Observacao;
                // The number is taken while this shift is not yet marked closed in the database,
                // so with four shifts already closed this year it receives number 5.
                Caixa.Numero = TurnoVendedorCentral.NumeroOrdemDocumento();
                Fechado = Caixa.Actualizar();
            }
            catch (Exception)
            {
            }
            return Fechado;
        }

        /// <summary>
        /// Opens a shift stamped with the current time and year, owned by the logged-in user and
        /// the current company. Fecho stays the default DateTime and so is left out of the insert.
        /// The object is returned even when the insert fails; its Codigo then stays 0, which is how
        /// a caller can detect the failure.
        /// </summary>
        public static TurnoVendedorCentral AberturaCaixa()
        {
            TurnoVendedorCentral Caixa = new TurnoVendedorCentral();
            try
            {
                Caixa.Abertura = Motor.getDataActual();
                Caixa.Estado = "ABERTO";
                Caixa.usuario.Codigo = NPSolucoes.Conversor.GetNumero(Motor.UtilizadorCodigo);
                Caixa.Empresa.Codigo = Motor.Empresa.Codigo;
                Caixa.Ano = Motor.getDataActual().Year;
                Caixa.Inserir();
            }
            catch (Exception)
            {
            }

            return Caixa;
        }

        /// <summary>
        /// Returns true only when no shift is open and the user answers Yes. With an open shift the
        /// result is false either way; Notificar only decides whether the user is told so.
        /// </summary>
        public static bool Verificar(bool Notificar)
        {
            bool continuar = false;
            if (Motor.VerificarTurnoAberto())
            {
                if (Notificar)
                {
                    MessageBox.Show("O Caixa já se encontra aberto", "Caixa", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    continuar = false;
                }
            }
            else
            {
                DialogResult result = MessageBox.Show("O seu caixa encontra-se fechado. Deseja Abrir?", "Caixa", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (result == DialogResult.Yes)
                {
                    continuar = true;
                }
            }

            return continuar;
        }

        /// <summary>
        /// Sums payments per financeiro value over the shift's closed documents. The query is built
        /// before the try, and a failed select leaves an empty table.
        /// </summary>
        public static DataTable MinhasEntradasSaida(int CodCaixa)
        {
            DataTable dt = new DataTable();
            string Query = "select tipodocumento.financeiro, sum(pagamentos.valor) as Total from pagamentos ";
            Query += " join documentos on documentos.codigo=pagamentos.coddocumento join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento ";
            Query += " where  documentos.codturno =" + CodCaixa.ToString() + " and documentos.estado like'FECHADO' group by tipodocumento.financeiro";
            try
            {
                dt = (DataTable)Motor.Conexao.Select(Query);

            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Totals the shift's closed documents per document type and sorts by total, descending.
        /// Types marked ISENTO are left out, as is the purchase type, whose code is looked up by
        /// its description.
        /// </summary>
        public static DataTable DocumentoVendedor(int CodCaixa)
        {
            DataTable Resposta = new DataTable();
            try
            {
                string Query = "select tipodocumento.descricao, tipodocumento.financeiro, sum(documentos.Total) as Total from documentos";
                Query += " join tipodocumento on documentos.codTipodocumento = tipodocumento.codigo";
                Query += " where documentos.estado like 'FECHADO' and tipodocumento.financeiro <> 'ISENTO' and documentos.codtipodocumento <> " + Motor.BuscarCodigoPelaDescricao(TipoDocumentoCentral.Tabela, NPSolucoes.Constante.TipoDocumentos.COMPRA).ToString()+ " AND documentos.codturno = " + CodCaixa.ToString() + " group by tipodocumento.descricao, tipodocumento.financeiro order by total desc";
                Resposta = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {
            }

            return Resposta;
        }

        /// <summary>
        /// Adds the totals whose financeiro is CREDITO and subtracts every other row, so CREDITO
        /// 500 and DEBITO 120 give 380. Unlike most methods here, it rethrows an exception to the
        /// caller. A failed query inside MinhasEntradasSaida, however, only yields an empty table
        /// and a balance of 0.
        /// </summary>
        public static double SaldoTurno(int CodCaixa)
        {
            double Soma = 0;
            try
            {
                DataTable dt = MinhasEntradasSaida(CodCaixa);
                double Entradas = 0;
                double Saidas = 0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["financeiro"].ToString() == "CREDITO")
                    {
                        Entradas += NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]);
                    }
                    else
                    {

                        Saidas += NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]);
                    }
                }
                Soma = Entradas - Saidas;
            }
            catch (Exception)
            {
                throw;
            }


            return Soma;
        }

        /// <summary>
        /// Merges two kinds of line for the shift. The first part takes room reservation lines with
        /// their stored total. The second takes closed stock sales that take stock out and bring
        /// money in, aggregated by description, price and abbreviation. In the stock part the
        /// discount is quantity times price times the discount percent, and tax is charged on the
        /// discounted price. Price 10, discount 10, quantity 3 and tax 14 give a discount of 3 and
        /// a tax of 14 × 3 × 9 / 100 = 3.78.
        /// </summary>
        public static DataTable BuscarMovimentos(int CodCaixa)
        {
            DataTable dt = new DataTable();
            try
            {
                string Query = string.Format(@"select documentos.NumDocumento as descricao, reservaquarto.Preco, reservaquarto.Taxa as Imposto,reservaquarto.Total, 
				(reservaquarto.Total - reservaquarto.Preco ) as Desconto, 
				Sum(reservaquarto.Qtdade) as Qtdade,documentos.Sigla as abreviatura from entidades
                join tipoentidades on tipoentidades.codigo=entidades.codtipoentidade
                join documentos on documentos.codentidade=entidades.codigo
                join reservaquarto on reservaquarto.coddocumento=documentos.codigo
				join Tarifas on Tarifas.Codigo = reservaquarto.CodTarifa
                where entidades.status=1 AND documentos.codturno = {0}
				group by documentos.NumDocumento, reservaquarto.Preco,reservaquarto.Taxa,reservaquarto.Total, 
				documentos.Sigla,documentos.data
                union
                select stocksaida.descricao, stocksaida.preco, 
                sum(stocksaida.taxa* stocksaida.qtdade* (stocksaida.preco-(stocksaida.preco* stocksaida.desconto/100))/100) as Imposto,
                 '' as Total, sum(stocksaida.qtdade* stocksaida.preco* stocksaida.desconto/100) as Desconto, sum(stocksaida.qtdade) as qtdade, stocksaida.abreviatura from stocksaida
                join documentos on documentos.codigo = stocksaida.codDocumento join tipodocumento on documentos.codTipodocumento = tipodocumento.codigo
                where documentos.estado like 'FECHADO' and tipodocumento.stock like 'DEBITO' and tipodocumento.financeiro like 'CREDITO'
                 AND documentos.codturno = {1}
                group by stocksaida.descricao, stocksaida.preco, stocksaida.abreviatura ", CodCaixa, CodCaixa);

                // Columns are made writable so the loop below can write Total back into the rows.
                dt = (DataTable)Motor.Conexao.Select(Query);
                foreach (DataColumn dc in dt.Columns)
                {
                    dc.ReadOnly = false;
                }


                // Only rows whose Total GetDouble reads as 0 are recomputed; the stock part
                // selects an empty string for Total. With the figures above, 10 × 3 + 3.78 − 3 =
                // 30.78. The result is stored as text formatted with N2, which follows the current
                // culture's separators.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]) == 0)
                    {
                        double Preco = NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Preco"]);
                        double imposto = NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Imposto"]);
                        double qtdade = NPSolucoes.Conversor.GetDouble(dt.Rows[i]["qtdade"]);
                        double Desconto = NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Desconto"]);
                        double total = (Preco * qtdade) + imposto - Desconto;
                        dt.Rows[i]["Total"] = total.ToString("N2");
                    }

                }
            }
            catch (Exception)
            {
            }


            return dt;
        }

        /// <summary>
        /// Runs the same stock-sale query as the second part of BuscarMovimentos, sorted by
        /// description descending. Here every row's Total is recomputed, because this query always
        /// returns an empty Total.
        /// </summary>
        public static DataTable BuscarProdutosVendidos(int CodCaixa)
        {
            DataTable dt = new DataTable();

            try
            {
                string Query = string.Format(
                            @"select stocksaida.descricao, stocksaida.preco, sum(stocksaida.qtdade* stocksaida.preco* stocksaida.desconto/100) as Desconto,
                             sum(stocksaida.taxa* stocksaida.qtdade* (stocksaida.preco-(stocksaida.preco* stocksaida.desconto/100))/100) as Imposto, 
                             sum(stocksaida.qtdade) as qtdade, stocksaida.abreviatura,'' as Total from stocksaida 
                             join documentos on documentos.codigo = stocksaida.codDocumento join tipodocumento on documentos.codTipodocumento = tipodocumento.codigo
                             where documentos.estado like 'FECHADO' and tipodocumento.stock like 'DEBITO' and tipodocumento.financeiro like 'CREDITO' AND documentos.codturno ={0}
                            group by stocksaida.descricao, stocksaida.preco, stocksaida.abreviatura
                            order by descricao desc", CodCaixa);

                dt = (DataTable)Motor.Conexao.Select(Query);
                foreach (DataColumn dc in dt.Columns)
                {
                    dc.ReadOnly = false;
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    double Preco = NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Preco"]);
                    double imposto = NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Imposto"]);
                    double qtdade = NPSolucoes.Conversor.GetDouble(dt.Rows[i]["qtdade"]);
                    double Desconto = NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Desconto"]);
                    double total = (Preco * qtdade) + imposto - Desconto;
                    dt.Rows[i]["Total"] = total.ToString("N2");
                }
            }
            catch (Exception)
            {
            }


            return dt;
        }

        /// <summary>
        /// Returns the fee lines of the shift's closed documents whose type takes stock out.
        /// Grouping includes propinas.codigo, so each fee line stays a separate row, and no totals
        /// are recomputed.
        /// </summary>
        public static DataTable BuscarPropinasPagas(int CodCaixa)
        {
            DataTable dt = new DataTable();
            try
            {
                string Query = string.Format(@"select propinas.descricao, Valor as preco, Desconto, propinas.Total from propinas
                                 join documentos on documentos.codigo = propinas.codDocumento 
				                 join tipodocumento on documentos.codTipodocumento = tipodocumento.codigo
                                 where documentos.estado like 'FECHADO' and tipodocumento.stock like 'DEBITO' AND documentos.codturno={0} 
                                 group by propinas.codigo,propinas.descricao, propinas.Valor,propinas.Desconto,propinas.Multa,propinas.Total
                                 order by propinas.descricao desc", CodCaixa);

                dt = (DataTable)Motor.Conexao.Select(Query);

            }
            catch (Exception)
            {
            }

            return dt;
        }

        /// <summary>
        /// Computes the same credit-minus-other balance as SaldoTurno, but directly from payments
        /// with form-of-payment code 1. Payments are matched by their own shift code, with no
        /// filter on document state. Soma is only assigned after the loop, so any exception returns
        /// 0.
        /// </summary>
        public static double SaldoTurnoNumerario(int CodCaixa)
        {
            double Soma = 0;
            try
            {
                string Query = "select sum(pagamentos.valor) as Total, tipodocumento.financeiro from pagamentos join documentos on documentos.codigo = pagamentos.coddocumento";
                Query += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento where pagamentos.codformapagamento = 1 and pagamentos.codturno=" + CodCaixa.ToString() + " group by tipodocumento.financeiro";
                DataTable dt = (DataTable)Motor.Conexao.Select(Query);
                double Entradas = 0;
                double Saidas = 0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["financeiro"].ToString() == "CREDITO")
                    {
                        Entradas += NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]);
                    }
                    else
                    {

                        Saidas += NPSolucoes.Conversor.GetDouble(dt.Rows[i]["Total"]);
                    }
                }
                Soma = Entradas - Saidas;
            }
            catch (Exception)
            {
            }


            return Soma;
        }

        /// <summary>
        /// Totals the shift's closed documents per financeiro between two dates, with the same
        /// exclusions as DocumentoVendedor. The query is built outside the try, including the
        /// purchase-type lookup and the date conversion, so a failure there reaches the caller;
        /// only the select itself is guarded.
        /// </summary>
        public static DataTable MinhasEntradaSaidaMes(DateTime Inicio, DateTime Termino, int CodCaixa)
        {

            DataTable dt = new DataTable();
            string Query = "select tipodocumento.financeiro, sum(documentos.total) as Total from documentos join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento ";
            Query += " where documentos.codturno =" + CodCaixa.ToString() + " and tipodocumento.financeiro<>'ISENTO' and tipodocumento.codigo<> " + TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.COMPRA).Codigo.ToString() + " and  documentos.estado like'FECHADO' and documentos.data between '" + Motor.GetDataMysql(Inicio.ToString()) + "' and '" + Motor.GetDataMysql(Termino.ToString()) + "' group by tipodocumento.financeiro";
            try
            {
                dt = (DataTable)Motor.Conexao.Select(Query);

            }
            catch (Exception ex)
            {
            }
            return dt;
        }

        /// <summary>
        /// Lists every shift with the owning user's name, highest code first. Unlike the other
        /// queries, a failure is shown to the user in a message box before an empty table is
        /// returned.
        /// </summary>
        public static DataTable MostrarCaixas()
        {
            DataTable Resposta = new DataTable();
            try
            {
                string Query = "select turnovendedor.codigo, turnovendedor.numerovenda, turnovendedor.abertura, turnovendedor.fecho, turnovendedor.estado, turnovendedor.Informado, turnovendedor.Saldo, turnovendedor.Quebra, usuarios.nome,turnovendedor.observacao, turnovendedor.Excesso from turnovendedor";
                Query += " join usuarios on usuarios.codigo = turnovendedor.codusuario order by codigo desc";
                Resposta = (DataTable)Motor.Conexao.Select(Query);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao carregar os caixas " + ex);
            }

            return Resposta;
        }

        /// <summary>
        /// Builds the next closing number from the literal prefix, a separator, the current year, a
        /// slash and one more than the count of shifts already closed this year. Any failure
        /// returns an empty string, which FechodeCaixa then stores in Numero; GetCampos leaves an
        /// empty Numero out of the update.
        /// </summary>
        public static string NumeroOrdemDocumento()
        {
            try
            {
                int Ano = Motor.getDataActual().Year;
                string Query = "select count(*) from turnovendedor where estado like 'FECHADO' and Ano=" + Ano.ToString();
                int Nr = NPSolucoes.Conversor.GetNumero(((DataTable)Motor.Conexao.Select(Query)).Rows[0][0]) + 1;

                return "Trunfo" + "|" + Ano.ToString() + "/" + Nr.ToString();
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Returns the summary row of one shift with the user's name. An unknown code or a failed
        /// query gives an empty table.
        /// </summary>
        public static DataTable ResumoTurno(int CodCaixa)
        {
            DataTable dt = new DataTable();
            try
            {
                string Query = "select numerovenda, abertura,fecho, informado, saldo, quebra, excesso,  usuarios.nome, turnovendedor.observacao from turnovendedor";
                Query += " join usuarios on usuarios.codigo = turnovendedor.codusuario where turnovendedor.codigo = " + CodCaixa.ToString();
                dt = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {
            }

            return dt;
        }
    }
}
