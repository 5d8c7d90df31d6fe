/*
 * Integration tests that write rows through the SyneVo data classes and then read them back
 * through their static search methods, covering library shelving and loans, port documents,
 * microcredit requests and operations, credit instalments, client incomes and expenses, and
 * marketing campaigns. Small helpers build the rows each test needs, always parent rows before the
 * rows that point at them. Where an Inserir call returns only a bool, the key of the new row is
 * recovered afterwards, either by looking up its description or by taking the highest code for its
 * document. Search results come back as tables whose rows are read by column name. Totals that
 * other rows also feed are read before and after a change, so the assertions compare only the
 * difference.
 */
using System;
using System.Data;
using System.Linq;
using SyneVo.LorbeRia;
using SyneVo.MicroCredito;
using SyneVo.Portuario;
using Xunit;
using TipoDocumentos = NPSolucoes.Constante.TipoDocumentos;

namespace SyneVo.Tests
{
    /// <summary>Biblioteca, portuário, microcrédito, LorbeRia e marketing.</summary>
    public class MicrocreditoTests : TesteBaseDados
    {


        /// <summary>
        /// Resolves the key of a row from its description in the given table. The helpers call it
        /// right after an Inserir that returns bool, and every description they pass in comes from
        /// Unico, so the lookup points at the row just written.
        /// </summary>
        private static int Codigo(string tabela, string descricao) => Motor.BuscarCodigoPelaDescricao(tabela, descricao);

        /// <summary>
        /// Inserts an entity named from Unico(nome) and returns the number Inserir gives back. The
        /// tests use that number as the entity code wherever a client, reader, author, publisher or
        /// employer is needed.
        /// </summary>
        private static int Entidade(string nome = "CLIENTE") => new EntidadeCentral { Nome = Unico(nome) }.Inserir();

        private static DocumentoCentral Documento(string tipo = TipoDocumentos.FACTURA, int cliente = 0)
        {
            // A shift is opened before every document is created, and all documents in these tests
            // are created through this helper.
            AbrirTurno();
            // The document type is resolved from its description. A cliente of 0 or less makes the
            // helper create a fresh entity, so a caller that passes no client gets a customer of
            // its own.
            var documento = DocumentoCentral.Criar(TipoDocumentoCentral.GetByDescricao(tipo).Codigo, cliente > 0 ? cliente : Entidade());
            Assert.True(documento.Codigo > 0);
            return documento;
        }

        /// <summary>Livro de um autor novo, arrumado numa pratileira, piso e número novos.</summary>
        private static LivrosCentral Livro(string titulo, double qtdade = 2)
        {
            // Three fresh descriptions are used so that the location search can only match this
            // book's shelf, floor and number.
            string pratileira = Unico("PRATILEIRA"), piso = Unico("PISO"), numero = Unico("N");
            Assert.True(new PratileiraCentral { Descricao = pratileira }.Inserir());
            // Each level points at its parent through the code looked up by description, so the
            // order shelf, then floor, then number cannot change.
            Assert.True(new PisoCentral { Descricao = piso, Pratileira = { Codigo = Codigo(PratileiraCentral.Tabela, pratileira) } }.Inserir());
            Assert.True(new NumeroPisoCentral { Descricao = numero, Piso = { Codigo = Codigo(PisoCentral.Tabela, piso) } }.Inserir());
            // The entity is registered as an author before the book refers to it through
            // Autor.Codigo.
            int autor = Entidade("AUTOR");
            Assert.True(new AutoresCentral(autor).Inserir());
            var livro = new LivrosCentral { Titulo = titulo, Qtdade = qtdade, Autor = { Codigo = autor }, Numero = { Codigo = Codigo(NumeroPisoCentral.Tabela, numero) } };
            Assert.True(livro.Inserir() > 0);
            return livro;
        }

        private static int FormaReembolso()
        {
            string descricao = Unico("MENSAL");
            Assert.True(new FormaReembolsoCentral { Descricao = descricao }.Inserir());
            return Codigo(FormaReembolsoCentral.Tabela, descricao);
        }

        private static int Operacao(DocumentoCentral documento, DateTime reembolso, int juros = 0, double total = 5000)
        {
            // PorPagar starts equal to Total, so nothing is paid yet. DataInicio is set three
            // months before the repayment date, which matches Periodo 3, and the operation starts
            // as NORMAL. For example, a repayment date ten days ago gives a start date three
            // months and ten days ago.
            var operacao = new OperacaoCentral { Total = total, PorPagar = total, Juros = juros, Taxa = 10, Periodo = 3, DataInicio = reembolso.AddMonths(-3), DataReembolso = reembolso, forma = "MENSAL" };
            operacao.Documento.Codigo = documento.Codigo;
            operacao.FormaReembolso.Codigo = FormaReembolso();
            operacao.Situacao.Codigo = Codigo(SituacaoCentral.Tabela, NPSolucoes.Constante.Situacao.NORMAL);
            Assert.True(operacao.Inserir());
            // Inserir returns only a bool, so the code is taken as the highest Codigo among the
            // operations listed for the document. When a document has two operations, this relies
            // on the newest one carrying the highest code.
            return Linhas(OperacaoCentral.BuscaOperacao(documento.Codigo)).Select(r => NPSolucoes.Conversor.GetNumero(r["Codigo"])).Max();
        }

        /// <summary>
        /// Reads the operation with Get(1) and returns the description of its situation. Get(1) is
        /// the form these tests use wherever they read through a linked object's description.
        /// </summary>
        private static string Situacao(int operacao) => new OperacaoCentral(operacao).Get(1).Situacao.Descricao;

        private static double Pagar(DocumentoCentral credito, double valor)
        {
            // The receipt is issued to the same entity as the credit document, and the payment row
            // is attached to the receipt.
            var recibo = Documento(TipoDocumentos.RECIBO, credito.Entidade.Codigo);
            Assert.True(new PagamentoCentral { Valor = valor, Documento = { Codigo = recibo.Codigo } }.Inserir());
            // Links the receipt to the credit document. The returned number is what the repayment
            // test compares with the amount paid.
            return DocumentoCentral.GravarDocumentoRecibo(credito.Codigo, recibo.Codigo);
        }

        [Fact]
        public void BuscarLivroLocalizacaoDaPratileiraPisoENumero()
        {
            string titulo = Unico("OS LUSIADAS");
            var livro = Livro(titulo);
            // Exactly one row must come back for the fresh title.
            var linha = Assert.Single(Linhas(LivrosCentral.BuscarLivroLocalizacao(titulo)));
            var lugar = new LivrosCentral(livro.Codigo).Get(1).Numero;
            Assert.Equal(lugar.Piso.Pratileira.Descricao, linha["Pratileira"]);
            Assert.Equal(lugar.Piso.Descricao, linha["Piso"]);
            Assert.Equal(lugar.Descricao, linha["Numero"]);
            // Confirms that the shelf description read back is the one the Livro helper generated.
            Assert.StartsWith("PRATILEIRA", lugar.Piso.Pratileira.Descricao);
        }

        [Fact]
        public void LivroSemExemplaresNaoEstaLivreMasTemLocalizacao()
        {
            string titulo = Unico("MENSAGEM");
            // A quantity of 0 keeps the book out of the free-books search, but its location can
            // still be found.
            Livro(titulo, 0);
            Assert.Empty(Linhas(LivrosCentral.BuscarLivroLivres(titulo)));
            Assert.Single(Linhas(LivrosCentral.BuscarLivroLocalizacao(titulo)));
        }

        [Fact]
        public void ListarLivroSolicitacaoListaOEmprestimo()
        {
            string titulo = Unico("MAYOMBE");
            var livro = Livro(titulo);
            string profissao = Unico("PROFESSOR");
            Assert.True(new ProfissaoCentral { Descricao = profissao }.Inserir());
            int leitor = Entidade("LEITOR");
            // The reader points at a profession, so the profession row has to be inserted first.
            Assert.True(new LeitorCentral(leitor) { Local = "LUANDA", Profissao = { Codigo = Codigo(ProfissaoCentral.Tabela, profissao) } }.Inserir());
            Assert.Equal(profissao, new LeitorCentral(leitor).Get(1).Profissao.Descricao);
            // Actualizar muda a linha do leitor, e a da editora, desta entidade.
            var lido = new LeitorCentral(leitor).Get(0);
            lido.Local = "BENGUELA";
            // Actualizar returns the entity code here, not a bool.
            Assert.Equal(leitor, lido.Actualizar());
            Assert.Equal("BENGUELA", new LeitorCentral(leitor).Get(0).Local);
            int editora = Entidade("EDITORA");
            Assert.True(new EditoraCentral(editora).Inserir());
            // Updating a publisher also returns its entity code.
            Assert.Equal(editora, new EditoraCentral(editora).Actualizar());
            var documento = Documento(cliente: leitor);
            Assert.True(new AtendimentoBibliotecaCentral { Titulo = titulo, Entrada = DateTime.Today, Documento = { Codigo = documento.Codigo }, Livro = { Codigo = livro.Codigo } }.Inserir());
            var linha = Assert.Single(Linhas(AtendimentoBibliotecaCentral.ListarLivroSolicitacao(documento.Codigo)));
            Assert.Equal(titulo, linha["Descricao"]);
            // The check is true only for the pair of document and book that was recorded. A book
            // created afterwards gives false for the same document.
            Assert.True(AtendimentoBibliotecaCentral.VerificarLivro(documento.Codigo, livro.Codigo));
            Assert.False(AtendimentoBibliotecaCentral.VerificarLivro(documento.Codigo, Livro(Unico("OUTRO")).Codigo));
        }

        [Fact]
        public void SolicitacaoSoAbertaComDocumentoFechadoEAteADevolucao()
        {
            var livro = Livro(Unico("SAGRADA ESPERANCA"));
            var documento = Documento();
            Assert.True(new AtendimentoBibliotecaCentral { Titulo = livro.Titulo, Entrada = DateTime.Today, Documento = { Codigo = documento.Codigo }, Livro = { Codigo = livro.Codigo } }.Inserir());
            // The first column of the first row is taken as the request's code. The document is
            // fresh, so only this request matches CodDocumento.
            int codigo = NPSolucoes.Conversor.GetNumero(Motor.BuscarTabela_com_Criterio(AtendimentoBibliotecaCentral.Tabela, "CodDocumento=" + documento.Codigo).Rows[0][0]);
            bool Aberta() => Linhas(AtendimentoBibliotecaCentral.BuscarSolicitacoes()).Any(r => NPSolucoes.Conversor.GetNumero(r["Codigo"]) == codigo);
            // While its document is still open, the request is not listed among open requests.
            Assert.False(Aberta());
            documento.Estado = NPSolucoes.Constante.Estado.Fechado;
            Assert.True(documento.Actualizar());
            // Once the document is closed, the request appears in the list.
            Assert.True(Aberta());
            var emprestimo = new AtendimentoBibliotecaCentral(codigo).Get(0);
            emprestimo.Ocupado = 0;
            Assert.True(emprestimo.Actualizar());
            // Setting Ocupado to 0 marks the book as returned, and the request drops out of the
            // list again.
            Assert.False(Aberta());
        }

        [Fact]
        public void BuscarNavioDocumentoDaONavio()
        {
            string navio = Unico("NAVIO");
            // Inserir devolve o código do navio gravado, também quando já há outro.
            Assert.True(new NavioPortuarioCentral { Descricao = Unico("NAVIO"), Matricula = "AO-122" }.Inserir() > 0);
            int codNavio = new NavioPortuarioCentral { Descricao = navio, Matricula = "AO-123" }.Inserir();
            // The number Inserir returns equals the code found by the ship's description.
            Assert.Equal(Codigo(NavioPortuarioCentral.Tabela, navio), codNavio);
            int servico = new ServicoPortuarioCentral { Descricao = Unico("ESTIVA") }.Inserir();
            Assert.True(servico > 0);
            var documento = Documento();
            // The port document links the base document, the port service and the ship by their
            // codes.
            var portuario = new DocumentoPortuarioCentral { Viagem = "V01", Manifesto = "M01", Data = DateTime.Today, Documento = { Codigo = documento.Codigo }, servico = { Codigo = servico }, navio = { Codigo = codNavio } };
            Assert.True(portuario.Inserir() > 0);
            var linha = Assert.Single(Linhas(DocumentoPortuarioCentral.BuscarNavioDocumento(documento.Codigo)));
            // The search returns the ship's description together with the voyage of the port
            // document.
            Assert.Equal(navio, linha["Descricao"]);
            Assert.Equal("V01", linha["Viagem"]);
        }

        [Fact]
        public void BuscaOperacaoListaOPedidoGravado()
        {
            int cliente = Entidade(), empregadora = Entidade("EMPREGADORA");
            // The employer entity has to be registered as an employer before a request can point
            // at it.
            Assert.True(new Entidades.EntidadeEmpregadoraCentral(empregadora).Inserir());
            Assert.Equal(empregadora, new Entidades.EntidadeEmpregadoraCentral(empregadora).Get(0).Entidade.Codigo);
            var registo = new Entidades.EntidadeEmpregadoraCentral(empregadora).Get(0);
            registo.Data = new DateTime(2025, 1, 2);
            Assert.True(registo.Actualizar());
            // Changing Data through Actualizar is checked by reading the registration back.
            Assert.Equal(new DateTime(2025, 1, 2), new Entidades.EntidadeEmpregadoraCentral(empregadora).Get(0).Data);
            // The amounts are consistent: Valor 100000 plus Juros 10000 gives Total 110000.
            var pedido = new PedidoCreditoCentral { Valor = 100000, Juros = 10000, Total = 110000, Taxa = 10, Periodo = 6, DataReembolso = DateTime.Today.AddMonths(6), Finalidade = "NEGOCIO" };
            pedido.Entidade.Codigo = cliente;
            pedido.EntidadeEmpregadora.Codigo = empregadora;
            pedido.FormaReembolso.Codigo = FormaReembolso();
            Assert.True(pedido.Inserir());
            // BuscaOperacao lists every request, so this one is picked out by the client's name.
            var linha = Assert.Single(Linhas(PedidoCreditoCentral.BuscaOperacao()), r => r["Nome"].ToString() == new EntidadeCentral(cliente).Get(0).Nome);
            Assert.Equal(110000, NPSolucoes.Conversor.GetDouble(linha["Total"]));
            Assert.Equal(new EntidadeCentral(empregadora).Get(0).Nome, linha["EntidadeEmpregadora"]);
            // The check is true for the client who made the request and false for the employer,
            // who made none.
            Assert.True(PedidoCreditoCentral.VerificarEntidade(cliente));
            Assert.False(PedidoCreditoCentral.VerificarEntidade(empregadora));
        }

        [Fact]
        public void PedidoForaDoEstado1SaiDasListas()
        {
            int cliente = Entidade(), empregadora = Entidade("EMPREGADORA");
            Assert.True(new Entidades.EntidadeEmpregadoraCentral(empregadora).Inserir());
            // Estado 0 is set here, yet the stored request reads back with Estado 1 further down,
            // so the value given at insert is not what gets stored.
            var pedido = new PedidoCreditoCentral { Valor = 50000, Total = 55000, Periodo = 3, Estado = 0 };
            pedido.Entidade.Codigo = cliente;
            pedido.EntidadeEmpregadora.Codigo = empregadora;
            pedido.FormaReembolso.Codigo = FormaReembolso();
            Assert.True(pedido.Inserir());
            string nome = new EntidadeCentral(cliente).Get(0).Nome;
            var linha = Assert.Single(Linhas(PedidoCreditoCentral.BuscarEntidade(nome)));
            var gravado = new PedidoCreditoCentral(linha["codigo"]).Get(0);
            Assert.Equal(1, gravado.Estado);
            // Moving the request to Estado 0 removes it from the name search, from the entity
            // check and from the BuscaOperacao list.
            gravado.Estado = 0;
            Assert.True(gravado.Actualizar());
            Assert.Empty(Linhas(PedidoCreditoCentral.BuscarEntidade(nome)));
            Assert.False(PedidoCreditoCentral.VerificarEntidade(cliente));
            Assert.DoesNotContain(Linhas(PedidoCreditoCentral.BuscaOperacao()), r => r["Nome"].ToString() == nome);
        }

        [Fact]
        public void OperacaoAtrasadaFicaVencidaEAEmDiaNao()
        {
            // Three microcredit operations: one due ten days ago, one due in thirty days, and one
            // due ten days ago that is marked LIQUIDADA before the overdue check runs.
            int atrasada = Operacao(Documento(TipoDocumentos.Microcredito), DateTime.Today.AddDays(-10));
            int emDia = Operacao(Documento(TipoDocumentos.Microcredito), DateTime.Today.AddDays(30));
            var paga = Documento(TipoDocumentos.Microcredito);
            int liquidada = Operacao(paga, DateTime.Today.AddDays(-10));
            OperacaoCentral.UpdateSituacaoByDocumento(paga.Codigo, Codigo(SituacaoCentral.Tabela, NPSolucoes.Constante.Situacao.LIQUIDADA));
            // The overdue check runs only after the settled operation has had its situation
            // changed, so the settled one can keep LIQUIDADA.
            OperacaoCentral.SetVencidas();
            var vencidas = Linhas(OperacaoCentral.BuscaOperacaoVencidas());
            Assert.Contains(vencidas, r => NPSolucoes.Conversor.GetNumero(r["Codigo"]) == atrasada);
            Assert.DoesNotContain(vencidas, r => NPSolucoes.Conversor.GetNumero(r["Codigo"]) == emDia);
            // The operation not yet due stays NORMAL and is not listed as overdue. The settled one
            // keeps LIQUIDADA even though its date has passed.
            Assert.Equal(NPSolucoes.Constante.Situacao.NORMAL, Situacao(emDia));
            Assert.Equal(NPSolucoes.Constante.Situacao.LIQUIDADA, Situacao(liquidada));
        }

        [Fact]
        public void ReciboQueSaldaOMicrocreditoLiquidaAOperacao()
        {
            var credito = Documento(TipoDocumentos.Microcredito);
            int operacao = Operacao(credito, DateTime.Today.AddMonths(3));
            // The credit document is given the same 5000 total and amount due as its operation.
            credito.Total = 5000;
            credito.PorPagar = 5000;
            Assert.True(credito.Actualizar());
            // Paying 2000 leaves 3000 due, so the operation stays NORMAL.
            Assert.Equal(2000, Pagar(credito, 2000));
            Assert.Equal(NPSolucoes.Constante.Situacao.NORMAL, Situacao(operacao));
            // Paying the remaining 3000 brings the amount due to 0, and the operation becomes
            // LIQUIDADA.
            Assert.Equal(3000, Pagar(credito, 3000));
            Assert.Equal(NPSolucoes.Constante.Situacao.LIQUIDADA, Situacao(operacao));
            Assert.Equal(0, new DocumentoCentral(credito.Codigo).Get(0).PorPagar);
        }

        [Fact]
        public void OperacaoDeJurosContaNosJurosENaoNoCapital()
        {
            // Both totals are read first because other rows in the database also count towards
            // them.
            double aplicado = OperacaoCentral.GetTotalAplicado(), juros = OperacaoCentral.GetTotalJuros();
            var documento = Documento(TipoDocumentos.Microcredito);
            Operacao(documento, DateTime.Today.AddMonths(1));
            // The second operation on the same document has Juros set to 1 and a total of 700. It
            // raises the interest total by 700, while the applied total grows only by the 5000 of
            // the first operation. Both are compared to two decimal places.
            int deJuros = Operacao(documento, DateTime.Today.AddMonths(1), 1, 700);
            Assert.Equal(aplicado + 5000, OperacaoCentral.GetTotalAplicado(), 2);
            Assert.Equal(juros + 700, OperacaoCentral.GetTotalJuros(), 2);
            Assert.Equal(2, OperacaoCentral.GetByDocumento(documento.Codigo).Rows.Count);
            var linha = Assert.Single(Linhas(OperacaoCentral.BuscaOperacao()), r => NPSolucoes.Conversor.GetNumero(r["Codigo"]) == deJuros);
            // An interest operation still starts with the NORMAL situation in the operations list.
            Assert.Equal(NPSolucoes.Constante.Situacao.NORMAL, linha["Situacao"]);
        }

        [Fact]
        public void JurosDeMoraDaOperacaoFicamRegistados()
        {
            var documento = Documento(TipoDocumentos.Microcredito);
            int operacao = Operacao(documento, DateTime.Today.AddDays(-5));
            // The late-interest row is linked both to the credit document and to the operation
            // that is past due.
            Assert.True(new JurosMoraCentral { Data = DateTime.Today, Taxa = 2, Valor = 100, Documento = { Codigo = documento.Codigo }, Operacao = { Codigo = operacao } }.Inserir());
            var linha = Assert.Single(Linhas(JurosMoraCentral.Busca()), r => NPSolucoes.Conversor.GetNumero(r["CodOperacao"]) == operacao);
            var juros = new JurosMoraCentral(linha["Codigo"]).Get(1);
            Assert.Equal(100, juros.Valor);
            // Reading with Get(1) also fills in the linked operation, whose total is the default
            // 5000 from the Operacao helper.
            Assert.Equal(5000, juros.Operacao.Total);
        }

        [Fact]
        public void DocumentosParcelasLeUmaParcelaDe1250_50()
        {
            string produto = Unico("CREDITO CASA");
            Assert.True(new ProdutosNedCentral { Descricao = produto, Juros = 5, Processamento = 1.5, Imprevissibilidade = 0.5 }.Inserir());
            var documento = Documento();
            var parcelas = new DocumentosParcelasCentral { Parcela = 1250.50, Esforco = 33.3, Documento = { Codigo = documento.Codigo }, ProdutosNed = { Codigo = Codigo(ProdutosNedCentral.Tabela, produto) } };
            // Inserir both returns true and sets Codigo on the object.
            Assert.True(parcelas.Inserir() && parcelas.Codigo > 0);
            var lida = new DocumentosParcelasCentral(parcelas.Codigo).Get(1);
            Assert.Equal(1250.50, lida.Parcela);
            Assert.Equal(33.3, lida.Esforco);
            // Reading with Get(1) brings in the linked product, so its Imprevissibilidade is
            // available.
            Assert.Equal(0.5, lida.ProdutosNed.Imprevissibilidade);
            // Uma parcela que a base de dados recusa não é dada como gravada.
            Assert.False(new DocumentosParcelasCentral { Parcela = double.PositiveInfinity, Documento = { Codigo = documento.Codigo } }.Inserir());
        }

        [Fact]
        public void ParcelaDeCreditoMostraJurosETotalDoProduto()
        {
            string produto = Unico("CREDITO CARRO");
            Assert.True(new ProdutosNedCentral { Descricao = produto, Juros = 5, Processamento = 1.5, Imprevissibilidade = 0.5 }.Inserir());
            var parcelas = new DocumentosParcelasCentral { Parcela = 2, Documento = { Codigo = Documento().Codigo }, ProdutosNed = { Codigo = Codigo(ProdutosNedCentral.Tabela, produto) } };
            Assert.True(parcelas.Inserir());
            // The instalment is consistent: Valor 1000 plus Juros 62.5 gives Total 1062.5.
            Assert.True(new ParcelasCreditoCentral { Numero = 1, Data = DateTime.Today, Valor = 1000, Juros = 62.5, Total = 1062.5, DocumentosParcelas = { Codigo = parcelas.Codigo } }.Inserir());
            var linha = Assert.Single(Linhas(DocumentosParcelasCentral.MostraProdutoDocumentoPorDoc(parcelas.Documento.Codigo)));
            // Custo shows the instalment's interest, total shows its total, and taxa shows 0.5,
            // the value given as the product's Imprevissibilidade.
            Assert.Equal(62.5, NPSolucoes.Conversor.GetDouble(linha["Custo"]));
            Assert.Equal(1062.5, NPSolucoes.Conversor.GetDouble(linha["total"]));
            Assert.Equal(0.5, NPSolucoes.Conversor.GetDouble(linha["taxa"]));
            // In the instalment table, CodDocumento holds the code of the parcel set, not the code
            // of the base document.
            var codigo = Motor.BuscarTabela_com_Criterio(ParcelasCreditoCentral.Tabela, "CodDocumento=" + parcelas.Codigo).Rows[0][0];
            var parcela = new ParcelasCreditoCentral(codigo).Get(0);
            Assert.Equal(62.5, parcela.Juros);
            Assert.Equal(1062.5, parcela.Total);
        }

        [Fact]
        public void RendasEDespesasDoCliente()
        {
            int cliente = Entidade();
            // Incomes and expenses point at the client through Entidade.Codigo.
            Assert.True(new RendasClienteCemtral { Descricao = "SALARIO", Valor = 250000.75, Entidade = { Codigo = cliente } }.Inserir());
            Assert.True(new DespesasClienteCentral { Descricao = "RENDA DE CASA", Valor = 80000, Entidade = { Codigo = cliente } }.Inserir());
            // Both searches take the client code as a string.
            var renda = Assert.Single(Linhas(RendasClienteCemtral.BuscarRendas(cliente.ToString())));
            Assert.Equal(250000.75, new RendasClienteCemtral(renda["Codigo"]).Get(0).Valor);
            var despesa = Assert.Single(Linhas(DespesasClienteCentral.BuscarDispesas(cliente.ToString())));
            var lida = new DespesasClienteCentral(despesa["Codigo"]).Get(0);
            Assert.Equal("RENDA DE CASA", lida.Descricao);
            // Once the expense is deleted, the client's expense search comes back empty.
            Assert.True(lida.Eliminar());
            Assert.Empty(Linhas(DespesasClienteCentral.BuscarDispesas(cliente.ToString())));
        }

        [Fact]
        public void CampanhaQueCorreHojeDaPromocaoEContaCustos()
        {
            string campanha = Unico("NATAL");
            // The yearly cost is read first, so the check below compares only the increase.
            double custoAntes = MarketingCustoCentral.GetCustoAnual();
            // The campaign runs from yesterday to tomorrow, so today falls inside it and
            // TemPromocao turns true.
            Assert.True(new MarketingCentral { Descricao = campanha, DataInicio = DateTime.Today.AddDays(-1), DataTermino = DateTime.Today.AddDays(1) }.Inserir());
            int marketing = Codigo(MarketingCentral.Tabela, campanha);
            Assert.True(MarketingCentral.TemPromocao());
            Assert.Contains(Linhas(MarketingCentral.GetMarketing(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1))), r => NPSolucoes.Conversor.GetNumero(r["Codigo"]) == marketing);
            string tipo = Unico("RADIO");
            Assert.True(new TipoCustoMarketingCentral { Descricao = tipo }.Inserir());
            Assert.True(new MarketingCustoCentral { Valor = 1500.5, Marketing = { Codigo = marketing }, Tipo = { Codigo = Codigo(TipoCustoMarketingCentral.Tabela, tipo) } }.Inserir());
            // The campaign has exactly one cost row, and that row carries the description of its
            // cost type.
            var custo = Assert.Single(Linhas(MarketingCustoCentral.GetCusto(marketing)));
            Assert.Equal(tipo, custo["Descricao"]);
            Assert.Equal(custoAntes + 1500.5, MarketingCustoCentral.GetCustoAnual(), 2);
            // Linking one document to the campaign raises the client total by one.
            double clientes = MarketingCentral.GetTotalCliente();
            Assert.True(new DocumentoMarketingCentral { Documento = { Codigo = Documento().Codigo }, Marketing = { Codigo = marketing } }.Inserir());
            Assert.Equal(clientes + 1, MarketingCentral.GetTotalCliente());
        }
    }
}
