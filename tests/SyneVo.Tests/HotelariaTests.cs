/*
 * Exercises rooms, tariffs, reservations, stays, tables and event areas against the live database.
 * Small builders each insert one record and return its code or reloaded object: a tax rate, a room
 * type, a room, a room tariff with its product and unit, an area with an event tariff, and an
 * invoice after opening a shift. Tests compose these builders, then check totals, reservation
 * windows and room or table states through the query methods. ConfigurarHotelEEvento loads the
 * hotel and event hours into Motor. The expected dates (14:00/12:00 for rooms, 08:00/18:00 for
 * events) match the hours it inserts when none exist.
 */
using System;
using System.Data;
using System.Linq;
using SyneVo.Evento;
using Xunit;

namespace SyneVo.Tests
{
    /// <summary>Hotelaria, restauração e eventos: quartos, tarifas, reservas, estadias, mesas e áreas.</summary>
    public class HotelariaTests : TesteBaseDados
    {

        /// <summary>
        /// Membership check on a query result: true when any row's first column, read as a number,
        /// equals the code. The column compared is therefore whatever the query puts first.
        /// </summary>
        private static bool Lista(DataTable dt, int codigo) => dt.Rows.Cast<DataRow>().Any(r => NPSolucoes.Conversor.GetNumero(r[0]) == codigo);

        /// <summary>
        /// Creates a fresh tax and a rate under it, then finds the rate by its description, because
        /// Inserir here returns only success. For example, Taxa(14) gives the 14% rate behind 11400
        /// = 10000 + 1400.
        /// </summary>
        private static int Taxa(double taxa)
        {
            string imposto = Unico("IVA");
            Assert.True(new ImpostoCental { Descricao = imposto, Abreviatura = "IVA" }.Inserir());
            string descricao = Unico("IVA " + taxa + "%");
            Assert.True(new TaxaImpostoCentral { Descricao = descricao, Taxa = taxa, Imposto = { Codigo = Motor.BuscarCodigoPelaDescricao(ImpostoCental.Tabela, imposto) } }.Inserir());
            return Motor.BuscarCodigoPelaDescricao(TaxaImpostoCentral.Tabela, descricao);
        }

        /// <summary>
        /// Inserts a room type and returns its code by looking the description up again.
        /// </summary>
        private static int TipoQuarto()
        {
            string descricao = Unico("SUITE");
            Assert.True(new TipoQuartoCentral { Descricao = descricao }.Inserir());
            return Motor.BuscarCodigoPelaDescricao(TipoQuartoCentral.Tabela, descricao);
        }

        /// <summary>
        /// Here Inserir returns the new code. It is stored back on the object so later
        /// LancarQuarto, ReservarQuarto and Actualizar calls address this row.
        /// </summary>
        private static QuartoCentral Quarto(int tipo)
        {
            var quarto = new QuartoCentral { Descricao = Unico("QUARTO"), Tipo = { Codigo = tipo } };
            quarto.Codigo = quarto.Inserir();
            Assert.True(quarto.Codigo > 0);
            return quarto;
        }

        /// <summary>Tarifa de 24 horas: um produto de serviço com a taxa, e a sua unidade a 11400 com IVA.</summary>
        private static (TarifaProdutosCentral, ProdutoUnidadeCentral) TarifaQuarto(int tipo, int taxa)
        {
            // The tariff product is flagged as a service and a tariff, and carries the given tax
            // rate; Inserir returns its code.
            int produto = new ProdutoCentral { Descricao = Unico("DIARIA"), Taxa = { Codigo = taxa }, Servico = 1, Tarifa = 1 }.Inserir();
            // Unit 1 with quantity 1 costs 10000 and sells at 11400, which is 10000 plus 14% when
            // the rate is 14.
            Assert.True(new ProdutoUnidadeCentral { Produto = { Codigo = produto }, Unidade = { Codigo = 1 }, Qtdade = 1, Preco = 10000, PrecoVenda = 11400 }.Inserir());
            // Links the product to the room type as a 24-hour tariff.
            int tarifa = new TarifaProdutosCentral { Produto = { Codigo = produto }, Tipo = { Codigo = tipo }, Horas = 24 }.Inserir();
            // Both are reloaded with Get, so the returned objects carry related data such as
            // Produto.Taxa.Descricao, which the tax summary check compares against.
            return (new TarifaProdutosCentral(tarifa).Get(1), new ProdutoUnidadeCentral(ProdutoUnidadeCentral.GetByProdutoUnidade(produto, 1)).Get(1));
        }

        /// <summary>
        /// Inserts a configuration only when the lookup returns 0, so repeated calls across tests
        /// keep one row. It then always reloads both configurations into Motor.
        /// </summary>
        private static void ConfigurarHotelEEvento()
        {
            if (ConfiguracaoHoteleiraCentral.GetCodigoConfiguracaoEnpresa() == 0)
                new ConfiguracaoHoteleiraCentral { Entrada = "14:00", Saida = "12:00", Hora = 0 }.Inserir();
            Motor.ConfiguracaoHoteleira = new ConfiguracaoHoteleiraCentral(ConfiguracaoHoteleiraCentral.GetCodigoConfiguracaoEnpresa()).Get(1);
            if (Sistema.ConfiguracaoEventoCentral.GetCodigoConfiguracaoEnpresa() == 0)
                new Sistema.ConfiguracaoEventoCentral { Entrada = "08:00", Saida = "18:00", Hora = 0 }.Inserir();
            Motor.ConfiguracaoEvento = new Sistema.ConfiguracaoEventoCentral().Get(1);
        }

        /// <summary>
        /// Gravar delegates return a boxed KeyValuePair&lt;bool,string&gt;, and Key is the success
        /// flag; any other result type makes this cast throw.
        /// </summary>
        private static bool Gravou(object par) => ((System.Collections.Generic.KeyValuePair<bool, string>)par).Key;

        /// <summary>
        /// Opens a shift first, then creates a new client per call, so each invoice has its own
        /// client.
        /// </summary>
        private static DocumentoCentral Documento()
        {
            AbrirTurno();
            int cliente = new EntidadeCentral { Nome = Unico("HOSPEDE") }.Inserir();
            var documento = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.FACTURA).Codigo, cliente);
            Assert.True(documento.Codigo > 0);
            return documento;
        }

        /// <summary>
        /// Reservation state code looked up by its description.
        /// </summary>
        private static int Estado(string descricao) => Motor.GetCodigoPelaDescricao(EstadoReservaCentral.Tabela, descricao);

        /// <summary>
        /// Moves every room reservation of the document to the given state, saving each one and
        /// asserting the save succeeded.
        /// </summary>
        private static void MudarEstado(int documento, string estado)
        {
            foreach (DataRow linha in ReservaQuartoCentral.GetByDocumento(documento).Rows)
            {
                var reserva = new ReservaQuartoCentral(linha[0]).Get(0);
                reserva.Estado.Codigo = Estado(estado);
                Assert.True(reserva.Actualizar());
            }
        }

        /// <summary>
        /// The event tariff for the new area covers 24 hours at 50000, selling at 57000. With the
        /// 14% rate the tax is 50000 × 0.14 = 7000.
        /// </summary>
        private static (AreaCentral, TarifaEventoCentral) AreaComTarifa()
        {
            string descricao = Unico("SALAO");
            Assert.True(new AreaCentral { Descricao = descricao }.Inserir());
            var area = new AreaCentral(Motor.BuscarCodigoPelaDescricao(AreaCentral.Tabela, descricao)).Get();
            int tarifa = new TarifaEventoCentral { Descricao = Unico("DIA DE EVENTO"), Horas = 24, Taxa = { Codigo = Taxa(14) }, Area = { Codigo = area.Codigo }, Preco = 50000, Precovenda = 57000 }.Inserir();
            return (area, new TarifaEventoCentral(tarifa).Get(1));
        }

        [Fact]
        public void QuartoNovoEListadoPorBuscarQuartosLivre()
        {
            var quarto = Quarto(TipoQuarto());
            // A new room with no reservation or stay shows up among the free rooms matching its
            // description.
            Assert.True(Lista(QuartoCentral.BuscarQuartosLivre(quarto.Descricao), quarto.Codigo));
        }

        [Fact]
        public void TarifaDeUmTipoDeQuartoEListadaPorBuscarTarifaEmpresa()
        {
            // TarifaCentral.Inserir returns the new code, which must then appear in the company
            // tariff list.
            int codigo = new TarifaCentral { Descricao = Unico("NOITE"), Horas = 24, Tipo = { Codigo = TipoQuarto() }, Taxa = { Codigo = Taxa(14) }, Preco = 10000, Precovenda = 11400 }.Inserir();
            Assert.True(codigo > 0);
            Assert.True(Lista(TarifaCentral.BuscarTarifaEmpresa(), codigo));
        }

        [Fact]
        public void TarifaImportadaViraProdutoDoTipoELinhaDoHotelFicaSemIva()
        {
            // Makes sure a default warehouse exists, since the stock row of the imported product
            // is later fetched from it.
            if (ArmazemCentral.GetArmazemPadrao() == 0)
                Assert.True(new ArmazemCentral { Descricao = Unico("ARMAZEM"), Empresa = { Codigo = Motor.Empresa.Codigo } }.Inserir());
            int tipo = TipoQuarto();
            string descricao = Unico("DIARIA EXECUTIVA");
            // Imports a 24-hour tariff for the room type as a product priced at 10000, selling at
            // 11400, with a 14% rate; the returned product code must be positive.
            int produto = TarifaCentral.GetCodigoProdutoTarifa(descricao, 10000, Taxa(14), 11400, tipo, 24, 0, 0);
            Assert.True(produto > 0);
            DataTable tarifas = TarifaProdutosCentral.BuscarTarifaEmpresa(descricao);
            Assert.Single(tarifas.Rows);
            // The tariff row's Qtdade column holds the 24 hours.
            Assert.Equal(24, NPSolucoes.Conversor.GetNumero(tarifas.Rows[0]["Qtdade"]));
            Assert.Equal(tipo, new TarifaProdutosCentral(tarifas.Rows[0][0]).Get(0).Tipo.Codigo);

            // Com IVA, o produto não leva motivo de isenção (Importar marca a isenção 1).
            var p = new ProdutoCentral(produto).Get(0);
            // The exemption is cleared and saved before posting, so the line is taxed and the 1400
            // tax below holds.
            p.CodIsencaoIva = 0;
            p.Actualizar();
            var stock = new StockCentral(StockCentral.GetByProdutoArmazem(produto, ArmazemCentral.GetArmazemPadrao())).Get(1);
            var unidade = new ProdutoUnidadeCentral(ProdutoUnidadeCentral.GetByProdutoUnidade(produto, 1)).Get(1);
            var documento = Documento();
            // Posts one unit at 11400. The checks expect it split into 10000 net and 1400 tax at
            // 14%.
            documento.LancarSaidaStockHotel(stock, unidade, 1, 0, true, false, 11400, false, "", 0, stock.Produto.Servico);
            Assert.Equal(10000, DocumentoCentral.GetTotalIliquido(documento.Codigo), 2);
            Assert.Equal(1400, DocumentoCentral.GetTotalImposto(documento.Codigo), 2);

            // Importar outra vez a mesma descrição reaproveita o produto, sem lhe dar um segundo stock.
            Assert.Equal(produto, TarifaCentral.GetCodigoProdutoTarifa(descricao, 10000, Taxa(14), 11400, tipo, 24, 0, 0));
            // A single stock row for the product shows the second import did not add stock.
            Assert.Single(Motor.BuscarTabela_com_Criterio(StockCentral.Tabela, "codproduto=" + produto).Rows);
        }

        [Fact]
        public void LancarQuartoA10000DaIliquidoHoteleiro10000()
        {
            ConfigurarHotelEEvento();
            int tipo = TipoQuarto();
            var (tarifa, unidade) = TarifaQuarto(tipo, Taxa(14));
            var documento = Documento();
            // Checks a guest in 30 days ahead at 14:00. The false argument marks a direct stay
            // rather than one coming from a reservation.
            Assert.True(documento.LancarQuarto(Quarto(tipo), tarifa, DateTime.Today.AddDays(30).AddHours(14), false, unidade));
            // Net and tax come from the tariff unit: 10000 and 1400.
            Assert.Equal(10000, DocumentoCentral.GetTotalIliquidoHoteleiro(documento.Codigo), 2);
            Assert.Equal(1400, DocumentoCentral.GetTotalImpostoHoteleiro(documento.Codigo), 2);
        }

        [Fact]
        public void CriarComAMesa3GuardaMesa3()
        {
            AbrirTurno();
            // The third argument is a table number, stored on the document as "MESA 3".
            var documento = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.FACTURA).Codigo, 1, 3);
            Assert.True(documento.Codigo > 0);
            Assert.Equal("MESA 3", new DocumentoCentral(documento.Codigo).Get(0).Mesa);
        }

        [Fact]
        public void ReservarAreaParaAmanhaDeixaAAreaReservadaAmanha()
        {
            ConfigurarHotelEEvento();
            var (area, tarifa) = AreaComTarifa();
            DateTime amanha = DateTime.Today.AddDays(1);
            // Books the area from tomorrow to the day after. A window inside tomorrow is reserved,
            // and one ten days later is not.
            Documento().ReservarArea(area, tarifa, amanha, amanha.AddDays(1));
            Assert.True(ReservaAreaCentral.AreaReservada(area.Codigo, amanha, amanha.AddHours(23)));
            Assert.False(ReservaAreaCentral.AreaReservada(area.Codigo, amanha.AddDays(10), amanha.AddDays(11)));
        }

        [Fact]
        public void RegistosRecusamDescricaoVaziaENaoDuplicamALimpezaFicaComDataEUtilizador()
        {
            // An empty description and a null one are both refused.
            Assert.False(Gravou(TipoQuartoCentral.Gravar()("")));
            Assert.False(Gravou(EstadoQuartoCentral.Gravar()(null)));
            string tipo = Unico("DUPLO");
            TipoQuartoCentral.Gravar()(tipo);
            // Saving an existing description still reports success, but the query below shows no
            // second row is created.
            Assert.True(Gravou(TipoQuartoCentral.Gravar()(tipo)));
            Assert.Single(Motor.BuscarTabela_com_Criterio(TipoQuartoCentral.Tabela, "descricao='" + tipo + "'").Rows);

            var quarto = Quarto(Motor.BuscarCodigoPelaDescricao(TipoQuartoCentral.Tabela, tipo));
            // A newly inserted room starts in the LIVRE state.
            Assert.Equal("LIVRE", new QuartoCentral(quarto.Codigo).Get(1).EstadoQuarto.Descricao);
            // The cleaning is inserted without a user or date; the checks below expect both filled
            // with the current user and today.
            Assert.True(new LimpezaquartoCentral { Quarto = { Codigo = quarto.Codigo }, Observacao = "LENCOIS" }.Inserir());
            var limpeza = new LimpezaquartoCentral(Motor.BuscarTabela_com_Criterio(LimpezaquartoCentral.Tabela, "codquarto=" + quarto.Codigo).Rows[0][0]).Get(0);
            Assert.Equal(Motor.UtilizadorCodigo, limpeza.Usuario.Codigo);
            Assert.Equal(DateTime.Today, limpeza.Data.Date);
        }

        [Fact]
        public void QuartoReservadoNasDatasDasReservasELivreDepoisOuCancelado()
        {
            ConfigurarHotelEEvento();
            int tipo = TipoQuarto();
            var (tarifa, unidade) = TarifaQuarto(tipo, Taxa(14));
            var quarto = Quarto(tipo);
            DateTime d = DateTime.Today;
            // A primeira reserva é a mais tardia; a segunda, feita depois, é a mais cedo.
            var tarde = Documento();
            // The later stay runs from day 20 to day 22.
            tarde.ReservarQuarto(quarto, tarifa, d.AddDays(20), d.AddDays(22), unidade);
            Documento().ReservarQuarto(quarto, tarifa, d.AddDays(5), d.AddDays(6), unidade);
            // GetByDocumento on the first document's code returns two rows here, even though the
            // second booking was made on another document.
            Assert.Equal(2, ReservaQuartoCentral.GetByDocumento(tarde.Codigo).Rows.Count);
            // Checks points in time: day 5 at 20:00 and day 21 at 08:00 fall inside the two stays,
            // while day 23 is after both.
            Assert.True(ReservaQuartoCentral.QuartoReservado(quarto.Codigo, d.AddDays(5).AddHours(20)));
            Assert.True(ReservaQuartoCentral.QuartoReservado(quarto.Codigo, d.AddDays(21).AddHours(8)));
            Assert.False(ReservaQuartoCentral.QuartoReservado(quarto.Codigo, d.AddDays(23)));
            // Lista-se a reserva que a busca toca, mesmo a que começa antes e acaba depois dela.
            int reservaTarde = NPSolucoes.Conversor.GetNumero(ReservaQuartoCentral.GetByDocumento(tarde.Codigo).Rows[0][0]);
            // Both search windows sit inside the day 20–22 stay, which starts before and ends
            // after them, and the stay is still listed; a day 30–31 window does not find it.
            Assert.True(Lista(ReservaQuartoCentral.GetReservas(d.AddDays(20), d.AddDays(20).AddHours(23), Estado(NPSolucoes.Constante.Reserva.NOVA)), reservaTarde));
            Assert.True(Lista(ReservaQuartoCentral.GetReservas(d.AddDays(21), d.AddDays(21).AddHours(10), Estado(NPSolucoes.Constante.Reserva.NOVA)), reservaTarde));
            Assert.False(Lista(ReservaQuartoCentral.GetReservas(d.AddDays(30), d.AddDays(31), Estado(NPSolucoes.Constante.Reserva.NOVA)), reservaTarde));

            // Uma reserva que começa hoje aparece nas do dia; cancelada, deixa o quarto livre.
            var outro = Quarto(tipo);
            var hoje = Documento();
            hoje.ReservarQuarto(outro, tarifa, d, d.AddDays(1), unidade);
            // GetReservaEstado lists by state. Here the first column Lista compares is matched
            // against the document code.
            Assert.True(Lista(ReservaQuartoCentral.GetReservaEstado(Estado(NPSolucoes.Constante.Reserva.NOVA)), hoje.Codigo));
            Assert.True(ReservaQuartoCentral.QuartoReservado(outro.Codigo, d.AddHours(20)));
            // Cancelling the only reservation on the other room frees it on that same evening.
            MudarEstado(hoje.Codigo, NPSolucoes.Constante.Reserva.Cancelada);
            Assert.False(ReservaQuartoCentral.QuartoReservado(outro.Codigo, d.AddHours(20)));
        }

        [Fact]
        public void LancarQuartoRecusaOQuartoComReservaConfirmadaParaEsseDia()
        {
            ConfigurarHotelEEvento();
            int tipo = TipoQuarto();
            var (tarifa, unidade) = TarifaQuarto(tipo, Taxa(14));
            var quarto = Quarto(tipo);
            DateTime dia = DateTime.Today.AddDays(40);
            var reserva = Documento();
            reserva.ReservarQuarto(quarto, tarifa, dia, dia.AddDays(1), unidade);
            // A reservation still in the NOVA state does not block check-in on its first day.
            Assert.False(ReservaQuartoCentral.QuartoReservadoCheckin(quarto.Codigo, dia.AddHours(10)));
            MudarEstado(reserva.Codigo, NPSolucoes.Constante.Reserva.Confirmada);
            // Once confirmed, it blocks check-in on that day at 10:00 but not on the following day
            // at 10:00.
            Assert.True(ReservaQuartoCentral.QuartoReservadoCheckin(quarto.Codigo, dia.AddHours(10)));
            Assert.False(ReservaQuartoCentral.QuartoReservadoCheckin(quarto.Codigo, dia.AddDays(1).AddHours(10)));

            var outro = Documento();
            // Messages are cleared so the check below sees only the text produced by this refused
            // posting.
            BaseDados.Mensagens.Clear();
            Assert.False(outro.LancarQuarto(quarto, tarifa, dia.AddHours(10), false, unidade));
            Assert.Contains("Reserva", BaseDados.Mensagens);
            // The refused posting leaves the document's hotel net total at 0.
            Assert.Equal(0, DocumentoCentral.GetTotalIliquidoHoteleiro(outro.Codigo));
            // Vinda da reserva, a estadia não é verificada.
            Assert.True(reserva.LancarQuarto(quarto, tarifa, dia.AddHours(10), true, unidade));
        }

        [Fact]
        public void EstadiaChegaAsLinhasDaFacturaEOcupaOQuarto()
        {
            ConfigurarHotelEEvento();
            int tipo = TipoQuarto(), taxa = Taxa(14);
            var (tarifa, unidade) = TarifaQuarto(tipo, taxa);
            var quarto = Quarto(tipo);
            var documento = Documento();
            DateTime dia = DateTime.Today.AddDays(50);
            // A segunda diária continua da saída da primeira: 14:00, 12:00 do dia seguinte, 12:00 do outro.
            Assert.True(documento.LancarQuarto(quarto, tarifa, dia.AddHours(14), false, unidade));
            // The second daily stay starts where the first one ended.
            Assert.True(documento.LancarQuarto(quarto, tarifa, dia.AddHours(14), false, unidade));
            // 14:00 on the day, then 12:00 the next day, then 12:00 the day after: the stay ends
            // on day+2 at 12:00.
            Assert.Equal(dia.AddDays(2).AddHours(12), QuartoCentral.MostraSaida(documento.Codigo, quarto.Codigo));
            DataTable linhas = AtendimentoQuartoCentral.GetByDocumento(documento.Codigo);
            Assert.Equal(2, linhas.Rows.Count);
            // Each of the two lines carries 1400 tax, which is 14% of 10000.
            Assert.All(linhas.Rows.Cast<DataRow>(), r => Assert.Equal(1400, NPSolucoes.Conversor.GetDouble(r["ImpostoTotal"]), 2));

            // Ordering by codigo picks the first line posted.
            var primeira = Motor.BuscarTabela_com_Criterio(AtendimentoQuartoCentral.Tabela, "coddocumento=" + documento.Codigo + " order by codigo").Rows[0][0];
            // Reprices the first line at quantity 1, 10000, with a 10% discount and 14% tax. The
            // discount is 1000, the line total 9000 and its tax 1260; adding the untouched line's
            // 1400 gives 2660.
            DocumentoCentral.ActualizaQuartos(NPSolucoes.Conversor.GetNumero(primeira), 1, 10000, 10, 14);
            Assert.Equal(1000, DocumentoCentral.GetTotalDescontoHoteleiro(documento.Codigo), 2);
            Assert.Equal(2660, DocumentoCentral.GetTotalImpostoHoteleiro(documento.Codigo), 2);
            Assert.Equal(9000, new AtendimentoQuartoCentral(primeira).Get(0).Total, 2);

            // Só um quarto OCUPADO dá a entrada e a saída da estadia; ocupado, sai da lista dos livres.
            Assert.Equal(new DateTime(), AtendimentoQuartoCentral.GetEntrada(quarto.Codigo, documento.Codigo));
            // Before the room is marked OCUPADO, GetEntrada returns a default DateTime; here it is
            // set to OCUPADO and linked to the document.
            quarto.EstadoQuarto.Codigo = Motor.GetCodigoPelaDescricao(EstadoQuartoCentral.Tabela, NPSolucoes.Constante.EstadoQuarto.OCUPADO);
            quarto.Documento = documento.Codigo;
            // For rooms, Actualizar returns a number, and the check expects it to be positive.
            Assert.True(quarto.Actualizar() > 0);
            // The entry is the first check-in at 14:00, and the exit is day+2 at 12:00.
            Assert.Equal(dia.AddHours(14), AtendimentoQuartoCentral.GetEntrada(quarto.Codigo, documento.Codigo));
            Assert.Equal(dia.AddDays(2).AddHours(12), AtendimentoQuartoCentral.GetSaida(quarto.Codigo, documento.Codigo));
            // An occupied room leaves the free list but is still found by BuscarQuartos.
            Assert.False(Lista(QuartoCentral.BuscarQuartosLivre(quarto.Descricao), quarto.Codigo));
            Assert.True(Lista(QuartoCentral.BuscarQuartos(quarto.Descricao), quarto.Codigo));

            // O resumo de imposto lê a taxa pela tarifa (TarifaProdutos) e o imposto do seu produto.
            DataRow resumo = Assert.Single(Linhas(Motor.ResumodeImpostoHoteleiro(documento.Codigo)));
            Assert.Equal(tarifa.Produto.Taxa.Descricao, resumo["abreviatura"].ToString());
            Assert.Equal(2660, NPSolucoes.Conversor.GetDouble(resumo["Valor"]), 2);
            Assert.Equal(19000, NPSolucoes.Conversor.GetDouble(resumo["Total"]), 2);
        }

        [Fact]
        public void EventoRecusadoAntesDaReservaChegaAsLinhasDaFactura()
        {
            ConfigurarHotelEEvento();
            var (area, tarifa) = AreaComTarifa();
            DateTime dia = DateTime.Today.AddDays(60);
            var documento = Documento();
            // Dia inteiro: das 08:00 às 18:00 do dia seguinte.
            documento.ReservarArea(area, tarifa, dia, dia.AddDays(1));
            // The new area reservation's code is read from Motor.Carrega right after ReservarArea.
            int reserva = NPSolucoes.Conversor.GetNumero(Motor.Carrega.Codigo);
            // The event hours set the exit to 18:00 on the following day.
            Assert.Equal(dia.AddDays(1).AddHours(18), new ReservaAreaCentral(reserva).Get(0).Saida);
            // At 07:00 on the day, the area counts as reserved for check-in.
            Assert.True(ReservaAreaCentral.AreaReservadaCheckin(area.Codigo, dia.AddHours(7)));

            BaseDados.Mensagens.Clear();
            // Posting at 07:00 is refused with a message containing "Reserva", while posting at
            // 09:00 is accepted.
            Assert.False(documento.LancarArea(area, tarifa, dia.AddHours(7), reserva));
            Assert.Contains("Reserva", BaseDados.Mensagens);
            Assert.True(documento.LancarArea(area, tarifa, dia.AddHours(9), reserva));

            // The event line gives 50000 net and 7000 tax (14%).
            Assert.Equal(50000, DocumentoCentral.GetTotalIliquidoEvento(documento.Codigo), 2);
            Assert.Equal(7000, DocumentoCentral.GetTotalImpostoEvento(documento.Codigo), 2);
            DataTable linhas = AtendimentoAreaCentral.GetByDocumentoEvento(documento.Codigo);
            Assert.Single(linhas.Rows);
            // The event line reports the area description in its "Quarto" column.
            Assert.Equal(area.Descricao, linhas.Rows[0]["Quarto"].ToString());
            Assert.Equal(7000, NPSolucoes.Conversor.GetDouble(linhas.Rows[0]["ImpostoTotal"]), 2);
            // The same event line is also returned by the room-attendance query for events.
            Assert.Single(AtendimentoQuartoCentral.GetByDocumentoEvento(documento.Codigo).Rows);
            Assert.Equal(dia.AddDays(1).AddHours(18), QuartoCentral.MostraSaidaArea(documento.Codigo, area.Codigo));
            DataTable resumo = Motor.ResumodeImpostoEvento(documento.Codigo);
            Assert.Single(resumo.Rows);
            Assert.Equal(7000, NPSolucoes.Conversor.GetDouble(resumo.Rows[0]["Valor"]), 2);
        }

        [Fact]
        public void AreaReservadaNasDatasDasReservasELivreDepois()
        {
            ConfigurarHotelEEvento();
            var (area, tarifa) = AreaComTarifa();
            DateTime d = DateTime.Today;
            // A reserva mais tardia é a mais antiga.
            Documento().ReservarArea(area, tarifa, d.AddDays(30), d.AddDays(31));
            // The first reservation is loaded from Motor.Carrega before the second booking
            // replaces it there.
            var tardia = new ReservaAreaCentral(Motor.Carrega.Codigo).Get(0);
            Documento().ReservarArea(area, tarifa, d.AddDays(3), d.AddDays(4));
            // AreaReservado checks a single point in time: day 3 at noon and day 31 at 08:00 are
            // inside the bookings, and day 32 is after both.
            Assert.True(ReservaAreaCentral.AreaReservado(area.Codigo, d.AddDays(3).AddHours(12)));
            Assert.True(ReservaAreaCentral.AreaReservado(area.Codigo, d.AddDays(31).AddHours(8)));
            Assert.False(ReservaAreaCentral.AreaReservado(area.Codigo, d.AddDays(32)));
            // AreaReservada checks a window against the day 30–31 booking, and a day 10–11 window
            // overlaps nothing.
            Assert.True(ReservaAreaCentral.AreaReservada(area.Codigo, d.AddDays(30), d.AddDays(30).AddHours(23)));
            Assert.False(ReservaAreaCentral.AreaReservada(area.Codigo, d.AddDays(10), d.AddDays(11)));
            // Umas horas dentro da reserva, sem nenhuma das suas pontas, também a encontram.
            Assert.True(ReservaAreaCentral.AreaReservada(area.Codigo, d.AddDays(30).AddHours(9), d.AddDays(30).AddHours(17)));
            // Depois do checkout a área fica livre nessas datas; gravar uma reserva que não existe dá 0.
            tardia.Estado.Codigo = Estado(NPSolucoes.Constante.Reserva.Checkout);
            // For area reservations, Atualizar returns a number; it is positive for an existing
            // row and 0 for the code int.MaxValue, which matches no row.
            Assert.True(tardia.Atualizar() > 0);
            Assert.Equal(0, new ReservaAreaCentral { Codigo = int.MaxValue, Estado = { Codigo = tardia.Estado.Codigo } }.Atualizar());
            // After checkout, the day 30 window no longer counts as reserved.
            Assert.False(ReservaAreaCentral.AreaReservada(area.Codigo, d.AddDays(30), d.AddDays(30).AddHours(23)));
        }

        [Fact]
        public void MesaLivreFicaOcupadaComODocumentoEOPedido()
        {
            // The table number is random and large, making a clash with existing tables unlikely.
            int numero = new Random().Next(1000, 999999);
            Assert.True(new MesaCentral { Numero = numero, Lugares = 4 }.Inserir());
            int codigo = MesaCentral.GetCodigoPorNumero(numero);
            // MostrarMesas(0) lists free tables, and the new table appears there.
            Assert.True(Lista(MesaCentral.MostrarMesas(0), codigo));
            AbrirTurno();
            var documento = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(NPSolucoes.Constante.TipoDocumentos.FACTURA).Codigo, 1, numero);
            var mesa = new MesaCentral(codigo).Get();
            mesa.Documento = documento.Codigo;
            // Once a document is linked, the table moves from the list for 0 to the list for 1.
            Assert.True(mesa.Actualizar());
            Assert.False(Lista(MesaCentral.MostrarMesas(0), codigo));
            Assert.True(Lista(MesaCentral.MostrarMesas(1), codigo));
            // A numbered order ties the table to the document.
            Assert.True(new PedidoDocumentoCentral { Numero = 1, Mesa = { Codigo = codigo }, Documento = { Codigo = documento.Codigo } }.Inserir());
            var pedido = new PedidoDocumentoCentral(PedidoDocumentoCentral.GetCodigoByDocumento(documento.Codigo)).Get();
            Assert.Equal(numero, pedido.Mesa.Numero);
            // Loading the order resolves its table number and the document's table text "MESA n".
            Assert.Equal("MESA " + numero, pedido.Documento.Mesa);
        }
    }
}
