/*
 * Builds a fixed, tree-shaped chart of accounts by calling PlanoContaCentral.Gravar once per
 * account, in the listed order. Each call gets a dotted account code, the Codigo of a parent
 * record (0 for a top-level account) and a description, and returns a record whose Codigo becomes
 * the parent for the calls after it. Three locals carry that chain: pc holds the current top-level
 * account, sele the current second-level one, and pcAux receives the deeper entries. Every child
 * reads its parent's Codigo from whichever record was assigned last, so each parent has to be
 * written before its children. One try block wraps all the calls, so an exception stops the run
 * where it occurs.
 */
using SyneVo.Contabilidade;
using System;

namespace SyneVo
{
    /// <summary>
    /// Holds only the static seeding routine and no fields, so GravarAcessos can be called without
    /// creating a PlanoContas.
    /// </summary>
    public class PlanoContas
    {
        /// <summary>
        /// Takes no arguments and returns void, so every code, parent link and description is fixed
        /// in the calls below, and changing the chart means editing them here. No created record is
        /// passed back, so a caller that needs the accounts must read them through
        /// PlanoContaCentral afterwards.
        /// </summary>
        public static void GravarAcessos()
        {
            // Every call is inside this one try, so an exception thrown by Gravar or Get, or by
            // reading Codigo from a null result, ends the remaining calls at that point. This
            // method rolls back none of the calls that ran before it and returns normally.
            try
            {
                PlanoContaCentral pc = PlanoContaCentral.Gravar("12", 0, "IMOBILIZAÇÕES INCORPÓREAS");
                // sele is assigned from each second-level call even when no deeper account
                // follows, as with 12.1 to 12.9. Within a group, only its last assignment matters,
                // and only to children written right after it.
                PlanoContaCentral sele = PlanoContaCentral.Gravar("12.1", pc.Codigo, "Trespass");
                sele = PlanoContaCentral.Gravar("12.2", pc.Codigo, "Despesas de investigação e desenvolvimento");
                sele = PlanoContaCentral.Gravar("12.3", pc.Codigo, "Propriedade industrial e outros direitos e contratos");
                sele = PlanoContaCentral.Gravar("12.4", pc.Codigo, "Despesas de constituição");
                sele = PlanoContaCentral.Gravar("12.9", pc.Codigo, "Outras imobilizações incorpóreas");

                // Reassigning pc here means every later pc.Codigo refers to account 13 instead of
                // 12. Any account meant to sit under 12 has to be written before this line, or it
                // would be linked to 13.
                pc = PlanoContaCentral.Gravar("13", 0, "INVESTIMENTOS FINANCEIROS");
                // 13.1 is written as a child of 13 and, through sele, becomes the parent of the
                // three third-level accounts that follow.
                sele = PlanoContaCentral.Gravar("13.1", pc.Codigo, "Empresas subsidiárias");
                PlanoContaCentral pcAux = PlanoContaCentral.Gravar("13.1.1", sele.Codigo, "Partes de capital");
                pcAux = PlanoContaCentral.Gravar("13.1.2", sele.Codigo, "Obrigações e títulos de participação");
                pcAux = PlanoContaCentral.Gravar("13.1.3", sele.Codigo, "Empréstimos");

                // Reassigning sele before 13.2.1 is what moves the following children from 13.1 to
                // 13.2. Without this line they would still be linked to 13.1, even though their
                // code strings start with 13.2.
                sele = PlanoContaCentral.Gravar("13.2", pc.Codigo, "Empresas associadas");
                pcAux = PlanoContaCentral.Gravar("13.2.1", sele.Codigo, "Partes de capital");
                pcAux = PlanoContaCentral.Gravar("13.2.2", sele.Codigo, "Obrigações e títulos de participação");

                sele = PlanoContaCentral.Gravar("13.3", pc.Codigo, "Outras empresas");
                pcAux = PlanoContaCentral.Gravar("13.3.1", sele.Codigo, "Partes de capital");
                pcAux = PlanoContaCentral.Gravar("13.3.2", sele.Codigo, "Obrigações e títulos de participação");
                pcAux = PlanoContaCentral.Gravar("13.3.3", sele.Codigo, "Empréstimos");

                // 13.4 and 13.5 have no children, so sele only moves forward here, and the call at
                // 13.9 replaces it before any child reads it.
                sele = PlanoContaCentral.Gravar("13.4", pc.Codigo, "Investimentos em imóveis");

                sele = PlanoContaCentral.Gravar("13.5", pc.Codigo, "Fundos");

                // Sibling codes need not be consecutive: after 13.5 the next one is 13.9. Nothing
                // in this method fills the gap or checks the numbering.
                sele = PlanoContaCentral.Gravar("13.9", pc.Codigo, "Outros investimentos financeiros");
                pcAux = PlanoContaCentral.Gravar("13.9.1", sele.Codigo, "Diamantes");
                pcAux = PlanoContaCentral.Gravar("13.9.2", sele.Codigo, "Ouro");
                pcAux = PlanoContaCentral.Gravar("13.9.3", sele.Codigo, "Depósitos bancários");

                // Account 14 has only second-level children, so sele is written several times in
                // this block and never read before account 18 replaces the whole context.
                pc = PlanoContaCentral.Gravar("14", 0, "IMOBILIZAÇÕES EM CURSO");
                sele = PlanoContaCentral.Gravar("14.1", pc.Codigo, "Obras em curso");

                sele = PlanoContaCentral.Gravar("14.2", pc.Codigo, "Obras em curso");

                sele = PlanoContaCentral.Gravar("14.7", pc.Codigo, "Adiantamento por conta de imobilizado corpóreo");
                sele = PlanoContaCentral.Gravar("14.8", pc.Codigo, "Adiantamento por conta de imobilizado incorpóreo");
                sele = PlanoContaCentral.Gravar("14.9", pc.Codigo, "Adiantamento por conta de investimentos financeiros");

                // Top-level codes jump from 14 to 18 because only the codes listed here are
                // written. No call in this method creates the numbers in between.
                pc = PlanoContaCentral.Gravar("18", 0, "AMORTIZAÇÕES ACUMULADAS");
                // Each second-level call is followed by the third-level accounts whose codes start
                // with its own code. That prefix match is kept by hand in the strings, and the
                // calls do not check it.
                sele = PlanoContaCentral.Gravar("18.1", pc.Codigo, "Imobilzações corpóreas");
                pcAux = PlanoContaCentral.Gravar("18.1.1", sele.Codigo, "Terrenos e recursos naturais");
                pcAux = PlanoContaCentral.Gravar("18.1.2", sele.Codigo, "Edifícios e outras construções");
                pcAux = PlanoContaCentral.Gravar("18.1.3", sele.Codigo, "Equipamento básico");
                pcAux = PlanoContaCentral.Gravar("18.1.4", sele.Codigo, "Equipamento de carga e transporte");
                pcAux = PlanoContaCentral.Gravar("18.1.5", sele.Codigo, "Equipamento administrativo");
                pcAux = PlanoContaCentral.Gravar("18.1.6", sele.Codigo, "Taras e vasilhames");
                pcAux = PlanoContaCentral.Gravar("18.1.9", sele.Codigo, "Outras imobilizações corpóreas");

                // sele moves from 18.1 to 18.2 here, so 18.2.1 to 18.2.9 link to 18.2 while the
                // third-level entries above stay linked to 18.1.
                sele = PlanoContaCentral.Gravar("18.2", pc.Codigo, "Imobilzações incorpóreas");
                pcAux = PlanoContaCentral.Gravar("18.2.1", sele.Codigo, "Trespasses");
                pcAux = PlanoContaCentral.Gravar("18.2.2", sele.Codigo, "Despesas de investigação e desenvolvimento");
                pcAux = PlanoContaCentral.Gravar("18.2.3", sele.Codigo, "Propriedade industrial e outros direitos e contratos");
                pcAux = PlanoContaCentral.Gravar("18.2.4", sele.Codigo, "Despesas de constituição");
                pcAux = PlanoContaCentral.Gravar("18.2.9", sele.Codigo, "Outras imobilizações corpóreas");
                // 18.3 comes straight after the last 18.2 child with no blank line. Its own sele
                // assignment is still what keeps 18.3.1 and 18.3.2 from being linked to 18.2.
                sele = PlanoContaCentral.Gravar("18.3", pc.Codigo, "Investimentos financeiros em imóveis");
                pcAux = PlanoContaCentral.Gravar("18.3.1", sele.Codigo, "Material industrial");
                pcAux = PlanoContaCentral.Gravar("18.3.2", sele.Codigo, "Ferramentas insdustriais");

                // Account 19 repeats the breakdown of 13 (subsidiaries, associates, other
                // companies, funds, other financial investments) under its own codes. These
                // branches are written by separate calls with different code strings, so the
                // descriptions repeat but the codes and parents do not.
                pc = PlanoContaCentral.Gravar("19", 0, "PROVISÕES PARA INVESTIMENTOS FINANCEIROS");
                sele = PlanoContaCentral.Gravar("19.1", pc.Codigo, "Empresas subsidiárias");
                pcAux = PlanoContaCentral.Gravar("19.1.1", sele.Codigo, "Partes de capital");
                pcAux = PlanoContaCentral.Gravar("19.1.2", sele.Codigo, " Obrigações e títulos de participação");
                pcAux = PlanoContaCentral.Gravar("19.1.3", sele.Codigo, "Empréstimos");

                // Unlike 13.2, which has two children, 19.2 gets three. Each group under 19 is
                // sized only by the calls written beneath it.
                sele = PlanoContaCentral.Gravar("19.2", pc.Codigo, "Empresas associadas");
                pcAux = PlanoContaCentral.Gravar("19.2.1", sele.Codigo, "Partes de capital");
                pcAux = PlanoContaCentral.Gravar("19.2.2", sele.Codigo, "Obrigações e títulos de participação");
                pcAux = PlanoContaCentral.Gravar("19.2.3", sele.Codigo, "Empréstimos");

                sele = PlanoContaCentral.Gravar("19.3", pc.Codigo, "Outras empresas");
                pcAux = PlanoContaCentral.Gravar("19.3.1", sele.Codigo, "Partes de capital");
                pcAux = PlanoContaCentral.Gravar("19.3.2", sele.Codigo, "Obrigações e títulos de participação");
                pcAux = PlanoContaCentral.Gravar("19.3.3", sele.Codigo, "Empréstimos");

                // 19.4 has one child, 19.4.1. sele is replaced at 19.9 right after, so nothing
                // else reads 19.4's Codigo.
                sele = PlanoContaCentral.Gravar("19.4", pc.Codigo, "Fundos");
                pcAux = PlanoContaCentral.Gravar("19.4.1", sele.Codigo, "Partes de capital");

                sele = PlanoContaCentral.Gravar("19.9", pc.Codigo, "Outros investimentos financeiros");
                pcAux = PlanoContaCentral.Gravar("19.9.1", sele.Codigo, "Diamantes");
                pcAux = PlanoContaCentral.Gravar("19.9.2", sele.Codigo, "Ouro");
                pcAux = PlanoContaCentral.Gravar("19.9.3", sele.Codigo, "Depósitos bancários");

                pc = PlanoContaCentral.Gravar("21", 0, "COMPRAS");
                sele = PlanoContaCentral.Gravar("21.1", pc.Codigo, "Matérias primas, subsidiárias e de consumo");

                sele = PlanoContaCentral.Gravar("21.2", pc.Codigo, "Mercadorias");

                sele = PlanoContaCentral.Gravar("21.7", pc.Codigo, "Devoluções de compras");
                sele = PlanoContaCentral.Gravar("21.8", pc.Codigo, "Descontos e abatimentos em compras");
                sele = PlanoContaCentral.Gravar("21.9", pc.Codigo, "Outros");
                // The description, including its parenthesised list, is passed to Gravar exactly
                // as written. The parent is still 21.9's Codigo from the line above.
                pcAux = PlanoContaCentral.Gravar("21.9.1", sele.Codigo, "Recargas para revenda(UNITEL, ZAP E DSTV)");

                // Under 22 the calls go from 22.1 straight to 22.3, so no account 22.2 is created
                // here. The other second-level codes follow in order to 22.5.
                pc = PlanoContaCentral.Gravar("22", 0, "MATÉRIAS PRIMAS, SUBSIDIÁRIAS E DE CONSUMO");
                sele = PlanoContaCentral.Gravar("22.1", pc.Codigo, "Matérias primas");


                sele = PlanoContaCentral.Gravar("22.3", pc.Codigo, "Materiais diversos");
                sele = PlanoContaCentral.Gravar("22.4", pc.Codigo, "Embalagens de consumo");
                sele = PlanoContaCentral.Gravar("22.5", pc.Codigo, "Outros materiais");


                pc = PlanoContaCentral.Gravar("23", 0, "PRODUTOS E TRABALHOS EM CURSO");
                sele = PlanoContaCentral.Gravar("23.1", pc.Codigo, "Produtos em curso");
                sele = PlanoContaCentral.Gravar("23.2", pc.Codigo, "Trabalhos em curso");

                // Finished and intermediate products: 24.1, 24.2 and then 24.9, with the same
                // numbering gap before the final sibling as in 13 and 21.
                pc = PlanoContaCentral.Gravar("24", 0, "PRODUTOS ACABADOS E INTERMÉDIOS");
                sele = PlanoContaCentral.Gravar("24.1", pc.Codigo, "Produtos acabados");
                sele = PlanoContaCentral.Gravar("24.2", pc.Codigo, "Produtos Intermédios");
                sele = PlanoContaCentral.Gravar("24.9", pc.Codigo, "Em poder de Terceiros");


                // By-products and waste get two second-level accounts. sele is never read in this
                // block.
                pc = PlanoContaCentral.Gravar("25", 0, "SUB-PRODUTOS, DESPERDÍCIOS, RESIDUOS E REFUGOS");
                sele = PlanoContaCentral.Gravar("25.1", pc.Codigo, "Sub-produtos");
                sele = PlanoContaCentral.Gravar("25.2", pc.Codigo, "Desperdícios, resíduos e refugos");

                // Goods are split by national market, foreign market and goods held by third
                // parties (26.1, 26.2 and 26.9). None of them has children.
                pc = PlanoContaCentral.Gravar("26", 0, "MERCADORIAS");
                sele = PlanoContaCentral.Gravar("26.1", pc.Codigo, "Mercado nacional");

                sele = PlanoContaCentral.Gravar("26.2", pc.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("26.9", pc.Codigo, "Em poder de terceiros");

                // Materials in transit get three second-level accounts, 27.1 to 27.3, with no
                // deeper calls, so sele is again only reassigned here.
                pc = PlanoContaCentral.Gravar("27", 0, "MATÉRIAS-PRIMAS, MERCADORIAS E OUTROS MATERIAIS EM TRÂNSITO");
                sele = PlanoContaCentral.Gravar("27.1", pc.Codigo, "Matérias-primas");

                sele = PlanoContaCentral.Gravar("27.2", pc.Codigo, "Outros materiais");

                sele = PlanoContaCentral.Gravar("27.3", pc.Codigo, "Mercacorias");


                // Advances on purchases have two second-level accounts. Account 28 is written
                // before 29, but the order between top-level groups does not matter, because each
                // one starts from parent 0.
                pc = PlanoContaCentral.Gravar("28", 0, "ADIANTAMENTO POR CONTA DE COMPRAS");
                sele = PlanoContaCentral.Gravar("28.1", pc.Codigo, "Matérias-primas e outros materiais");

                sele = PlanoContaCentral.Gravar("28.2", pc.Codigo, "Mercadorias");

                // The inventory depreciation provision has six second-level accounts, 29.1 to
                // 29.6, and no third level. Each sele assignment is overwritten by the next.
                pc = PlanoContaCentral.Gravar("29", 0, "PROVISÃO PARA DEPRECIAÇÃO DE EXISTÊNCIAS");
                sele = PlanoContaCentral.Gravar("29.1", pc.Codigo, "Outros");

                sele = PlanoContaCentral.Gravar("29.2", pc.Codigo, "Matérias-primas, subsidiárias e de consumo");

                sele = PlanoContaCentral.Gravar("29.3", pc.Codigo, "Produtos e trabalhos em curso");

                sele = PlanoContaCentral.Gravar("29.4", pc.Codigo, "Produtos acabados e intermédios");


                sele = PlanoContaCentral.Gravar("29.5", pc.Codigo, "Sub-produtos, desperdícios, residuos e refugos");

                sele = PlanoContaCentral.Gravar("29.6", pc.Codigo, "Mercadorias");


                pc = PlanoContaCentral.Gravar("31", 0, "CLIENTES");
                sele = PlanoContaCentral.Gravar("31.1", pc.Codigo, "Clientes - correntes");
                pcAux = PlanoContaCentral.Gravar("31.1.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("31.1.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("31.1.2.1", sele.Codigo, "Nacionais");
                pcAux = PlanoContaCentral.Gravar("31.1.2.2", sele.Codigo, "Estrangeiros");

                sele = PlanoContaCentral.Gravar("31.2", pc.Codigo, "Clientes - títulos a receber");
                pcAux = PlanoContaCentral.Gravar("31.2.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("31.2.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("31.2.2.1", sele.Codigo, "Nacionais");
                pcAux = PlanoContaCentral.Gravar("31.2.2.2", sele.Codigo, "Estrangeiros");

                sele = PlanoContaCentral.Gravar("31.3", pc.Codigo, "Clientes - títulos a receber");
                pcAux = PlanoContaCentral.Gravar("31.3.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("31.3.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("31.3.2.1", sele.Codigo, "Nacionais");
                pcAux = PlanoContaCentral.Gravar("31.3.2.2", sele.Codigo, "Estrangeiros");

                // 31.8 goes back to three-part children. Depth in this method is set only by the
                // code string, and the parent passed is sele.Codigo in both cases.
                sele = PlanoContaCentral.Gravar("31.8", pc.Codigo, "Clientes de cobrança duvidosa");
                pcAux = PlanoContaCentral.Gravar("31.8.1", sele.Codigo, "Clientes - correntes");
                pcAux = PlanoContaCentral.Gravar("31.8.2", sele.Codigo, "Clientes - títulos");


                // Credit balances of clients (31.9) get three children, the last second-level
                // group under 31 before pc moves to 32.
                sele = PlanoContaCentral.Gravar("31.9", pc.Codigo, "Clientes - saldos credores");
                pcAux = PlanoContaCentral.Gravar("31.9.1", sele.Codigo, "Adiantamentos");
                pcAux = PlanoContaCentral.Gravar("31.9.2", sele.Codigo, "Embalagens a devolver");
                pcAux = PlanoContaCentral.Gravar("31.9.3", sele.Codigo, "Material à consignação");

                // Supplier accounts follow the client layout: four-part codes hang directly from
                // 32.1 and 32.2, and no three-part 32.1.x or 32.2.x account is written.
                pc = PlanoContaCentral.Gravar("32", 0, "FORNECEDORES");
                sele = PlanoContaCentral.Gravar("32.1", pc.Codigo, "Fornecedores - correntes");
                pcAux = PlanoContaCentral.Gravar("32.1.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("32.1.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("32.1.2.1", sele.Codigo, "Nacionais");
                pcAux = PlanoContaCentral.Gravar("32.1.2.2", sele.Codigo, "Estrangeiros");

                sele = PlanoContaCentral.Gravar("32.2", pc.Codigo, "Fornecedores - títulos a pagar");
                pcAux = PlanoContaCentral.Gravar("32.2.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("32.2.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("32.2.2.1", sele.Codigo, "Nacionais");
                pcAux = PlanoContaCentral.Gravar("32.2.2.2", sele.Codigo, "Estrangeiros");


                // 32.8 is written with no children. sele is overwritten on the next call, at 32.9.
                sele = PlanoContaCentral.Gravar("32.8", pc.Codigo, "Fornecdores - facturas em recepção e conferência");

                sele = PlanoContaCentral.Gravar("32.9", pc.Codigo, "Fornecedores - saldos devedores");
                pcAux = PlanoContaCentral.Gravar("32.2.1.1", PlanoContaCentral.Get("Conta = '32.2'").Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("32.9.1", sele.Codigo, "Adiantamentos");
                pcAux = PlanoContaCentral.Gravar("32.9.2", sele.Codigo, "Embalagens");
                pcAux = PlanoContaCentral.Gravar("32.9.3", sele.Codigo, "Material à consignação");

                pc = PlanoContaCentral.Gravar("33", 0, "EMPRÉSTIMOS");
                sele = PlanoContaCentral.Gravar("33.1", pc.Codigo, "Empréstimos bancários");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1", sele.Codigo, "Banco");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.1", sele.Codigo, "Banco BIC");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.2", sele.Codigo, "Banco de Fomento Angola - BFA");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.3", sele.Codigo, "Banco Africano de Investimentos - BAI");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.4", sele.Codigo, "Banco - KEVE");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.5", sele.Codigo, "FINE BANC");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.6", sele.Codigo, "BANC");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.7", sele.Codigo, "Banco Económico");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.8", sele.Codigo, "Banco Caixa Angola");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.9", sele.Codigo, "Banco Atlantico");
                // From the tenth sibling on, the last part has two digits. The codes are strings,
                // so a plain text comparison puts 33.1.1.1.10 before 33.1.1.1.2. Numeric order
                // requires comparing the parts as numbers.
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.10", sele.Codigo, "Banco BNI - Banco de Negócios Internacional");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.11", sele.Codigo, "Banco BPC - Banco de Poupança e Crédito");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.12", sele.Codigo, "Banco Sol");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.13", sele.Codigo, "Standard Bank");
                pcAux = PlanoContaCentral.Gravar("33.1.1.1.14", sele.Codigo, "Banco BCI - Banco de Negócios e Industria");




                pc = PlanoContaCentral.Gravar("33", 0, "EMPRÉSTIMOS");
                sele = PlanoContaCentral.Gravar("33.1", pc.Codigo, "Empréstimos bancários");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1", sele.Codigo, "Banco");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.1", sele.Codigo, "Banco BIC");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.2", sele.Codigo, "Banco de Fomento Angola - BFA");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.3", sele.Codigo, "Banco Africano de Investimentos - BAI");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.4", sele.Codigo, "Banco - KEVE");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.5", sele.Codigo, "FINE BANC");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.6", sele.Codigo, "BANC");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.7", sele.Codigo, "Banco Económico");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.8", sele.Codigo, "Banco Caixa Angola");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.9", sele.Codigo, "Banco Atlantico");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.10", sele.Codigo, "Banco BNI - Banco de Negócios Internacional");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.11", sele.Codigo, "Banco BPC - Banco de Poupança e Crédito");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.12", sele.Codigo, "Banco Sol");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.13", sele.Codigo, "Standard Bank");
                pcAux = PlanoContaCentral.Gravar("33.1.2.1.14", sele.Codigo, "Banco BCI - Banco de Negócios e Industria");










                // pc is assigned from another call with code 33, and sele then moves to 33.2, so
                // the bond-loan entries below link to 33.2 rather than to 33.1.
                pc = PlanoContaCentral.Gravar("33", 0, "EMPRÉSTIMOS");
                sele = PlanoContaCentral.Gravar("33.2", pc.Codigo, "Empréstimos por obrigações");
                pcAux = PlanoContaCentral.Gravar("33.2.1", sele.Codigo, "Covertíveis");
                pcAux = PlanoContaCentral.Gravar("33.2.1.1", sele.Codigo, "Entidade");
                pcAux = PlanoContaCentral.Gravar("33.2.2", sele.Codigo, "Não convertíveis");
                pcAux = PlanoContaCentral.Gravar("33.2.2.1", sele.Codigo, "Entidade");
                // 33.3 and 33.9 each reset sele before their single child, so 33.3.1 and 33.9.1
                // link to different records despite sharing a description.
                sele = PlanoContaCentral.Gravar("33.3", pc.Codigo, "Empréstimos por títulos de participação");
                pcAux = PlanoContaCentral.Gravar("33.3.1", sele.Codigo, "Entidade");
                sele = PlanoContaCentral.Gravar("33.9", pc.Codigo, "Outros empréstimos obtidos");
                pcAux = PlanoContaCentral.Gravar("33.9.1", sele.Codigo, "Entidade");


                // Percentages in descriptions, such as 2% or 25%, are only text handed to Gravar.
                // This method computes no rate and stores no rate as a number.
                pc = PlanoContaCentral.Gravar("34", 0, "ESTADO");
                sele = PlanoContaCentral.Gravar("34.1", pc.Codigo, "Imposto sobre os lucros");
                pcAux = PlanoContaCentral.Gravar("34.1.1", sele.Codigo, "Imposto Industrial Provisório sobre as vendas 2%");
                pcAux = PlanoContaCentral.Gravar("34.1.1.1", sele.Codigo, "Estimativa imposto industrial sobre os lucros ano de 2021 - 25%");
                pcAux = PlanoContaCentral.Gravar("34.1.2", sele.Codigo, "Imposto industrial sobre os lucros ano N-1 - 25%");

                sele = PlanoContaCentral.Gravar("34.2", pc.Codigo, "Imposto de produção e consumo (IPC)");
                // 34.2 has no children, and sele is replaced here by 34.3 before any read, so
                // 34.3.1 to 34.3.2 link to 34.3.
                sele = PlanoContaCentral.Gravar("34.3", pc.Codigo, "Imposto de rendimento");
                pcAux = PlanoContaCentral.Gravar("34.3.1", sele.Codigo, "Imposto Industrial A28 - Retenção na Fonte");
                pcAux = PlanoContaCentral.Gravar("34.3.1.1", sele.Codigo, "Autofacturação  - n.º 1 do artigo 7 da DP 194/20 de 24 de Julho 2%");
                pcAux = PlanoContaCentral.Gravar("34.3.1.2", sele.Codigo, "Entidade");
                pcAux = PlanoContaCentral.Gravar("34.3.1.3", sele.Codigo, "Autofacturação  - n.º 2 do artigo 7 da DP 194/20 de 24 de Julho 6,5%");
                pcAux = PlanoContaCentral.Gravar("34.3.2", sele.Codigo, "Imposto sobre o Rendimento de Trabalho IRT-A12 Conta de outrem");

                // Vehicle tax gets only 34.4.2. No 34.4.1 call is written, so its single child
                // starts at .2.
                sele = PlanoContaCentral.Gravar("34.4", pc.Codigo, "Imposto de circulação (IC)");
                pcAux = PlanoContaCentral.Gravar("34.4.2", sele.Codigo, "Imposto sobre veículos motorizados (IVM)");


                // The VAT tree under 34.5 is the longest run under one sele. Every three- and
                // four-part code from 34.5.1 to 34.5.9 is passed 34.5's Codigo, so an account
                // added anywhere in this run needs only a 34.5 code and sele.Codigo as parent.
                sele = PlanoContaCentral.Gravar("34.5", pc.Codigo, "Imposto sobre o valor acrescentado (IVA)");
                pcAux = PlanoContaCentral.Gravar("34.5.1", sele.Codigo, "IVA Suportado");
                pcAux = PlanoContaCentral.Gravar("34.5.1.1", sele.Codigo, "Existências");
                pcAux = PlanoContaCentral.Gravar("34.5.1.2", sele.Codigo, "Meios fixos e invetimentos");
                pcAux = PlanoContaCentral.Gravar("34.5.1.3", sele.Codigo, "Outros bens e serviços");
                pcAux = PlanoContaCentral.Gravar("34.5.2", sele.Codigo, "IVA Dedutível");
                pcAux = PlanoContaCentral.Gravar("34.5.2.1", sele.Codigo, "Existências");
                // Settled VAT (34.5.3) and its four subdivisions follow the same rule: the
                // sub-accounts are grouped only by the 34.5.3 prefix of their code strings.
                pcAux = PlanoContaCentral.Gravar("34.5.3", sele.Codigo, "IVA Liquidado");
                pcAux = PlanoContaCentral.Gravar("34.5.3.1", sele.Codigo, "Operações gerais");
                pcAux = PlanoContaCentral.Gravar("34.5.3.2", sele.Codigo, "Operações abrangidas pelo regime de IVA de caixa");
                pcAux = PlanoContaCentral.Gravar("34.5.3.3", sele.Codigo, "Autoconsumo e operações gratuítas");
                pcAux = PlanoContaCentral.Gravar("34.5.3.4", sele.Codigo, "Operações especiais");
                pcAux = PlanoContaCentral.Gravar("34.5.4", sele.Codigo, "IVA Regularizações");
                pcAux = PlanoContaCentral.Gravar("34.5.4.1", sele.Codigo, "Mensais a favor do sujeito passivo");
                pcAux = PlanoContaCentral.Gravar("34.5.4.2", sele.Codigo, "Mensais a favor do Estado");
                pcAux = PlanoContaCentral.Gravar("34.5.4.3", sele.Codigo, "Anual por cálculo do pró rata definitivo");
                pcAux = PlanoContaCentral.Gravar("34.5.4.4", sele.Codigo, "Outras regularizações anuais");
                pcAux = PlanoContaCentral.Gravar("34.5.5", sele.Codigo, "IVA Apuramento");
                pcAux = PlanoContaCentral.Gravar("34.5.5.1", sele.Codigo, "Apuramento do regime de IVA normal");
                pcAux = PlanoContaCentral.Gravar("34.5.5.2", sele.Codigo, "Apuramento do regime de IVA de caixa");
                pcAux = PlanoContaCentral.Gravar("34.5.6", sele.Codigo, "IVA a pagar");
                pcAux = PlanoContaCentral.Gravar("34.5.6.1", sele.Codigo, "IVA a pagar de apuramento");
                pcAux = PlanoContaCentral.Gravar("34.5.6.2", sele.Codigo, "IVA a pagar de cativo");
                pcAux = PlanoContaCentral.Gravar("34.5.6.3", sele.Codigo, "IVA a pagar de liquidações oficiosas");
                pcAux = PlanoContaCentral.Gravar("34.5.6.3", sele.Codigo, "IVA a pagar de liquidações oficiosas");
                pcAux = PlanoContaCentral.Gravar("34.5.7", sele.Codigo, "IVA a Recuperar");
                pcAux = PlanoContaCentral.Gravar("34.5.7.1", sele.Codigo, "IVA a recuperar de apuramento");
                pcAux = PlanoContaCentral.Gravar("34.5.7.2", sele.Codigo, "IVA a recuperar de cativo");
                pcAux = PlanoContaCentral.Gravar("34.5.8", sele.Codigo, "IVA Reembolsos pedidos");
                pcAux = PlanoContaCentral.Gravar("34.5.8.1", sele.Codigo, "Reembolsos pedidos");
                pcAux = PlanoContaCentral.Gravar("34.5.8.2", sele.Codigo, "reembolsos deferidos");
                pcAux = PlanoContaCentral.Gravar("34.5.8.3", sele.Codigo, "Reembolsos indefereridos");
                pcAux = PlanoContaCentral.Gravar("34.5.8.4", sele.Codigo, "Reembolsos reclamados, recorridos ou impugnados");
                pcAux = PlanoContaCentral.Gravar("34.5.9", sele.Codigo, "IVA liquidações oficiosas");

                // 34.6 and 34.8 are written with no children. 34.7 is not created.
                sele = PlanoContaCentral.Gravar("34.6", pc.Codigo, "Certificado de crédito fiscal a compensar");

                sele = PlanoContaCentral.Gravar("34.8", pc.Codigo, "Subsídio a preços");

                // The entries under 34.9 cover social security, stamp duty, property tax and
                // withholding, and all of them are passed 34.9's Codigo whatever their depth.
                sele = PlanoContaCentral.Gravar("34.9", pc.Codigo, "Outros impostos");
                pcAux = PlanoContaCentral.Gravar("34.9.1", sele.Codigo, "Empréstimos por obrigações");
                pcAux = PlanoContaCentral.Gravar("34.9.1.1", sele.Codigo, "Segurança social 3%");
                pcAux = PlanoContaCentral.Gravar("34.9.1.2", sele.Codigo, "segurança social 8%");
                pcAux = PlanoContaCentral.Gravar("34.9.2", sele.Codigo, "Imposto de Selo");
                pcAux = PlanoContaCentral.Gravar("34.9.2.1", sele.Codigo, "Imposto de Selo Vendas");
                pcAux = PlanoContaCentral.Gravar("34.9.2.2", sele.Codigo, "Imposto de Selo Serviços");
                pcAux = PlanoContaCentral.Gravar("34.9.2.3", sele.Codigo, "Imposto de Selo outros");
                pcAux = PlanoContaCentral.Gravar("34.9.3", sele.Codigo, "Imposto Predial");
                pcAux = PlanoContaCentral.Gravar("34.9.4", sele.Codigo, "Impostos retidos a fornecedores de serviços a taxa de 6,5%");


                // Under 35.1, each group is a three-part account followed by its four-part entries
                // (subscription, advances on profits, profits, loans), and every one is passed
                // 35.1's Codigo.
                pc = PlanoContaCentral.Gravar("35", 0, "ENTIDADES PARTICIPADAS E PARTICIPANTES");
                sele = PlanoContaCentral.Gravar("35.1", pc.Codigo, "Entidades participantes");
                pcAux = PlanoContaCentral.Gravar("35.1.1", sele.Codigo, "Estado");
                pcAux = PlanoContaCentral.Gravar("35.1.1.1", sele.Codigo, "c/subscrição");
                pcAux = PlanoContaCentral.Gravar("35.1.1.2", sele.Codigo, "c/adiantamentos sobre lucros");
                pcAux = PlanoContaCentral.Gravar("35.1.1.3", sele.Codigo, "c/lucros");
                pcAux = PlanoContaCentral.Gravar("35.1.1.4", sele.Codigo, "Empréstimos");

                pcAux = PlanoContaCentral.Gravar("35.1.2", sele.Codigo, "Empresas do grupo - subsidiárias");
                pcAux = PlanoContaCentral.Gravar("35.1.2.1", sele.Codigo, "c/subscrição");
                pcAux = PlanoContaCentral.Gravar("35.1.2.2", sele.Codigo, "c/adiantamentos sobre lucros");
                pcAux = PlanoContaCentral.Gravar("35.1.2.3", sele.Codigo, "c/lucros");
                pcAux = PlanoContaCentral.Gravar("35.1.2.4", sele.Codigo, "Empréstimos");
                pcAux = PlanoContaCentral.Gravar("35.1.2.4", sele.Codigo, "Empréstimos");

                pcAux = PlanoContaCentral.Gravar("35.1.3", sele.Codigo, "Empresas do grupo - associadas");
                pcAux = PlanoContaCentral.Gravar("35.1.3.1", sele.Codigo, "c/subscrição");
                pcAux = PlanoContaCentral.Gravar("35.1.3.2", sele.Codigo, "c/adiantamentos sobre lucros");
                pcAux = PlanoContaCentral.Gravar("35.1.3.3", sele.Codigo, "c/lucros");
                pcAux = PlanoContaCentral.Gravar("35.1.3.4", sele.Codigo, "Outros");

                pcAux = PlanoContaCentral.Gravar("35.1.4.1", sele.Codigo, "c/subscrição");
                pcAux = PlanoContaCentral.Gravar("35.1.4.2", sele.Codigo, "c/adiantamentos sobre lucros");
                pcAux = PlanoContaCentral.Gravar("35.1.4.3", sele.Codigo, "c/lucros");
                pcAux = PlanoContaCentral.Gravar("35.1.4.4", sele.Codigo, "Empréstimos");

                // 35.2 repeats the four groups of 35.1 under its own code. Here 35.2.4 is written
                // before its four entries, and all of them take 35.2's Codigo.
                sele = PlanoContaCentral.Gravar("35.2", pc.Codigo, "Entidades participadas");
                pcAux = PlanoContaCentral.Gravar("35.2.1", sele.Codigo, "Estado");
                pcAux = PlanoContaCentral.Gravar("35.2.1.1", sele.Codigo, "c/subscrição");
                pcAux = PlanoContaCentral.Gravar("35.2.1.2", sele.Codigo, "c/adiantamentos sobre lucros");
                pcAux = PlanoContaCentral.Gravar("35.2.1.3", sele.Codigo, "c/lucros");
                pcAux = PlanoContaCentral.Gravar("35.2.1.4", sele.Codigo, "Empréstimos");

                pcAux = PlanoContaCentral.Gravar("35.2.2", sele.Codigo, "Empresas do grupo - subsidiárias");
                pcAux = PlanoContaCentral.Gravar("35.2.2.1", sele.Codigo, "c/subscrição");
                pcAux = PlanoContaCentral.Gravar("35.2.2.2", sele.Codigo, "c/adiantamentos sobre lucros");
                pcAux = PlanoContaCentral.Gravar("35.2.2.3", sele.Codigo, "c/lucros");
                pcAux = PlanoContaCentral.Gravar("35.2.2.4", sele.Codigo, "Empréstimos");
                pcAux = PlanoContaCentral.Gravar("35.2.3", sele.Codigo, "Empresas do grupo - associadas");
                pcAux = PlanoContaCentral.Gravar("35.2.3.1", sele.Codigo, "c/subscrição");
                pcAux = PlanoContaCentral.Gravar("35.2.3.2", sele.Codigo, "c/adiantamentos sobre lucros");
                pcAux = PlanoContaCentral.Gravar("35.2.3.3", sele.Codigo, "c/lucros");
                pcAux = PlanoContaCentral.Gravar("35.2.3.4", sele.Codigo, "Empréstimos");
                pcAux = PlanoContaCentral.Gravar("35.2.4", sele.Codigo, "Outros");
                pcAux = PlanoContaCentral.Gravar("35.2.4.1", sele.Codigo, "c/subscrição");
                pcAux = PlanoContaCentral.Gravar("35.2.4.2", sele.Codigo, "c/adiantamentos sobre lucros");
                pcAux = PlanoContaCentral.Gravar("35.2.4.3", sele.Codigo, "c/lucros");
                pcAux = PlanoContaCentral.Gravar("35.2.4.4", sele.Codigo, "Empréstimos");

                pc = PlanoContaCentral.Gravar("36", 0, "PESSOAL");
                sele = PlanoContaCentral.Gravar("36.1", pc.Codigo, "Pessoal - remunerações");
                pcAux = PlanoContaCentral.Gravar("36.1.1", sele.Codigo, "Órgãos sociais");
                pcAux = PlanoContaCentral.Gravar("36.1.2", sele.Codigo, "Empregados");
                pcAux = PlanoContaCentral.Gravar("36.1.2.1", sele.Codigo, "Nacioanais");
                pcAux = PlanoContaCentral.Gravar("36.1.2.2", sele.Codigo, "Expatriados");

                // Profit sharing (36.2) gets two third-level entries. sele is replaced by 36.3 and
                // then 36.9, and neither of those has children.
                sele = PlanoContaCentral.Gravar("36.2", pc.Codigo, "Pessoal - participação nos resultados");
                pcAux = PlanoContaCentral.Gravar("36.2.1", sele.Codigo, "Órgãos sociais");
                pcAux = PlanoContaCentral.Gravar("36.2.2", sele.Codigo, "Empregados");

                sele = PlanoContaCentral.Gravar("36.3", pc.Codigo, "NacioaPessoal - adiantamentosnais");

                sele = PlanoContaCentral.Gravar("36.9", pc.Codigo, "Pessoal - outros");

                // Other receivables and payables: 37.1 to 37.6 each get their own third-level
                // entries, and 37.7 and 37.9 have none.
                pc = PlanoContaCentral.Gravar("37", 0, "OUTROS VALORES A RECEBER E A PAGAR");
                sele = PlanoContaCentral.Gravar("37.1", pc.Codigo, "Compras de imobilizado");
                pcAux = PlanoContaCentral.Gravar("37.1.1", sele.Codigo, "Corpóreo");
                pcAux = PlanoContaCentral.Gravar("37.1.2", sele.Codigo, "Incorpóreo");
                pcAux = PlanoContaCentral.Gravar("37.1.3", sele.Codigo, "Financeiro");

                sele = PlanoContaCentral.Gravar("37.2", pc.Codigo, "Vendas de imobilizados");
                pcAux = PlanoContaCentral.Gravar("37.2.1", sele.Codigo, "Corpóreo");
                pcAux = PlanoContaCentral.Gravar("37.2.2", sele.Codigo, "Incorpóreo");
                pcAux = PlanoContaCentral.Gravar("37.2.3", sele.Codigo, "Financeiro");

                sele = PlanoContaCentral.Gravar("37.3", pc.Codigo, "Proveitos a facturar");
                pcAux = PlanoContaCentral.Gravar("37.3.1", sele.Codigo, "Vendas");
                pcAux = PlanoContaCentral.Gravar("37.3.2", sele.Codigo, "Prestação de serviços");
                pcAux = PlanoContaCentral.Gravar("37.3.3", sele.Codigo, "Juros");

                sele = PlanoContaCentral.Gravar("37.4", pc.Codigo, "Encargos a repartir por períodos futuros");
                pcAux = PlanoContaCentral.Gravar("37.4.1", sele.Codigo, "Descontos de emissão de obrigações");
                pcAux = PlanoContaCentral.Gravar("37.4.2", sele.Codigo, "Descontos de emissão de títulos de participação");

                // Accrued charges get five children, 37.5.1 to 37.5.5. The percentages in some
                // descriptions are not used as values anywhere in this method.
                sele = PlanoContaCentral.Gravar("37.5", pc.Codigo, "Encargos a pagar");
                pcAux = PlanoContaCentral.Gravar("37.5.1", sele.Codigo, "Remunerações liquidas");
                pcAux = PlanoContaCentral.Gravar("37.5.2", sele.Codigo, "Juros");
                pcAux = PlanoContaCentral.Gravar("37.5.3", sele.Codigo, "Subsídio de Natal");
                pcAux = PlanoContaCentral.Gravar("37.5.4", sele.Codigo, "Encargos sobre a Segurança social 3%");
                pcAux = PlanoContaCentral.Gravar("37.5.5", sele.Codigo, "Encargos sobre a Segurança social 8");

                sele = PlanoContaCentral.Gravar("37.6", pc.Codigo, "Proveitos a repartir por períodos futuros");
                pcAux = PlanoContaCentral.Gravar("37.6.1", sele.Codigo, "Prémios de emissão de obrigações");
                pcAux = PlanoContaCentral.Gravar("37.6.2", sele.Codigo, "Prémios de emissão de títulos de participação");
                pcAux = PlanoContaCentral.Gravar("37.6.3", sele.Codigo, "Subsídios para investimentos");
                pcAux = PlanoContaCentral.Gravar("37.6.4", sele.Codigo, "Diferenças de câmbio favoráveis reversíveis");

                sele = PlanoContaCentral.Gravar("37.7", pc.Codigo, "Transações entre sede e as depedências da empresa");

                sele = PlanoContaCentral.Gravar("37.9", pc.Codigo, "Outros valores a receber e a pagar");

                // In the doubtful-debt provisions, 38.1 has three third-level accounts, each with
                // two four-part entries, and all nine link to 38.1.
                pc = PlanoContaCentral.Gravar("38", 0, "PROVISÕES PARA COBRANÇAS DUVIDOSAS");
                sele = PlanoContaCentral.Gravar("38.1", pc.Codigo, "Provisões para clientes");
                pcAux = PlanoContaCentral.Gravar("38.1.1", sele.Codigo, "Clientes - correntes");
                pcAux = PlanoContaCentral.Gravar("38.1.1.1", sele.Codigo, "Grupo");
                pcAux = PlanoContaCentral.Gravar("38.1.1.2", sele.Codigo, "Não grupo");
                pcAux = PlanoContaCentral.Gravar("38.1.2", sele.Codigo, "Clientes - títulos a receber");
                pcAux = PlanoContaCentral.Gravar("38.1.2.1", sele.Codigo, "Grupo");
                pcAux = PlanoContaCentral.Gravar("38.1.2.2", sele.Codigo, "Não grupo");
                pcAux = PlanoContaCentral.Gravar("38.1.3", sele.Codigo, "Clientes - cobrança duvidosa");
                pcAux = PlanoContaCentral.Gravar("38.1.3.1", sele.Codigo, "Grupo");
                pcAux = PlanoContaCentral.Gravar("38.1.3.2", sele.Codigo, "Não grupo");
                // 38.2 is written and immediately replaced by 38.3 on the next line, so it gets no
                // children.
                sele = PlanoContaCentral.Gravar("38.2", pc.Codigo, "Provisões para saldos devedores de fornecedores");
                sele = PlanoContaCentral.Gravar("38.3", pc.Codigo, "Provisões para participantes e participadas");
                pcAux = PlanoContaCentral.Gravar("38.3.1", sele.Codigo, "Participantes");
                pcAux = PlanoContaCentral.Gravar("38.3.2", sele.Codigo, "Participadas");
                sele = PlanoContaCentral.Gravar("38.4", pc.Codigo, "Provisões para divida do pessoal");
                sele = PlanoContaCentral.Gravar("38.9", pc.Codigo, "Participadas");
                pcAux = PlanoContaCentral.Gravar("38.9.1", sele.Codigo, "Participantes");


                // Account 39 has only second-level accounts written one after another, so sele
                // ends this block holding 39.9 and is not read before it is replaced.
                pc = PlanoContaCentral.Gravar("39", 0, "PROVISÕES PARA OUTROS RISCOS E ENCARGOS");
                sele = PlanoContaCentral.Gravar("39.1", pc.Codigo, "Provisões para pensões");
                sele = PlanoContaCentral.Gravar("39.2", pc.Codigo, "Provisões para processos juduciais em curso");
                sele = PlanoContaCentral.Gravar("39.3", pc.Codigo, "Provisões para acidentes de trabalho");
                sele = PlanoContaCentral.Gravar("39.4", pc.Codigo, "Provisões para garantias dadas a clientes");
                sele = PlanoContaCentral.Gravar("39.9", pc.Codigo, "Provisões para outros riscos e encargos");


                // Negotiable securities: shares and bonds each get three children, while public
                // debt securities (41.3) get none.
                pc = PlanoContaCentral.Gravar("41", 0, "TÍTULOS NEGOCIÁVEIS");
                sele = PlanoContaCentral.Gravar("41.1", pc.Codigo, "Acçõees");
                pcAux = PlanoContaCentral.Gravar("41.1.1", sele.Codigo, "Empresas do grupo");
                pcAux = PlanoContaCentral.Gravar("41.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("41.1.3", sele.Codigo, "Outras empresas");

                sele = PlanoContaCentral.Gravar("41.2", pc.Codigo, "Obrigações");
                pcAux = PlanoContaCentral.Gravar("41.2.1", sele.Codigo, "Empresas do grupo");
                pcAux = PlanoContaCentral.Gravar("41.2.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("41.2.3", sele.Codigo, "Outras empresas");

                sele = PlanoContaCentral.Gravar("41.3", pc.Codigo, "Títulos da dívida pública");


                // Term deposits break the usual shape. No 42.1 call exists, and the three-part
                // 42.1.1 is stored in sele with pc.Codigo as parent, so it sits directly under 42.
                // Its fourteen entries then link to 42.1.1, one level closer than the similar
                // lists under 33.
                pc = PlanoContaCentral.Gravar("42", 0, "DEPÓSITOS A PRAZO");

                sele = PlanoContaCentral.Gravar("42.1.1", pc.Codigo, "Banco");
                pcAux = PlanoContaCentral.Gravar("42.1.1.1", sele.Codigo, "Banco BIC");
                pcAux = PlanoContaCentral.Gravar("42.1.1.2", sele.Codigo, "Banco de Fomento Angola - BFA");
                pcAux = PlanoContaCentral.Gravar("42.1.1.3", sele.Codigo, "Banco Africano de Investimentos - BAI");
                pcAux = PlanoContaCentral.Gravar("42.1.1.4", sele.Codigo, "Banco - KEVE");
                pcAux = PlanoContaCentral.Gravar("42.1.1.5", sele.Codigo, "FINE BANC");
                pcAux = PlanoContaCentral.Gravar("42.1.1.6", sele.Codigo, "BANC");
                pcAux = PlanoContaCentral.Gravar("42.1.1.7", sele.Codigo, "Banco Económico");
                pcAux = PlanoContaCentral.Gravar("42.1.1.8", sele.Codigo, "Banco Caixa Angola");
                pcAux = PlanoContaCentral.Gravar("42.1.1.9", sele.Codigo, "Banco Atlantico");
                pcAux = PlanoContaCentral.Gravar("42.1.1.10", sele.Codigo, "Banco BNI - Banco de Negócios Internacional");
                pcAux = PlanoContaCentral.Gravar("42.1.1.11", sele.Codigo, "Banco BPC - Banco de Poupança e Crédito");
                pcAux = PlanoContaCentral.Gravar("42.1.1.12", sele.Codigo, "Banco Sol");
                pcAux = PlanoContaCentral.Gravar("42.1.1.13", sele.Codigo, "Standard Bank");
                pcAux = PlanoContaCentral.Gravar("42.1.1.14", sele.Codigo, "Banco BCI - Banco de Negócios e Industria");

                // 42.2 goes back to the usual shape: a two-part account under 42, then 42.2.1 and
                // fourteen entries, all pointing at 42.2.
                sele = PlanoContaCentral.Gravar("42.2", pc.Codigo, "Moeda estrangeira");
                pcAux = PlanoContaCentral.Gravar("42.2.1", sele.Codigo, "Banco");
                pcAux = PlanoContaCentral.Gravar("42.2.1.1", sele.Codigo, "Banco BIC");
                pcAux = PlanoContaCentral.Gravar("42.2.1.2", sele.Codigo, "Banco de Fomento Angola - BFA");
                pcAux = PlanoContaCentral.Gravar("42.2.1.3", sele.Codigo, "Banco Africano de Investimentos - BAI");
                pcAux = PlanoContaCentral.Gravar("42.2.1.4", sele.Codigo, "Banco - KEVE");
                pcAux = PlanoContaCentral.Gravar("42.2.1.5", sele.Codigo, "FINE BANC");
                pcAux = PlanoContaCentral.Gravar("42.2.1.6", sele.Codigo, "BANC");
                pcAux = PlanoContaCentral.Gravar("42.2.1.7", sele.Codigo, "Banco Económico");
                pcAux = PlanoContaCentral.Gravar("42.2.1.8", sele.Codigo, "Banco Caixa Angola");
                pcAux = PlanoContaCentral.Gravar("42.2.1.9", sele.Codigo, "Banco Atlantico");
                pcAux = PlanoContaCentral.Gravar("42.2.1.10", sele.Codigo, "Banco BNI - Banco de Negócios Internacional");
                pcAux = PlanoContaCentral.Gravar("42.2.1.11", sele.Codigo, "Banco BPC - Banco de Poupança e Crédito");
                pcAux = PlanoContaCentral.Gravar("42.2.1.12", sele.Codigo, "Banco Sol");
                pcAux = PlanoContaCentral.Gravar("42.2.1.13", sele.Codigo, "Standard Bank");
                pcAux = PlanoContaCentral.Gravar("42.2.1.14", sele.Codigo, "Banco BCI - Banco de Negócios e Industria");



                // Demand deposits in national currency: 43.1.1 and its fourteen four-part entries
                // are all passed 43.1's Codigo.
                pc = PlanoContaCentral.Gravar("43", 0, "DEPÓSITOS À ORDEM");
                sele = PlanoContaCentral.Gravar("43.1", pc.Codigo, "Moeda nacioal");
                pcAux = PlanoContaCentral.Gravar("43.1.1", sele.Codigo, "Banco");
                pcAux = PlanoContaCentral.Gravar("43.1.1.1", sele.Codigo, "Banco BIC");
                pcAux = PlanoContaCentral.Gravar("43.1.1.2", sele.Codigo, "Banco de Fomento Angola - BFA");
                pcAux = PlanoContaCentral.Gravar("43.1.1.3", sele.Codigo, "Banco Africano de Investimentos - BAI");
                pcAux = PlanoContaCentral.Gravar("43.1.1.4", sele.Codigo, "Banco - KEVE");
                pcAux = PlanoContaCentral.Gravar("43.1.1.5", sele.Codigo, "FINE BANC");
                pcAux = PlanoContaCentral.Gravar("43.1.1.6", sele.Codigo, "BANC");
                pcAux = PlanoContaCentral.Gravar("43.1.1.7", sele.Codigo, "Banco Económico");
                pcAux = PlanoContaCentral.Gravar("43.1.1.8", sele.Codigo, "Banco Caixa Angola");
                pcAux = PlanoContaCentral.Gravar("43.1.1.9", sele.Codigo, "Banco Atlantico");
                pcAux = PlanoContaCentral.Gravar("43.1.1.10", sele.Codigo, "Banco BNI - Banco de Negócios Internacional");
                pcAux = PlanoContaCentral.Gravar("43.1.1.11", sele.Codigo, "Banco BPC - Banco de Poupança e Crédito");
                pcAux = PlanoContaCentral.Gravar("43.1.1.12", sele.Codigo, "Banco Sol");
                pcAux = PlanoContaCentral.Gravar("43.1.1.13", sele.Codigo, "Standard Bank");
                pcAux = PlanoContaCentral.Gravar("43.1.1.14", sele.Codigo, "Banco BCI - Banco de Negócios e Industria");

                // The foreign-currency block repeats the national list under 43.2.1, so any change
                // to one list has to be made in each copy.
                sele = PlanoContaCentral.Gravar("43.2", pc.Codigo, "Moeda estrangeira");
                pcAux = PlanoContaCentral.Gravar("43.2.1", sele.Codigo, "Banco");
                pcAux = PlanoContaCentral.Gravar("43.2.1.1", sele.Codigo, "Banco BIC");
                pcAux = PlanoContaCentral.Gravar("43.2.1.2", sele.Codigo, "Banco de Fomento Angola - BFA");
                pcAux = PlanoContaCentral.Gravar("43.2.1.3", sele.Codigo, "Banco Africano de Investimentos - BAI");
                pcAux = PlanoContaCentral.Gravar("43.2.1.4", sele.Codigo, "Banco - KEVE");
                pcAux = PlanoContaCentral.Gravar("43.2.1.5", sele.Codigo, "FINE BANC");
                pcAux = PlanoContaCentral.Gravar("43.2.1.6", sele.Codigo, "BANC");
                pcAux = PlanoContaCentral.Gravar("43.2.1.7", sele.Codigo, "Banco Económico");
                pcAux = PlanoContaCentral.Gravar("43.2.1.8", sele.Codigo, "Banco Caixa Angola");
                pcAux = PlanoContaCentral.Gravar("43.2.1.9", sele.Codigo, "Banco Atlantico");
                pcAux = PlanoContaCentral.Gravar("43.2.1.10", sele.Codigo, "Banco BNI - Banco de Negócios Internacional");
                pcAux = PlanoContaCentral.Gravar("43.2.1.11", sele.Codigo, "Banco BPC - Banco de Poupança e Crédito");
                pcAux = PlanoContaCentral.Gravar("43.2.1.12", sele.Codigo, "Banco Sol");
                pcAux = PlanoContaCentral.Gravar("43.2.1.13", sele.Codigo, "Standard Bank");
                pcAux = PlanoContaCentral.Gravar("43.2.1.14", sele.Codigo, "Banco BCI - Banco de Negócios e Industria");
                // Account 44 is written with the same description and sub-structure as 43. Its
                // codes differ, so its calls pass different strings, and its children link to 44's
                // records.
                pc = PlanoContaCentral.Gravar("44", 0, "DEPÓSITOS À ORDEM");
                sele = PlanoContaCentral.Gravar("44.1", pc.Codigo, "Moeda nacioal");
                pcAux = PlanoContaCentral.Gravar("44.1.1", sele.Codigo, "Banco");
                pcAux = PlanoContaCentral.Gravar("44.1.1.1", sele.Codigo, "Banco BIC");
                pcAux = PlanoContaCentral.Gravar("44.1.1.2", sele.Codigo, "Banco de Fomento Angola - BFA");
                pcAux = PlanoContaCentral.Gravar("44.1.1.3", sele.Codigo, "Banco Africano de Investimentos - BAI");
                pcAux = PlanoContaCentral.Gravar("44.1.1.4", sele.Codigo, "Banco - KEVE");
                pcAux = PlanoContaCentral.Gravar("44.1.1.5", sele.Codigo, "FINE BANC");
                pcAux = PlanoContaCentral.Gravar("44.1.1.6", sele.Codigo, "BANC");
                pcAux = PlanoContaCentral.Gravar("44.1.1.7", sele.Codigo, "Banco Económico");
                pcAux = PlanoContaCentral.Gravar("44.1.1.8", sele.Codigo, "Banco Caixa Angola");
                pcAux = PlanoContaCentral.Gravar("44.1.1.9", sele.Codigo, "Banco Atlantico");
                pcAux = PlanoContaCentral.Gravar("44.1.1.10", sele.Codigo, "Banco BNI - Banco de Negócios Internacional");
                pcAux = PlanoContaCentral.Gravar("44.1.1.11", sele.Codigo, "Banco BPC - Banco de Poupança e Crédito");
                pcAux = PlanoContaCentral.Gravar("44.1.1.12", sele.Codigo, "Banco Sol");
                pcAux = PlanoContaCentral.Gravar("44.1.1.13", sele.Codigo, "Standard Bank");
                pcAux = PlanoContaCentral.Gravar("44.1.1.14", sele.Codigo, "Banco BCI - Banco de Negócios e Industria");

                // 44.2 repeats the foreign-currency list. Its entries take 44.2's Codigo from the
                // line above.
                sele = PlanoContaCentral.Gravar("44.2", pc.Codigo, "Moeda estrangeira");
                pcAux = PlanoContaCentral.Gravar("44.2.1", sele.Codigo, "Banco");
                pcAux = PlanoContaCentral.Gravar("44.2.1.1", sele.Codigo, "Banco BIC");
                pcAux = PlanoContaCentral.Gravar("44.2.1.2", sele.Codigo, "Banco de Fomento Angola - BFA");
                pcAux = PlanoContaCentral.Gravar("44.2.1.3", sele.Codigo, "Banco Africano de Investimentos - BAI");
                pcAux = PlanoContaCentral.Gravar("44.2.1.4", sele.Codigo, "Banco - KEVE");
                pcAux = PlanoContaCentral.Gravar("44.2.1.5", sele.Codigo, "FINE BANC");
                pcAux = PlanoContaCentral.Gravar("44.2.1.6", sele.Codigo, "BANC");
                pcAux = PlanoContaCentral.Gravar("44.2.1.7", sele.Codigo, "Banco Económico");
                pcAux = PlanoContaCentral.Gravar("44.2.1.8", sele.Codigo, "Banco Caixa Angola");
                pcAux = PlanoContaCentral.Gravar("44.2.1.9", sele.Codigo, "Banco Atlantico");
                pcAux = PlanoContaCentral.Gravar("44.2.1.10", sele.Codigo, "Banco BNI - Banco de Negócios Internacional");
                pcAux = PlanoContaCentral.Gravar("44.2.1.11", sele.Codigo, "Banco BPC - Banco de Poupança e Crédito");
                pcAux = PlanoContaCentral.Gravar("44.2.1.12", sele.Codigo, "Banco Sol");
                pcAux = PlanoContaCentral.Gravar("44.2.1.13", sele.Codigo, "Standard Bank");
                pcAux = PlanoContaCentral.Gravar("44.2.1.14", sele.Codigo, "Banco BCI - Banco de Negócios e Industria");

                pc = PlanoContaCentral.Gravar("45", 0, "CAIXA");
                sele = PlanoContaCentral.Gravar("45.1", pc.Codigo, "Fundo fixo");
                pcAux = PlanoContaCentral.Gravar("45.1.1", sele.Codigo, "Caixa");
                pcAux = PlanoContaCentral.Gravar("45.1.1.1", sele.Codigo, "Caixa Loja - BRIDETIA");
                sele = PlanoContaCentral.Gravar("45.3", pc.Codigo, "Valores destinados a pagamentos específicos");
                pcAux = PlanoContaCentral.Gravar("45.3.1", sele.Codigo, "Salários");


                // Here the bank entries are three-part codes directly under 48.1, so their parent
                // link and their dotted depth agree, unlike the bank lists under 33, 43 and 44.
                pc = PlanoContaCentral.Gravar("48", 0, "CONTA TRANSITÓRIA");
                sele = PlanoContaCentral.Gravar("48.1", pc.Codigo, "Banco");
                pcAux = PlanoContaCentral.Gravar("48.1.1", sele.Codigo, "Banco BIC");
                pcAux = PlanoContaCentral.Gravar("48.1.2", sele.Codigo, "Banco de Fomento Angola - BFA");
                pcAux = PlanoContaCentral.Gravar("48.1.3", sele.Codigo, "Banco Africano de Investimentos - BAI");
                pcAux = PlanoContaCentral.Gravar("48.1.4", sele.Codigo, "Banco - KEVE");
                pcAux = PlanoContaCentral.Gravar("48.1.5", sele.Codigo, "FINE BANC");
                pcAux = PlanoContaCentral.Gravar("48.1.6", sele.Codigo, "BANC");
                pcAux = PlanoContaCentral.Gravar("48.1.7", sele.Codigo, "Banco Económico");
                pcAux = PlanoContaCentral.Gravar("48.1.8", sele.Codigo, "Banco Caixa Angola");
                pcAux = PlanoContaCentral.Gravar("48.1.9", sele.Codigo, "Banco Atlantico");
                pcAux = PlanoContaCentral.Gravar("48.1.10", sele.Codigo, "Banco BNI - Banco de Negócios Internacional");
                pcAux = PlanoContaCentral.Gravar("48.1.11", sele.Codigo, "Banco BPC - Banco de Poupança e Crédito");
                pcAux = PlanoContaCentral.Gravar("48.1.12", sele.Codigo, "Banco Sol");
                pcAux = PlanoContaCentral.Gravar("48.1.13", sele.Codigo, "Standard Bank");
                pcAux = PlanoContaCentral.Gravar("48.1.14", sele.Codigo, "Banco BCI - Banco de Negócios e Industria");


                // The treasury provisions have one branch with three children (49.1) and one
                // without (49.2).
                pc = PlanoContaCentral.Gravar("49", 0, "PROVISÕES PARA APLICAÇÕES DE TESOURARIA");

                sele = PlanoContaCentral.Gravar("49.1", pc.Codigo, "Títulos negociáveis");
                pcAux = PlanoContaCentral.Gravar("49.1.1", sele.Codigo, "Acções");
                pcAux = PlanoContaCentral.Gravar("49.1.2", sele.Codigo, "Obrigações");
                pcAux = PlanoContaCentral.Gravar("49.1.3", sele.Codigo, "Títulos da dívida pública");

                sele = PlanoContaCentral.Gravar("49.2", pc.Codigo, "Outras aplicações de tesouraria");


                // The capital accounts 51 and 52 have only second-level entries: one under 51 and
                // three under 52.
                pc = PlanoContaCentral.Gravar("51", 0, "CAPITAL");


                sele = PlanoContaCentral.Gravar("51.1", pc.Codigo, "A1 Capital inicial");


                pc = PlanoContaCentral.Gravar("52", 0, "ACÇÕES/QUOTAS  PRÓPRIAS");


                sele = PlanoContaCentral.Gravar("52.1", pc.Codigo, "Valor nominal");
                sele = PlanoContaCentral.Gravar("52.2", pc.Codigo, "Descontos");
                sele = PlanoContaCentral.Gravar("52.3", pc.Codigo, "Prémios");



                // Share premiums (53), supplementary contributions (54), special-purpose reserves
                // (57) and free reserves (58) each get a single second-level account with a
                // matching description.
                pc = PlanoContaCentral.Gravar("53", 0, "PRÉMIOS DE EMISSÃO");
                sele = PlanoContaCentral.Gravar("53.1", pc.Codigo, "Prémios de emissão");

                pc = PlanoContaCentral.Gravar("54", 0, "PRESTAÇÃO SUPLEMENTARES");
                sele = PlanoContaCentral.Gravar("54.1", pc.Codigo, "Prestação suplementares");

                // Revaluation reserves: 56.1 and 56.2 each have two third-level entries, and sele
                // is reset between them so the second pair links to 56.2.
                pc = PlanoContaCentral.Gravar("56", 0, "RESERVAS DE REAVALIAÇÃO");
                sele = PlanoContaCentral.Gravar("56.1", pc.Codigo, "Legais");
                pcAux = PlanoContaCentral.Gravar("56.1.1", sele.Codigo, "Decreto lei n.º");
                pcAux = PlanoContaCentral.Gravar("56.1.2", sele.Codigo, "Decreto lei n.º");


                sele = PlanoContaCentral.Gravar("56.2", pc.Codigo, "Autónomas");
                pcAux = PlanoContaCentral.Gravar("56.2.1", sele.Codigo, "Avaliação");
                pcAux = PlanoContaCentral.Gravar("56.2.2", sele.Codigo, "Reavaliação");


                pc = PlanoContaCentral.Gravar("57", 0, "RESERVAS COM FINS ESPECIAIS");
                sele = PlanoContaCentral.Gravar("57.1", pc.Codigo, "Reservas com fins especiais");

                pc = PlanoContaCentral.Gravar("58", 0, "RESERVAS LIVRES");
                sele = PlanoContaCentral.Gravar("58.1", pc.Codigo, "Reservas livres");



                // Every sales line from 61.1 to 61.8 has a national-market and a foreign-market
                // child, and 61.9 is written with no children.
                pc = PlanoContaCentral.Gravar("61", 0, "VENDAS");
                sele = PlanoContaCentral.Gravar("61.1", pc.Codigo, "Produtos acabados e intermédios");
                pcAux = PlanoContaCentral.Gravar("61.1.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.1.2", sele.Codigo, "Mercado estrangeiro");


                sele = PlanoContaCentral.Gravar("61.2", pc.Codigo, "Sub-produtos, desperdícios, residuos e refugos");
                pcAux = PlanoContaCentral.Gravar("61.2.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.2.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.3", pc.Codigo, "Mercadorias");
                pcAux = PlanoContaCentral.Gravar("61.3.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.3.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.4", pc.Codigo, "Embalagens de consumo");
                pcAux = PlanoContaCentral.Gravar("61.4.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.4.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.5", pc.Codigo, "Subsídios a preços");
                pcAux = PlanoContaCentral.Gravar("61.5.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.5.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.7", pc.Codigo, "Devoluções");
                pcAux = PlanoContaCentral.Gravar("61.7.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.7.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.8", pc.Codigo, "Descontos e abatimentos");
                pcAux = PlanoContaCentral.Gravar("61.8.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.8.2", sele.Codigo, "Mercado estrangeiro");

                // 61.9 closes the first sales group. Many income and cost groups below end with a
                // similar transfer-to-results entry at .9 or .19.
                sele = PlanoContaCentral.Gravar("61.9", pc.Codigo, "Transferência para resultados");



                // Services: 62.1 and 62.2 each get national and foreign children, and no closing
                // transfer entry is written for 62.
                pc = PlanoContaCentral.Gravar("62", 0, "PRESTAÇÃO DE SERVIÇO");
                sele = PlanoContaCentral.Gravar("62.1", pc.Codigo, "Serviços principais");
                pcAux = PlanoContaCentral.Gravar("62.1.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("62.1.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("62.2", pc.Codigo, "Serviços secundários");
                pcAux = PlanoContaCentral.Gravar("62.2.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("62.2.2", sele.Codigo, "Mercado estrangeiro");

                // The 61 group is called a second time here, starting at 61.3. pc and the
                // following sele values hold what these later calls return, and their children
                // take those Codigo values.
                pc = PlanoContaCentral.Gravar("61", 0, "VENDAS");
                sele = PlanoContaCentral.Gravar("61.3", pc.Codigo, "Mercadorias");
                pcAux = PlanoContaCentral.Gravar("61.3.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.3.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.4", pc.Codigo, "Embalagens de consumo");
                pcAux = PlanoContaCentral.Gravar("61.4.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.4.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.5", pc.Codigo, "Subsídios a preços");
                pcAux = PlanoContaCentral.Gravar("61.5.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.5.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.7", pc.Codigo, "Devoluções");
                pcAux = PlanoContaCentral.Gravar("61.7.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.7.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.8", pc.Codigo, "Descontos e abatimentos");
                pcAux = PlanoContaCentral.Gravar("61.8.1", sele.Codigo, "Mercado nacional");
                pcAux = PlanoContaCentral.Gravar("61.8.2", sele.Codigo, "Mercado estrangeiro");

                sele = PlanoContaCentral.Gravar("61.9", pc.Codigo, "Transferência para resultados");


                // In other operating income, only 63.1 has children. 63.2 to 63.9 are second-level
                // accounts written back to back.
                pc = PlanoContaCentral.Gravar("63", 0, "OUTROS PROVEITOS OPERACIONAIS");
                sele = PlanoContaCentral.Gravar("63.1", pc.Codigo, "Serviços suplementares");
                pcAux = PlanoContaCentral.Gravar("63.1.1", sele.Codigo, "Aluguer de equipamento");
                pcAux = PlanoContaCentral.Gravar("63.1.2", sele.Codigo, "Cedência de pessoal");
                pcAux = PlanoContaCentral.Gravar("63.1.3", sele.Codigo, "Cedência de energia");
                pcAux = PlanoContaCentral.Gravar("63.1.4", sele.Codigo, "Estudos, projectos e assistência técnica");
                sele = PlanoContaCentral.Gravar("63.2", pc.Codigo, "Royalities");
                sele = PlanoContaCentral.Gravar("63.3", pc.Codigo, "Subsídios,à exploração");
                sele = PlanoContaCentral.Gravar("63.4", pc.Codigo, "Subsídios, a investimento");
                sele = PlanoContaCentral.Gravar("63.5", pc.Codigo, "IVA");
                sele = PlanoContaCentral.Gravar("63.8", pc.Codigo, "Outros proveitos e ganhos operacionais");
                sele = PlanoContaCentral.Gravar("63.9", pc.Codigo, "Transferência para resultados operacionais");


                // Inventory variation has four second-level accounts and no deeper calls, ending
                // at 64.9.
                pc = PlanoContaCentral.Gravar("64", 0, "VARIAÇÃO NOS INVENTÁRIOS DE PRODUTOS ACABADOS E DE PRODUÇÃO EM CURSO");
                sele = PlanoContaCentral.Gravar("64.1", pc.Codigo, "Produtos e trabalhos em curso");
                sele = PlanoContaCentral.Gravar("64.2", pc.Codigo, "Produtos acabados");
                sele = PlanoContaCentral.Gravar("64.3", pc.Codigo, "Produtos e intermédios");
                sele = PlanoContaCentral.Gravar("64.9", pc.Codigo, "Transferência para reusltados operacionais");


                // Own work capitalised: 65.1 gets four children, and 65.2 and 65.9 get none.
                pc = PlanoContaCentral.Gravar("65", 0, "TRABALHOS  PARA A PRÓPRIA EMPRESA");
                sele = PlanoContaCentral.Gravar("65.1", pc.Codigo, "Para imobilizado");
                pcAux = PlanoContaCentral.Gravar("65.1.1", sele.Codigo, "Corpóreo");
                pcAux = PlanoContaCentral.Gravar("65.1.2", sele.Codigo, "Incorpóreo");
                pcAux = PlanoContaCentral.Gravar("65.1.3", sele.Codigo, "Financeiro");
                pcAux = PlanoContaCentral.Gravar("65.1.4", sele.Codigo, "Em curso");

                sele = PlanoContaCentral.Gravar("65.2", pc.Codigo, "Para encargos a repartir por exercícios futuros");
                sele = PlanoContaCentral.Gravar("65.9", pc.Codigo, "Transferência para resultados operacionais");


                pc = PlanoContaCentral.Gravar("66", 0, "PROVEITOS E GANHOS  FINANCEIROS GERAIS");
                sele = PlanoContaCentral.Gravar("66.1", pc.Codigo, "Juros");
                pcAux = PlanoContaCentral.Gravar("66.1.1", sele.Codigo, "De investimentos financeiros");
                pcAux = PlanoContaCentral.Gravar("66.1.1.1", sele.Codigo, "Obrigações");

                pcAux = PlanoContaCentral.Gravar("66.1.1.3", sele.Codigo, "Títulos de participação");
                pcAux = PlanoContaCentral.Gravar("66.1.1.4", sele.Codigo, "Empréstimos");
                pcAux = PlanoContaCentral.Gravar("66.1.1.9", sele.Codigo, "Outros");
                pcAux = PlanoContaCentral.Gravar("66.1.2", sele.Codigo, "De mora relativos a dívidas de terceiros");
                pcAux = PlanoContaCentral.Gravar("66.1.2.1", sele.Codigo, "Dívidas recebidas a prestações");
                pcAux = PlanoContaCentral.Gravar("66.1.2.2", sele.Codigo, "De empréstimos a terceiros");
                pcAux = PlanoContaCentral.Gravar("66.1.4", sele.Codigo, "De aplicações de tesouraria");
                pcAux = PlanoContaCentral.Gravar("66.1.5", sele.Codigo, "Desconto de títulos");
                // Exchange gains (66.2) split into realised and unrealised, and both link to 66.2.
                sele = PlanoContaCentral.Gravar("66.2", pc.Codigo, "Diferença de câmbio favoráveis");
                pcAux = PlanoContaCentral.Gravar("66.2.1", sele.Codigo, "Realizadas");
                pcAux = PlanoContaCentral.Gravar("66.2.2", sele.Codigo, "Não realizadas");

                sele = PlanoContaCentral.Gravar("66.3", pc.Codigo, "Descontos de pronto pagamento obtidos");

                sele = PlanoContaCentral.Gravar("66.4", pc.Codigo, "Rendimentos de investimentos em imóveis");

                sele = PlanoContaCentral.Gravar("66.5", pc.Codigo, "Rendimentos de participação de capital");
                pcAux = PlanoContaCentral.Gravar("66.5.1", sele.Codigo, "Acções, quotas em outras empresas");
                pcAux = PlanoContaCentral.Gravar("66.5.2", sele.Codigo, "Acções, quotas incluídas nos fundos");
                pcAux = PlanoContaCentral.Gravar("66.5.3", sele.Codigo, "Acções quotas incluídas nos títulos negociáveis");

                // Gains on disposals: the six 66.6.1.x entries and 66.6.2 all take 66.6's Codigo.
                sele = PlanoContaCentral.Gravar("66.6", pc.Codigo, "Ganhos na alienação de aplicações financeiras");
                pcAux = PlanoContaCentral.Gravar("66.6.1", sele.Codigo, "Investimentos financeiros");
                pcAux = PlanoContaCentral.Gravar("66.6.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("66.6.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("66.6.1.3", sele.Codigo, "Outras empresas");
                pcAux = PlanoContaCentral.Gravar("66.6.1.4", sele.Codigo, "Imóveis");
                pcAux = PlanoContaCentral.Gravar("66.6.1.5", sele.Codigo, "Fundos");
                pcAux = PlanoContaCentral.Gravar("66.6.1.9", sele.Codigo, "Outros investimentos financeiros");

                pcAux = PlanoContaCentral.Gravar("66.6.2", sele.Codigo, "Títulos de negociáveis");

                // Provision reversals under 66.7 are split into financial investments and treasury
                // applications, each with its own four-part entries.
                sele = PlanoContaCentral.Gravar("66.7", pc.Codigo, "Reposição de provisões");
                pcAux = PlanoContaCentral.Gravar("66.7.1", sele.Codigo, "Investimentos financeiros");
                pcAux = PlanoContaCentral.Gravar("66.7.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("66.7.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("66.7.1.3", sele.Codigo, "Outras empresas");
                pcAux = PlanoContaCentral.Gravar("66.7.1.4", sele.Codigo, "Fundos");
                pcAux = PlanoContaCentral.Gravar("66.7.1.9", sele.Codigo, "Outros investimentos");
                pcAux = PlanoContaCentral.Gravar("66.7.2", sele.Codigo, "Aplicações de tesouraria");
                pcAux = PlanoContaCentral.Gravar("66.7.2.1", sele.Codigo, "Títulos negociáveis");
                pcAux = PlanoContaCentral.Gravar("66.7.2.2", sele.Codigo, "Depósitos a prazo");
                pcAux = PlanoContaCentral.Gravar("66.7.2.3", sele.Codigo, "Outros depósitos");
                pcAux = PlanoContaCentral.Gravar("66.7.2.9", sele.Codigo, "Outros investimentos");

                sele = PlanoContaCentral.Gravar("66.9", pc.Codigo, "Transferência para resultados financeiros");



                // Account 67 has one branch with two children and the closing transfer at 67.9.
                pc = PlanoContaCentral.Gravar("67", 0, "PROVEITOS E GANHOS FINANCEIROS  EM FILIAIS E ASSOCIADAS");
                sele = PlanoContaCentral.Gravar("67.1", pc.Codigo, "Rendimentos de participação de capital");
                pcAux = PlanoContaCentral.Gravar("67.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("67.1.2", sele.Codigo, "Associadas");

                sele = PlanoContaCentral.Gravar("67.9", pc.Codigo, "Transferência para resultados em filiais e associadas");



                // Second-level codes under 68 go past 9 to 68.10, 68.11 and 68.19. As text, 68.10
                // sorts before 68.2, so any listing by code string needs numeric comparison to
                // keep this order.
                pc = PlanoContaCentral.Gravar("68", 0, "OUTROS PROVEITOS E GANHOS NÃO OPERACIONAIS");
                sele = PlanoContaCentral.Gravar("68.1", pc.Codigo, "Reposição de provisões");
                pcAux = PlanoContaCentral.Gravar("68.1.1", sele.Codigo, "Existências");
                pcAux = PlanoContaCentral.Gravar("68.1.1.1", sele.Codigo, "Matérias-primas, subsidiárias e de consumo");
                pcAux = PlanoContaCentral.Gravar("68.1.1.2", sele.Codigo, "Produtos e trabalhos em curso");
                pcAux = PlanoContaCentral.Gravar("68.1.1.3", sele.Codigo, "Produtos acabados e intermédios");
                pcAux = PlanoContaCentral.Gravar("68.1.1.4", sele.Codigo, "Sub-produtos, desperdícios, residuos e refugos");
                pcAux = PlanoContaCentral.Gravar("68.1.1.5", sele.Codigo, "Mercadorias");
                pcAux = PlanoContaCentral.Gravar("68.1.2", sele.Codigo, "Cobranças duvidosas");
                pcAux = PlanoContaCentral.Gravar("68.1.2.1", sele.Codigo, "Clientes");
                pcAux = PlanoContaCentral.Gravar("68.1.2.2", sele.Codigo, "Clientes-títulos a receber");
                pcAux = PlanoContaCentral.Gravar("68.1.2.3", sele.Codigo, "Clientes-cobrança duvidosa");
                pcAux = PlanoContaCentral.Gravar("68.1.2.4", sele.Codigo, "Saldos devedores de fornecedores");
                pcAux = PlanoContaCentral.Gravar("68.1.2.5", sele.Codigo, "Participantes e participadas");
                pcAux = PlanoContaCentral.Gravar("68.1.2.6", sele.Codigo, "Dívidas do pessoal");
                pcAux = PlanoContaCentral.Gravar("68.1.2.9", sele.Codigo, "Outros saldos a receber");

                pcAux = PlanoContaCentral.Gravar("68.1.3", sele.Codigo, "Riscos e encargos");
                pcAux = PlanoContaCentral.Gravar("68.1.3.1", sele.Codigo, "Pensões");
                pcAux = PlanoContaCentral.Gravar("68.1.3.2", sele.Codigo, "Processos judiciais em curso");
                pcAux = PlanoContaCentral.Gravar("68.1.3.3", sele.Codigo, "Acidentes de trabalho");
                pcAux = PlanoContaCentral.Gravar("68.1.3.4", sele.Codigo, "Garantias dadas a clientes");
                pcAux = PlanoContaCentral.Gravar("68.1.3.9", sele.Codigo, "Outros riscos e encargos");

                // Reversed extraordinary amortisations get two children, split into tangible and
                // intangible assets.
                sele = PlanoContaCentral.Gravar("68.2", pc.Codigo, "Anulação de amortizações extraordinárias");
                pcAux = PlanoContaCentral.Gravar("68.2.1", sele.Codigo, "Imobilizações corpóreas");
                pcAux = PlanoContaCentral.Gravar("68.2.2", sele.Codigo, "Imobilzações incorpóreas");

                sele = PlanoContaCentral.Gravar("68.3", pc.Codigo, "Ganhos em imoblizações");
                pcAux = PlanoContaCentral.Gravar("68.3.1", sele.Codigo, "Vendas de imobilizações corpóreas");
                pcAux = PlanoContaCentral.Gravar("68.3.2", sele.Codigo, "Vendas de imobilizações incorpóreas");

                sele = PlanoContaCentral.Gravar("68.4", pc.Codigo, "Ganhos em existências");
                pcAux = PlanoContaCentral.Gravar("68.4.1", sele.Codigo, "Sobras");

                sele = PlanoContaCentral.Gravar("68.5", pc.Codigo, "Recuperação de dívidas");

                sele = PlanoContaCentral.Gravar("68.6", pc.Codigo, "Benefícios de penalidades contratuais");

                sele = PlanoContaCentral.Gravar("68.8", pc.Codigo, "Descontinuidade de operações");

                sele = PlanoContaCentral.Gravar("68.9", pc.Codigo, "Alterações de políticas contabilísticas");

                // 68.10 and 68.11 each reset sele before their children, so 68.10.1 links to 68.10
                // and 68.11.1 to 68.11.
                sele = PlanoContaCentral.Gravar("68.10", pc.Codigo, "Correcções relativas a exercícios anteriores");
                pcAux = PlanoContaCentral.Gravar("68.10.1", sele.Codigo, "Estimativa impostos");
                pcAux = PlanoContaCentral.Gravar("68.10.2", sele.Codigo, "Restituição de impostos");

                sele = PlanoContaCentral.Gravar("68.11", pc.Codigo, "Outros ganhos e perdas não operacionais");
                pcAux = PlanoContaCentral.Gravar("68.11.1", sele.Codigo, "Donativos");

                sele = PlanoContaCentral.Gravar("68.19", pc.Codigo, "Tranferência para resultados não operacionais");



                // Extraordinary gains are seven second-level accounts with no children, closing at
                // 69.7 rather than at .9.
                pc = PlanoContaCentral.Gravar("69", 0, "PROVEITOS E GANHOS EXTRAORDINÁRIOS");
                sele = PlanoContaCentral.Gravar("69.1", pc.Codigo, "Ganhos resultantes de catástrofes naturais");

                sele = PlanoContaCentral.Gravar("69.2", pc.Codigo, "Ganhos resultantes de convulções políticas");

                sele = PlanoContaCentral.Gravar("69.3", pc.Codigo, "Ganhos resultantes de expropriações");

                sele = PlanoContaCentral.Gravar("69.4", pc.Codigo, "Ganhos resultantes de sinistros");

                sele = PlanoContaCentral.Gravar("69.5", pc.Codigo, "Subsídios");

                sele = PlanoContaCentral.Gravar("69.6", pc.Codigo, "Anulação de passivos não exigíveis");

                sele = PlanoContaCentral.Gravar("69.7", pc.Codigo, "Transferência para resultados extraordinários");



                // The cost of goods sold has five accounts plus the transfer at 71.9, all with no
                // deeper level.
                pc = PlanoContaCentral.Gravar("71", 0, "CUSTO DAS EXISTÊNCIAS VENDIDAS");
                sele = PlanoContaCentral.Gravar("71.1", pc.Codigo, "Matérias-primas");

                sele = PlanoContaCentral.Gravar("71.2", pc.Codigo, "Matérias subsidiárias");

                sele = PlanoContaCentral.Gravar("71.3", pc.Codigo, "Materiais diversos");

                sele = PlanoContaCentral.Gravar("71.4", pc.Codigo, "Embalagens de consumo");

                sele = PlanoContaCentral.Gravar("71.5", pc.Codigo, "Outros materiais");

                sele = PlanoContaCentral.Gravar("71.9", pc.Codigo, "Transferência para resultados operacionais");



                // Personnel costs: 72.3 to 72.8 each split into governing bodies and staff, and
                // each is reset through sele before its two children.
                pc = PlanoContaCentral.Gravar("72", 0, "CUSTOS COM PESSOAL");
                sele = PlanoContaCentral.Gravar("72.1", pc.Codigo, "Remunerações - Órgãos sociais");

                sele = PlanoContaCentral.Gravar("72.2", pc.Codigo, "Remunerações - Pessoal");
                pcAux = PlanoContaCentral.Gravar("72.2.1", sele.Codigo, "Pessoal Nacionais efectivos");
                pcAux = PlanoContaCentral.Gravar("72.2.2", sele.Codigo, "Pessoal Expatriados");
                pcAux = PlanoContaCentral.Gravar("72.2.3", sele.Codigo, "Pessoal eventuais");

                sele = PlanoContaCentral.Gravar("72.3", pc.Codigo, "Pensões");
                pcAux = PlanoContaCentral.Gravar("72.3.1", sele.Codigo, "Órgãos - sociais");
                pcAux = PlanoContaCentral.Gravar("72.3.2", sele.Codigo, "Pessoal");

                sele = PlanoContaCentral.Gravar("72.4", pc.Codigo, "Prémios para pensões");
                pcAux = PlanoContaCentral.Gravar("72.4.1", sele.Codigo, "Órgãos - sociais");
                pcAux = PlanoContaCentral.Gravar("72.4.2", sele.Codigo, "Pessoal");

                sele = PlanoContaCentral.Gravar("72.5", pc.Codigo, "Encargos  sobre remunerações");
                pcAux = PlanoContaCentral.Gravar("72.5.1", sele.Codigo, "Órgãos - sociais");
                pcAux = PlanoContaCentral.Gravar("72.5.2", sele.Codigo, "Pessoal");

                sele = PlanoContaCentral.Gravar("72.6", pc.Codigo, "Seguros de acidentes de trabalhos e doenças profissionais");
                pcAux = PlanoContaCentral.Gravar("72.6.1", sele.Codigo, "Órgãos - sociais");
                pcAux = PlanoContaCentral.Gravar("72.6.2", sele.Codigo, "Pessoal");

                sele = PlanoContaCentral.Gravar("72.7", pc.Codigo, "Formação");
                pcAux = PlanoContaCentral.Gravar("72.7.1", sele.Codigo, "Órgãos - sociais");
                pcAux = PlanoContaCentral.Gravar("72.7.2", sele.Codigo, "Pessoal");

                sele = PlanoContaCentral.Gravar("72.8", pc.Codigo, "Outras despesas com o pessoal");
                pcAux = PlanoContaCentral.Gravar("72.8.1", sele.Codigo, "Órgãos - sociais");
                pcAux = PlanoContaCentral.Gravar("72.8.2", sele.Codigo, "Pessoal");

                sele = PlanoContaCentral.Gravar("72.9", pc.Codigo, "Transferência para resultados operacionais");



                // Depreciation for the period mirrors the third-level lists of 18.1 and 18.2 under
                // 73.1 and 73.2, written by separate calls.
                pc = PlanoContaCentral.Gravar("73", 0, "AMORTIZAÇÕES DO EXERCÍCIOS   ");
                sele = PlanoContaCentral.Gravar("73.1", pc.Codigo, "Imobilizações corpóreas");
                pcAux = PlanoContaCentral.Gravar("73.1.1", sele.Codigo, "Terrenos e recursos naturais");
                pcAux = PlanoContaCentral.Gravar("73.1.2", sele.Codigo, "Edifícios e outras construções");
                pcAux = PlanoContaCentral.Gravar("73.1.3", sele.Codigo, "Equipamento básico");
                pcAux = PlanoContaCentral.Gravar("73.1.4", sele.Codigo, "Equipamento de carga e transporte");
                pcAux = PlanoContaCentral.Gravar("73.1.5", sele.Codigo, "Equipamento administrativo");
                pcAux = PlanoContaCentral.Gravar("73.1.6", sele.Codigo, "Taras e vasilhames");
                pcAux = PlanoContaCentral.Gravar("73.1.9", sele.Codigo, "Outras imobilizações corpóreas");


                sele = PlanoContaCentral.Gravar("73.2", pc.Codigo, "Imobilizações incorpóreas");
                pcAux = PlanoContaCentral.Gravar("73.2.1", sele.Codigo, "Trespasses");
                pcAux = PlanoContaCentral.Gravar("73.2.2", sele.Codigo, "Despesas de investigação e desenvolvimento");
                pcAux = PlanoContaCentral.Gravar("73.2.3", sele.Codigo, "Propriedade industrial e outros direitos e contrato");
                pcAux = PlanoContaCentral.Gravar("73.2.4", sele.Codigo, "Despesas de constituição");
                pcAux = PlanoContaCentral.Gravar("73.2.9", sele.Codigo, "Outras imobilizações incorpóreas");

                sele = PlanoContaCentral.Gravar("73.9", pc.Codigo, "Transferência para resultados operacionais");


                // Other operating costs: 75.1 has no children, while 75.2 carries the longest list
                // of third-level accounts in this group.
                pc = PlanoContaCentral.Gravar("75", 0, "OUTROS CUSTOS E PERDAS OPERACIONAIS");

                sele = PlanoContaCentral.Gravar("75.1", pc.Codigo, "Sub-contratos");

                sele = PlanoContaCentral.Gravar("75.2", pc.Codigo, "Fornecimentos e serviços de terceiros");
                // Children of 75.2 start at 75.2.11 rather than 75.2.1 and run to 75.2.39 with
                // gaps, such as 75.2.25. The calls write each code exactly as given.
                pcAux = PlanoContaCentral.Gravar("75.2.11", sele.Codigo, "Água");
                pcAux = PlanoContaCentral.Gravar("75.2.12", sele.Codigo, "Electricidade");
                pcAux = PlanoContaCentral.Gravar("75.2.13", sele.Codigo, "Combustíveis e outros fluídos");
                pcAux = PlanoContaCentral.Gravar("75.2.14", sele.Codigo, "Material de conservação e reparação");
                pcAux = PlanoContaCentral.Gravar("75.2.15", sele.Codigo, "Materiais de protecção segurança e conforto");
                pcAux = PlanoContaCentral.Gravar("75.2.16", sele.Codigo, "Ferramentas e utensílios de desgaste rápido");
                pcAux = PlanoContaCentral.Gravar("75.2.17", sele.Codigo, "Material de escritório");
                pcAux = PlanoContaCentral.Gravar("75.2.18", sele.Codigo, "Livros e documentação técnica");
                pcAux = PlanoContaCentral.Gravar("75.2.19", sele.Codigo, "Outros fornecimentos");
                pcAux = PlanoContaCentral.Gravar("75.2.20", sele.Codigo, "Comunicação");
                pcAux = PlanoContaCentral.Gravar("75.2.21", sele.Codigo, "Rendas e alugueres");
                pcAux = PlanoContaCentral.Gravar("75.2.21.1", sele.Codigo, "Rendas");
                pcAux = PlanoContaCentral.Gravar("75.2.21.2", sele.Codigo, "Alugueres");
                pcAux = PlanoContaCentral.Gravar("75.2.22", sele.Codigo, "Seguros");
                pcAux = PlanoContaCentral.Gravar("75.2.23", sele.Codigo, "Desclocação e estadas");
                pcAux = PlanoContaCentral.Gravar("75.2.24", sele.Codigo, "Despesas de representação");
                pcAux = PlanoContaCentral.Gravar("75.2.26", sele.Codigo, "Serviços de conservação e reparação");
                pcAux = PlanoContaCentral.Gravar("75.2.27", sele.Codigo, "Vigilância e segurança");
                pcAux = PlanoContaCentral.Gravar("75.2.28", sele.Codigo, "Limpeza, higiene e conforto");
                pcAux = PlanoContaCentral.Gravar("75.2.28.1", sele.Codigo, "Matérial de limpeza, higiene e conforto");
                pcAux = PlanoContaCentral.Gravar("75.2.28.2", sele.Codigo, "Serviços de limpeza, higiene e conforto");
                pcAux = PlanoContaCentral.Gravar("75.2.29", sele.Codigo, "Públicidade e propaganda");
                pcAux = PlanoContaCentral.Gravar("75.2.30", sele.Codigo, "Contencioso e notariado");
                pcAux = PlanoContaCentral.Gravar("75.2.31", sele.Codigo, "Comissões e intermediários");
                pcAux = PlanoContaCentral.Gravar("75.2.32", sele.Codigo, "Assistência técnica");
                pcAux = PlanoContaCentral.Gravar("75.2.32.1", sele.Codigo, "Estrangeira");
                pcAux = PlanoContaCentral.Gravar("75.2.32.2", sele.Codigo, "Nacional");
                pcAux = PlanoContaCentral.Gravar("75.2.33", sele.Codigo, "Trabalhos executados no exterior");
                pcAux = PlanoContaCentral.Gravar("75.2.34", sele.Codigo, "Honorários e avenças");
                pcAux = PlanoContaCentral.Gravar("75.2.35", sele.Codigo, "Royalities");
                pcAux = PlanoContaCentral.Gravar("75.2.39", sele.Codigo, "Outros serviços");

                // The tax-cost tree under 75.3 reaches five parts at 75.3.1.2.1, yet every entry
                // in it is passed 75.3's Codigo.
                sele = PlanoContaCentral.Gravar("75.3", pc.Codigo, "Impostos");
                pcAux = PlanoContaCentral.Gravar("75.3.1", sele.Codigo, "Indirectos");
                pcAux = PlanoContaCentral.Gravar("75.3.1.1", sele.Codigo, "Imposto de selo");
                pcAux = PlanoContaCentral.Gravar("75.3.1.2", sele.Codigo, "IVA");
                pcAux = PlanoContaCentral.Gravar("75.3.1.2.1", sele.Codigo, "IVA Dedutível 93% Iva Suportado");
                pcAux = PlanoContaCentral.Gravar("75.3.1.2.2", sele.Codigo, "IVA - Regime Simplicado operações sujeitas 7%");
                pcAux = PlanoContaCentral.Gravar("75.3.1.9", sele.Codigo, "Outros impostos");
                pcAux = PlanoContaCentral.Gravar("75.3.2", sele.Codigo, "Directos");
                pcAux = PlanoContaCentral.Gravar("75.3.2.1", sele.Codigo, "Imposto de capitais");
                pcAux = PlanoContaCentral.Gravar("75.3.2.2", sele.Codigo, "Contribuição predial");
                pcAux = PlanoContaCentral.Gravar("75.3.2.9", sele.Codigo, "Outros impostos");

                // 75.5, 75.6, 75.8 and 75.9 are second-level accounts with no children, and 75.9
                // closes the group.
                sele = PlanoContaCentral.Gravar("75.5", pc.Codigo, "Quotizações");

                sele = PlanoContaCentral.Gravar("75.6", pc.Codigo, "Ofertas e amostra de existências");

                sele = PlanoContaCentral.Gravar("75.8", pc.Codigo, "Outros custos e perdas operacionais");

                sele = PlanoContaCentral.Gravar("75.9", pc.Codigo, "Transferências para resultados operacionais");



                // Interest costs: 76.1.1 and its three four-part entries, plus 76.1.2 to 76.1.4,
                // all link to 76.1.
                pc = PlanoContaCentral.Gravar("76", 0, "CUSTOS E PERDAS FINANCEIROS GERAIS");
                sele = PlanoContaCentral.Gravar("76.1", pc.Codigo, "Juros");
                pcAux = PlanoContaCentral.Gravar("76.1.1", sele.Codigo, "De empréstimos");
                pcAux = PlanoContaCentral.Gravar("76.1.1.1", sele.Codigo, "Bancários");
                pcAux = PlanoContaCentral.Gravar("76.1.1.2", sele.Codigo, "Obrigações");
                pcAux = PlanoContaCentral.Gravar("76.1.1.3", sele.Codigo, "Títulos de participação");
                pcAux = PlanoContaCentral.Gravar("76.1.2", sele.Codigo, "De descobertos bancários");
                pcAux = PlanoContaCentral.Gravar("76.1.3", sele.Codigo, "De mora relativos a dívidas de terceiros");
                pcAux = PlanoContaCentral.Gravar("76.1.4", sele.Codigo, "De descontos de títulos");

                sele = PlanoContaCentral.Gravar("76.2", pc.Codigo, "Diferenças de câmbio desfavoráveis");
                pcAux = PlanoContaCentral.Gravar("76.2.1", sele.Codigo, "Realizadas");
                pcAux = PlanoContaCentral.Gravar("76.2.2", sele.Codigo, "Não realizadas");

                sele = PlanoContaCentral.Gravar("76.3", pc.Codigo, "Descontos de pronto pagamentos concedidos");

                sele = PlanoContaCentral.Gravar("76.4", pc.Codigo, "Amortizações de investimentos em imóveis");

                // Provisions for financial applications mirror the reversal tree of 66.7 under the
                // cost side, with their own calls and codes.
                sele = PlanoContaCentral.Gravar("76.5", pc.Codigo, "Provisões para aplicações financeiras");
                pcAux = PlanoContaCentral.Gravar("76.5.1", sele.Codigo, "Investimentos financeiros");
                pcAux = PlanoContaCentral.Gravar("76.5.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("76.5.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("76.5.1.3", sele.Codigo, "Outras empresas");
                pcAux = PlanoContaCentral.Gravar("76.5.1.4", sele.Codigo, "Fundos");
                pcAux = PlanoContaCentral.Gravar("76.5.1.9", sele.Codigo, "Outros investimentos financeiros");
                pcAux = PlanoContaCentral.Gravar("76.5.2", sele.Codigo, "Aplicações de tesouraria");
                pcAux = PlanoContaCentral.Gravar("76.5.2.1", sele.Codigo, "Títulos negociáveis");
                pcAux = PlanoContaCentral.Gravar("76.5.2.2", sele.Codigo, "Depósitos a prazo");
                pcAux = PlanoContaCentral.Gravar("76.5.2.3", sele.Codigo, "Outros depósitos");
                pcAux = PlanoContaCentral.Gravar("76.5.2.9", sele.Codigo, "Outros");

                // Losses on disposals list five four-part entries under 76.6.1, all passed 76.6's
                // Codigo.
                sele = PlanoContaCentral.Gravar("76.6", pc.Codigo, "Perdas na alienação de aplicações");
                pcAux = PlanoContaCentral.Gravar("76.6.1", sele.Codigo, "De investimentos financeiros");
                pcAux = PlanoContaCentral.Gravar("76.6.1.1", sele.Codigo, "Subsidiárias");
                pcAux = PlanoContaCentral.Gravar("76.6.1.2", sele.Codigo, "Associadas");
                pcAux = PlanoContaCentral.Gravar("76.6.1.3", sele.Codigo, "Outras empresas");
                pcAux = PlanoContaCentral.Gravar("76.6.1.4", sele.Codigo, "Fundos");
                pcAux = PlanoContaCentral.Gravar("76.6.1.9", sele.Codigo, "Outros investimentos financeiros");

                sele = PlanoContaCentral.Gravar("76.7", pc.Codigo, "Serviços bancários");

                sele = PlanoContaCentral.Gravar("76.9", pc.Codigo, "Tranfência para resultados operacionais");



                // Account 77 gets a single second-level account, 77.9. No other entries are
                // written under it.
                pc = PlanoContaCentral.Gravar("77", 0, "CUSTOS E PERDAS FINANCEIROS EM FILIAIS E ASSOCIADAS");

                sele = PlanoContaCentral.Gravar("77.9", pc.Codigo, "Transferência para resultados financeiros");



                // Provisions for the period under 78.1 repeat the shape of 68.1 on the cost side:
                // existences, doubtful debts, and risks and charges, each with four-part entries
                // linked to 78.1.
                pc = PlanoContaCentral.Gravar("78", 0, "OUTROS CUSTOS E PERDAS NÃO OPERACIONAIS");
                sele = PlanoContaCentral.Gravar("78.1", pc.Codigo, "Provisões do exercício");
                pcAux = PlanoContaCentral.Gravar("78.1.1", sele.Codigo, "Existências");
                pcAux = PlanoContaCentral.Gravar("78.1.1.1", sele.Codigo, "Matérias-primas, subsidiárias e de consumo");
                pcAux = PlanoContaCentral.Gravar("78.1.1.2", sele.Codigo, "Produtos e trabalhos em curso");
                pcAux = PlanoContaCentral.Gravar("78.1.1.3", sele.Codigo, "Produtos acabados e intermédios");
                pcAux = PlanoContaCentral.Gravar("78.1.1.4", sele.Codigo, "Sub-produtos, desperdícios, residuos e refugos");
                pcAux = PlanoContaCentral.Gravar("78.1.1.5", sele.Codigo, "Mercadorias");
                pcAux = PlanoContaCentral.Gravar("78.1.2", sele.Codigo, "Cobranças duvidosas");
                pcAux = PlanoContaCentral.Gravar("78.1.2.1", sele.Codigo, "Clientes - correntes");
                pcAux = PlanoContaCentral.Gravar("78.1.2.2", sele.Codigo, "Clientes - títulos a receber");
                pcAux = PlanoContaCentral.Gravar("78.1.2.3", sele.Codigo, "Clientes - cobrança duvidosa");
                pcAux = PlanoContaCentral.Gravar("78.1.2.4", sele.Codigo, "Saldos devedores de fornecedores");
                pcAux = PlanoContaCentral.Gravar("78.1.2.5", sele.Codigo, "Mercadorias");
                pcAux = PlanoContaCentral.Gravar("78.1.2.6", sele.Codigo, "Dívidas do pessoal");
                pcAux = PlanoContaCentral.Gravar("78.1.2.9", sele.Codigo, "Outros saldos a receber");

                pcAux = PlanoContaCentral.Gravar("78.1.3", sele.Codigo, "Riscos e encargos");
                pcAux = PlanoContaCentral.Gravar("78.1.3.1", sele.Codigo, "Pensões");
                pcAux = PlanoContaCentral.Gravar("78.1.3.2", sele.Codigo, "Processos judiciais");
                pcAux = PlanoContaCentral.Gravar("78.1.3.3", sele.Codigo, "Acidentes de trabalho");
                pcAux = PlanoContaCentral.Gravar("78.1.3.4", sele.Codigo, "Garantias dadas a clientes");
                pcAux = PlanoContaCentral.Gravar("78.1.3.9", sele.Codigo, "Outros riscos e encargos");

                // Extraordinary amortisations (78.2) and losses on fixed assets (78.3) each reset
                // sele, so their children link to their own second-level record.
                sele = PlanoContaCentral.Gravar("78.2", pc.Codigo, "Amortizações extraordinárias");
                pcAux = PlanoContaCentral.Gravar("78.2.1", sele.Codigo, "Imobilizações corpóreas");
                pcAux = PlanoContaCentral.Gravar("78.2.2", sele.Codigo, "Imobilizações incorpóreas");

                sele = PlanoContaCentral.Gravar("78.3", pc.Codigo, "Perdas em imoblizações");
                pcAux = PlanoContaCentral.Gravar("78.3.1", sele.Codigo, "Venda de imobilizações corpóreas");
                pcAux = PlanoContaCentral.Gravar("78.3.2", sele.Codigo, "Venda de imobilzações incorpóreas");
                pcAux = PlanoContaCentral.Gravar("78.3.3", sele.Codigo, "Abates");
                pcAux = PlanoContaCentral.Gravar("78.3.9", sele.Codigo, "Outras");

                sele = PlanoContaCentral.Gravar("78.4", pc.Codigo, "Perdas em existências");
                pcAux = PlanoContaCentral.Gravar("78.4.1", sele.Codigo, "Quebras");

                // 78.5 has no children and is replaced at 78.6, whose three children link to 78.6.
                sele = PlanoContaCentral.Gravar("78.5", pc.Codigo, "Dívidas incobráveis");

                sele = PlanoContaCentral.Gravar("78.6", pc.Codigo, "Multas e penalidades contratuais");
                pcAux = PlanoContaCentral.Gravar("78.6.1", sele.Codigo, "Fiscais");
                pcAux = PlanoContaCentral.Gravar("78.6.2", sele.Codigo, "Não fiscais");
                pcAux = PlanoContaCentral.Gravar("78.6.3", sele.Codigo, "Penalidades contratuais");

                sele = PlanoContaCentral.Gravar("78.7", pc.Codigo, "Custos de reestruturação");

                sele = PlanoContaCentral.Gravar("78.8", pc.Codigo, "Descontinuidade de operações");

                sele = PlanoContaCentral.Gravar("78.9", pc.Codigo, "Alterações de políticas contabilística");

                // 78.10, 78.11 and 78.19 continue past 9 as under 68. 78.11 alone among them gets
                // children.
                sele = PlanoContaCentral.Gravar("78.10", pc.Codigo, "Correcções relativas a exercícios anteriores");

                sele = PlanoContaCentral.Gravar("78.11", pc.Codigo, "Outros custos e perdas não operacionais");
                pcAux = PlanoContaCentral.Gravar("78.11.1", sele.Codigo, "Donativos");
                pcAux = PlanoContaCentral.Gravar("78.11.2", sele.Codigo, "Reembolso de subsídios a exploração");
                pcAux = PlanoContaCentral.Gravar("78.11.3", sele.Codigo, "Reembolso de subsídios a investimentos");

                sele = PlanoContaCentral.Gravar("78.19", pc.Codigo, "Transferência de resultados não operacioanais");



                // Extraordinary losses mirror 69 on the cost side with four accounts and a
                // transfer at 79.9.
                pc = PlanoContaCentral.Gravar("79", 0, "CUSTOS E PERDAS EXTRAORDINÁRIAS");
                sele = PlanoContaCentral.Gravar("79.1", pc.Codigo, "Perdas  resultantes de catástrofes naturais");

                sele = PlanoContaCentral.Gravar("79.2", pc.Codigo, "Perdas  resultantes de convulções políticas");

                sele = PlanoContaCentral.Gravar("79.3", pc.Codigo, "Perdas  resultantes de expropriações");

                sele = PlanoContaCentral.Gravar("79.4", pc.Codigo, "Perdas  resultantes de sinistros");

                sele = PlanoContaCentral.Gravar("79.9", pc.Codigo, "Transferência para resultados operacionais");



                // Results carried forward: five third-level accounts, all linked to 81.1 through
                // sele.
                pc = PlanoContaCentral.Gravar("81", 0, "RESULTADOS TRANSITADOS");
                sele = PlanoContaCentral.Gravar("81.1", pc.Codigo, "Ano de ..........");
                pcAux = PlanoContaCentral.Gravar("81.1.1", sele.Codigo, "Resultado do ano 2020");
                pcAux = PlanoContaCentral.Gravar("81.1.2", sele.Codigo, "Aplicação de resultados");
                pcAux = PlanoContaCentral.Gravar("81.1.3", sele.Codigo, "Correcções de erros fundamentais no exercício seguinte");
                pcAux = PlanoContaCentral.Gravar("81.1.4", sele.Codigo, "Efeitos das alterações contabilísticas");
                pcAux = PlanoContaCentral.Gravar("81.1.5", sele.Codigo, "Imposto relativo a correcções de erros fund. Alter.contab");



                // Operating results list one second-level account per operating group written
                // earlier. The link is by description only, because these calls pass no code or
                // Codigo from those groups.
                pc = PlanoContaCentral.Gravar("82", 0, "RESULTADOS OPERACIONAIS");
                sele = PlanoContaCentral.Gravar("82.1", pc.Codigo, "Vendas");
                sele = PlanoContaCentral.Gravar("82.2", pc.Codigo, "Prestação de serviços");
                sele = PlanoContaCentral.Gravar("82.3", pc.Codigo, "Outros proveitos operacionais");
                sele = PlanoContaCentral.Gravar("82.4", pc.Codigo, "Variação nos inventários produtos acabados");
                sele = PlanoContaCentral.Gravar("82.5", pc.Codigo, "Trabalhos para Própria Empresa");
                sele = PlanoContaCentral.Gravar("82.6", pc.Codigo, "Custos das mercadorias vendidas");
                sele = PlanoContaCentral.Gravar("82.7", pc.Codigo, "Custos com pessoal");
                sele = PlanoContaCentral.Gravar("82.8", pc.Codigo, "Amortizações do exercício");
                sele = PlanoContaCentral.Gravar("82.9", pc.Codigo, "Outros custos operacionais");


                // Financial results, results in subsidiaries and associates, non-operating results
                // and extraordinary results (83 to 86) each get an income and a cost account, with
                // no deeper level.
                pc = PlanoContaCentral.Gravar("83", 0, "RESULTADOS FINANCEIROS");
                sele = PlanoContaCentral.Gravar("83.1", pc.Codigo, "Proveitos e ganhos financeiros gerais");
                sele = PlanoContaCentral.Gravar("83.2", pc.Codigo, "Custos e perdas financeiros gerais");


                pc = PlanoContaCentral.Gravar("84", 0, "RESULTADOS FINANCEIROS EM FILIAIS E ASSOCIADAS");
                sele = PlanoContaCentral.Gravar("84.1", pc.Codigo, "Proveitos e ganhos financeiros em filiais e associadas");
                sele = PlanoContaCentral.Gravar("84.2", pc.Codigo, "Custos e perdas financeiros em filiais e associadas");


                pc = PlanoContaCentral.Gravar("85", 0, "RESULTADOS NÃO OPERACIONAIS");
                sele = PlanoContaCentral.Gravar("85.1", pc.Codigo, "Proveitos e ganhos não operacionais");
                sele = PlanoContaCentral.Gravar("85.2", pc.Codigo, "Custos e perdas não operacionais");


                pc = PlanoContaCentral.Gravar("86", 0, "RESULTADOS EXTRAORDINÁRIOS");
                sele = PlanoContaCentral.Gravar("86.1", pc.Codigo, "Proveitos e ganhos extraordinários");
                sele = PlanoContaCentral.Gravar("86.2", pc.Codigo, "Custos e perdas extraordinários");

                // Tax on profits: 87.1 and 87.2 split current and extraordinary results, and 87.9
                // is the transfer account.
                pc = PlanoContaCentral.Gravar("87", 0, "IMPOSTOS SOBRE OS LUCROS");
                sele = PlanoContaCentral.Gravar("87.1", pc.Codigo, "IMPOSTO SOBRE OS RESULTADOS CORRENTES");
                sele = PlanoContaCentral.Gravar("87.2", pc.Codigo, "IMPOSTO SOBRE OS RESULTADOS EXTRAORDINÁRIOS");
                sele = PlanoContaCentral.Gravar("87.9", pc.Codigo, "Transferência para resultados líquidos");


                // Account 88 is the last group written. When 88.9 has been written the try block
                // ends and the method returns, with pc and sele holding the final records, which
                // are not used afterwards.
                pc = PlanoContaCentral.Gravar("88", 0, "RESULTADO LÍQUIDO DO EXERCÍCIO");
                sele = PlanoContaCentral.Gravar("88.1", pc.Codigo, "RESULTADOS OPERACIONAIS");
                sele = PlanoContaCentral.Gravar("88.2", pc.Codigo, "RESULTADOS FINANCEIROS GERAIS");
                sele = PlanoContaCentral.Gravar("88.3", pc.Codigo, "RESULTADOS EM FILIAIS E ASSOCIADAS");
                sele = PlanoContaCentral.Gravar("88.4", pc.Codigo, "RESULTADOS NÃO OPERACIONAIS");
                sele = PlanoContaCentral.Gravar("88.5", pc.Codigo, "IMPOSTO SOBRE OS RESULTADOS CORRENTES");
                sele = PlanoContaCentral.Gravar("88.6", pc.Codigo, "RESULTADOS EXTRAORDINÁRIOS");
                sele = PlanoContaCentral.Gravar("88.7", pc.Codigo, "IMPOSTO SOBRE OS RESULTADOS EXTRAORDINÁRIOS");
                sele = PlanoContaCentral.Gravar("88.9", pc.Codigo, "Transferência para resultados transitados");


            }
            catch (Exception ex)
            {

            }
        }
    }
}
