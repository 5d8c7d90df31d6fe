/*
 * Builds and records a tree of access entries (permissions) for the module stored in Motor.Modulo.
 * It does this from a set of public static text labels and a chain of AcessoCentral.Gravar calls,
 * each taking the module, a parent code and one label. GravarAcessos is the entry point. It
 * compares Motor.Modulo with the code that Motor.BuscarCodigoPelaDescricao finds in
 * ModuloCentral.Tabela for each of ten module descriptions and runs the method for any match. It
 * then runs six shared methods for stock, finances, reports, settings, human resources and
 * accounting, whichever module matched. Each Gravar call returns an AcessoCentral whose Codigo is
 * passed as the parent of later calls, with 0 for a root, so a parent must be recorded before its
 * children.
 */
using SyneVo;
using NPMultiSGBD;
using NPSolucoes;
using NPSolucoesSGBD;

using System;
using System.Windows.Forms;

namespace SyneVo
{
    /// <summary>
    /// Holds the labels and the static methods that record them; nothing here keeps state of its
    /// own beyond the label fields, and every recording call reads the current module from
    /// Motor.Modulo at the moment it runs.
    /// </summary>
    public class Acessos
    {
        #region Principais
        /// <summary>
        /// The fields below are static but neither const nor readonly, so any code can reassign a
        /// label at runtime, and every later Gravar call would then pass the new text as the
        /// entry's description.
        /// </summary>
        public static string Principal = "Principal";
        /// <summary>
        /// Root label (parent 0) of the sales tree recorded by the Facturacao, Restaurante,
        /// Hoteleiro, Hospitalar, Contratos, Eventos, Oficina and Grafica methods. Each of those
        /// hangs its sales point, documents, clients, prices and users nodes under the Codigo this
        /// root returns.
        /// </summary>
        public static string MARKETING_VENDAS = "Marketing & Vendas";
        /// <summary>
        /// Root label used only by GravarAcessosEscolar, which puts payments, its own sales point,
        /// clients and fee changes under it instead of under MARKETING_VENDAS.
        /// </summary>
        public static string Tesouraria = "Tesouraria";
        /// <summary>
        /// Sales point node that takes a different parent per module: MARKETING_VENDAS in
        /// Facturacao, AREA_DE_ATENDOMENTO in Hospitalar, and Tesouraria in Escolar. Facturacao
        /// gives it sixteen children, the most of any sales point here.
        /// </summary>
        public static string POSTOVENDA = "Posto de Venda";
        /// <summary>
        /// Sales point node under MARKETING_VENDAS in the hotel tree, with five cash and cancel
        /// actions beneath it.
        /// </summary>
        public static string HOTELEIRO = "Hoteleiro";
        /// <summary>
        /// The next four labels are recorded only by GravarAcessosHospitalar. This one and
        /// ATENDIMENTO_RAPIDO are leaves under AREA_DE_ATENDOMENTO.
        /// </summary>
        public static string ATENDIMENTO_CONSULTORIO = "ATENDIMENTO_CONSULTORIO";
        public static string AREA_DE_INTERNAMENTO = "AREA DE INTERNAMENTO";
        /// <summary>
        /// Parent node inside the hospital sales tree. Its Codigo (kept in acA) is the parent for
        /// the consult, sales point, agenda, triage, emergency, lab, internment and quick
        /// attendance entries.
        /// </summary>
        public static string AREA_DE_ATENDOMENTO = "AREA_DE_ATENDOMENTO";
        public static string ATENDIMENTO_RAPIDO = "ATENDIMENTO NA HORA";
        /// <summary>
        /// Recorded as a plain leaf under GestaoOfina in the workshop tree.
        /// </summary>
        public static string Saida = "Saida";
        /// <summary>
        /// Sales point node under MARKETING_VENDAS for the workshop module; it gets the same eleven
        /// cash and sale actions as AtendimentoGrafica.
        /// </summary>
        public static string AtendimentoOfina = "Atendimento Oficina";
        /// <summary>
        /// Sales point node under MARKETING_VENDAS for the print shop module, with the same eleven
        /// children as AtendimentoOfina.
        /// </summary>
        public static string AtendimentoGrafica = "Atendimento Gráfica";
        /// <summary>
        /// This label and the next two are recorded only under the Facturacao sales point, together
        /// with RemoverNotificacaoPendente. They give that point four extra leaves beyond the
        /// twelve shared cash and sale actions.
        /// </summary>
        public static string SolicitarSenhaAdministrador="Solicitar Senha do administrador ao emitir fatura como administrador";
        public static string VenderCustoInferior = "Vender com Preço Inferior ao de Compra";
        public static string DeixarPendente = "Deixar venda pendente";
        #endregion
        #region Marketing & Vendas
        #region TesourariaA
        /// <summary>
        /// The cash labels in this group are used as leaves under each module's sales point or
        /// payments node. Abrir_Caixa is the one label present in every sales point and payments
        /// list in this file.
        /// </summary>
        public static string Abrir_Caixa = "Abrir Caixa";
        public static string Movimentos_Caixas = "Movimentos Caixas";
        public static string Saida_de_Caixa = "Saida de Caixa";
        /// <summary>
        /// Present in the Facturacao, Hospitalar, Restaurante TAKE AWAY, Eventos, Oficina, Grafica
        /// and Escolar sales points, but not in the hotel or Restauração lists.
        /// </summary>
        public static string Funcoes_Temporarias = "Funções Temporárias";
        public static string Fechar_Caixa = "Fechar Caixa";
        #endregion
        #region REstauração
        /// <summary>
        /// These sale action labels are reused as leaves under many parents. Quantidade is left out
        /// of the Eventos, Oficina, Grafica and Escolar sales point lists.
        /// </summary>
        public static string Buscar_Cliente = "Buscar Cliente";
        public static string Descontos = "Descontos";
        public static string Finaliza_Venda = "Finalizar Venda";
        public static string Cancelar = "Cancelar";
        public static string Quantidade = "Quantidade";
        public static string Observacao = "Observação";
        /// <summary>
        /// Not only a leaf: the restaurant tree records TAKE AWAY under Restauração and then uses
        /// its Codigo (stresta) as the parent for twelve cash and sale actions.
        /// </summary>
        public static string TAKEAWAY = "TAKE AWAY";
        public static string Licenca = "Licenças";
        /// <summary>
        /// Parent node under MARKETING_VENDAS in both the restaurant and hotel trees; its text
        /// differs from Restauro, so the two are distinct descriptions.
        /// </summary>
        public static string Restaurancao = "Restauração";
        public static string Restauro = "Restauro";
        public static string Mesa = "Mesas";
        public static string Mudar_Mesa = "Mudar de Mesa";
        #endregion

        #region DocumentosAcessos
        /// <summary>
        /// In every tree that records it, the variable holding this result is overwritten by the
        /// next call before any child is added. The node therefore stays a leaf, directly under its
        /// root.
        /// </summary>
        public static string Documentos_Emitidos = "Documentos Emitidos";
        #region NotaDeCredito
        /// <summary>
        /// Parent of the two credit and debit note issue actions. It is left out of the Contratos,
        /// Escolar and Microcredito trees.
        /// </summary>
        public static string NOTA_DE_CREDITO = "Nota de Crédito";
        public static string Emitir_Nota_de_Credito = "Emitir Nota de Crédito";
        public static string Emitir_Nota_de_Debito = "Emitir Nota de Débito";
        #endregion
        #region Recibo
        /// <summary>
        /// Parent of Emitir_Recibo. Emitir_Recibo is also recorded under CLIENTES in each tree, so
        /// the same label appears under two parents.
        /// </summary>
        public static string RECIBO = "RECIBO";
        public static string Emitir_Recibo = "Emitir Recibo";
        #endregion
        #endregion
        #region Cliente
        /// <summary>
        /// Recorded only under the Facturacao sales point, even though it sits with the client
        /// labels here.
        /// </summary>
        public static string RemoverNotificacaoPendente = "Remover notificação de vendas pendentes";
        /// <summary>
        /// Parent of the seven client actions in the sales trees. In the microcredit tree it is a
        /// childless leaf under Processamento instead.
        /// </summary>
        public static string CLIENTES = "CLIENTES";
        public static string Novo_Cliente = "Novo Cliente";
        public static string Efectuar_Pagamento = "Efectuar Pagamento";
        public static string Documentos = "Documentos";
        public static string Conta_Corrente = "Conta Corrente";
        public static string Alterar_Dados = "Alterar Dados";
        public static string Eliminar = "Eliminar";
        #endregion
        #region AlteracaoDePrecos
        /// <summary>
        /// Parent of Nova_Unidade and Alterar_Preco in the sales trees. Escolar skips this parent
        /// and records ALTERAR_MENSALIDADE and Alterar_Preco directly under Tesouraria.
        /// </summary>
        public static string ALTERACOES_DE_PRECOS = "Alterações de Preços";
        public static string ALTERAR_MENSALIDADE = "Alterar Mensalidade";
        public static string Nova_Unidade = "Nova Unidade";
        public static string Alterar_Preco = "Alterar Preço";
        #endregion
        #region Promocoes
        /// <summary>
        /// Parent of the three promotion actions. It is left out of the Hospitalar, Contratos,
        /// Escolar and Microcredito trees.
        /// </summary>
        public static string Descontos_e_Promocoes = "Decontos e Promoções";
        public static string Nova_Promocao = "Nova Promoção";
        public static string Adicionar_Artigo = "Adicionar Artigo";
        public static string Remover_Artigo = "Remover Artigo";
        #endregion
        #region Utilizadores
        /// <summary>
        /// Parent of Novo_Utilizador in every sales tree; in the microcredit tree it is a leaf
        /// under Processamento.
        /// </summary>
        public static string UTILIZADORES_E_COMISSOES = "Utilizadores e Comissões";
        public static string Novo_Utilizador = "Novo Utilizador";
        #endregion
        #endregion
        #region Logistica
        /// <summary>
        /// Root (parent 0) of the stock tree built by gravarAcessoStock. That method runs for every
        /// module, so each module gets this tree.
        /// </summary>
        public static string Logistica = "Logistica";

        #region Artigos
        /// <summary>
        /// Article labels: Artigos is a parent under Logistica, and the following labels are its
        /// leaves in gravarAcessoStock.
        /// </summary>
        public static string Artigos = "Artigos";
        public static string Novo = "Novo";
        /// <summary>
        /// Its text differs by one accent from Servicos_Tecnicos, so Gravar would receive a
        /// different description; the methods here pass Servicos_Tecnicos.
        /// </summary>
        public static string ServicosTecnicos = "Serviços Tecnicos";

        /// <summary>
        /// Copiar and Editar are generic leaves reused under articles, technical services,
        /// technicians, tariffs and courses.
        /// </summary>
        public static string Copiar = "Copiar";
        public static string Editar = "Editar";

        public static string Eliminar_Artigo = "Eliminar Artigo";
        public static string Unidades = "Unidades";
        public static string Promocoes = "Promoções";
        /// <summary>
        /// Same text as Configuracoes, so an article settings leaf and the settings root pass an
        /// identical description to Gravar, told apart only by parent.
        /// </summary>
        public static string Configuracoes_Artigo = "Configurações";
        #endregion

        #region Entrada
        /// <summary>
        /// Parent of three leaves in the stock tree, and also a childless leaf under GestaoOfina in
        /// the workshop tree.
        /// </summary>
        public static string ENTRADA = "Entrada";
        public static string Finalizar_Entrada = "Finalizar Entrada";
        public static string Fornecedor = "Fornecedor";
        public static string Novo_Artigo = "Novo Artigo";
        #endregion

        #region SaidaOuBaixa
        /// <summary>
        /// Each stock operation below (write-off, transfer, inventory) is a node under Logistica
        /// with one finalize leaf.
        /// </summary>
        public static string Saida_ou_Baixa = "Saída(Baixa)";
        public static string Finalizar_Baixa = "Finalizar Baixa";
        #endregion

        #region TRANSFERENCIA
        public static string TRANSFERENCIA = "Transferência";
        public static string Finalizar_Tranferencia = "Finalizar Transferência";
        #endregion

        #region INVETARIO
        /// <summary>
        /// Its node also receives Buscar_Produto, because gravarAcessoStock passes
        /// stInventario.Codigo for that call.
        /// </summary>
        public static string INVENTARIO = "Inventário";
        public static string Finalizar_Inventario = "Finalizar Inventário";
        #endregion

        public static string Buscar_Produto = "Buscar Produto";
        public static string Lotes = "Lotes";

        #region Reservas
        /// <summary>
        /// Childless node under Logistica in the stock tree.
        /// </summary>
        public static string Gestao_de_Reservas = "Gestão de Reservas";
        #endregion

        /// <summary>
        /// These three labels are leaves under GestaoNotas in the school tree.
        /// </summary>
        public static string MINI_PAUTA = "Mini Pauta";
        public static string BOLETIM_NOTA = "Boletim de Notas";
        public static string PAUTA = "Pauta";

        #region Fornecedor
        /// <summary>
        /// Parent label under Logistica whose children are the supplier payment, document, account,
        /// edit and delete actions.
        /// </summary>
        public static string Fornecedores = "Fornecedores";
        #endregion

        /// <summary>
        /// Node under Logistica with a single Novo leaf.
        /// </summary>
        public static string Armazem = "Armazém";

        #region Familia
        /// <summary>
        /// Node under Logistica with a Nova leaf. Nova is also used under the Unidades node, while
        /// Novo is the masculine form used elsewhere.
        /// </summary>
        public static string Familia = "Familia";
        public static string Nova = "Nova";
        #endregion
        #endregion
        #region ObrigacoesDeclarativas
        public static string Obrigacoes_Declarativas = "Obrigações Declarativas";
        #endregion

        /// <summary>
        /// Root (parent 0) of the services tree recorded by GravarAcessosRestaurante.
        /// </summary>
        public static string Servicos = "Serviços";

        #region Gestão PersonalizadoIndividual
        /// <summary>
        /// Each label in this group is the root of a module's own second tree, recorded after that
        /// module's MARKETING_VENDAS tree. GestaoNotas is the exception: it is a node under
        /// Pedagogia.
        /// </summary>
        public static string GestaoOfina = "Gestão Oficina";
        public static string GestaoHoteleira = "Gestão Hoteleira";
        public static string GestaoHospitalar = "Gestão Hospitalar";
        public static string Eventos = "Eventos";
        /// <summary>
        /// Root of the contracts tree; its Codigo parents Contratos, Tipo_Contrato, Tarifas,
        /// Relatorios and Configuracoes.
        /// </summary>
        public static string Gestao_de_Contratos = "Gestao de Contratos";
        public static string GestaoNotas = "Gestão de Notas";
        public static string GestaoGrafica = "Gestão Gráfica";
        #endregion

        /// <summary>
        /// Leaf under Servicos in the restaurant tree.
        /// </summary>
        public static string Folha_Obra = "Folha de Obra";

        /// <summary>
        /// Leaf directly under both GestaoOfina and GestaoGrafica.
        /// </summary>
        public static string OrdemServico = "Ordem de Serviço";

        #region EVENTOS
        /// <summary>
        /// Event tree labels: Mapa_de_Reservas is a leaf, Agenda_Marcacoes takes a Checkin leaf,
        /// and Tarifas takes Novo, Editar and Eliminar under Eventos.
        /// </summary>
        public static string Mapa_de_Reservas = "Mapa de Reservas";
        public static string Agenda_Marcacoes = "Agenda Marcações";
        public static string Tarifas = "Tarifas";

        #region Tipo de contrato
        /// <summary>
        /// Node under Gestao_de_Contratos with Novo and Eliminar leaves.
        /// </summary>
        public static string Tipo_Contrato = "Tipo de Contratos";
        #endregion

        #region Contratos
        /// <summary>
        /// Node under Gestao_de_Contratos with a single Novo leaf.
        /// </summary>
        public static string Contratos = "Contratos";
        #endregion

        #region Reservas
        /// <summary>
        /// Node under Eventos with Novo, Confirmar, Cancelar and Descontos leaves; Checkout is a
        /// leaf under Eventos itself.
        /// </summary>
        public static string Reservas = "Reservas";
        public static string Checkout = "Checkout";
        #endregion

        /// <summary>
        /// Leaf under GestaoHoteleira.
        /// </summary>
        public static string Quartos = "Quartos";
        #endregion
        #region HOSPITALAR
        /// <summary>
        /// Hospital labels: the first four are leaves under AREA_DE_ATENDOMENTO. The rest are
        /// recorded under GestaoHospitalar or under its Extra node.
        /// </summary>
        public static string Agenda = "Agenda";
        public static string Atendimento_Triagem = "Atendimento Triagem";
        public static string Banco_de_Urgencia = "Banco_de_Urgencia";
        public static string Laboratorio = "Laboratorio";
        public static string Pacientes = "Pacientes";
        public static string Doutores = "Doutores";
        public static string Tecnico_Laboratorio = "Tecnico_Laboratorio";
        /// <summary>
        /// Node under GestaoHospitalar that parents Horario, SituacaoConsulta, Questionario and
        /// Configuracoes. It must be the last assignment to ac before those four calls.
        /// </summary>
        public static string Extra = "Extra";
        public static string Procedimentos = "Procedimentos";
        public static string Medicamentos = "Medicamentos";
        public static string Horario = "Horario";
        public static string SituacaoConsulta = "SituacaoConsulta";
        public static string Questionario = "Questionario";
        public static string Analise = "Analise";
        #endregion
        #region HOTELEIRO
        /// <summary>
        /// Leaf under GestaoHoteleira; its text differs from Gestao_de_Reservas, which belongs to
        /// the stock tree.
        /// </summary>
        public static string GestaoReservas = "GestaoReservas";
        /// <summary>
        /// Confirmar is a leaf under the Eventos Reservas node, and Checkin is a leaf under
        /// Agenda_Marcacoes.
        /// </summary>
        public static string Confirmar = "Confirmar";
        public static string Checkin = "Checkin";
        #endregion

        /// <summary>
        /// Leaf under Servicos in the restaurant tree.
        /// </summary>
        public static string Projectos_e_Servicos = "Projectos e Serviços";

        #region Oficina
        /// <summary>
        /// Veiculos is a leaf under GestaoOfina. Confirmacao is a leaf under Matriculas in the
        /// school tree.
        /// </summary>
        public static string Veiculos = "Veículos";
        public static string Confirmacao = "Confirmação";
        #endregion
        #region Grafica
        /// <summary>
        /// Parent node in the restaurant, workshop and print shop trees, each time with Novo and
        /// Copiar leaves.
        /// </summary>
        public static string Servicos_Tecnicos = "Serviços Técnicos";
        #endregion
        /// <summary>
        /// Node under GestaoOfina and GestaoGrafica with Novo, Editar and Eliminar leaves.
        /// </summary>
        public static string Tecnicos = "Tecnicos";
        #region Financeiro
        /// <summary>
        /// Root of the finance tree built by gravarAcessoFinancas. Caixas and Bancos are its only
        /// children that get children of their own.
        /// </summary>
        public static string Financas = "Finanças";
        public static string Caixas = "Caixas";
        public static string Visualizar = "Visualizar";
        public static string Bancos = "Bancos";
        public static string Controlo_Financeiro = "Controlo Financeiro";
        public static string Moedas_Cambio = "Moedas e Câmbios";
        #endregion
        /// <summary>
        /// Same text as Projectos_e_Servicos, so either field gives Gravar an identical
        /// description.
        /// </summary>
        public static string Projectos_e_Serviços = "Projectos e Serviços";

        #region Obrigacoes Declarativas
        /// <summary>
        /// These labels are recorded as leaves under Financas, not under an Obrigacoes_Declarativas
        /// node.
        /// </summary>
        public static string Mapa_de_IVA = "Mapa de IVA";
        public static string Mapa_de_Imposto_de_Selo = "Mapa de Imposto de Selo";
        public static string Mapa_de_Retencoes = "Mapa de Retenções";
        public static string Activos = "Activos";
        public static string Comunicacao_com_AGT = "Comunicação com a AGT";
        #endregion

        #region RecursoHumano
        /// <summary>
        /// Root of the two-leaf human resources tree recorded for every module.
        /// </summary>
        public static string RecursoHumano = "Recursos Humanos";
        public static string Funcionario = "Funcionários";
        /// <summary>
        /// Leaf under RecursoHumano, and also directly under Tesouraria in the school tree.
        /// </summary>
        public static string Alteracoes_Mensais = "Alterações Mensais";
        public static string Mensalidade = "Mensalidade";
        #endregion

        #region Escolar
        /// <summary>
        /// School labels used under the Pedagogia root: Matriculas, Cursos and Turmas are nodes,
        /// while Entidades sits under Cadastros.
        /// </summary>
        public static string Matriculas = "Matriculas";
        public static string Cursos = "Cursos";
        public static string Turmas = "Turmas";
        public static string CRITERIO_AVALICAO = "Critério de Avaliação";
        public static string Entidades = "Entidades";
        public static string Cadastros = "Cadastros";
        #endregion
        #region MICROCREDITO
        /// <summary>
        /// Root of the microcredit tree; all eight of its entries are leaves directly under it.
        /// </summary>
        public static string Processamento = "Processamento";
        /// <summary>
        /// Payments node under MARKETING_VENDAS in the Contratos and Eventos trees and under
        /// Tesouraria in the school tree.
        /// </summary>
        public static string Pagamentos = "Pagamentos";
        /// <summary>
        /// Root of the second school tree, recorded after the Tesouraria tree.
        /// </summary>
        public static string Pedagogia = "Pedagogia";
        public static string Recibos = "Recibos";
        public static string Mapa_Ferias = "Mapa de Férias";
        #endregion
        public static string Gestao_Contratuais = "Gestão Contratuais";
        #region Contabilidade
        /// <summary>
        /// Root of the accounting tree, which holds ten leaves and is recorded for every module.
        /// </summary>
        public static string Contabilidade = "Contabilidade";
        public static string Plano_Contas = "Plano de Contas";
        public static string Movimentos = "Movimentos";
        public static string Conferencia = "Conferência";
        public static string Balancete = "Balancete";
        public static string Valorizacao_em_Moedas = "Valorização em Moedas";
        public static string Ajusto_Balanco = "Ajusto de Balanço";
        public static string Resultados_outros = "Resultados e Outros";
        /// <summary>
        /// Text "IVA" differs from Mapa_de_IVA, so the accounting leaf and the finance leaf are
        /// separate descriptions.
        /// </summary>
        public static string Iva = "IVA";
        public static string Atributacao_Autonoma = "Atributação Autónoma";
        public static string Diferenca_Cambias = "Diferenças Câmbias";
        #endregion

        public static string Capital_Humano = "Capital Humano";
        public static string Ausencias = "Ausências";
        public static string Declaracoes_Declarativas = "Declarações Declarativas";

        #region Relatorios
        /// <summary>
        /// Recorded as a root by gravarAcessoRelatorio and also as a leaf inside several module
        /// trees and the finance tree.
        /// </summary>
        public static string Relatorios = "Relatórios";
        #endregion
        #region Configuracoes
        /// <summary>
        /// Root of the shared settings tree, and also a leaf in the hotel, contracts, workshop and
        /// school trees and under the hospital Extra node.
        /// </summary>
        public static string Configuracoes = "Configurações";
        public static string Estatistica = "Estatistica";
        /// <summary>
        /// Leaf under the Configuracoes root, beside Moedas_Cambio.
        /// </summary>
        public static string Perfil_Utilizador = "Perfil de utilizador";
        #endregion
        #region Obrigatoriedades Legais
        public static string Empresa = "Empresa";
        #endregion
        #region MAstrerEscola
        /// <summary>
        /// School labels recorded under Turmas, CRITERIO_AVALICAO or Cadastros in the Pedagogia
        /// tree.
        /// </summary>
        public static string Detalhes = "Detalhes";
        public static string Transferencias = "Transferências";
        public static string Avaliacoes = "Avaliaçõoes";
        public static string Classes = "Classes";
        public static string Salas = "Salas";
        public static string Periodos = "Periodos";
        public static string Disciplinas = "Disciplinas";
        public static string Ano = "Ano";
        #endregion
        public static string Estudantes = "Estudantes";
        public static string Professores = "Professores";

        /// <summary>
        /// Microcredit labels, each recorded as a leaf directly under Processamento.
        /// </summary>
        public static string PedidoCredito= "Pedido de Crédito"; 
        public static string consecaoCredito = "Conseção de Créditos"; 
        public static string Reembolso = "Reembolso"; 
        public static string formaReembolso = "Formas de Reembolso"; 
        public static string Liquidacaovencida = "Liquidações Vencidas"; 
      

        #region Gravar Acessos
        /// <summary>
        /// Entry point. It runs the module method that matches Motor.Modulo, then the six shared
        /// trees. For example, with Motor.Modulo equal to the code found for
        /// Constante.Modulos.Restauracao, GravarAcessosRestaurante runs, followed by stock,
        /// finances, reports, settings, human resources and accounting.
        /// </summary>
        public static void GravarAcessos()
        {
            // Each callee has its own try/catch around its whole body, so this outer catch mainly
            // covers the code lookups in the conditions. An exception there ends the method
            // silently, skipping the remaining checks and shared trees.
            try
            {
                #region Gravar Acesso Faturação
                // Each condition does a fresh lookup of the module code by description, and the
                // checks are separate ifs rather than else-ifs. A match never stops the later
                // checks from being evaluated.
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Facturacao))
                {
                    GravarAcessosFacturacao();
                }
                #endregion
                #region Gravar Acesso Restaurante
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Restauracao))
                {
                    GravarAcessosRestaurante();
                }
                #endregion
                #region Gravar Acesso Oficina
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Oficinas))
                {
                    GravarAcessosOficina();
                }

                #endregion
                #region Gravar Acesso Escola
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Escolar))
                {
                    GravarAcessosEscolar();
                }

                #endregion
                #region Gravar Acesso Eventos
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Evento))
                {
                    GravarAcessosEventos();
                }

                #endregion
                #region Gravar Acesso Contratos
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Contrato))
                {
                    GravarAcessosContratos();
                }

                #endregion
                #region Gravar Acesso Hoteleiro
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Hoteleiro))
                {
                    GravarAcessosHoteleiro();
                }

                #endregion
                #region Gravar Acesso Hospitalar
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Hospitalar))
                {
                    GravarAcessosHospitalar();
                }

                #endregion
                #region Gravar Acesso Microcdito
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Microcredito))
                {
                    GravarAcessosMicrocredito();
                }

                #endregion
                #region Gravar Acesso Grafica
                if (Motor.Modulo == Motor.BuscarCodigoPelaDescricao(ModuloCentral.Tabela, Constante.Modulos.Graficas))
                {
                    GravarAcessosGrafica();
                }

                #endregion
                // These six run after the module checks with no condition, so a module that
                // matched none of the ten descriptions still gets these shared trees.
                gravarAcessoStock();
                gravarAcessoFinancas();
                gravarAcessoRelatorio();
                gravarAcessoConfiguracoes();
                gravarAcessoRecursoHumano();
                gravarAcessoContabilidade();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Records two roots for the hotel module. The MARKETING_VENDAS root gets a hotel sales
        /// point, a Restauração point and the document, client, price, promotion and user nodes.
        /// The GestaoHoteleira root gets six leaves. The catch discards any exception, ending the
        /// remaining calls of this method.
        /// </summary>
        private static void GravarAcessosHoteleiro()
        {
            try
            {
                // acM keeps the root's Codigo for the whole first block. Every second-level node
                // below takes acM.Codigo as its parent, while ac is repointed to each new
                // second-level node.
                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.MARKETING_VENDAS);
                // Children of the hotel sales point use ac.Codigo, so they must follow this call
                // and come before ac is reassigned.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.HOTELEIRO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Saida_de_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Cancelar);
                // Reassigning ac moves the parent: the next eleven calls attach to Restauração
                // rather than to HOTELEIRO.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Restaurancao);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Mesa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Mudar_Mesa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Finaliza_Venda);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Quantidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Observacao);
                // Start of the block shared by most sales trees, in this order: documents, then
                // credit notes (two leaves), receipts (one), clients (seven), price changes (two),
                // promotions (three) and users (one). Each group's calls must stay directly after
                // the call that sets ac to its parent.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.NOTA_DE_CREDITO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Credito);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Debito);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.RECIBO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ALTERACOES_DE_PRECOS);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Unidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Preco);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Descontos_e_Promocoes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Promocao);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Adicionar_Artigo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Remover_Artigo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Utilizador);

                // acM is reused for the second root. From here on, ac receives each result but is
                // never used as a parent, so all six entries are leaves under GestaoHoteleira.
                acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.GestaoHoteleira);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Quartos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Tarifas);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.GestaoReservas);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Relatorios);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Configuracoes);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Estatistica);

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Records the hospital sales tree and the GestaoHospitalar tree. The sales tree nests one
        /// level deeper than the others, via AREA_DE_ATENDOMENTO, and has no promotions node. The
        /// catch discards any exception, ending the remaining calls.
        /// </summary>
        private static void GravarAcessosHospitalar()
        {
            try
            {
                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.MARKETING_VENDAS);
                // acA is kept separately from ac so the attendance area stays available as a
                // parent after ac and stvenda take other values.
                AcessoCentral acA = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.AREA_DE_ATENDOMENTO);
                // ac is reassigned at the agenda call before being used as a parent, so this entry
                // gets no children.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, acA.Codigo, Acessos.ATENDIMENTO_CONSULTORIO);
                // stvenda holds this sales point so its twelve actions can be recorded while ac is
                // unused.
                AcessoCentral stvenda = AcessoCentral.Gravar(Motor.Modulo, acA.Codigo, Acessos.POSTOVENDA);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Saida_de_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Funcoes_Temporarias);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Finaliza_Venda);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Eliminar);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Quantidade);
                AcessoCentral.Gravar(Motor.Modulo, stvenda.Codigo, Acessos.Observacao);

                // These six use acA.Codigo, so they sit beside the consult and sales point entries
                // under the attendance area.
                ac = AcessoCentral.Gravar(Motor.Modulo, acA.Codigo, Acessos.Agenda);
                ac = AcessoCentral.Gravar(Motor.Modulo, acA.Codigo, Acessos.Atendimento_Triagem);
                ac = AcessoCentral.Gravar(Motor.Modulo, acA.Codigo, Acessos.Banco_de_Urgencia);
                ac = AcessoCentral.Gravar(Motor.Modulo, acA.Codigo, Acessos.Laboratorio);
                ac = AcessoCentral.Gravar(Motor.Modulo, acA.Codigo, Acessos.AREA_DE_INTERNAMENTO);
                ac = AcessoCentral.Gravar(Motor.Modulo, acA.Codigo, Acessos.ATENDIMENTO_RAPIDO);

                // The common documents, clients, price and user block, minus credit note parents'
                // siblings for promotions. Parents here go back to acM.Codigo, the
                // MARKETING_VENDAS root.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.NOTA_DE_CREDITO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Credito);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Debito);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.RECIBO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ALTERACOES_DE_PRECOS);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Unidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Preco);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Utilizador);

                // Second root. Its first seven entries are leaves because ac is overwritten each
                // time before use.
                acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.GestaoHospitalar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Pacientes);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Doutores);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Tecnico_Laboratorio);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Procedimentos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Analise);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Relatorios);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Medicamentos);
                // Extra is the last value of ac before the four calls below, which is what makes
                // it their parent. Moving another assignment between them would change their
                // parent.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Extra);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Horario);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.SituacaoConsulta);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Questionario);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Configuracoes);

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Records one flat microcredit tree: the Processamento root and eight leaves, all using
        /// acM.Codigo. There is no MARKETING_VENDAS root in this module. The catch discards any
        /// exception, ending the remaining calls.
        /// </summary>
        private static void GravarAcessosMicrocredito()
        {
            try
            {
                // Every call below passes acM.Codigo, so the order among them does not affect the
                // tree's shape.
                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Processamento);
                AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.consecaoCredito);
                AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Reembolso);
                AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.PedidoCredito);
                AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.formaReembolso);
                AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Liquidacaovencida);
                AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Public and parameterless, so it can run on its own. It records the human resources root
        /// and two leaves for whatever module Motor.Modulo holds at that moment. Exceptions are
        /// discarded.
        /// </summary>
        public static void gravarAcessoRecursoHumano()
        {
            try
            {
                // ac is the parent for both leaves; the root must be recorded first for its Codigo
                // to exist.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.RecursoHumano);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Funcionario);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alteracoes_Mensais);
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Records the accounting root and ten leaves under it for the current Motor.Modulo.
        /// Exceptions are discarded and end the remaining calls.
        /// </summary>
        public static void gravarAcessoContabilidade()
        {
            try
            {
                // All ten calls below reuse this one Codigo, so their order changes only the order
                // of recording, not the tree's shape.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Contabilidade);

                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Plano_Contas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Movimentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conferencia);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Balancete);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Valorizacao_em_Moedas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Ajusto_Balanco);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Resultados_outros);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Iva);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Atributacao_Autonoma);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Diferenca_Cambias);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Records Relatorios as a root with no children for the current module; an exception is
        /// discarded.
        /// </summary>
        public static void gravarAcessoRelatorio()
        {
            try
            {
                AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Relatorios);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Records the settings root with two leaves for the current module; exceptions are
        /// discarded.
        /// </summary>
        public static void gravarAcessoConfiguracoes()
        {
            try
            {
                // This is the root copy of Configuracoes (parent 0), apart from the leaf copies
                // that the module trees put under their own nodes.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Configuracoes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Moedas_Cambio);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Perfil_Utilizador);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Records the finance tree for the current module. Caixas gets Visualizar, Bancos gets
        /// Novo, and seven more leaves sit under Financas. Exceptions are discarded.
        /// </summary>
        public static void gravarAcessoFinancas()
        {
            try
            {
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Financas);
                // st is the intermediate parent. It must be used for Visualizar before it is
                // reassigned to Bancos.
                AcessoCentral st = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Caixas);
                AcessoCentral.Gravar(Motor.Modulo, st.Codigo, Acessos.Visualizar);

                // After Bancos gets Novo, st keeps being reassigned without further use, so the
                // seven entries that follow are leaves under Financas.
                st = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Bancos);
                AcessoCentral.Gravar(Motor.Modulo, st.Codigo, Acessos.Novo);
                st = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Controlo_Financeiro);
                st = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Mapa_de_IVA);
                st = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Mapa_de_Imposto_de_Selo);
                st = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Mapa_de_Retencoes);
                st = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Saida_de_Caixa);
                st = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Comunicacao_com_AGT);
                st = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Relatorios);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Records the stock tree under Logistica for the current module. It adds nodes for
        /// articles, suppliers, stock movements, families, reservations, warehouse and units, each
        /// holding its own Codigo for its children. Exceptions are discarded and end the remaining
        /// calls.
        /// </summary>
        public static void gravarAcessoStock()
        {
            try
            {
                // ac holds the Logistica Codigo for the whole method. Every first-level node below
                // passes it, while each node's children use that node's own variable.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Logistica);

                // stArtigos parents seven article actions, including Unidades; a separate Unidades
                // node is recorded later directly under Logistica.
                AcessoCentral stArtigos = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Artigos);
                AcessoCentral.Gravar(Motor.Modulo, stArtigos.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, stArtigos.Codigo, Acessos.Copiar);
                AcessoCentral.Gravar(Motor.Modulo, stArtigos.Codigo, Acessos.Editar);
                AcessoCentral.Gravar(Motor.Modulo, stArtigos.Codigo, Acessos.Eliminar_Artigo);
                AcessoCentral.Gravar(Motor.Modulo, stArtigos.Codigo, Acessos.Unidades);
                AcessoCentral.Gravar(Motor.Modulo, stArtigos.Codigo, Acessos.Promocoes);
                AcessoCentral.Gravar(Motor.Modulo, stArtigos.Codigo, Acessos.Configuracoes_Artigo);

                // Supplier node whose Codigo parents five actions: payment, documents, account,
                // edit and delete.
                AcessoCentral stFornecedores = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Fornecedores);
                AcessoCentral.Gravar(Motor.Modulo, stFornecedores.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, stFornecedores.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, stFornecedores.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, stFornecedores.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, stFornecedores.Codigo, Acessos.Eliminar);


                // Each movement type keeps its own variable, so the finalize leaves cannot attach
                // to the wrong node whatever order these blocks run in.
                AcessoCentral stEntrada = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.ENTRADA);
                AcessoCentral.Gravar(Motor.Modulo, stEntrada.Codigo, Acessos.Finalizar_Entrada);
                AcessoCentral.Gravar(Motor.Modulo, stEntrada.Codigo, Acessos.Fornecedor);
                AcessoCentral.Gravar(Motor.Modulo, stEntrada.Codigo, Acessos.Novo_Artigo);

                AcessoCentral stBaixa = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Saida_ou_Baixa);
                AcessoCentral.Gravar(Motor.Modulo, stBaixa.Codigo, Acessos.Finalizar_Baixa);

                AcessoCentral stTransferencia = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.TRANSFERENCIA);
                AcessoCentral.Gravar(Motor.Modulo, stTransferencia.Codigo, Acessos.Finalizar_Tranferencia);

                // stInventario parents Finalizar_Inventario and also Buscar_Produto below.
                AcessoCentral stInventario = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.INVENTARIO);
                AcessoCentral.Gravar(Motor.Modulo, stInventario.Codigo, Acessos.Finalizar_Inventario);

                // Passing stInventario.Codigo puts Buscar_Produto under the inventory node, not
                // directly under Logistica.
                AcessoCentral.Gravar(Motor.Modulo, stInventario.Codigo, Acessos.Buscar_Produto);

                // The family node takes Nova; the units node at the end of the method takes Nova
                // as well.
                AcessoCentral stFamilia = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Familia);
                AcessoCentral.Gravar(Motor.Modulo, stFamilia.Codigo, Acessos.Nova);

                // ars is kept but never used as a parent, so the reservations node stays a leaf
                // under Logistica.
                AcessoCentral ars = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Gestao_de_Reservas);

                // The following six leaves take ars1.Codigo, whatever code this call returns for
                // the Fornecedores description under Logistica.
                AcessoCentral ars1 = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Fornecedores);

                AcessoCentral.Gravar(Motor.Modulo, ars1.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ars1.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ars1.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ars1.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ars1.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ars1.Codigo, Acessos.Eliminar);


                // Warehouse node; str is used once, as the parent of its Novo leaf.
                AcessoCentral str = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Armazem);

                AcessoCentral.Gravar(Motor.Modulo, str.Codigo, Acessos.Novo);

                // Units node directly under Logistica. It is separate from the Unidades leaf under
                // Artigos because the parent codes differ.
                AcessoCentral stu = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Unidades);

                AcessoCentral.Gravar(Motor.Modulo, stu.Codigo, Acessos.Nova);

          
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Records the restaurant sales tree and a Servicos tree. The TAKE AWAY sales point is
        /// nested inside Restauração, and the standard document to user block hangs under
        /// MARKETING_VENDAS. Unlike the hotel, hospital and microcredit methods, its catch shows
        /// the exception in a message box.
        /// </summary>
        private static void GravarAcessosRestaurante()
        {
            try
            {
                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.MARKETING_VENDAS);

                // ac parents eleven table and sale actions here. TAKE AWAY is then recorded with
                // the same parent, making it a sibling of those leaves.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Restaurancao);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Mesa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Mudar_Mesa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Finaliza_Venda);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Quantidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Observacao);
                // stresta keeps TAKE AWAY's Codigo so its twelve cash and sale actions attach
                // there. The assignment must come after ac is set to Restauração.
                AcessoCentral stresta = AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.TAKEAWAY);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Saida_de_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Funcoes_Temporarias);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Finaliza_Venda);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Eliminar);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Quantidade);
                AcessoCentral.Gravar(Motor.Modulo, stresta.Codigo, Acessos.Observacao);
                // Standard sales block: ac goes back to second-level nodes under acM, which is
                // still the MARKETING_VENDAS root here.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.NOTA_DE_CREDITO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Credito);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Debito);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.RECIBO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ALTERACOES_DE_PRECOS);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Unidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Preco);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Descontos_e_Promocoes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Promocao);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Adicionar_Artigo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Remover_Artigo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Utilizador);
                //SERVICOS

                acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Servicos);
                // acM was just reset to the Servicos root. The first two entries are leaves, and
                // the third (technical services) gets Novo and Copiar.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Folha_Obra);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Projectos_e_Servicos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Servicos_Tecnicos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Copiar);
            }
            catch (Exception ex)
            {
                // ex is concatenated as a string, which in .NET is its ToString(): type, message
                // and stack trace. The modal box blocks until dismissed, then the method returns
                // with the remaining calls skipped.
                MessageBox.Show("Erro E\n " + ex);
            }
        }
        /// <summary>
        /// Records the billing module's single tree: one sales point with sixteen actions, then the
        /// standard documents, clients, price, promotions and users block. It has no second root. A
        /// failure is shown in a message box.
        /// </summary>
        private static void GravarAcessosFacturacao()
        {
            try
            {
                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.MARKETING_VENDAS);
                // ac stays on this sales point for sixteen calls, twelve shared cash and sale
                // actions plus the four billing-only entries, before being moved to documents.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.POSTOVENDA);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Saida_de_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Funcoes_Temporarias);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Finaliza_Venda);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Quantidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Observacao);
                // These four billing-only entries come last under the sales point; the first sits
                // with the client labels in the field list.
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.RemoverNotificacaoPendente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.SolicitarSenhaAdministrador);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.VenderCustoInferior);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.DeixarPendente);

                // From here the block matches the one in the other sales trees; each reassignment
                // of ac must stay before its own children.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.NOTA_DE_CREDITO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Credito);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Debito);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.RECIBO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ALTERACOES_DE_PRECOS);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Unidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Preco);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Descontos_e_Promocoes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Promocao);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Adicionar_Artigo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Remover_Artigo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Utilizador);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro E\n " + ex);
            }

        }
        /// <summary>
        /// Records the contracts module. A reduced sales tree has a payments node with four actions
        /// and no credit note or promotion nodes. A Gestao_de_Contratos root follows with contract,
        /// contract type and tariff nodes plus two leaves. Failures are shown in a message box.
        /// </summary>
        private static void GravarAcessosContratos()
        {
            try
            {
                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.MARKETING_VENDAS);
                // The payments node takes the place that a sales point has in the other trees; it
                // gets open cash, client search, discount and finish sale.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Pagamentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Finaliza_Venda);

                // Documents, receipts, clients, price changes and users follow; unlike most trees,
                // no NOTA_DE_CREDITO node is recorded here.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.RECIBO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ALTERACOES_DE_PRECOS);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Unidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Preco);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Utilizador);
                ////Principal
                acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Gestao_de_Contratos);
                // acM now holds the Gestao_de_Contratos root set just above. Contratos gets only
                // Novo, while the next two nodes each get Novo and Eliminar.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Contratos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Tipo_Contrato);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                // Tarifas is recorded under this module's own root; the Eventos tree records a
                // separate Tarifas node under its root with an extra Editar leaf.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Tarifas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                // Last two entries are leaves under Gestao_de_Contratos because ac is not used
                // after them.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Relatorios);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Configuracoes);
            }
            catch (Exception ex)
            {
                // Same reporting as the other module methods: the full exception text in a modal
                // box, then the remaining calls are skipped.
                MessageBox.Show("Erro E\n " + ex);
            }
        }
        /// <summary>
        /// Records the events module: a payments node with eleven cash and sale actions, the
        /// standard documents to users block, and an Eventos root with reservation map, agenda,
        /// tariffs, reservations and checkout. Failures are shown in a message box.
        /// </summary>
        private static void GravarAcessosEventos()
        {
            try
            {
                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.MARKETING_VENDAS);
                // Same eleven actions as the workshop and print shop sales points; Quantidade is
                // the one left out of the twelve used elsewhere.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Pagamentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Saida_de_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Funcoes_Temporarias);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Finaliza_Venda);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Observacao);

                // Standard block including credit notes and promotions, all under the
                // MARKETING_VENDAS root in acM.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.NOTA_DE_CREDITO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Credito);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Debito);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.RECIBO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ALTERACOES_DE_PRECOS);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Unidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Preco);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Descontos_e_Promocoes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Promocao);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Adicionar_Artigo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Remover_Artigo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Utilizador);
                ////Principal
                acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Eventos);
                // acM was just set to the Eventos root. Mapa_de_Reservas is a leaf, since ac is
                // reassigned on the next line before use.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Mapa_de_Reservas);
                // Agenda_Marcacoes parents the Checkin leaf, which is the hotel label reused here.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Agenda_Marcacoes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Checkin);
                // Tariffs get Novo, Editar and Eliminar; reservations then get Novo, Confirmar,
                // Cancelar and Descontos.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Tarifas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Editar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Reservas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Confirmar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Descontos);
                // Checkout is the last entry and stays a leaf under Eventos.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Checkout);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro E\n " + ex);
            }
        }
        /// <summary>
        /// Records the workshop module: the AtendimentoOfina sales point with eleven actions, the
        /// standard documents to users block, and a GestaoOfina root with orders, vehicles,
        /// technical services, technicians, stock in and out, reports and settings. Failures are
        /// shown in a message box.
        /// </summary>
        private static void GravarAcessosOficina()
        {
            try
            {
                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.MARKETING_VENDAS);
                // Sales point for this module under MARKETING_VENDAS; ac is used for its eleven
                // leaves before moving to documents.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.AtendimentoOfina);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Saida_de_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Funcoes_Temporarias);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Finaliza_Venda);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Observacao);

                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.NOTA_DE_CREDITO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Credito);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Debito);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.RECIBO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ALTERACOES_DE_PRECOS);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Unidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Preco);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Descontos_e_Promocoes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Promocao);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Adicionar_Artigo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Remover_Artigo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Utilizador);
                //Principal
                acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.GestaoOfina);
                // acM is the GestaoOfina root here. OrdemServico and Veiculos are leaves; the
                // technical services and technicians nodes take Novo/Copiar and
                // Novo/Editar/Eliminar.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.OrdemServico);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Veiculos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Servicos_Tecnicos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Copiar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Tecnicos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Editar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                // The last four are leaves. ENTRADA here has no children, unlike the ENTRADA node
                // in the stock tree, which has three.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ENTRADA);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Saida);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Relatorios);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Configuracoes);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro E\n " + ex);
            }
        }

        /// <summary>
        /// Records the print shop module. It has the same shape as the workshop method up to the
        /// users node, using AtendimentoGrafica. Its GestaoGrafica root holds only orders,
        /// technical services and technicians. Failures are shown in a message box.
        /// </summary>
        private static void GravarAcessosGrafica()
        {
            try
            {

                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.MARKETING_VENDAS);

                // ac must hold this sales point for the eleven calls below before it is moved to
                // documents.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.AtendimentoGrafica);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Saida_de_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Funcoes_Temporarias);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Finaliza_Venda);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Observacao);

                // Standard documents, credit notes, receipts, clients, price changes, promotions
                // and users block under MARKETING_VENDAS.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.NOTA_DE_CREDITO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Credito);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Nota_de_Debito);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.RECIBO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ALTERACOES_DE_PRECOS);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Unidade);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Preco);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Descontos_e_Promocoes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Nova_Promocao);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Adicionar_Artigo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Remover_Artigo);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Utilizador);

                // Second root. OrdemServico is a leaf, and technical services takes Novo and
                // Copiar.
                acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.GestaoGrafica);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.OrdemServico);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Servicos_Tecnicos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Copiar);

                // Technicians node with Novo, Editar and Eliminar, ending the method.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Tecnicos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Editar);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro E\n " + ex);
            }
        }
        /// <summary>
        /// Records the school module. A Tesouraria root takes payments, a sales point, clients, fee
        /// and price changes, and users. A Pedagogia root takes enrolments, courses, grades,
        /// classes, assessment criteria, registries, reports and settings. Failures are shown in a
        /// message box.
        /// </summary>
        private static void GravarAcessosEscolar()
        {
            try
            {
                AcessoCentral acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Tesouraria);
                // Payments node with the same four actions as in the contracts tree, placed under
                // Tesouraria rather than MARKETING_VENDAS.
                AcessoCentral ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Pagamentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Finaliza_Venda);
                ////Principal/Posto de venda
                AcessoCentral stven = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.POSTOVENDA);
                // stven keeps this sales point's Codigo so its eleven actions attach here while ac
                // still points at payments.
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Abrir_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Movimentos_Caixas);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Saida_de_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Funcoes_Temporarias);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Fechar_Caixa);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Buscar_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Descontos);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Finaliza_Venda);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Eliminar);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Cancelar);
                AcessoCentral.Gravar(Motor.Modulo, stven.Codigo, Acessos.Observacao);
                // No credit note or receipt nodes here; clients follow documents directly and get
                // the usual seven actions.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Documentos_Emitidos);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CLIENTES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Emitir_Recibo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Cliente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Efectuar_Pagamento);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Documentos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Conta_Corrente);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Alterar_Dados);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Eliminar);
                // These three use acM.Codigo, and ac is reassigned before any use, so they are
                // leaves directly under Tesouraria.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.ALTERAR_MENSALIDADE);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Alterar_Preco);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Alteracoes_Mensais);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.UTILIZADORES_E_COMISSOES);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo_Utilizador);
                //Principal
                acM = AcessoCentral.Gravar(Motor.Modulo, 0, Acessos.Pedagogia);
                // acM is now the Pedagogia root. Enrolments get Novo and Confirmacao, and courses
                // get Novo and Editar.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Matriculas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Confirmacao);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Cursos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Editar);
                // The grade management node is nested here under Pedagogia and takes the three
                // grade sheet leaves.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.GestaoNotas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.MINI_PAUTA);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.BOLETIM_NOTA);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.PAUTA);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Turmas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Detalhes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Transferencias);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.CRITERIO_AVALICAO);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Novo);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Avaliacoes);
                // Registries node with six leaves; it must be the last assignment to ac before
                // them.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Cadastros);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Entidades);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Classes);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Salas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Periodos);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Disciplinas);
                AcessoCentral.Gravar(Motor.Modulo, ac.Codigo, Acessos.Ano);
                // Reports and settings end the tree as leaves under Pedagogia.
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Relatorios);
                ac = AcessoCentral.Gravar(Motor.Modulo, acM.Codigo, Acessos.Configuracoes);
            }
            catch (Exception ex)
            {
                // Shows the full exception text in a modal box; the rest of the Pedagogia tree is
                // skipped, but GravarAcessos still goes on to the shared trees.
                MessageBox.Show("Erro E\n " + ex);
            }
        }
        #endregion
    }
}
