/*
 * Maps one row of the table in Tabela to an object holding amount, fine, discount, total, month,
 * year, due date and status, linked to an enrolment and a document, and offers static queries for
 * unpaid and paid rows. Get reads the row keyed by Codigo. Writes send only the columns that
 * GetCampos and GetValores select, paired by position. A second group of static methods, driven by
 * Importar, creates a service product. These methods share the static CodigoProduto: Importar sets
 * it, and GravarStock, GravarUnidade and Entrada then read it, so they must run in that order
 * after the product exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using NPSolucoes;

namespace SyneVo
{
    public class PropinasCentral
    {
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodMatricula = NPSolucoes.Constante.Campo.CodMatriculaEscolar;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string Datavencimento = NPSolucoes.Constante.Campo.DataVencimento;
            public static string Status = NPSolucoes.Constante.Campo.status;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Valor = NPSolucoes.Constante.Campo.Valor;
            public static string Multa = NPSolucoes.Constante.Campo.Multa;
            public static string TemMulta = NPSolucoes.Constante.Campo.TemMulta;
            public static string Mes = NPSolucoes.Constante.Campo.Mes;
            public static string Ano = NPSolucoes.Constante.Campo.Ano;
            public static string Total = NPSolucoes.Constante.Campo.Total;
            public static string Desconto = NPSolucoes.Constante.Campo.Desconto;
            public static string Migrado = NPSolucoes.Constante.Campo.Migrado;
        }

        /// <summary>
        /// Key of the product handled by the current Importar call. It is static, so it is shared
        /// by all callers and overwritten on each import; the helper methods below read it instead
        /// of taking a parameter.
        /// </summary>
        public static int CodigoProduto = 0;

        public int Codigo { get; set; }
        public DateTime dataVencimento { get; set; }
        public string Descricao { get; set; }
        public double Valor { get; set; }
        public double Multa { get; set; }
        public double Desconto { get; set; }
        public double Total { get; set; }
        public int TemMulta { get; set; }
        public int Mes { get; set; }
        public int Ano { get; set; }
        public int Status { get; set; }
        public int Migrado { get; set; }
        public static string Tabela = NPSolucoes.Constante.Tabela.Propinas;
        public MatriculasCentral Matriculas = new MatriculasCentral();
        public DocumentoCentral Documento = new DocumentoCentral();

        public PropinasCentral()
        {

        }

        public PropinasCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads the row keyed by Codigo into this instance. A zero key, no row or an exception
        /// returns a new empty instance instead, while negative keys are still queried.
        /// </summary>
        public PropinasCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new PropinasCentral();

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Tab.Rows.Count <= 0)
                    return new PropinasCentral();

                Matriculas.Codigo = Conversor.GetNumero(Tab.Rows[0][Campos.CodMatricula].ToString());
                Documento.Codigo = Conversor.GetNumero(Tab.Rows[0][Campos.CodDocumento].ToString());
                dataVencimento = Conversor.GetDateTime(Tab.Rows[0][Campos.Datavencimento]);
                Status = Conversor.GetNumero(Tab.Rows[0][Campos.Status]);
                Descricao = Tab.Rows[0][Campos.Descricao].ToString();
                Valor = Conversor.GetDouble(Tab.Rows[0][Campos.Valor]);
                Multa = Conversor.GetDouble(Tab.Rows[0][Campos.Multa]);
                TemMulta = Conversor.GetNumero(Tab.Rows[0][Campos.TemMulta]);
                Mes = Conversor.GetNumero(Tab.Rows[0][Campos.Mes]);
                Ano = Conversor.GetNumero(Tab.Rows[0][Campos.Ano]);
                Total = Conversor.GetDouble(Tab.Rows[0][Campos.Total]);
                Desconto = Conversor.GetDouble(Tab.Rows[0][Campos.Desconto]);
                Migrado = Conversor.GetNumero(Tab.Rows[0][Campos.Migrado]);


                // Until here only the link codes are set; Documento and Matriculas load their own
                // rows, with the same ciclos, only when ciclos is positive.
                if (ciclos <= 0)
                    return this;

                Documento.Get(ciclos);
                Matriculas.Get(ciclos);

                return this;
            }
            catch (Exception e) { 
                return new PropinasCentral(); 
            }
        }

        /// <summary>
        /// Chooses the columns to write and must keep the same conditions and order as GetValores.
        /// Links, Ano and Mes are sent only when positive. The amounts, TemMulta, Status and
        /// Migrado are sent when zero or above, the due date only when set, and Descricao only when
        /// it has non-blank text. Example: Matriculas 10, Documento 0, Ano 0, Mes 3, all amounts 0,
        /// no date, Descricao "X", Status 0 and Migrado 0 give CodMatricula, Mes, TemMulta, Multa,
        /// Desconto, Total, Valor, Descricao, Status, Migrado.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (Matriculas.Codigo > 0)
                    Campos.Add(PropinasCentral.Campos.CodMatricula);

                if (Documento.Codigo > 0)
                    Campos.Add(PropinasCentral.Campos.CodDocumento);

                if (Ano > 0)
                    Campos.Add(PropinasCentral.Campos.Ano);

                if (Mes > 0)
                    Campos.Add(PropinasCentral.Campos.Mes);

                if (TemMulta >= 0)
                    Campos.Add(PropinasCentral.Campos.TemMulta);

                if (Multa >= 0)
                    Campos.Add(PropinasCentral.Campos.Multa);

                if (Desconto >= 0)
                    Campos.Add(PropinasCentral.Campos.Desconto);

                if (Total >= 0)
                    Campos.Add(PropinasCentral.Campos.Total);

                if (Valor >= 0)
                    Campos.Add(PropinasCentral.Campos.Valor);

                // A DateTime left at the type's default leaves the due-date column out.
                if (dataVencimento != default(DateTime))
                    Campos.Add(PropinasCentral.Campos.Datavencimento);

                if (!string.IsNullOrWhiteSpace(Descricao))
                    Campos.Add(PropinasCentral.Campos.Descricao);

                // -0 is plain 0 for an int, so Status is written whenever it is not negative.
                if (Status >= -0)
                    Campos.Add(PropinasCentral.Campos.Status);

               if (Migrado >= 0)
                    Campos.Add(PropinasCentral.Campos.Migrado);
            }
            catch (Exception e) { }
            return Campos;
        }

        /// <summary>
        /// Values in the same order as GetCampos; for its example they are 10, 3, 0, 0, 0, 0, 0,
        /// "X", 0, 0.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (Matriculas.Codigo > 0)
                    Valores.Add(Matriculas.Codigo);

                if (Documento.Codigo > 0)
                    Valores.Add(Documento.Codigo);

                if (Ano > 0)
                    Valores.Add(Ano);

                if (Mes > 0)
                    Valores.Add(Mes);

                if (TemMulta >= 0)
                     Valores.Add(TemMulta);

                if (Multa >= 0)
                    Valores.Add(Multa);

                if (Desconto >= 0)
                    Valores.Add(Desconto);

                if (Total >= 0)
                    Valores.Add(Total);

                if (Valor >= 0)
                    Valores.Add(Valor);

                if (dataVencimento != default(DateTime))
                    Valores.Add(dataVencimento);

                if (!string.IsNullOrWhiteSpace(Descricao))
                    Valores.Add(Descricao);

                if (Status >= -0)
                    Valores.Add(Status);

                if (Migrado >= 0)
                    Valores.Add(Migrado);
            }
            catch (Exception e) { }
            return Valores;
        }

        /// <summary>
        /// Returns true when Insert reports success; an instance that already has a key is updated
        /// instead.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            if (Codigo > 0)
                return Actualizar();

            // New rows always get Migrado 0, whatever was set before, while Actualizar writes back
            // the current Migrado.
            Migrado = 0;

            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());             
            }
            catch (Exception e) { return Resultado; }
            return Resultado;
        }

        /// <summary>
        /// Writes the chosen columns to the row keyed by Codigo and returns Update's result, or
        /// false on an exception.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                    Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception e) { return false; }
            return Resultado;
        }

        /// <summary>
        /// Busca uma Propina a partir da matrícula, limite é o número de propinas que deseja
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable BuscarPropinaPorPagar(int CodMatricula, int limite)
        {
            DataTable Tab = new DataTable();
            try
            {
                // Only status-0 rows are selected. The default form puts LIMIT at the end, and on
                // SQL Server the statement is rebuilt with TOP(n). Neither form has an ORDER BY,
                // so which rows fall within the limit is left to the database.
                string Sql = "select codigo, descricao, Valor, Multa, Desconto, Total from propinas where status=0 and codmatriculaescolar=" + CodMatricula + " limit " + limite;

                if (NPSolucoesSGBD.Definicoes.SGBD == Constante.SGBD.SQlServer)
                    Sql = "select top(" + limite + ") codigo, descricao, Valor, Multa, Desconto, Total from propinas where status=0 and codmatriculaescolar=" + CodMatricula;

                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }catch (Exception e) { }
            return Tab;
        }

        /// <summary>
        /// Returns status-0 rows of an enrolment whose due date is on or before dtInicio.
        /// </summary>
        public static DataTable BuscarPropinaPorPagar(int CodMatricula, object dtInicio)
        {
            DataTable Tab = new DataTable();
            try
            {
                // dtInicio is turned into text with quotes doubled and cast to DATE in SQL. MySQL
                // takes convert(value, DATE), while the other branch uses the convert(DATE, value)
                // order, so the text must be a date form the database accepts.
                string Data = Convert.ToString(dtInicio).Replace("'", "''");
                string Sql = "";
                if (NPSolucoesSGBD.Definicoes.SGBD == Constante.SGBD.MySQL)
                    Sql = string.Format(@"  select codigo, descricao, Valor, Multa, Desconto, Total
                                 from propinas where status=0 and codmatriculaescolar={0} and 
                                 (Propinas.DataVencimento <= convert('{1}', DATE))", CodMatricula, Data);
                else
                    Sql = string.Format(@"  select codigo, descricao, Valor, Multa, Desconto, Total
                                 from propinas where status=0 and codmatriculaescolar={0} and 
                                 (Propinas.DataVencimento <= convert(DATE, '{1}'))", CodMatricula, Data);

                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }catch (Exception e) { }
            return Tab;
        }

        /// <summary>
        /// Returns every status-0 row of the enrolment, with no limit or date filter.
        /// </summary>
        public static DataTable BuscarPropinaPorPagar(int CodMatricula)
        {
            DataTable Tab = new DataTable();
            try
            {
                string Sql = string.Format(@"  select codigo, descricao, Valor, Multa, Desconto, Total
                                 from propinas where status=0 and codmatriculaescolar={0}", CodMatricula);
                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception e) { }
            return Tab;
        }

        /// <summary>
        /// Returns status-1 rows for a student across the enrolments in the given year, reached
        /// through each enrolment's Turmas row; errors give an empty table.
        /// </summary>
        public static DataTable BuscarPropinaPagas(int CodAluno, int codAno)
        {
            DataTable Tab = new DataTable();
            try
            {
                string Sql = string.Format(@"  select propinas.codigo, propinas.descricao, Valor, Multa, Desconto, Total
                                    from propinas 
                                    join matriculaescolar on  matriculaescolar.Codigo = propinas.codmatriculaescolar
									join Turmas on Turmas.Codigo = MatriculaEscolar.CodTurma
                                    where propinas.status=1 and matriculaescolar.CodAluno={0} and CodAnoLectivo={1}
                                    ", CodAluno, codAno);
                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }catch (Exception e) { }
            return Tab;
        }

        /// <summary>
        /// Busca as propinas que foram pagas
        /// </summary>
        public static DataTable BuscarPropina(int CodMatricula)
        {
            DataTable Tab = new DataTable();
            try
            {
                // The value passed as CodMatricula is compared with CodDocumento, so this returns
                // the status-1 rows attached to that document. On MySQL, if() turns a zero or NULL
                // fine or discount into 0. On SQL Server, COALESCE over CONVERT returns the two
                // columns as text of up to 10 characters, with '0.00' and '0,00' when NULL.
                string Sql = "select codigo, descricao, Valor, if((Multa=0 or Multa is Null), 0, Multa) as Multa, \r\n                                " +
                                "if((Desconto=0 or Desconto is Null), 0, Desconto) as Desconto, Total from propinas where status=1 and CodDocumento=" + CodMatricula + "";

                if (NPSolucoesSGBD.Definicoes.SGBD == Constante.SGBD.SQlServer)
                    Sql = "select codigo, descricao, Valor, COALESCE(CONVERT(VARCHAR(10), Multa, 2), '0.00') as Multa, COALESCE(CONVERT(VARCHAR(10), Desconto, 2), '0,00') as Desconto, Total from propinas where status=1 and CodDocumento=" + CodMatricula + "";

                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }catch (Exception e) { }
            return Tab;
        }

        /// <summary>
        /// Metodo que devolve a descricao da propina para a nota de credito
        /// </summary>
        public static DataTable BuscarPropinaNotaCredito(int CodDocumento)
        {
            DataTable Tab = new DataTable();
            try
            {
                // Valor is returned under the name preco. There is no status filter, so every row
                // linked to the document is listed.
                string Sql = "select codigo, descricao, Multa, Valor as preco, desconto, total  from propinas ";
                Sql = Sql + " where coddocumento = " + CodDocumento + "";
                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }catch (Exception e) { }
            return Tab;
        }

       /// <summary>
       /// Busca todas as propinas que nao foram pagas do curso
       /// </summary>
        public static List<int> BuscarPropinaPorCursoPorPagar(int codigo)
        {
            // Collects status-0 keys for every enrolment whose Turmas row points at the given
            // course-class key. Rows whose description starts with MATRÍCULA or CONFIRMAÇÃO are
            // left out. An error returns whatever keys were gathered before it.
            List<int> Lista = new List<int>();
            try
            {
                string Sql = string.Format(@"select Propinas.Codigo from Propinas 
                                join MatriculaEscolar ON MatriculaEscolar.Codigo = Propinas.CodMatriculaEscolar
                                join Turmas on Turmas.Codigo = MatriculaEscolar.CodTurma
                                where Turmas.CodCursoClasse = {0} and Propinas.status=0  and (not (Propinas.Descricao like 'MATRÍCULA%') and not (Propinas.Descricao like 'CONFIRMAÇÃO%'));", codigo);
                DataTable Tab = (DataTable)Motor.Conexao.Select(Sql);

                for(int i=0; i < Tab.Rows.Count; i++)
                    Lista.Add(Conversor.GetNumero(Tab.Rows[i][0]));
            }
            catch { }
            return Lista;
        }

        /// <summary>
        /// Creates a service product for a description when none exists. The family is looked up by
        /// its description and saved through Inserir. Only when the product lookup returns 0 are
        /// the product, its stock record, its unit price and an empty stock entry created, in that
        /// order, each step reading CodigoProduto. An error stops the sequence with no report.
        /// </summary>
        public static void Importar(string Descricao, string Familia, double Preco, double PrecoVenda)
        {
            try
            {
                // Cleared first so a failed lookup does not leave the previous import's product
                // key for the helpers.
                CodigoProduto = 0;
                FamiliaCentral Fam = new FamiliaCentral(Motor.BuscarCodigoPelaDescricao(FamiliaCentral.Tabela, Familia)).Get();
                Fam.Descricao = Familia;
                Fam.Inserir();


                ProdutoCentral Prod = new ProdutoCentral();
                Prod.Codigo = Motor.BuscarCodigoPelaDescricao(ProdutoCentral.Tabela, Descricao);
                Prod.Descricao = Descricao.ToUpper();
                Prod.Taxa.Codigo = 1;
                // The family code is looked up again after Fam.Inserir, so a family created just
                // above is found.
                Prod.familia.Codigo = Motor.BuscarCodigoPelaDescricao(FamiliaCentral.Tabela, Familia);
                Prod.Servico = 1;
                Prod.Barra = "";
                Prod.ServicoTecnico = 0;
                Prod.Lote = 0;
                Prod.Serie = 0;
                Prod.Balanca = 0;
                Prod.Dimensao = 0;
                Prod.Orcamento = 0;
                Prod.Internacional = "";
                Prod.ServicoVariavel = 0;
                Prod.TaxaFormacao = 0;
                Prod.Revendedor = 0;
                Prod.Kit = 0;
                Prod.Interno = 0;
                Prod.Tarifa = 1;
                Prod.CodIsencaoIva = 1;
                // A product already found under Descricao keeps its key and nothing else is
                // created, so its stock and prices are left as they are.
                CodigoProduto = Prod.Codigo;
                if (CodigoProduto == 0)
                {
                    // Inserir's return is taken as the new key. GravarStock and GravarUnidade need
                    // it, and Entrada needs both of the records they create.
                    CodigoProduto = Prod.Inserir();
                    GravarStock();
                    GravarUnidade(Preco, PrecoVenda);
                    Entrada(Descricao.ToUpper());
                }
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Records a stock entry of zero quantity and cost for CodigoProduto. It uses the product's
        /// UNIDADE unit, loaded with Get(1) for its abbreviation and quantity, and the stock row in
        /// the default warehouse, so GravarUnidade and GravarStock must have run for the same
        /// product.
        /// </summary>
        public static void Entrada(string Descricao)
        {
            try
            {
                ProdutoUnidadeCentral ProdUni = new ProdutoUnidadeCentral(ProdutoUnidadeCentral.GetByProdutoUnidade(CodigoProduto, Motor.BuscarCodigoPelaDescricao(UnidadeCentral.Tabela, "UNIDADE"))).Get(1);

                StockEntradaCentral Entradas = new StockEntradaCentral()
                {
                    Codigo = 0,
                    ProdutoUnidade = { Codigo = ProdUni.Codigo },
                    Stock = { Codigo = StockCentral.GetByProdutoArmazem(CodigoProduto, ArmazemCentral.GetArmazemPadrao()) },
                    Custo = 0,
                    Qtdade = 0,
                    Descricao = Descricao,
                    Total = 0,
                    Abreviatura = ProdUni.Unidade.Abreviatura,
                    QtdadeUnidade = ProdUni.Qtdade,
                    Actual = 0,
                };
                Entradas.Inserir();
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Creates the product's UNIDADE unit with quantity 1 and the given cost and sale prices.
        /// </summary>
        private static void GravarUnidade(double preco, double PrecoVenda)
        {
            try
            {
                ProdutoUnidadeCentral ProUni = new ProdutoUnidadeCentral()
                {
                    Produto = { Codigo = CodigoProduto },
                    Unidade = { Codigo = Motor.BuscarCodigoPelaDescricao(UnidadeCentral.Tabela, "UNIDADE") },
                    Qtdade = 1,
                    Preco = preco,
                    PrecoVenda = PrecoVenda
                };
                ProUni.Inserir();
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Creates the stock record linking CodigoProduto to the default warehouse.
        /// </summary>
        private static void GravarStock()
        {
            try
            {
                StockCentral stock = new StockCentral()
                {
                    Armazem = { Codigo = ArmazemCentral.GetArmazemPadrao() },
                    Produto = { Codigo = CodigoProduto }
                };
                stock.Inserir();
            }
            catch (Exception e) { }
        }
    }
}
