/*
 * Maps one row of the product warehouse transfer table to an object and back. Get reads a row by
 * Codigo, copies its values and foreign-key codes into the nested objects, and, when ciclo is
 * positive, asks each nested object to load itself. Inserir and Actualizar write through GetCampos
 * and GetValores, which build matching column and value lists from the fields that are set.
 * BuscarTransferencia is a separate static query that lists one document's transfers with their
 * unit abbreviation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo.Armazem
{
    public class TransferenciaProdutoArmazemCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// The nested objects start non-null, so Get can assign their Codigo directly and GetCampos
        /// can read it without null checks. Until they are loaded, each one carries only a code.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public StockEntradaCentral Entrada = new StockEntradaCentral();
        public ArmazemCentral ArmazemOrigem = new ArmazemCentral();
        public ArmazemCentral ArmazemDestino = new ArmazemCentral();
        public ProdutoUnidadeCentral ProdutoUnidade = new ProdutoUnidadeCentral();
        public double Qtdade { get; set; }

        /// <summary>
        /// Table name used by every read and write here. Inside Get, a local DataTable with the
        /// same name is used, so the static one is always qualified with the class name.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.TransferenciaProdutoArmazem;

        /// <summary>
        /// Column names used both to read DataRow cells in Get and to name the columns in the write
        /// lists.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Campo.Codigo;
            public static string Descricao = Campo.Descricao;
            public static string CodEntrada = Campo.CodEntrada;
            public static string CodArmazemOrigem = Campo.CodArmazemOrigem;
            public static string CodArmazemDestino = Campo.CodArmazemDestino;
            public static string CodProdutoUnidade = Campo.CodProdutoUnidade;
            public static string CodDocumento = Campo.CodDocumento;
            public static string Qtdade = Campo.Qtdade;
        }

        public TransferenciaProdutoArmazemCentral() { }

        public TransferenciaProdutoArmazemCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclo sets how deep the load goes. At 0 or below, only this row's values and the nested
        /// codes are filled. Above 0, each nested object is also loaded, and ciclo is passed to
        /// those whose Get accepts it. A zero Codigo, a missing row or any exception yields a new
        /// empty instance instead of this.
        /// </summary>
        public TransferenciaProdutoArmazemCentral Get(int ciclo)
        { 
            try
            {
                if (this.Codigo == 0) { return new TransferenciaProdutoArmazemCentral(); };
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(TransferenciaProdutoArmazemCentral.Tabela, Campo.Codigo + " =" + this.Codigo.ToString() );
                if (Tabela.Rows.Count <= 0) { return new TransferenciaProdutoArmazemCentral(); };
                this.Descricao = Tabela.Rows[0][TransferenciaProdutoArmazemCentral.Campos.Descricao].ToString();
                this.Documento.Codigo = Conversor.GetNumero(Tabela.Rows[0][TransferenciaProdutoArmazemCentral.Campos.CodDocumento].ToString());
                this.Entrada.Codigo = Conversor.GetNumero(Tabela.Rows[0][TransferenciaProdutoArmazemCentral.Campos.CodEntrada].ToString());
                this.ArmazemOrigem.Codigo = Conversor.GetNumero(Tabela.Rows[0][TransferenciaProdutoArmazemCentral.Campos.CodArmazemOrigem].ToString());
                this.ArmazemDestino.Codigo = Conversor.GetNumero(Tabela.Rows[0][TransferenciaProdutoArmazemCentral.Campos.CodArmazemDestino].ToString());
                this.ProdutoUnidade.Codigo = Conversor.GetNumero(Tabela.Rows[0][TransferenciaProdutoArmazemCentral.Campos.CodProdutoUnidade].ToString());
                // Qtdade passes the raw cell to Conversor.GetDouble, while the code columns are
                // converted with ToString first.
                this.Qtdade = Conversor.GetDouble(Tabela.Rows[0][TransferenciaProdutoArmazemCentral.Campos.Qtdade]);
                if (ciclo <= 0) { return this; }
                Documento.Get(ciclo);
                Entrada.Get(ciclo);
                ArmazemOrigem.Get();
                ArmazemDestino.Get();
                ProdutoUnidade.Get(ciclo);
                return this;
            }
            catch (Exception) { return new TransferenciaProdutoArmazemCentral(); }
        }
        /// <summary>
        /// GetCampos and GetValores must test the same conditions in the same order, so that the
        /// nth column name lines up with the nth value; change both together. Zero codes, an empty
        /// Descricao and a non-positive Qtdade are left out, so a write never sets those columns to
        /// zero or empty.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { Campos.Add(TransferenciaProdutoArmazemCentral.Campos.Descricao); }
                if (Documento.Codigo > 0) { Campos.Add(TransferenciaProdutoArmazemCentral.Campos.CodDocumento); }
                if (Entrada.Codigo > 0) { Campos.Add(TransferenciaProdutoArmazemCentral.Campos.CodEntrada); }
                if (ArmazemOrigem.Codigo > 0) { Campos.Add(TransferenciaProdutoArmazemCentral.Campos.CodArmazemOrigem); }
                if (ArmazemDestino.Codigo > 0) { Campos.Add(TransferenciaProdutoArmazemCentral.Campos.CodArmazemDestino); }
                if (ProdutoUnidade.Codigo > 0) { Campos.Add(TransferenciaProdutoArmazemCentral.Campos.CodProdutoUnidade); }
                if (Qtdade > 0) { Campos.Add(TransferenciaProdutoArmazemCentral.Campos.Qtdade); }
            }
            catch (Exception) { }
            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { Valores.Add(Descricao); }
                if (Documento.Codigo > 0) { Valores.Add(Documento.Codigo); }
                if (Entrada.Codigo > 0) { Valores.Add(Entrada.Codigo); }
                if (ArmazemOrigem.Codigo > 0) { Valores.Add(ArmazemOrigem.Codigo); }
                if (ArmazemDestino.Codigo > 0) { Valores.Add(ArmazemDestino.Codigo); }
                if (ProdutoUnidade.Codigo > 0) { Valores.Add(ProdutoUnidade.Codigo); }
                if (Qtdade > 0) { Valores.Add(Qtdade); }
            }
            catch (Exception) { }
            return Valores;
        }
        /// <summary>
        /// An object with a positive Codigo is updated instead of inserted. Otherwise a row is
        /// inserted with only the set columns, and the new code is not read back into Codigo.
        /// </summary>
        public bool Inserir()
        {
            bool r = false;
            if (Codigo > 0) { return this.Actualizar(); }
            try { r = Motor.Conexao.Insert(TransferenciaProdutoArmazemCentral.Tabela, GetCampos(), GetValores()); }
            catch (Exception) { return false; }
            return r;
        }
        public bool Actualizar()
        {
            bool r = false;
            try { r = Motor.Conexao.Update(TransferenciaProdutoArmazemCentral.Tabela, GetCampos(), GetValores(), this.Codigo); }
            catch (Exception) { return false; }
            return r;
        }

        /// <summary>
        /// Inner joins through produtounidade to unidades, so a transfer without matching unit rows
        /// is not listed. On any exception the empty table created first is returned.
        /// </summary>
        public static DataTable BuscarTransferencia(int CodDocumento)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "select TransferenciaProdutoArmazem.codigo, TransferenciaProdutoArmazem.descricao" +
                    ", TransferenciaProdutoArmazem.qtdade" +
                    ", unidades.abreviatura from TransferenciaProdutoArmazem";
                sql += " join produtounidade on produtounidade.codigo=TransferenciaProdutoArmazem.codprodutounidade"
                    + " join unidades on unidades.codigo=produtounidade.codunidade where coddocumento=" + CodDocumento;
                Tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception) { }

            return Tabela;
        }

    }
}
