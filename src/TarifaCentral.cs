/*
 * Maps one tariff row on the local connection Motor.Conexao, together with its linked tax, room
 * type and company objects, and turns tariffs into service products. Get loads the row, and the
 * linked objects too when ciclos is positive; Inserir adds a row stamped with the current company
 * and status 1, or hands over to Actualizar when Codigo is already set. Importar is the migration
 * path: it passes the family to FamiliaCentral.Inserir, then creates or updates the product, and
 * for a new product also writes stock, a unit price, a zero stock entry and the tariff-product
 * link. The static CodigoProduto carries the product code from Importar into its helpers, so they
 * must run after Importar sets it.
 */
using System.Collections.Generic;
using System.Data;
using System;
using NPSolucoes;
using NPSolucoes.Constante;
using System.Windows.Forms;

namespace SyneVo
{
    public class TarifaCentral
    {

        /// <summary>
        /// Horas maps to the Qtdade column and CodTipo to CodTipoQuarto, so property and column
        /// names differ here.
        /// </summary>
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Horas = NPSolucoes.Constante.Campo.Qtdade;
            public static string Preco = NPSolucoes.Constante.Campo.Preco;
            public static string CodTaxa = NPSolucoes.Constante.Campo.CodTaxa;
            public static string CodTipo = NPSolucoes.Constante.Campo.CodTipoQuarto;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string Precovenda = NPSolucoes.Constante.Campo.PrecoVenda;
            public static string status = NPSolucoes.Constante.Campo.status;
            public static string Migrado = NPSolucoes.Constante.Campo.Migrado;

        }

        /// <summary>
        /// Shared by every call: set by Importar and GetCodigoProdutoTarifa, then read by Entrada,
        /// GravarUnidade, GravarStock and TransformarTarifaEmproduto. Being static, a second import
        /// running at the same time would overwrite the first one's code.
        /// </summary>
        public static int CodigoProduto = 0;
        public static string Tabela = NPSolucoes.Constante.Tabela.Tarifas;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Horas { get; set; }
        public double Preco { get; set; }
        public double Precovenda { get; set; }
        public int status { get; set; }
        public int Migrado { get; set; }

        /// <summary>
        /// Created up front so Get can set their Codigo and GetCampos can read it without null
        /// checks.
        /// </summary>
        public TaxaImpostoCentral Taxa = new TaxaImpostoCentral();
        public TipoQuartoCentral Tipo = new TipoQuartoCentral();
        public EmpresaCentral Empresa = new EmpresaCentral();

        public TarifaCentral()
        {

        }
        public TarifaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }


        /// <summary>
        /// ciclos sets the depth: 0 or below loads only this row and the linked codes; above 0 also
        /// loads the tax (passing ciclos on), the room type and the company. Returns a new blank
        /// object when Codigo is 0, no row matches or anything throws.
        /// </summary>
        public TarifaCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new TarifaCentral();
                }

                DataTable linha = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo);

                if (linha.Rows.Count <= 0)
                {
                    return new TarifaCentral();
                }
                this.Descricao = linha.Rows[0][Campos.Descricao].ToString();
                this.Horas = Conversor.GetNumero(linha.Rows[0][Campos.Horas]);
                this.Taxa.Codigo = Conversor.GetNumero(linha.Rows[0][Campos.CodTaxa]);
                this.Tipo.Codigo = Conversor.GetNumero(linha.Rows[0][Campos.CodTipo]);
                this.Empresa.Codigo = Conversor.GetNumero(linha.Rows[0][Campos.CodEmpresa]);
                this.Preco = Conversor.GetDouble(linha.Rows[0][Campos.Preco]);
                this.Precovenda = Conversor.GetDouble(linha.Rows[0][Campos.Precovenda]);
                this.status = Conversor.GetNumero(linha.Rows[0][Campos.status]);
                this.Migrado = Conversor.GetNumero(linha.Rows[0][Campos.Migrado]);
                if (ciclos <= 0)
                {
                    return this;
                }
                this.Taxa.Get(ciclos);
                this.Tipo.Get();
                this.Empresa.Get();
                return this;

            }
            catch (Exception)
            {
                return new TarifaCentral();
            }
        }

        /// <summary>
        /// Same index pairing as GetValores. Horas, prices, status and Migrado are sent whenever
        /// not negative, so a 0 is written; linked codes are sent only when above 0, so an unset
        /// link leaves its column out. An empty description is left out.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(this.Descricao))
                {
                    lista.Add(Campos.Descricao);
                }
                if (this.Horas >= 0)
                {
                    lista.Add(Campos.Horas);
                }
                if (this.Taxa.Codigo > 0)
                {
                    lista.Add(Campos.CodTaxa);
                }
                if (this.Tipo.Codigo > 0)
                {
                    lista.Add(Campos.CodTipo);
                }
                if (this.Empresa.Codigo > 0)
                {
                    lista.Add(Campos.CodEmpresa);
                }
                if (this.Preco >= 0)
                {
                    lista.Add(Campos.Preco);
                }
                if (this.Precovenda >= 0)
                {
                    lista.Add(Campos.Precovenda);
                }
                if (this.status >= 0)
                {
                    lista.Add(Campos.status);
                }
                if (this.Migrado >= 0)
                {
                    lista.Add(Campos.Migrado);
                }
            }
            catch (Exception) { }
            return lista;
        }

        /// <summary>
        /// Same order and tests as GetCampos.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {


                if (!String.IsNullOrEmpty(this.Descricao))
                {
                    lista.Add(Descricao);
                }
                if (this.Horas >= 0)
                {
                    lista.Add(Horas);
                }
                if (this.Taxa.Codigo > 0)
                {
                    lista.Add(Taxa.Codigo);
                }
                if (this.Tipo.Codigo > 0)
                {
                    lista.Add(Tipo.Codigo);
                }
                if (this.Empresa.Codigo > 0)
                {
                    lista.Add(Empresa.Codigo);
                }
                if (this.Preco >= 0)
                {
                    lista.Add(Preco);
                }

                if (this.Precovenda >= 0)
                {
                    lista.Add(Precovenda);
                }
                if (this.status >= 0)
                {
                    lista.Add(status);
                }
                if (this.Migrado >= 0)
                {
                    lista.Add(Migrado);
                }
            }
            catch (Exception) { }
            return lista;
        }

        /// <summary>
        /// A positive Codigo means the row exists, so the update result is returned instead.
        /// Otherwise the company is overwritten with the current one and status set to 1; the new
        /// code is returned, 0 on error, but not stored in Codigo, so a second call on the same
        /// object inserts again.
        /// </summary>
        public int Inserir()
        {
            int retorno = 0;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            this.Empresa.Codigo = Motor.Empresa.Codigo;
            status = 1;
            try
            {
                retorno = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return retorno;
        }

        /// <summary>
        /// Active tariffs of the current company with their room type name; the inner join leaves
        /// out tariffs whose room type has no row.
        /// </summary>
        public static DataTable BuscarTarifaEmpresa()
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "select tarifas.codigo, tarifas.descricao, tipoquarto.descricao as Tipo, tarifas.precovenda from tarifas";
                sql += " join tipoquarto on tipoquarto.codigo=tarifas.codtipoquarto where tarifas.status=1 and tarifas.codempresa=" + Motor.Empresa.Codigo;
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception) { }
            return tabela;
        }

        public static bool VerificarProdutoNaEmpresa(int CodProduto)
        {

            return false;
        }

        /// <summary>
        /// Updates the row Codigo with the same filtered lists, so columns left out, such as an
        /// unset link, keep their stored value. Returns 0 when the update throws.
        /// </summary>
        public int Actualizar()
        {
            int retorno = 0;
            try
            {
                retorno = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception) { return 0; }
            return retorno;
        }

        /// <summary>
        /// Migrates each tariff whose Migrado is null: Get(0) loads only its row and codes,
        /// Importar with product code 0 finds the product by description or creates it, and the
        /// resulting CodigoProduto is written back to Migrado so later runs skip that tariff. An
        /// exception ends the whole loop.
        /// </summary>
        public static void TransformarTarifaEmproduto()
        {
            try
            {
                string sql = "select*from Tarifas where Migrado is null";
                DataTable tabela = Motor.Conexao.Select(sql);
                for (int i = 0; i < tabela.Rows.Count; i++)
                {
                    // The first column of select * is taken as the tariff code.
                    TarifaCentral aux = new TarifaCentral(Conversor.GetNumero(tabela.Rows[i][0])).Get(0);
                    Importar(aux.Descricao, "Tarifas", aux.Preco, "", aux.Taxa.Codigo, aux.Precovenda, aux.Tipo.Codigo, aux.Horas, 0, aux.Codigo);
                    aux.Migrado = CodigoProduto;
                    aux.Actualizar();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns the code Importar leaves in CodigoProduto: CodProduto itself when non-zero,
        /// otherwise the code found by description or the one a new insert produced.
        /// </summary>
        public static int GetCodigoProdutoTarifa(string Descricao, double Preco, int CodTaxa, double PrecoVenda,
           int CodTipoQuarto, int Horas, int CodProduto, int CodTarifa)
        {
            CodigoProduto = CodProduto;

            try
            {
                Importar(Descricao, "Tarifas", Preco, "", CodTaxa, PrecoVenda, CodTipoQuarto, Horas, CodigoProduto, CodTarifa);
            }
            catch (Exception) { }
            return CodigoProduto;
        }

        /// <summary>
        /// Runs as a single try: any exception stops the remaining steps, including the Alterou
        /// flag at the end.
        /// </summary>
        public static void Importar(string Descricao, string Familia, double Preco, string Barra, int CodTaxa, double PrecoVenda, int CodTipoQuarto, int Horas, int CodProduto, int CodTarifa)
        {
            try
            {
                CodigoProduto = CodProduto;
                // The family found by the description Familia is loaded, renamed to Familia and
                // passed to Inserir before the product is built; its code is looked up again below
                // for the product.
                FamiliaCentral F = new FamiliaCentral(Motor.BuscarCodigoPelaDescricao(FamiliaCentral.Tabela, Familia)).Get();
                F.Descricao = Familia;
                F.Inserir();

                ProdutoCentral p = new ProdutoCentral();

                // With no product code given, the product is looked up by description; if the
                // lookup gives 0 the product is treated as new at the branch below, otherwise the
                // found product is updated.
                if (CodigoProduto == 0)
                {
                    p.Codigo = Motor.BuscarCodigoPelaDescricao(ProdutoCentral.Tabela, Descricao);
                    CodigoProduto = p.Codigo;
                }
                else
                {
                    p.Codigo = CodigoProduto;
                }
                // Marks the product as a service and as a tariff with exemption code 1, turns
                // every other option off, and upper-cases the description.
                p.Descricao = Descricao.ToUpper();
                p.Taxa.Codigo = CodTaxa;
                p.familia.Codigo = Motor.BuscarCodigoPelaDescricao(FamiliaCentral.Tabela, Familia);
                p.Servico = 1;
                p.Barra = Barra;
                p.ServicoTecnico = 0;
                p.Lote = 0;
                p.Serie = 0;
                p.Balanca = 0;
                p.Dimensao = 0;
                p.Orcamento = 0;
                p.Internacional = "";
                p.ServicoVariavel = 0;
                p.TaxaFormacao = 0;
                p.Revendedor = 0;
                p.Kit = 0;
                p.Interno = 0;
                p.Tarifa = 1;
                p.CodIsencaoIva = 1;


                // For a new product the order matters: p.Inserir sets CodigoProduto, which every
                // following call reads, and Entrada looks up the product unit from GravarUnidade
                // and the stock from GravarStock, so those two must run first.
                if (CodigoProduto == 0)
                {
                    CodigoProduto = p.Inserir();
                    GravarStock();
                    GravarUnidade(Preco, PrecoVenda);
                    Entrada(Descricao.ToUpper());
                    TarifaProdutosCentral.GravarTarifaProduto(CodigoProduto, CodTipoQuarto, Horas, CodTarifa);
                }
                else
                {
                    TarifaProdutosCentral.GravarTarifaProduto(CodigoProduto, CodTipoQuarto, Horas, CodTarifa);
                    p.Actualizar();
                }

                Motor.Carrega.Alterou = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes a stock entry with zero quantity, cost and total for the product's "UNIDADE" unit
        /// in the default warehouse stock, copying that unit's abbreviation and quantity.
        /// </summary>
        public static void Entrada(string Descricao)
        {
            try
            {
                //UNIDADE POR DEFEITO
                ProdutoUnidadeCentral ProdUni = new ProdutoUnidadeCentral(ProdutoUnidadeCentral.GetByProdutoUnidade(
                    CodigoProduto, Motor.BuscarCodigoPelaDescricao(UnidadeCentral.Tabela, "UNIDADE"))).Get(1);
                new StockEntradaCentral()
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
                    Actual = 0
                }.Inserir();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Creates the product's base unit line: unit "UNIDADE", quantity 1, with the tariff's cost
        /// and sale price.
        /// </summary>
        private static void GravarUnidade(double preco, double PrecoVenda)
        {
            try
            {
                new ProdutoUnidadeCentral()
                {
                    Produto = { Codigo = CodigoProduto },
                    Unidade = { Codigo = Motor.BuscarCodigoPelaDescricao(UnidadeCentral.Tabela, "UNIDADE") },
                    Qtdade = 1,
                    Preco = preco,
                    PrecoVenda = PrecoVenda
                }.Inserir();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Links the product in CodigoProduto to the default warehouse with a stock record, which
        /// Entrada looks up afterwards.
        /// </summary>
        private static void GravarStock()
        {
            try
            {
                new StockCentral()
                {
                    Armazem = { Codigo = ArmazemCentral.GetArmazemPadrao() },
                    Produto = { Codigo = CodigoProduto }
                }.Inserir();
            }
            catch (Exception) { }
        }



    }
}
