/*
 * Stores, on the local Motor.Conexao, an hour count held in the Qtdade column for a product and a
 * room type, with a status flag. Get, Inserir and Actualizar load and save rows through the paired
 * GetCampos and GetValores lists, and GravarTarifaProduto builds on them to create or update a
 * tariff from plain codes. MigrarAntendimentoQuarto posts each room attendance not yet marked as
 * migrated to its document as a stock exit. BuscarTarifaEmpresa searches tariffs by product or
 * room-type description within the current company.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class TarifaProdutosCentral
    {
        public int Codigo { get; set; }
        public int Horas { get; set; }
        public int status { get; set; }

        public ProdutoCentral Produto = new ProdutoCentral();
        public TipoQuartoCentral Tipo = new TipoQuartoCentral();

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            /// <summary>
            /// The Horas property is stored in the Qtdade column.
            /// </summary>
            public static string Horas = Constante.Campo.Qtdade;
            public static string CodProduto = Constante.Campo.CodProduto;
            public static string CodTipo = Constante.Campo.CodTipoQuarto;
            public static string status = Constante.Campo.status;
        }

        public TarifaProdutosCentral()
        {

        }

        public TarifaProdutosCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Only Codigo 0 returns early. With a positive ciclos, Produto is loaded with the same
        /// ciclos, while Tipo.Get takes no depth. A missing row or any failure returns a new empty
        /// object, so callers must use the returned instance.
        /// </summary>
        public TarifaProdutosCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) { return new TarifaProdutosCentral(); }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + Codigo);
                if (tabela.Rows.Count <= 0) { return new TarifaProdutosCentral(); }
                Horas = Conversor.GetNumero(tabela.Rows[0][Campos.Horas]);
                Produto.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodProduto]);
                Tipo.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodTipo]);
                status = Conversor.GetNumero(tabela.Rows[0][Campos.status]);
                if (ciclos <= 0) { return this; }
                Produto.Get(ciclos);
                Tipo.Get();
                return this;
            }
            catch (Exception ex) { return new TarifaProdutosCentral(); }
        }

        /// <summary>
        /// Horas and status are written whenever they are 0 or more, so a fresh object writes Horas
        /// 0 and status 0 on update; only negative values leave them out. The order and the tests
        /// must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (Horas >= 0) { Campos.Add(TarifaProdutosCentral.Campos.Horas); }
                if (Produto.Codigo > 0) { Campos.Add(TarifaProdutosCentral.Campos.CodProduto); }
                if (Tipo.Codigo > 0) { Campos.Add(TarifaProdutosCentral.Campos.CodTipo); }
                if (status >= 0) { Campos.Add(TarifaProdutosCentral.Campos.status); }
            }
            catch (Exception ex) { }
            return Campos;
        }

        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (Horas >= 0) { Valores.Add(Horas); }
                if (Produto.Codigo > 0) { Valores.Add(Produto.Codigo); }
                if (Tipo.Codigo > 0) { Valores.Add(Tipo.Codigo); }
                if (status >= 0) { Valores.Add(status); }
            }
            catch (Exception ex) { }
            return Valores;
        }

        public int Inserir()
        {
            int resultado = 0;
            if (Codigo > 0) { return Actualizar(); }
            // New tariffs are always saved with status 1. Updates keep whatever status was loaded
            // or set.
            status = 1;
            try
            {
                resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception ex) { return 0; }
            return resultado;
        }

        public int Actualizar()
        {
            int resultado = 0;
            try
            {
                // Returns the Update result as a number rather than Codigo, and 0 on failure.
                resultado = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception ex) { return 0; }
            return resultado;
        }
        public static string Tabela = NPSolucoes.Constante.Tabela.TarifaProdutos;

        public static void GravarTarifaProduto(int CodProduto, int CodTipoQuarto, int Qtdade, int CodTarifaProduto)
        {
            try
            {
                // Loads the tariff without its linked objects. Code 0 or an unknown code gives an
                // empty object, so Inserir creates a new row; an existing code is updated with the
                // given values instead. Errors are swallowed.
                TarifaProdutosCentral tarifa = new TarifaProdutosCentral(CodTarifaProduto).Get(0);
                tarifa.Produto.Codigo = CodProduto;
                tarifa.Tipo.Codigo = CodTipoQuarto;
                tarifa.Horas = Qtdade;
                tarifa.Inserir();
            }
            catch (Exception ex) { }
        }

        public static void MigrarAntendimentoQuarto()
        {
            try
            {
                // Each AtendimentoQuarto row with a null Migrado is posted through
                // LancarSaidaStockHotel on its document, using the default warehouse's stock of
                // product tarifa.Migrado and the attendance's Preco and Desconto. The row is then
                // marked Migrado 1 so it is not picked up again. Each row has its own try block,
                // so a row that fails before Actualizar keeps a null Migrado and is retried on the
                // next run.
                string scriptQuarto = "select * from AtendimentoQuarto where Migrado is null";
                DataTable TabelaQuarto = Motor.Conexao.Select(scriptQuarto);
                for (int i = 0; i < TabelaQuarto.Rows.Count; i++)
                {
                    try
                    {
                        // Column 0 of the row is taken as the attendance code.
                        AtendimentoQuartoCentral atendimento = new AtendimentoQuartoCentral(Conversor.GetNumero(TabelaQuarto.Rows[i][0])).Get(1);
                        TarifaCentral tarifa = new TarifaCentral(Conversor.GetNumero(TabelaQuarto.Rows[i][AtendimentoQuartoCentral.Campos.CodTarifa])).Get(1);
                        DocumentoCentral documento = new DocumentoCentral(atendimento.Documento.Codigo).Get(0);

                        StockCentral stock = new StockCentral(StockCentral.GetByProdutoArmazem(tarifa.Migrado, ArmazemCentral.GetArmazemPadrao())).Get(1);
                        ProdutoUnidadeCentral produUni = new ProdutoUnidadeCentral(ProdutoUnidadeCentral.GetByProdutoUnidade(tarifa.Migrado, 1));
                        documento.LancarSaidaStockHotel(stock, produUni, 1, atendimento.Desconto, true, false, atendimento.Preco, false, "", 0, stock.Produto.Servico);

                        atendimento.Migrado = 1;
                        atendimento.Actualizar();
                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception ex) { }
        }

        public static DataTable BuscarTarifaEmpresa(string Text)
        {
            DataTable tabela = new DataTable();
            try
            {
                // The joins keep only products that have active stock (status 1) in a warehouse of
                // the current company. distinct collapses repeats when a product is stocked in
                // several such warehouses, and the text is matched against both descriptions.
                string script = "select distinct TarifaProdutos.Codigo, Produtos.Descricao, TipoQuarto.Descricao as Tipo, TarifaProdutos.Qtdade from TarifaProdutos ";
                script += "join Produtos on Produtos.Codigo = TarifaProdutos.CodProduto join TipoQuarto on TipoQuarto.Codigo = TarifaProdutos.CodTipoQuarto ";
                script += "join Stock on Stock.CodProduto = Produtos.Codigo join Armazem on Armazem.Codigo=stock.codArmazem";
                script += " where(Produtos.Descricao like '%" + (Text ?? "").Replace("'", "''") + "%' or TipoQuarto.Descricao like '%" + (Text ?? "").Replace("'", "''") + "%') and Stock.status = 1 and Armazem.CodEmpresa ="+Motor.Empresa.Codigo.ToString();
                tabela = Motor.Conexao.Select(script);
            }
            catch (Exception ex) { }
            return tabela;
        }
    }
}
