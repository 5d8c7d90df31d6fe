/*
 * Reads and writes one row of the products table and runs stock, barcode and questionnaire queries
 * about products. Get fills the instance from the row whose key is Codigo. GetCampos and
 * GetValores build parallel column and value lists, which Inserir (or Actualizar once Codigo is
 * set) pass to Motor.Conexao. The static helpers build SQL by string concatenation, with TextoSql
 * escaping the text inputs. GerarBarra makes a 13-digit code, saves its EAN-13 image through
 * ProdutoBarraCentral and then writes the digits into Barra. Most methods catch every exception
 * and return an empty object, empty table, zero or false.
 */
using BarcodeLib;
using NPSolucoes;
using NPSolucoes.Constante;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace SyneVo
{
    public class ProdutoCentral
    {
        /// <summary>
        /// Table name shared by Get, Inserir, Actualizar and GerarBarra; it is a mutable static, so
        /// changing it redirects every instance.
        /// </summary>
        public static string Tabela = Constante.Tabela.Produtos;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Servico { get; set; }
        public int ServicoTecnico { get; set; }
        public string Barra { get; set; }
        public Image Foto { get; set; }
        public int CodIsencaoIva { get; set; }
        public int Lote { get; set; }
        public int Serie { get; set; }
        public int Balanca { get; set; }
        public int Orcamento { get; set; }
        public int Dimensao { get; set; }
        public int ServicoVariavel { get; set; }
        public int TaxaFormacao { get; set; }
        public int Revendedor { get; set; }
        public int Interno { get; set; }
        public int Cozinha { get; set; }
        public int Kit { get; set; }
        public string Internacional { get; set; }
        public int Tarifa { get; set; }


        /// <summary>
        /// Both are created up front so Get, GetCampos and GetValores can read and set their Codigo
        /// without null checks; their other fields are loaded only by Get with ciclos above zero.
        /// </summary>
        public FamiliaCentral familia = new FamiliaCentral();
        public TaxaImpostoCentral Taxa = new TaxaImpostoCentral();
        /// <summary>
        /// Column names used both when reading the row in Get and when building the insert/update
        /// lists. Custo and Codigo are listed but never written by GetCampos; Codigo only appears
        /// in lookups.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Barra = Constante.Campo.Barra;
            public static string Custo = Constante.Campo.Custo;
            public static string CodTaxa = Constante.Campo.CodTaxa;
            public static string CodFamilia = Constante.Campo.CodFamilia;
            public static string Servico = Constante.Campo.Servico;
            public static string ServicoTecnico = Constante.Campo.ServicoTecnico;
            public static string Foto = Constante.Campo.Foto;
            public static string CodIsencaoIva = Constante.Campo.CodIsencaoIva;
            public static string Lote = Constante.Campo.Lote;
            public static string Serie = Constante.Campo.Serie;
            public static string Balanca = Constante.Campo.Balanca;
            public static string Dimensao = Constante.Campo.Dimensao;
            public static string Orcamento = Constante.Campo.Orcamento;
            public static string ServicoVariavel = Constante.Campo.ServicoVariavel;
            public static string TaxaFormacao = Constante.Campo.TaxaFormacao;
            public static string Revendedor = Constante.Campo.Revendedor;
            public static string Internacional = Constante.Campo.Internacional;
            public static string Interno = Constante.Campo.Interno;
            public static string Cozinha = Constante.Campo.Cozinha;
            public static string Kit = Constante.Campo.Kit;
            public static string Tarifa = Constante.Campo.Tarifa;
        }
        public ProdutoCentral()
        {

        }
        /// <summary>
        /// Only sets the key from any value Conversor.GetNumero accepts, such as a DataRow cell;
        /// call Get to load the rest.
        /// </summary>
        public ProdutoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Doubles single quotes, and on MySQL backslashes too, so the text can sit inside a quoted SQL literal; null becomes an
        /// empty string so the callers still build a valid query.
        /// </summary>
        private static string TextoSql(string valor)
        {
            valor = valor ?? "";
            if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                valor = valor.Replace("\\", "\\\\");
            return valor.Replace("'", "''");
        }
        /// <summary>
        /// Loads this instance in place and returns it, but Codigo 0, no matching row or any
        /// exception return a new empty ProdutoCentral instead. Callers must therefore use the
        /// returned object. After an exception, this instance may be left partly filled. ciclos
        /// sets how deep related objects load: 0 or less keeps only the tax and family codes, and
        /// more also calls their Get.
        /// </summary>
        public ProdutoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new ProdutoCentral();
                // Only the first row is read; the criterion is "Codigo =" followed by the number.
                DataTable Dt_Produto = Motor.BuscarTabela_com_Criterio(ProdutoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo);
                if (Dt_Produto.Rows.Count <= 0)
                    return new ProdutoCentral();
                else
                {

                    this.Descricao = Dt_Produto.Rows[0][ProdutoCentral.Campos.Descricao].ToString();
                    this.Barra = Dt_Produto.Rows[0][ProdutoCentral.Campos.Barra].ToString();
                    this.Internacional = Dt_Produto.Rows[0][ProdutoCentral.Campos.Internacional].ToString();
                    // Only the related codes are set here; Taxa and familia stay otherwise empty
                    // unless ciclos is above zero.
                    this.Taxa.Codigo = NPSolucoes.Conversor.GetNumero( Dt_Produto.Rows[0][ProdutoCentral.Campos.CodTaxa]);
                    this.familia.Codigo = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.CodFamilia]);
                    this.Servico = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Servico]);
                    this.ServicoTecnico = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.ServicoTecnico]);
                    // The stored bytes become an Image through Conversor.ImageFromBytes;
                    // GetValores later adds this Image object when it is not null.
                    this.Foto = NPSolucoes.Conversor.ImageFromBytes(Dt_Produto.Rows[0][ProdutoCentral.Campos.Foto]);
                    this.CodIsencaoIva = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.CodIsencaoIva]);
                    this.Lote = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Lote]);
                    this.Serie = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Serie]);
                    this.Balanca = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Balanca]);
                    this.Orcamento = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Orcamento]);
                    this.Dimensao = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Dimensao]);
                    this.ServicoVariavel = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.ServicoVariavel]);
                    this.TaxaFormacao = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.TaxaFormacao]);
                    this.Revendedor = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Revendedor]);
                    this.Interno = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Interno]);
                    this.Cozinha = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Cozinha]);
                    this.Kit = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Kit]);
                    this.Tarifa = NPSolucoes.Conversor.GetNumero(Dt_Produto.Rows[0][ProdutoCentral.Campos.Tarifa]);

                    if (ciclos <= 0)
                        return this;
                    else
                    {
                        // Taxa.Get receives the same ciclos unchanged, while familia.Get takes no
                        // depth.
                        this.Taxa.Get(ciclos);
                        this.familia.Get();
                    }
                }

                return this;
            }
            catch (Exception)
            {
                return new ProdutoCentral();
            }


        }
        /// <summary>
        /// Lists the output lines of a document whose tarifa is 0 and fills three computed columns
        /// per row. If an error occurs partway, the rows reached so far keep their values and the
        /// table is still returned.
        /// </summary>
        public static DataTable MostraProdutoDocumento(int CodDocumento)
        {
            DataTable Dt_Dados = new DataTable();

            try
            {
                // The three '' columns are placeholders so the table already has descontoTotal,
                // ImpostoTotal and Retencao slots for the loop to fill.
                string strSql = "select Descricao, qtdade, Abreviatura,Internacional, preco, taxa, TaxaFormacao, desconto, Observacao as Isencao,retencao as rent, Total, Servico,'' as descontoTotal, '' as ImpostoTotal, '' as Retencao from stocksaida";

                strSql += " where coddocumento =" + CodDocumento + " and tarifa=0";

                Dt_Dados = (DataTable)Motor.Conexao.Select(strSql);

                // The columns are made writable first so the loop below can assign into the
                // placeholder columns.
                foreach (DataColumn item in Dt_Dados.Columns)
                {
                    item.ReadOnly = false;
                }
                for (int i = 0; i < Dt_Dados.Rows.Count; i++)
                {
                    double preco = Conversor.GetDouble(Dt_Dados.Rows[i]["preco"]);
                    double qtdade = Conversor.GetDouble(Dt_Dados.Rows[i]["qtdade"]);
                    double desconto = Conversor.GetDouble(Dt_Dados.Rows[i]["desconto"]);
                    double taxa = Conversor.GetDouble(Dt_Dados.Rows[i]["taxa"]);
                    double taxaFormacao = Conversor.GetDouble(Dt_Dados.Rows[i]["TaxaFormacao"]);
                    double retencao = Conversor.GetDouble(Dt_Dados.Rows[i]["rent"]);
                    // Both rates apply to the discounted line amount. Example: preco 100, desconto
                    // 10, qtdade 2, taxa 14, TaxaFormacao 0 give (90 * 2 * 14) / 100 = 25.2.
                    double impostoTotal = ((preco - ((preco * desconto) / 100)) * qtdade * taxa) / 100 + ((preco - ((preco * desconto) / 100)) * qtdade * taxaFormacao) / 100;
                    // Discount is taken on the gross amount: 100 * 2 * 10 / 100 = 20 for the
                    // example above.
                    double descontoTotal = ((preco * qtdade) * desconto) / 100;
                    // This is the total for the whole document, not for the line, so every row
                    // gets the same value and the call repeats once per row.
                    double retTotal = DocumentoCentral.GetTotalRetencao(CodDocumento);
                    Dt_Dados.Rows[i]["ImpostoTotal"] = impostoTotal;
                    Dt_Dados.Rows[i]["descontoTotal"] = descontoTotal;
                    Dt_Dados.Rows[i]["Retencao"] = retTotal;
                }

            }
            catch (Exception)
            { }

            return Dt_Dados;
        }
        /// <summary>
        /// Returns true when the barcode in Barra already belongs to another product; empty Barra
        /// or any error gives false. When editing (Codigo &gt; 0), only the first matching row is
        /// compared with this product. When adding (Codigo 0), any match counts as a duplicate.
        /// </summary>
        public bool VerificarCodigoBarra()
        {
            //Este metodo tem ver com os casos de edição do produto e adição
            if (String.IsNullOrEmpty(this.Barra))
                return false;
            else
            {
                try
                {
                    string sqlB = "select * from Produtos where Barra like '" + TextoSql(this.Barra) + "'";
                    DataTable sDatB = (DataTable)Motor.Conexao.Select(sqlB);
                    if (sDatB.Rows.Count == 0)
                        return false;
                    else
                    {
                        if (this.Codigo > 0)
                        {
                            if (Conversor.GetNumero(sDatB.Rows[0][ProdutoCentral.Campos.Codigo].ToString()) == this.Codigo)
                                return false;
                            else return true;
                        }
                        else return true;

                    }
                }
                catch (Exception)
                {
                    return false;
                }
               


            }
        }
        /// <summary>
        /// Lists the input lines of a document. The Taxa column is the tax amount on one purchase
        /// price, for example Taxa 14 and PrecoCompra 50 give 7. Errors give an empty table.
        /// </summary>
        public static DataTable MostraProdutoEntradas(int CodDocumento)
        {
            DataTable Dt_Dados = new DataTable();

            try
            {
                string strSql = "select Descricao, qtdade, Abreviatura, Custo, Total, PrecoCompra as Preco, ((Taxa * PrecoCompra)/100) as Taxa from stockentrada where coddocumento=" + CodDocumento;

                Dt_Dados = (DataTable)Motor.Conexao.Select(strSql);

            }
            catch (Exception)
            { }

            return Dt_Dados;
        }
        /// <summary>
        /// Returns code and description of products flagged Servico=1 whose description contains
        /// txt; an empty or null txt becomes '%%' and matches every non-null description.
        /// </summary>
        public static DataTable BuscarServicos(string txt)
        {
            DataTable Dt_Dados = new DataTable();

            try
            {
                string strSql = "SELECT codigo,descricao FROM produtos where Servico=1 and Descricao like'%" + TextoSql(txt) + "%'";

                Dt_Dados = (DataTable)Motor.Conexao.Select(strSql);

            }
            catch (Exception)
            { }

            return Dt_Dados;
        }
        /// <summary>
        /// Same search as BuscarServicos but over products flagged ServicoTecnico=1.
        /// </summary>
        public static DataTable BuscarServicosTecnicos(string txt)
        {
            DataTable Dt_Dados = new DataTable();

            try
            {
                string strSql = "SELECT codigo,descricao FROM produtos where ServicoTecnico=1 and Descricao like'%" + TextoSql(txt) + "%'";

                Dt_Dados = (DataTable)Motor.Conexao.Select(strSql);

            }
            catch (Exception)
            { }

            return Dt_Dados;
        }
        /// <summary>
        /// Column list whose order must match GetValores index by index, since the two lists are
        /// paired by position; changing a condition in one without the other shifts values into the
        /// wrong columns. Barra and Internacional are always written, Descricao only when not
        /// empty, tax and family only when their code is above 0, and Foto only when set. The int
        /// flags are written when they are 0 or more, so an unset flag is written as its default 0.
        /// Codigo is never in the list; Update gets it separately.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (!String.IsNullOrEmpty(this.Descricao))
                    Campos.Add(ProdutoCentral.Campos.Descricao);
                Campos.Add(ProdutoCentral.Campos.Barra);
                Campos.Add(ProdutoCentral.Campos.Internacional);
                if (Taxa.Codigo > 0)
                    Campos.Add(ProdutoCentral.Campos.CodTaxa);
                if (familia.Codigo > 0)
                    Campos.Add(ProdutoCentral.Campos.CodFamilia);
                if (Servico >= 0)
                    Campos.Add(ProdutoCentral.Campos.Servico);
                if (ServicoTecnico >= 0)
                    Campos.Add(ProdutoCentral.Campos.ServicoTecnico);
                if (Foto != null)
                    Campos.Add(ProdutoCentral.Campos.Foto);
                if (CodIsencaoIva >= 0)
                    Campos.Add(ProdutoCentral.Campos.CodIsencaoIva);
                if (Lote >= 0)
                    Campos.Add(ProdutoCentral.Campos.Lote);
                if (Serie >= 0)
                    Campos.Add(ProdutoCentral.Campos.Serie);
                if (Balanca >= 0)
                    Campos.Add(ProdutoCentral.Campos.Balanca);
                if (Dimensao >= 0)
                    Campos.Add(ProdutoCentral.Campos.Dimensao);
                if (Orcamento >= 0)
                    Campos.Add(ProdutoCentral.Campos.Orcamento);
                if (ServicoVariavel >= 0)
                    Campos.Add(ProdutoCentral.Campos.ServicoVariavel);
                if (TaxaFormacao >= 0)
                    Campos.Add(ProdutoCentral.Campos.TaxaFormacao);
                if (Revendedor >= 0)
                    Campos.Add(ProdutoCentral.Campos.Revendedor);
                if (Interno >= 0)
                    Campos.Add(ProdutoCentral.Campos.Interno);
                if (Cozinha >= 0)
                    Campos.Add(ProdutoCentral.Campos.Cozinha);
                if (Kit >= 0)
                    Campos.Add(ProdutoCentral.Campos.Kit);
                if (Tarifa >= 0)
                    Campos.Add(ProdutoCentral.Campos.Tarifa);

            }
            catch (Exception)
            { }
            return Campos;
        }
        /// <summary>
        /// Values in exactly the order and under exactly the conditions of GetCampos.
        /// </summary>
        List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(this.Descricao))
                    Valores.Add(this.Descricao);
                Valores.Add(this.Barra);
                Valores.Add(this.Internacional);
                if (Taxa.Codigo > 0)
                    Valores.Add(this.Taxa.Codigo);
                if (familia.Codigo > 0)
                    Valores.Add(this.familia.Codigo);
                if (Servico >= 0)
                    Valores.Add(this.Servico);
                if (ServicoTecnico >= 0)
                    Valores.Add(this.ServicoTecnico);
                if (Foto != null)
                    Valores.Add(this.Foto);
                if (CodIsencaoIva >= 0)
                    Valores.Add(this.CodIsencaoIva);
                if (Lote >= 0)
                    Valores.Add(this.Lote);
                if (Serie >= 0)
                    Valores.Add(this.Serie);
                if (Balanca >= 0)
                    Valores.Add(this.Balanca);
                if (Dimensao >= 0)
                    Valores.Add(this.Dimensao);
                if (Orcamento >= 0)
                    Valores.Add(this.Orcamento);
                if (ServicoVariavel >= 0)
                    Valores.Add(this.ServicoVariavel);
                if (TaxaFormacao >= 0)
                    Valores.Add(this.TaxaFormacao);
                if (Revendedor >= 0)
                    Valores.Add(this.Revendedor);
                if (Interno >= 0)
                    Valores.Add(this.Interno);
                if (Cozinha >= 0)
                    Valores.Add(this.Cozinha);
                if (Kit >= 0)
                    Valores.Add(this.Kit);
                if (Tarifa >= 0)
                    Valores.Add(this.Tarifa);
            }
            catch (Exception)
            { }
            return Valores;

        }
        /// <summary>
        /// Returns true only when the barcode image row is saved and the product's Barra holds the
        /// 13 digits the label encodes; encoding, insert or update errors give false.
        /// </summary>
        public static bool GerarBarra(int CodProduto)
        {
            bool rs = false;
            try
            {


                // CodBarraFactura gives 8 random digits plus the code padded to 4 digits, so a
                // code below 10000 yields 12 data digits.
                string Barra = CodBarraFactura(CodProduto.ToString());
                // Check digit: digits at even index weigh 1 and at odd index 3, and the outer % 10
                // turns a result of 10 into 0. Example: 123456789012 sums to 92, (10 - 2) % 10 =
                // 8, so the code becomes 1234567890128.
                Barra += (10 - Barra.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum() % 10) % 10;
                //Variáveis para fazer a impressao da Barra
                Barcode bCode = new Barcode();

                // EAN-13 takes the 12 data digits and the check digit added above. A product
                // code of 10000 or more gives a longer string, and the resulting exception makes
                // this method return false.
                Image imageBarra = bCode.Encode(TYPE.EAN13, Barra);


                // The image row must be inserted first; if Inserir fails, Barra is left unchanged
                // and false is returned.
                ProdutoBarraCentral stocka = new ProdutoBarraCentral();
                stocka.Produto.Codigo = CodProduto;
                stocka.Foto = imageBarra;

                if (stocka.Inserir())
                {
                    // The result of the update of Barra is returned as is; rs is reached only when
                    // the insert fails or an exception is caught.
                    return Motor.Conexao.Update(ProdutoCentral.Tabela, new List<string> { ProdutoCentral.Campos.Barra }, new List<object> { Barra }, CodProduto);
                }


            }
            catch (Exception)
            {
            }

            return rs;
        }
        /// <summary>
        /// Pads the code with leading zeros to at least 4 characters ("7" becomes "0007"; longer
        /// codes are kept) and prefixes 8 random digits from Random.Next, whose upper bound is
        /// exclusive. Example: prefix 12345678 and "7" give 123456780007. A null input throws on
        /// Length inside the try, so only the 8 random digits are returned.
        /// </summary>
        public static string CodBarraFactura(string CodDocumento)
        {
            string codigo = CodDocumento;
            Random r = new Random();
            try
            {

                while (codigo.Length < 4)
                {
                    codigo = "0" + codigo;
                }
            }
            catch (Exception)
            { }
            return r.Next(10000000, 99999999).ToString() + codigo;
        }
        /// <summary>
        /// With Codigo already set, this updates instead and returns Actualizar's number rather
        /// than a new key. Otherwise it inserts, stores the new key in Codigo so later calls
        /// update, and returns it; errors return 0.
        /// </summary>
        public int Inserir()
        {
            int id = 0;
            if (Codigo > 0)
                return Actualizar();
            try
            {
                id = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(ProdutoCentral.Tabela, GetCampos(), GetValores()));
                this.Codigo = id;
            }
            catch (Exception)
            {
                return 0;
            }
            return id;
        }
        /// <summary>
        /// True when a stock row with status 1 exists for the product in the default warehouse from
        /// ArmazemCentral.GetArmazemPadrao; the quantity is not checked, and the join skips stock
        /// rows without a matching warehouse.
        /// </summary>
        public static bool VerificarProdutoNaEmpresa(int CodProduto)
        {
            bool RetornarDados = false;
            try
            {

                string sql = "select stock.codigo, armazem.descricao from stock join armazem on armazem.codigo=stock.codarmazem " +
                                    " where codproduto =" + CodProduto + " and codarmazem = " + ArmazemCentral.GetArmazemPadrao() + " and stock.status=1";
                DataTable Dt_Stock = (DataTable)Motor.Conexao.Select(sql);
                if (Dt_Stock.Rows.Count > 0)
                {
                    RetornarDados = true;

                }

            }
            catch (Exception)
            { }
            return RetornarDados;
        }
        /// <summary>
        /// Same check as VerificarProdutoNaEmpresa, but it finds the product by its barcode through
        /// a join on produtos.
        /// </summary>
        public static bool VerificarBarraNaEmpresa(string Barra)
        {
            bool RetornarDados = false;
            try
            {

                string sql = "select stock.codigo, armazem.descricao from stock join armazem on armazem.codigo=stock.codarmazem join produtos on produtos.codigo=stock.codproduto " +
                                    " where produtos.Barra like '" + TextoSql(Barra) + "' and codarmazem = " + ArmazemCentral.GetArmazemPadrao() + " and stock.status=1";
                DataTable Dt_Stock = (DataTable)Motor.Conexao.Select(sql);
                if (Dt_Stock.Rows.Count > 0)
                {
                    RetornarDados = true;

                }

            }
            catch (Exception)
            { }
            return RetornarDados;
        }
        /// <summary>
        /// Uses this instance's Codigo. Because Questionario.Codigo is in the GROUP BY, a
        /// questionnaire linked to the product more than once still yields one code. Errors return
        /// the codes collected so far.
        /// </summary>
        public List<int> BuscarQuestionario()
        {
            DataTable dt = new DataTable();
            List<int> questionario = new List<int>();

            try
            {
                string strSql = string.Format(
                                @"select Questionario.Codigo from Questionario
								join QuestionarioProduto on QuestionarioProduto.CodQuestionario = Questionario.Codigo 
                                where QuestionarioProduto.CodProduto ={0} 
                                group by TipoResposta,Questionario.Codigo, Questionario.Descricao;", Codigo);

                foreach (DataRow item in Motor.Conexao.Select(strSql).Rows)
                {
                    questionario.Add(Conversor.GetNumero(item["Codigo"]));
                }

            }
            catch (Exception) { }

            return questionario;
        }
        /// <summary>
        /// Same query as BuscarQuestionario, returning code, description and answer type as a
        /// table; errors give an empty table.
        /// </summary>
        public DataTable BuscarQuestionarioprocedimento()
        {
            DataTable dt = new DataTable();
            try
            {
                string strSql = string.Format(
                                @"select Questionario.Codigo, Questionario.Descricao, Questionario.TipoResposta
                                from Questionario
								join QuestionarioProduto on QuestionarioProduto.CodQuestionario = Questionario.Codigo 
                                where QuestionarioProduto.CodProduto ={0}
                                group by TipoResposta,Questionario.Codigo, Questionario.Descricao;", Codigo);

                dt = (DataTable)Motor.Conexao.Select(strSql);
            }
            catch (Exception) { }
            return dt;
        }
        public int Actualizar()
        {
            int rs = 0;
            try
            {
                // Writes the GetCampos/GetValores pair to the row whose key is Codigo; the
                // connection's result is turned into an int by Conversor.GetNumero, and exceptions
                // give 0.
                rs = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(ProdutoCentral.Tabela, GetCampos(), GetValores(), this.Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return rs;
        }
        /// <summary>
        /// Counts stock entries that still hold quantity (Actual &gt; 0) and are joined to a lot
        /// due on or before today, formatted by Motor.GetDataMysql. The count is over joined rows,
        /// so an entry with two due lot rows counts twice. Errors give 0.
        /// </summary>
        public static int TotalExpirados()
        {
            DataTable dt = new DataTable();
            int total = 0;
            try
            {
                string sql = @"select Count(StockEntrada.Actual) as Total from StockEntrada
                                join EntradaLote on EntradaLote.CodEntrada = StockEntrada.Codigo
                                where EntradaLote.DataVencimento<='" + Motor.GetDataMysql(Motor.getDataActual()) + @"' and StockEntrada.Actual>0
                                ";
                dt = (DataTable)Motor.Conexao.Select(sql);

                if (dt.Rows.Count > 0)
                {
                    total = Conversor.GetNumero(dt.Rows[0][0]);
                }

            }
            catch (Exception) { }

            return total;

        }
    }
}
