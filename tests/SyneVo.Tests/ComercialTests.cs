/*
 * Runs the commercial module against the database reached through Motor: entities and their cards,
 * products and their units, composite products, stock movements, lots, inventories, promotions,
 * warehouses, orders, exchange rates and taxes. The private helpers at the top each create one row
 * and return its code. Tests chain them in the order the links need: product, then unit and stock,
 * then an entry that points at both. Descriptions come from Unico, and lookups by description
 * through Cod need that description to match a single row. Most tests check a write by reading the
 * row back through Get or a search table.
 */
using System;
using System.Data;
using System.Linq;
using NPSolucoes;
using SyneVo.Armazem;
using SyneVo.Entidades;
using Xunit;

namespace SyneVo.Tests
{
    /// <summary>Módulo B (Comercial): entidades, produtos, armazéns, stocks, encomendas e registos de referência.</summary>
    public class ComercialTests : TesteBaseDados
    {

        /// <summary>
        /// Gives the code of the row whose description matches. FamiliasMarcasEModelos expects 0
        /// once that row has been deleted.
        /// </summary>
        private static int Cod(string tabela, string descricao) => Motor.BuscarCodigoPelaDescricao(tabela, descricao);

        /// <summary>
        /// ArmazemCentral.Inserir only returns a bool, so the new warehouse's code is read back by
        /// its description.
        /// </summary>
        private static int NovoArmazem()
        {
            // The warehouse belongs to whichever company Motor has loaded at the time of the call.
            var a = new ArmazemCentral { Descricao = Unico("ARMAZEM"), Empresa = { Codigo = Motor.Empresa.Codigo } };
            Assert.True(a.Inserir());
            return Cod(ArmazemCentral.Tabela, a.Descricao);
        }

        /// <summary>
        /// Reuses the company's default warehouse when GetArmazemPadrao returns a positive code,
        /// and creates one otherwise. Tests that call Armazem() twice therefore get the same
        /// warehouse.
        /// </summary>
        private static int Armazem() => ArmazemCentral.GetArmazemPadrao() > 0 ? ArmazemCentral.GetArmazemPadrao() : NovoArmazem();

        /// <summary>
        /// The value returned by ProdutoCentral.Inserir is used directly as the product code.
        /// </summary>
        private static int Produto(string descricao = null) => new ProdutoCentral { Descricao = descricao ?? Unico("PRODUTO") }.Inserir();

        /// <summary>
        /// qtdade is how many base units one of this product unit holds. For a box of 6,
        /// AdicionarQuantidadeUnidade turns 1 box into 6. The unit defaults to code 1.
        /// </summary>
        private static int Unidade(int produto, double qtdade = 1, double precoVenda = 0, int unidade = 1)
        {
            // The result of this Inserir is not checked. The code comes from GetByProdutoUnidade
            // for the (product, unit) pair, so a failed insert shows up later as a code the tests
            // cannot use.
            new ProdutoUnidadeCentral { Produto = { Codigo = produto }, Unidade = { Codigo = unidade }, Qtdade = qtdade, PrecoVenda = precoVenda }.Inserir();
            return ProdutoUnidadeCentral.GetByProdutoUnidade(produto, unidade);
        }

        private static int Stock(int produto, int armazem)
        {
            // A new stock row starts at quantity 0. AumentarStock5EDiminuir2DeixamQtdade3 relies
            // on this, since 5 in and 2 out must leave 3.
            Assert.True(new StockCentral { Armazem = { Codigo = armazem }, Produto = { Codigo = produto } }.Inserir());
            return StockCentral.GetByProdutoArmazem(produto, armazem);
        }

        /// <summary>
        /// A closed document of the given type, dated now, for the loaded company. Its code is read
        /// from the object after Inserir.
        /// </summary>
        private static int Documento(int tipo = 10)
        {
            var d = new DocumentoCentral { Data = Motor.getDataActual(), Hora = Motor.getDataActual(), Estado = "FECHADO" };
            d.TipoDocumento.Codigo = tipo;
            d.Empresa.Codigo = Motor.Empresa.Codigo;
            Assert.True(d.Inserir());
            return d.Codigo;
        }

        // Uma entrada de compra de qtdade unidades, lançada como o código a lança: a linha de entrada e o stock aumentado.
        private static int Entrada(int stock, int pu, double qtdade, double custo = 0, int documento = 0)
        {
            // Actual starts equal to Qtdade and is the entry's remaining quantity, which
            // ReduzirStock and FazerInventario later lower. When no document is given, a new one
            // of the default type is created.
            var e = new StockEntradaCentral { Documento = { Codigo = documento > 0 ? documento : Documento() }, Stock = { Codigo = stock }, ProdutoUnidade = { Codigo = pu }, Descricao = "ENTRADA", Qtdade = qtdade, Actual = qtdade, Custo = custo, QtdadeUnidade = 1 };
            Assert.True(e.Inserir());
            // The stock is raised by the same quantity here. This keeps the stock total and the
            // entry's Actual in step, so tests can compare the two.
            StockCentral.AumetarStock(stock, qtdade);
            return e.Codigo;
        }

        /// <summary>
        /// Reads the stock row again on each call, so it always sees the latest saved quantity.
        /// </summary>
        private static double Qtdade(int stock) => new StockCentral(stock).Get(0).Qtdade;

        [Fact]
        public void VerificarNifAssinalaNifDeOutraEntidade()
        {
            // The NIF is the first 10 characters of a new GUID.
            string nif = Guid.NewGuid().ToString("N").Substring(0, 10);
            int codigo = new EntidadeCentral { Nome = Unico("CLIENTE"), Contribuinte = nif, Cliente = 1 }.Inserir();
            Assert.True(codigo > 0);
            // With 0 as the code to exclude, any entity holding the NIF counts, so the NIF is
            // reported as in use.
            Assert.True(EntidadeCentral.VerificarNif(nif, 0));
            // Passing the owner's own code leaves that row out, so its own NIF is not reported as
            // repeated.
            Assert.False(EntidadeCentral.VerificarNif(nif, codigo));
            // Apagar o NIF de uma entidade gravada tira-o da base de dados.
            var lida = new EntidadeCentral(codigo).Get(0);
            lida.Contribuinte = "";
            // For entities, Actualizar returns the code of the updated row rather than a bool.
            Assert.Equal(codigo, lida.Actualizar());
            Assert.False(EntidadeCentral.VerificarNif(nif, 0));
        }

        [Fact]
        public void EntidadeGanhaIdentificadorMoradaEFornecedor()
        {
            // A type named EMPRESA is inserted each time this runs, and Cod then picks its code by
            // that description.
            Assert.True(new TipoEntidadeCentral { Descricao = "EMPRESA" }.Inserir());
            var entidade = new EntidadeCentral { Nome = Unico("FORNECEDOR"), Cliente = 0 };
            entidade.TipoEntidade.Codigo = Cod(TipoEntidadeCentral.Tabela, "EMPRESA");
            // For entities, Inserir returns the new code.
            int codigo = entidade.Inserir();
            // O identificador é gerado na gravação, a partir do código.
            string identificador = new EntidadeCentral(codigo).Get(0).Identificador;
            Assert.False(string.IsNullOrEmpty(identificador));
            Assert.Equal(codigo, EntidadeCentral.BuscarCodigoEntidadePorIdentificador(identificador));
            // Só os clientes aparecem em BuscarEntidade; BuscarEntidadeGeral mostra todos.
            Assert.Empty(EntidadeCentral.BuscarEntidade(entidade.Nome).Rows);
            Assert.Single(EntidadeCentral.BuscarEntidadeGeral(entidade.Nome).Rows);

            Assert.True(new MoradaCentral { Descricao = "RUA 1", Entidade = { Codigo = codigo } }.Inserir());
            Assert.Equal("RUA 1", MoradaCentral.BuscarMorada(codigo).Rows[0]["descricao"]);

            // The supplier row takes the entity's code as its own code.
            Assert.True(new FornecedorCentral { Codigo = codigo }.Inserir());
            Assert.Equal(entidade.Nome, new FornecedorCentral(codigo).Get(1).Entidade.Nome);
            // Actualizar muda a linha do fornecedor desta entidade.
            var fornecedor = new FornecedorCentral(codigo).Get(0);
            fornecedor.Data = new DateTime(2025, 1, 2);
            Assert.True(fornecedor.Actualizar());
            Assert.Equal(new DateTime(2025, 1, 2), new FornecedorCentral(codigo).Get(0).Data);
            // The tipo column shows the description of the entity's type.
            Assert.Equal("EMPRESA", FornecedorCentral.BuscarEntidade(entidade.Nome).Rows[0]["tipo"]);
        }

        [Fact]
        public void CartaoLigadoAEntidadeEEncontradoPorBuscarCodigoPelaEntidade()
        {
            Assert.True(new TipoEntidadeCentral { Descricao = "EMPRESA" }.Inserir());
            var entidade = new EntidadeCentral { Nome = Unico("CLIENTE"), Cliente = 1 };
            entidade.TipoEntidade.Codigo = Cod(TipoEntidadeCentral.Tabela, "EMPRESA");
            int codEntidade = entidade.Inserir();
            string numero = Unico("CARTAO");
            // The barcode is the card number followed by "B". GetCardEntidade is called later with
            // this barcode, not with the description.
            Assert.True(new CartaoClienteCentral { Descricao = numero, Barra = numero + "B" }.Inserir());
            int cartao = Cod(CartaoClienteCentral.Tabela, numero);
            // Before any link exists, the card counts as free.
            Assert.Single(CartaoEntidadeCentral.BuscarCartaoLivre(numero).Rows);
            // A second card makes sure BuscarCartaoCliente filters by number instead of returning
            // every card.
            Assert.True(new CartaoClienteCentral { Descricao = Unico("OUTRO CARTAO") }.Inserir());
            // The first column of the single matching row is the card's code.
            Assert.Equal(cartao, Conversor.GetNumero(Assert.Single(Linhas(CartaoClienteCentral.BuscarCartaoCliente(numero)))[0]));

            Assert.True(new CartaoEntidadeCentral { Entidade = { Codigo = codEntidade }, CartaoCliente = { Codigo = cartao } }.Inserir());
            int ligacao = CartaoEntidadeCentral.BuscarCodigoPelaEntidade(codEntidade);
            Assert.True(ligacao > 0);
            Assert.Equal(cartao, new CartaoEntidadeCentral(ligacao).Get(1).CartaoCliente.Codigo);
            // Once linked, the card no longer counts as free.
            Assert.Empty(CartaoEntidadeCentral.BuscarCartaoLivre(numero).Rows);
            // The card's barcode leads back to the link row.
            Assert.Equal(ligacao, EntidadeCentral.GetCartaoEntidade(numero + "B"));
            Assert.Single(CartaoEntidadeCentral.BuscarEntidade(entidade.Nome).Rows);
        }

        [Fact]
        public void UnidadePadraoA100e50DaGetPrecoUnidadePadrao100e50()
        {
            int produto = Produto();
            Assert.True(Unidade(produto, 1, 100.50) > 0);
            // With a single unit of quantity 1 at 100.50, that price is the default unit price.
            Assert.Equal(100.50, ProdutoUnidadeCentral.GetPrecoUnidadePadrao(produto));
            // A caixa de 20 a 2400, criada antes da unidade a 120, não é a unidade padrão.
            string caixa = Unico("CAIXA");
            Assert.True(new UnidadeCentral { Descricao = caixa, Abreviatura = "CX" }.Inserir());
            int outro = Produto();
            // Box unit: 20 base units at 2400, inserted first for this product.
            Unidade(outro, 20, 2400, Cod(UnidadeCentral.Tabela, caixa));
            Unidade(outro, 1, 120);
            // The expected 120 shows that the first unit inserted for a product is not what
            // decides the default price.
            Assert.Equal(120, ProdutoUnidadeCentral.GetPrecoUnidadePadrao(outro));
        }

        [Fact]
        public void UnidadesDoProduto_PrecoQuantidadesERepetidas()
        {
            int produto = Produto();
            string descricao = Unico("CAIXA");
            Assert.True(new UnidadeCentral { Descricao = descricao, Abreviatura = "CX" }.Inserir());
            int caixa = Cod(UnidadeCentral.Tabela, descricao);
            // Preco is set directly rather than through the Unidade helper, which sets PrecoVenda.
            // Both checks below read back this Preco.
            Assert.True(new ProdutoUnidadeCentral { Produto = { Codigo = produto }, Unidade = { Codigo = 1 }, Qtdade = 1, Preco = 12.50 }.Inserir());
            int un = ProdutoUnidadeCentral.GetByProdutoUnidade(produto, 1);
            // A box holding 12 base units, with no price.
            int cx = Unidade(produto, 12, 0, caixa);

            Assert.Equal(12.50, new ProdutoUnidadeCentral().GetProdutoUnidadePadrao(0, produto).Preco);
            Assert.Equal(12.50, ProdutoUnidadeCentral.GetByPrecoUnidade(produto));
            // 3 boxes × 12 = 36 base units.
            Assert.Equal(36, Motor.AdicionarQuantidadeUnidade(cx, 3));
            // The inverse: 36 base units ÷ 12 = 3 boxes.
            Assert.Equal(3, Motor.BuscarQuantidadeUnidade(cx, 36));
            // The outgoing variant gives 2 boxes × 12 = 24.
            Assert.Equal(24, Motor.AdicionarQuantidadeUnidadeSaida(cx, 2));
            // A mesma unidade activa noutro registo do produto é assinalada; o próprio registo não.
            Assert.True(ProdutoUnidadeCentral.VerificarUnidade(produto, 1, 0));
            Assert.False(ProdutoUnidadeCentral.VerificarUnidade(produto, 1, un));
            // The product has two unit rows: the base unit and the box.
            Assert.Equal(2, ProdutoUnidadeCentral.GetByProduto(produto).Rows.Count);
        }

        [Fact]
        public void CodigoDeBarrasRepetidoEAssinalado()
        {
            // The barcode is the first 12 characters of a new GUID.
            string barra = Guid.NewGuid().ToString("N").Substring(0, 12);
            var produto = new ProdutoCentral { Descricao = Unico("PRODUTO"), Barra = barra };
            produto.Inserir();
            // The product that holds the barcode is not reported against itself.
            Assert.False(produto.VerificarCodigoBarra());
            // An unsaved product with the same barcode is reported as a repeat.
            Assert.True(new ProdutoCentral { Descricao = Unico("OUTRO"), Barra = barra }.VerificarCodigoBarra());
        }

        [Fact]
        public void ProdutoCompostoPedeStockDosComponentes()
        {
            int armazem = Armazem();
            int kit = Produto(), componente = Produto();
            Unidade(componente);
            int stock = Stock(componente, armazem);
            // One kit uses 2 of the component.
            Assert.True(new ProdutoComposicaoCentral { Produto = { Codigo = kit }, CodProdutoComposto = componente, Qtdade = 2 }.Inserir());
            Assert.True(ProdutoComposicaoCentral.Existe(kit, componente));
            // With the component's stock still at 0, the kit cannot be supplied from this
            // warehouse.
            Assert.False(ProdutoComposicaoCentral.VerificarProdutoComposto(kit, armazem));
            StockCentral.AumetarStock(stock, 2);
            // Once 2 are in stock, exactly the amount one kit needs, the check passes.
            Assert.True(ProdutoComposicaoCentral.VerificarProdutoComposto(kit, armazem));
        }

        [Fact]
        public void CustoDoKitLevaAQuantidadeDeCadaComponente()
        {
            int armazem = Armazem(), kit = Produto(), a = Produto(), b = Produto();
            string caixa = Unico("CAIXA");
            Assert.True(new UnidadeCentral { Descricao = caixa, Abreviatura = "CX" }.Inserir());
            // Component A has 1 base unit at a cost of 10.
            Entrada(Stock(a, armazem), Unidade(a), 1, 10);
            // B entra em caixas de 6 a 24: 4 cada unidade.
            Entrada(Stock(b, armazem), Unidade(b, 6, 0, Cod(UnidadeCentral.Tabela, caixa)), 1, 24);
            Assert.True(new ProdutoComposicaoCentral { Produto = { Codigo = kit }, CodProdutoComposto = a, Qtdade = 2 }.Inserir());
            Assert.True(new ProdutoComposicaoCentral { Produto = { Codigo = kit }, CodProdutoComposto = b, Qtdade = 3 }.Inserir());
            // Kit cost = 2 × 10 + 3 × 4 = 32.
            Assert.Equal(32, ProdutoComposicaoCentral.GetTotalCusto(kit));
        }

        [Fact]
        public void ImportarCriaProdutoUnidadeStockEEntrada()
        {
            int armazem = Armazem();
            string descricao = Unico("IMPORTADO");
            // After the import, the test expects a product with a default unit priced 100.50, a
            // stock at 0, and one entry row for that stock.
            PropinasCentral.Importar(descricao, Unico("FAMILIA"), 80, 100.50);
            int produto = Cod(ProdutoCentral.Tabela, descricao);
            Assert.Equal(100.50, ProdutoUnidadeCentral.GetPrecoUnidadePadrao(produto));
            // The stock is expected in the default warehouse returned by Armazem.
            int stock = StockCentral.GetByProdutoArmazem(produto, armazem);
            Assert.Equal(0, Qtdade(stock));
            Assert.Single(Motor.BuscarTabela_com_Criterio(StockEntradaCentral.Tabela, "codstock=" + stock).Rows);
        }

        [Fact]
        public void GerarBarraGuardaImagemDoCodigoDeBarras()
        {
            int produto = Produto();
            Assert.True(ProdutoCentral.GerarBarra(produto));
            // The image is stored in a separate barcode row for the product.
            var barra = ProdutoBarraCentral.GetCodProduto(0, produto);
            Assert.NotNull(barra.Foto);
            Assert.Equal(300, barra.Foto.Width);
            // O produto guarda o número que a etiqueta lê, e a leitura encontra o seu stock.
            string lido = new ZXing.BarcodeReader().Decode((System.Drawing.Bitmap)barra.Foto)?.Text;
            // The number read from the image must match the barcode saved on the product.
            Assert.Equal(lido, new ProdutoCentral(produto).Get(0).Barra);
            int stock = Stock(produto, Armazem());
            // The number read from the image finds the stock of the product in that warehouse.
            Assert.Equal(stock, StockCentral.getCodStockProdutoBarra(lido, Armazem()));
            Assert.True(ProdutoCentral.VerificarBarraNaEmpresa(lido));
            // Um código com mais de 4 algarismos dá mais de 12 algarismos: EAN-13 recusa-o.
            Assert.False(ProdutoCentral.GerarBarra(123456));
            // The generated number ends with the code padded with zeros to four digits (7 becomes
            // 0007), after eight digits.
            Assert.Matches("^[0-9]{8}0007$", Motor.GerarBarra(7));
        }

        [Fact]
        public void FamiliasMarcasEModelos()
        {
            string familia = Unico("FAMILIA");
            // Gravar returns a delegate that takes the family name. Its result is cast to
            // KeyValuePair<bool, string>, whose Key tells whether the save worked.
            Assert.True(((System.Collections.Generic.KeyValuePair<bool, string>)FamiliaCentral.Gravar()(familia)).Key);
            // BuscarFamilias and DeleteFamilia also return delegates. The delete takes the code as
            // a string.
            DataTable achadas = Motor.BuscarFamilias()(familia);
            Assert.Single(achadas.Rows);
            // The code taken from the search row is passed to the delete.
            Assert.True(Motor.DeleteFamilia()(achadas.Rows[0]["codigo"].ToString()));
            // Cod gives 0 once the family is gone.
            Assert.Equal(0, Cod(FamiliaCentral.Tabela, familia));

            string marca = Unico("MARCA");
            Assert.True(new MarcaCentral { Descricao = marca }.Inserir());
            var modelo = new ModeloCentral { Descricao = Unico("MODELO") };
            modelo.Marca.Codigo = Cod(MarcaCentral.Tabela, marca);
            // For models, Inserir returns the new code. Get(1) loads the model with its linked
            // brand.
            Assert.Equal(marca, new ModeloCentral(modelo.Inserir()).Get(1).Marca.Descricao);
        }

        // Tipo 2 (DESCONTO GERAL) é o desconto sobre o total do documento; as promoções por produto levam outro tipo.
        private static void Promocao(int produto, double apartir, double taxa, DateTime termino)
        {
            // Finds the POR PRODUTO type, creating it the first time it is missing.
            int tipo = Cod(TipoPromocaoCentral.Tabela, "POR PRODUTO");
            if (tipo == 0)
            {
                new TipoPromocaoCentral { Descricao = "POR PRODUTO" }.Inserir();
                tipo = Cod(TipoPromocaoCentral.Tabela, "POR PRODUTO");
            }
            string descricao = Unico("PROMOCAO");
            // The promotion started yesterday, so it is active today unless the given end date is
            // already past.
            var promocao = new PromocaoCentral { Descricao = descricao, Qtdade = apartir, Taxa = taxa, DataInicio = DateTime.Today.AddDays(-1), DataTermino = termino };
            promocao.Tipo.Codigo = tipo;
            Assert.True(promocao.Inserir());
            int codigo = Cod(PromocaoCentral.Tabela, descricao);
            // The promotion applies to the product only through this link row.
            Assert.True(new PromocaoProdutoCentral { Promocao = { Codigo = codigo }, Produto = { Codigo = produto } }.Inserir());
        }

        [Fact]
        public void PromocaoDe10PorCentoAPartirDe5Unidades()
        {
            // The stock object is never saved. GetDesconto only needs the product code on it.
            var stock = new StockCentral { Produto = { Codigo = Produto() } };
            Promocao(stock.Produto.Codigo, 5, 10, DateTime.Today.AddDays(10));
            // 6 units is above the threshold of 5, so the 10% applies.
            Assert.Equal(10, DocumentoCentral.GetDesconto(stock, 6));
            // 2 units is below the threshold, so there is no discount.
            Assert.Equal(0, DocumentoCentral.GetDesconto(stock, 2));
        }

        [Fact]
        public void PromocaoTerminadaNaoDaDesconto()
        {
            var stock = new StockCentral { Produto = { Codigo = Produto() } };
            // The promotion ended yesterday, so even 5 units, above its threshold of 1, get
            // nothing.
            Promocao(stock.Produto.Codigo, 1, 20, DateTime.Today.AddDays(-1));
            Assert.Equal(0, DocumentoCentral.GetDesconto(stock, 5));
        }

        [Fact]
        public void OPrimeiroArmazemDaEmpresaEGetArmazemPadrao()
        {
            // Records whether a default warehouse existed before, because that decides what the
            // new warehouse's Padrao should be.
            bool haviaPadrao = ArmazemCentral.GetArmazemPadrao() > 0;
            int codigo = NovoArmazem();
            // The company's warehouse with the lowest code.
            var primeiro = Motor.BuscarTabela_com_Criterio(ArmazemCentral.Tabela, "codempresa=" + Motor.Empresa.Codigo + " order by codigo").Rows[0][0];
            Assert.Equal(Conversor.GetNumero(primeiro), ArmazemCentral.GetArmazemPadrao());
            // The new warehouse is marked as default only when the company had none before.
            Assert.Equal(haviaPadrao ? 0 : 1, new ArmazemCentral(codigo).Get().Padrao);
            // The list of warehouses other than the main one must leave out the default warehouse.
            Assert.DoesNotContain(ArmazemCentral.MostrarArmazemEmpresaExcetoPrincipal().Rows.Cast<DataRow>(), r => Conversor.GetNumero(r[0]) == ArmazemCentral.GetArmazemPadrao());
        }

        [Fact]
        public void UtilizadoresDoArmazemSaoContados()
        {
            int codigo = NovoArmazem();
            // status 1 gives the current user access to the new warehouse.
            var acesso = new ArmazemUsuarioCentral { usuario = { Codigo = Motor.UtilizadorCodigo }, Armazem = { Codigo = codigo }, status = 1 };
            Assert.True(acesso.Inserir());
            Assert.Equal(1, ArmazemCentral.NumeroAcesso(codigo));
            acesso.status = 0;
            Assert.True(acesso.Actualizar());
            // With status set to 0, the user is no longer counted.
            Assert.Equal(0, ArmazemCentral.NumeroAcesso(codigo));
        }

        [Fact]
        public void AumentarStock5EDiminuir2DeixamQtdade3()
        {
            int produto = Produto(), stock = Stock(produto, Armazem());
            StockCentral.AumetarStock(stock, 5);
            StockCentral.DiminuirStock(stock, 2);
            Assert.Equal(3, Qtdade(stock));
            // StockVenda takes a SQL filter text and reports the same quantity of 3.
            Assert.Equal(3.0, Conversor.GetDouble(StockCentral.StockVenda("produtos.codigo=" + produto).Rows[0]["qtdade"]));
            // Tirar mais do que há deixa o stock negativo, não na quantidade antiga.
            StockCentral.DiminuirStock(stock, 5);
            Assert.Equal(-2, Qtdade(stock));
        }

        [Fact]
        public void ReservaNaoMexeNaQuantidadeDoStock()
        {
            int armazem = Armazem();
            int produto = Produto();
            int stock = Stock(produto, armazem);
            StockCentral.AumetarStock(stock, 10);
            Assert.True(new ReservaStockCentral { Produto = { Codigo = produto }, Unidade = { Codigo = 1 }, Qtdade = 3, SaidaMaxima = 2 }.Inserir());
            Assert.True(new GestaoReservaCentral { Produto = { Codigo = produto }, StockMax = 20, StockMin = 2 }.Inserir());
            // Reservations are looked up by product. The new reservation is taken to be the first
            // row.
            DataTable reservas = ReservaStockCentral.BuscarReservaStock(produto);
            Assert.Equal(3, Conversor.GetNumero(reservas.Rows[0]["Qtdade"]));
            // The same reservation must also appear when listing the reservations of the
            // warehouse.
            Assert.Contains(ReservaStockCentral.BuscarReservaStockArmazem(armazem).Rows.Cast<DataRow>(), r => Conversor.GetNumero(r["codigo"]) == Conversor.GetNumero(reservas.Rows[0]["codigo"]));
            // O código guarda a reserva à parte: a quantidade e o campo Reserva do stock ficam como estavam.
            Assert.Equal(new[] { 10.0, 0 }, new[] { Qtdade(stock), new StockCentral(stock).Get(0).Reserva });
            // Uma reserva posta a zero grava o zero.
            var reserva = new ReservaStockCentral(reservas.Rows[0]["codigo"]).Get(0);
            reserva.Qtdade = 0;
            reserva.SaidaMaxima = 0;
            Assert.True(reserva.Actualizar());
            reserva = new ReservaStockCentral(reserva.Codigo).Get(0);
            Assert.Equal(new[] { 0, 0 }, new[] { reserva.Qtdade, reserva.SaidaMaxima });
        }

        [Fact]
        public void LoteExpiradoEListadoPorBuscarProdutosExpirados()
        {
            int produto = Produto(), stock = Stock(produto, Armazem());
            int entrada = Entrada(stock, Unidade(produto), 6);
            // The lot expired yesterday.
            Assert.True(new StockEntradaLoteCentral { Descricao = "L1", Entrada = { Codigo = entrada }, Dias = 5, DataExpiracao = DateTime.Today.AddDays(-1) }.Inserir());
            Assert.Contains(StockEntradaLoteCentral.BuscarProdutosExpirados().Rows.Cast<DataRow>(), r => Conversor.GetNumero(r["Codigo"]) == entrada);
            // The check is >= 1 because lots from other tests may also be expired.
            Assert.True(ProdutoCentral.TotalExpirados() >= 1);
        }

        [Fact]
        public void TotalPorVenderEDaEmpresaCarregada()
        {
            int empresa = Motor.Empresa.Codigo;
            // "5" followed by 9 GUID characters: a 10-character NIF, also used as the company's
            // name.
            string nif = "5" + Guid.NewGuid().ToString("N").Substring(0, 9);
            // Fe = 1 creates a company with electronic invoicing, which the validation number
            // check below depends on.
            Assert.True(new EmpresaCentral { Descricao = nif, NomeComercial = nif, Nif = nif, Regime = NPSolucoes.Constante.Regime.RegimeGeral, status = 1, Fe = 1 }.Inserir());
            // Loads the new company, found by its NIF. Motor.Empresa stays switched until the
            // finally block.
            Motor.CarregarEmpresa(Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(EmpresaCentral.Tabela, "nif='" + nif + "'").Rows[0][0]));
            // The finally block reloads the original company so that later tests still see it,
            // even if an assertion fails.
            try
            {
                // Com facturação electrónica, o número de validação é o dela, mesmo depois de outra empresa sem ela.
                Assert.Equal("FE/49/AGT/2025", Motor.CodigoValidacaoSoftwarefaturaElectronica);
                int produto = Produto();
                // The warehouse is created under the new company, so only this 1 unit with a sale
                // price of 100 is counted, giving 100.
                Entrada(Stock(produto, NovoArmazem()), Unidade(produto, 1, 100), 1);
                Assert.Equal(100, StockEntradaCentral.GetTotalPorVender());
            }
            finally { Motor.CarregarEmpresa(empresa); }
            // After reloading, the validation number must be the original company's again.
            Assert.Equal("375/AGT/2022", Motor.CodigoValidacaoSoftwarefaturaElectronica);
        }

        [Fact]
        public void LoteAVencerNotificaECustosDaEntrada()
        {
            int produto = Produto(), stock = Stock(produto, Armazem());
            // The unit sells at 150.
            int pu = Unidade(produto, 1, 150);
            // 4 units come in at a cost of 100.
            int entrada = Entrada(stock, pu, 4, 100);
            Assert.Equal(4, Qtdade(stock));
            // Expires in 3 days with Dias 5. The test expects the lot in the notify list and not
            // yet in the expired list.
            Assert.True(new StockEntradaLoteCentral { Descricao = "L2", Entrada = { Codigo = entrada }, Dias = 5, DataExpiracao = DateTime.Today.AddDays(3) }.Inserir());
            Assert.Contains(StockEntradaLoteCentral.BuscarProdutosExpiradosNotificar().Rows.Cast<DataRow>(), r => Conversor.GetNumero(r["Codigo"]) == entrada);
            Assert.DoesNotContain(StockEntradaLoteCentral.BuscarProdutosExpirados().Rows.Cast<DataRow>(), r => Conversor.GetNumero(r["Codigo"]) == entrada);

            Assert.Equal(100, StockEntradaCentral.GetUltimoCusto(stock, pu));
            Assert.Equal(100, StockEntradaCentral.GetCustoEntrada(entrada, new ProdutoUnidadeCentral(pu).Get(1)));
            // Margin = (150 − 100) / 100 = 50%.
            Assert.Equal(50, Motor.GetMargemLucro(150, 100));
            // O lote lido pela entrada, com outra validade, é gravado por cima de si mesmo.
            var lote = new StockEntradaLoteCentral().GetByEntrada(entrada);
            lote.DataExpiracao = DateTime.Today.AddDays(30);
            // Inserir on a lot loaded from the database keeps a single row for the entry.
            Assert.True(lote.Inserir());
            Assert.Single(Motor.BuscarTabela_com_Criterio(StockEntradaLoteCentral.Tabela, "codentrada=" + entrada).Rows);
            Assert.Equal(DateTime.Today.AddDays(30), new StockEntradaLoteCentral().GetByEntrada(entrada).DataExpiracao);
        }

        [Fact]
        public void EntradaDe10ReduzidaEm2FicaCom8()
        {
            int produto = Produto(), stock = Stock(produto, Armazem());
            int entrada = Entrada(stock, Unidade(produto), 10);
            // ReduzirStock lowers both the entry's Actual and the stock: 10 − 2 = 8.
            StockSaidaCentral.ReduzirStock(entrada, 2);
            Assert.Equal(8, new StockEntradaCentral(entrada).Get(0).Actual);
            Assert.Equal(8, Qtdade(stock));
            // The report for a window around today shows 10 in, 2 out and 8 remaining.
            DataRow mapa = StockCentral.StockEntradaSaida(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), "produtos.codigo=" + produto).Rows[0];
            Assert.Equal(new[] { 10.0, 2.0, 8.0 }, new[] { "entrada", "Saida", "Actual" }.Select(c => Conversor.GetDouble(mapa[c])));
            // The composition variant also takes from the same entry: 8 − 3 = 5.
            StockSaidaComposicaoCentral.ReduzirStock(entrada, 3);
            Assert.Equal(5, new StockEntradaCentral(entrada).Get(0).Actual);
            Assert.Equal(5, Qtdade(stock));
            // Tirar mais do que a entrada tem deixa-a negativa, como o stock.
            StockSaidaCentral.ReduzirStock(entrada, 7);
            Assert.Equal(-2, new StockEntradaCentral(entrada).Get(0).Actual);
            Assert.Equal(-2, Qtdade(stock));
        }

        [Fact]
        public void LinhasDeSaidaEEntradasNulas()
        {
            int produto = Produto(), pu = Unidade(produto);
            int documento = Documento(1);
            // 2 × 50 = 100. This line has no entry, which EntradasNulas handles later.
            var saida = new StockSaidaCentral { Documento = { Codigo = documento }, ProdutoUnidade = { Codigo = pu }, Descricao = "VENDA", Preco = 50, Qtdade = 2, QtdadeNotaCredito = 2, Custo = 30, Total = 100 };
            Assert.True(saida.Inserir(false));
            // The second line is inserted with true, and it is the row that reads back with Pedido
            // = 1.
            Assert.True(new StockSaidaCentral { Documento = { Codigo = documento }, ProdutoUnidade = { Codigo = pu }, Descricao = "VENDA", Preco = 25, Qtdade = 1, QtdadeNotaCredito = 1, Custo = 10, Total = 25 }.Inserir(true));
            // Document total = 100 + 25.
            Assert.Equal(125, StockSaidaCentral.GetTotalByDocumento(documento));
            DataTable linhas = StockSaidaCentral.GetByDocumento(documento);
            // Rows are taken in insertion order here.
            Assert.Equal(1, Conversor.GetNumero(linhas.Rows[1]["Pedido"]));
            // Uma saída sem entrada fica presa à última entrada da mesma unidade do produto.
            int entrada = Entrada(Stock(produto, Armazem()), pu, 3);
            // The entry is created before this call, so EntradasNulas has an entry to attach the
            // lines to.
            Motor.EntradasNulas();
            Assert.Equal(entrada, new StockSaidaCentral(linhas.Rows[0]["codigo"]).Get(0).Entrada.Codigo);
            // 25 is the price of the most recent outgoing line.
            Assert.Equal(25, Motor.GetUltimoPrecoProdutoUnidade(pu));
            // O custo das mercadorias vendidas no período: 2 x 30 + 1 x 10.
            Assert.Equal(70, StockCentral.getCustoMercadoriaVendida(produto, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1)));
        }

        [Fact]
        public void TransferenciaDe4ListadaPorCadaBuscarTransferencia()
        {
            int origem = Armazem(), codDestino = NovoArmazem();
            int produto = Produto(), pu = Unidade(produto);
            int stockOrigem = Stock(produto, origem), stockDestino = Stock(produto, codDestino);
            int entrada = Entrada(stockOrigem, pu, 10);
            // The transfer is recorded under a document of type 15, which the destination entry
            // reuses.
            int documento = Documento(15);

            // The same transfer is written to both transfer tables, and each search must show the
            // 4.
            Assert.True(new TransferenciaProdutoCentral { Descricao = "TRANSFERENCIA", Documento = { Codigo = documento }, Entrada = { Codigo = entrada }, Armazem = { Codigo = codDestino }, ProdutoUnidade = { Codigo = pu }, Qtdade = 4 }.Inserir());
            Assert.True(new TransferenciaProdutoArmazemCentral { Descricao = "TRANSFERENCIA", Documento = { Codigo = documento }, Entrada = { Codigo = entrada }, ArmazemOrigem = { Codigo = origem }, ArmazemDestino = { Codigo = codDestino }, ProdutoUnidade = { Codigo = pu }, Qtdade = 4 }.Inserir());
            DataTable t1 = TransferenciaProdutoCentral.BuscarTransferencia(documento), t2 = TransferenciaProdutoArmazemCentral.BuscarTransferencia(documento);
            Assert.All(new[] { t1, t2 }, t => Assert.Equal(4.0, Conversor.GetDouble(t.Rows.Cast<DataRow>().Single()["qtdade"])));
            // Get(1) loads the linked rows, including the destination warehouse.
            Assert.Equal(codDestino, new TransferenciaProdutoArmazemCentral(t2.Rows[0]["codigo"]).Get(1).ArmazemDestino.Codigo);
            // O registo não mexe no stock; a transferência sai da entrada de origem e entra no destino.
            Assert.Equal(10, Qtdade(stockOrigem));
            // 4 leave the origin entry (10 → 6) and a new entry of 4 arrives at the destination.
            StockSaidaCentral.ReduzirStock(entrada, 4);
            Entrada(stockDestino, pu, 4, 0, documento);
            Assert.Equal(6, Qtdade(stockOrigem));
            Assert.Equal(4, Qtdade(stockDestino));
        }

        [Fact]
        public void InventarioQueConta7NumStockDe10DeixaQtdade7()
        {
            int produto = Produto();
            // The unit sells at 30.
            int pu = Unidade(produto, 1, 30);
            int stock = Stock(produto, Armazem());
            // 10 units at a cost of 20.
            int entrada = Entrada(stock, pu, 10, 20);
            int documento = Documento(9);
            // Counting 7 sets the stock to 7. The old entry is emptied to 0 and a new entry holds
            // the 7.
            Assert.True(StockEntradaCentral.FazerInventario(documento, stock, pu, 7, "INVENTARIO"));
            Assert.Equal(7, Qtdade(stock));
            Assert.Equal(0, new StockEntradaCentral(entrada).Get(0).Actual);
            // A nova entrada do inventário leva o último custo de compra.
            var nova = new StockEntradaCentral(StockEntradaCentral.GetByProduto(produto).Codigo).Get(0);
            Assert.Equal(7, nova.Actual);
            Assert.Equal(20, nova.Custo);
            DataTable relatorio = StockCentral.StockInventario("produtos.codigo=" + produto);
            // 7 × 30 = 210. The report values the stock at the unit's sale price, not at the cost
            // of 20 (which would give 140).
            Assert.Equal(210.0, Conversor.GetDouble(relatorio.Rows[0]["Total"]));
            Assert.Equal(7.0, Conversor.GetDouble(StockCentral.StockInventarioExistencia("produtos.codigo=" + produto).Rows[0]["qtdade"]));
        }

        [Fact]
        public void DiferencaDeInventarioEGuardadaEOCustoDadoSoValeSemCustoDaUnidade()
        {
            int produto = Produto(), pu = Unidade(produto);
            int stock = Stock(produto, Armazem());
            Entrada(stock, pu, 10);
            int documento = Documento(9);
            // The count row shows 12 counted against 10 recorded, an excess of 2.
            Assert.True(new StockInventarioCentral { Documento = { Codigo = documento }, Stock = { Codigo = stock }, produtoUnidade = { Codigo = pu }, Descricao = "CONTAGEM", StockFisico = 12, Qtdade = 10, Diferenca = 0, Excesso = 2 }.Inserir());
            DataTable contagem = StockInventarioCentral.BuscarProdutoInventario(documento);
            Assert.Equal(2.0, Conversor.GetDouble(contagem.Rows[0]["Excesso"]));
            // The entry had no cost (0), so the given cost of 15 is used for the new entry.
            Assert.True(StockEntradaCentral.FazerInventario(documento, stock, pu, 12, "INVENTARIO", 15));
            Assert.Equal(12, Qtdade(stock));
            Assert.Equal(15, StockEntradaCentral.GetByProduto(produto).Custo);
        }

        [Fact]
        public void EncomendaLidaPorGetComEstadoEMorada()
        {
            string estado = Unico("PENDENTE");
            Assert.True(new EstadoEncomendaCentral { Descricao = estado }.Inserir());
            int codEstado = Cod(EstadoEncomendaCentral.Tabela, estado);
            string morada = Unico("RUA");
            int documento = Documento(5);
            Assert.True(new EncomendaCentral { Documento = { Codigo = documento }, Estado = { Codigo = codEstado }, Morada = morada, Contacto = "923000000" }.Inserir());
            // The order is found by its address, which was built with Unico.
            int codigo = Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(EncomendaCentral.Tabela, "morada='" + morada + "'").Rows[0]["codigo"]);
            // Get(1) loads the order with its state and document.
            var encomenda = new EncomendaCentral(codigo).Get(1);
            Assert.Equal(morada, encomenda.Morada);
            Assert.Equal(estado, new EstadoEncomendaCentral(encomenda.Estado.Codigo).Get().Descricao);
            Assert.Equal(documento, encomenda.Documento.Codigo);
        }

        [Fact]
        public void GetCodigoCambioMoedaDevolveOCambioGuardado()
        {
            // For currencies, Inserir returns the new code.
            int moeda = new MoedaCentral { Descricao = Unico("MOEDA"), Abreviatura = "EUR" }.Inserir();
            // A currency with no exchange rate gives 0.
            Assert.Equal(0, CambioCentral.GetCodigoCambioMoeda(moeda));
            int cambio = new CambioCentral { Moeda = { Codigo = moeda }, Cambio = 950.5, Data = DateTime.Today }.Inserir();
            Assert.Equal(cambio, CambioCentral.GetCodigoCambioMoeda(moeda));
            // The object is built with the currency code, and GetAtual reads its current rate.
            Assert.Equal(950.5, new CambioCentral(moeda).GetAtual(0).Cambio);
        }

        [Fact]
        public void TaxaLeOSeuImpostoEDiasDaSemana()
        {
            // The class name ImpostoCental is used as it is.
            Assert.True(new ImpostoCental { Descricao = "IVA" }.Inserir());
            int imposto = Cod(ImpostoCental.Tabela, "IVA");
            Assert.True(new TaxaImpostoCentral { Descricao = "IVA 14", Taxa = 14, Imposto = { Codigo = imposto } }.Inserir());
            var taxa = new TaxaImpostoCentral(Cod(TaxaImpostoCentral.Tabela, "IVA 14")).Get(1);
            Assert.Equal(14, taxa.Taxa);
            // Gravar só a taxa deixa a descrição como estava.
            Assert.True(new TaxaImpostoCentral { Codigo = taxa.Codigo, Taxa = 14 }.Inserir());
            Assert.Equal("IVA 14", new TaxaImpostoCentral(taxa.Codigo).Get(0).Descricao);
            Assert.Equal("IVA", taxa.Imposto.Descricao);
            // Days are looked up by their English name. Monday maps to code 2.
            Assert.Equal(2, DiaSemanaCentral.BuscarCodDiasSemana("Monday"));
            Assert.Equal("SÁBADO", DiaSemanaCentral.BuscarDiasSemana("Saturday"));
            // The second argument reverses the answer for the same Saturday.
            Assert.True(DiaSemanaCentral.VerificarSabadoDomingo("Saturday", false));
            Assert.False(DiaSemanaCentral.VerificarSabadoDomingo("Saturday", true));
        }
    }
}
