/*
 * Maps one row of the product-transfer table to an object and writes it back. Get loads a row by
 * Codigo and, when ciclo is positive, asks the linked document, stock entry, warehouse and
 * product-unit objects to load themselves. GetCampos and GetValores build parallel column and
 * value lists from whichever fields are set, and Inserir and Actualizar hand those lists to
 * Motor.Conexao. Inserir switches to an update when Codigo is already positive.
 * BuscarTransferencia is a static query that lists the transfers of one document together with
 * their unit abbreviation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class TransferenciaProdutoCentral
    {
        #region "PROPRIEDADES"
        /// <summary>
        /// Table name used by Get, Inserir and Actualizar; as a public static field it is shared by
        /// every instance.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.TransferenciaProduto;

        /// <summary>
        /// Column names used both to read rows in Get and to build the column list in GetCampos, so
        /// a changed name affects reading and writing together.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string CodEntrada = NPSolucoes.Constante.Campo.CodEntrada;
            public static string CodArmazem = NPSolucoes.Constante.Campo.CodArmazem;
            public static string CodProdutoUnidade = NPSolucoes.Constante.Campo.CodProdutoUnidade;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string Qtdade = NPSolucoes.Constante.Campo.Qtdade;
        }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// The related objects start as empty instances rather than null, so Get and GetCampos can
        /// read and set their Codigo without a null check; only Codigo is filled until Get runs
        /// with a positive ciclo.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public StockEntradaCentral Entrada = new StockEntradaCentral();
        public ArmazemCentral Armazem = new ArmazemCentral();
        public ProdutoUnidadeCentral ProdutoUnidade = new ProdutoUnidadeCentral();
        public Double Qtdade { get; set; }
        #endregion

        #region "CONSTRUTORES"
        public TransferenciaProdutoCentral() { }

        public TransferenciaProdutoCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        #endregion

        #region "METODOS DE OBJECTO"
        /// <summary>
        /// Returns this instance filled from the row whose Codigo matches, or a new empty instance
        /// (Codigo 0) when Codigo is 0, no row matches, or any exception occurs; callers should use
        /// the returned object rather than assume this one was filled.
        /// </summary>
        public TransferenciaProdutoCentral Get(int ciclo)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new TransferenciaProdutoCentral();
                }

                // The filter is built as text, e.g. Codigo 7 gives the criterion Codigo =7.
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(TransferenciaProdutoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());
                if (Tabela.Rows.Count > 0)
                {
                    this.Descricao = Tabela.Rows[0][TransferenciaProdutoCentral.Campos.Descricao].ToString();
                    this.Documento.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][TransferenciaProdutoCentral.Campos.CodDocumento].ToString());
                    this.Entrada.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][TransferenciaProdutoCentral.Campos.CodEntrada].ToString());
                    this.Armazem.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][TransferenciaProdutoCentral.Campos.CodArmazem].ToString());
                    this.ProdutoUnidade.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][TransferenciaProdutoCentral.Campos.CodProdutoUnidade].ToString());
                    this.Qtdade = NPSolucoes.Conversor.GetDouble(Tabela.Rows[0][TransferenciaProdutoCentral.Campos.Qtdade]);

                    // ciclo only decides whether the linked objects load themselves; it is passed
                    // on unchanged to three of them, while Armazem.Get takes no argument.
                    if (ciclo > 0)
                    {
                        this.Documento.Get(ciclo);
                        this.Entrada.Get(ciclo);
                        this.Armazem.Get();
                        this.ProdutoUnidade.Get(ciclo);
                    }

                }
                else
                {
                    return new TransferenciaProdutoCentral();
                }

                return this;
            }
            catch (Exception ex)
            {
                return new TransferenciaProdutoCentral();
            }
        }
        /// <summary>
        /// A field is listed only when it holds a value: a non-empty Descricao, a linked Codigo
        /// above zero, or a Qtdade above zero, so a zero or negative quantity is never passed. The
        /// conditions and their order must match GetValores exactly, because the two lists are
        /// paired by position.
        /// </summary>
        List<string> GetCampos()
        {
            List<String> Campos = new List<String>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    Campos.Add(TransferenciaProdutoCentral.Campos.Descricao);
                }

                if (this.Documento.Codigo > 0)
                {
                    Campos.Add(TransferenciaProdutoCentral.Campos.CodDocumento);
                }

                if (this.Entrada.Codigo > 0)
                {
                    Campos.Add(TransferenciaProdutoCentral.Campos.CodEntrada);
                }
                if (this.Armazem.Codigo > 0)
                {
                    Campos.Add(TransferenciaProdutoCentral.Campos.CodArmazem);
                }
                if (this.ProdutoUnidade.Codigo > 0)
                {
                    Campos.Add(TransferenciaProdutoCentral.Campos.CodProdutoUnidade);
                }
                if (this.Qtdade > 0)
                {
                    Campos.Add(TransferenciaProdutoCentral.Campos.Qtdade);
                }
            }
            catch (Exception e)
            { }
            return Campos;
        }

        /// <summary>
        /// Example: Descricao "A", Documento.Codigo 5 and Qtdade 2.5, with the other codes 0, give
        /// the values ["A", 5, 2.5], paired with Descricao, CodDocumento and Qtdade from GetCampos.
        /// </summary>
        List<Object> GetValores()
        {
            List<Object> Valores = new List<Object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    Valores.Add(this.Descricao);
                }
                if (this.Documento.Codigo > 0)
                {
                    Valores.Add(this.Documento.Codigo);
                }
                if (this.Entrada.Codigo > 0)
                {
                    Valores.Add(this.Entrada.Codigo);
                }
                if (this.Armazem.Codigo > 0)
                {
                    Valores.Add(this.Armazem.Codigo);
                }
                if (this.ProdutoUnidade.Codigo > 0)
                {
                    Valores.Add(this.ProdutoUnidade.Codigo);
                }
                if (this.Qtdade > 0)
                {
                    Valores.Add(this.Qtdade);
                }
            }
            catch (Exception e)
            { }
            return Valores;
        }
        /// <summary>
        /// A positive Codigo is taken to mean the row already exists, so the call becomes an
        /// update; a zero or negative Codigo inserts a new row. Any exception returns false.
        /// </summary>
        public bool Inserir()
        {
            bool resultado = false;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                resultado = Motor.Conexao.Insert(TransferenciaProdutoCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception e)
            {
                return false;
            }
            return resultado;
        }
        /// <summary>
        /// Updates the row identified by Codigo using only the fields that are set; columns left
        /// out by GetCampos are not passed at all. Any exception returns false.
        /// </summary>
        public bool Actualizar()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Update(TransferenciaProdutoCentral.Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception e)
            {
                return false;
            }
            return resultado;
        }

        #endregion

        #region "METODOS DE CLASSE"
        /// <summary>
        /// busca transferencia
        /// </summary>
        public static DataTable BuscarTransferencia(int CodDocumento)
        {
            // Starts as an empty table with no columns, which is what the caller receives if the
            // query throws.
            DataTable resultado = new DataTable();
            try
            {
                string comando = "select transferenciaproduto.codigo, transferenciaproduto.descricao, transferenciaproduto.qtdade, unidades.abreviatura from transferenciaproduto";
                // The inner joins through produtounidade to unidades supply the unit abbreviation,
                // so a transfer whose product-unit or unit row has no match is left out of the
                // result.
                comando += " join produtounidade on produtounidade.codigo=transferenciaproduto.codprodutounidade join unidades on unidades.codigo=produtounidade.codunidade";
                // The document code is appended as a number, e.g. 12 gives where coddocumento=12.
                comando += " where coddocumento=" + CodDocumento + "";
                resultado = (DataTable)Motor.Conexao.Select(comando);
            }
            catch (Exception)
            { }
            return resultado;
        }
        #endregion
    }
}
