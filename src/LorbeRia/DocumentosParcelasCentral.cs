/*
 * Maps rows of the documents-parcels table to objects and back. Get reads one row by Codigo into
 * this instance, and Inserir or Actualizar write the current values through Motor.Conexao. Each
 * row links a DocumentoCentral and a ProdutosNedCentral by their codes, and Get can load both when
 * asked. GetCampos and GetValores build the column list and value list that every write sends, in
 * matching order. Two static queries return joined rows from the parcel, credit-parcel and product
 * tables as DataTables, which are empty on any error.
 */
namespace SyneVo.LorbeRia
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using NPSolucoes;
    using NPSolucoes.Constante;

    public class DocumentosParcelasCentral
    {
        /// <summary>
        /// Table name used by Get, Inserir and Actualizar; the static SQL queries below name their
        /// tables directly instead.
        /// </summary>
        public static string Tabela = Constante.Tabela.DocumentosParcelas;
        public int Codigo { get; set; }
        public double Parcela { get; set; }
        public double Esforco { get; set; }

        /// <summary>
        /// Get fills only the Codigo of these two linked objects unless Ciclos is non-zero; writes
        /// read just their Codigo.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public ProdutosNedCentral ProdutosNed = new ProdutosNedCentral();

        public class Campos
        {
            public Campos()
            {

            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodProduto = Constante.Campo.CodProduto;
            public static string Parcela = Constante.Campo.Parcela;
            public static string Esforco = Constante.Campo.Esforco;
        }

        public DocumentosParcelasCentral()
        {

        }

        public DocumentosParcelasCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Fills this instance from the row whose key equals Codigo and returns it. With no key, no
        /// matching row or any exception it returns a fresh empty instance instead, so callers
        /// should use the returned object rather than assume this one was filled.
        /// </summary>
        public DocumentosParcelasCentral Get(int Ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new DocumentosParcelasCentral();
                }

                // The criterion is built by concatenation, so Codigo 15 gives the key column name
                // followed by " =15"; only the first returned row is read.
                DataTable _Tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (_Tabela.Rows.Count <= 0)
                {
                    return new DocumentosParcelasCentral();
                }

                this.Documento.Codigo = NPSolucoes.Conversor.GetNumero(_Tabela.Rows[0][Campos.CodDocumento]);
                this.ProdutosNed.Codigo = NPSolucoes.Conversor.GetNumero(_Tabela.Rows[0][Campos.CodProduto]);
                this.Parcela = NPSolucoes.Conversor.GetDouble(_Tabela.Rows[0][Campos.Parcela]);
                this.Esforco = NPSolucoes.Conversor.GetDouble(_Tabela.Rows[0][Campos.Esforco]);


                // A non-zero Ciclos also loads the linked document and product, passing the same
                // Ciclos value on to their Get calls.
                if (Ciclos != 0)
                {
                    this.Documento.Get(Ciclos);
                    this.ProdutosNed.Get(Ciclos);
                }

                return this;

            }
            catch (Exception)
            {
                return new DocumentosParcelasCentral();
            }
        }

        /// <summary>
        /// Lists the column names to write and skips every member that is zero or negative. For
        /// example, with Parcela 3, Esforco 0 and both linked codes positive, only CodDocumento,
        /// CodProduto and Parcela appear.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();

            try
            {
                if (Documento.Codigo > 0)
                {
                    Lista.Add(Campos.CodDocumento);
                }

                if (ProdutosNed.Codigo > 0)
                {
                    Lista.Add(Campos.CodProduto);
                }

                if (Parcela > 0)
                {
                    Lista.Add(Campos.Parcela);
                }

                if (Esforco > 0)
                {
                    Lista.Add(Campos.Esforco);
                }

            }
            catch (Exception)
            {

            }

            return Lista;
        }

        /// <summary>
        /// Must test the same conditions in the same order as GetCampos, because the two lists are
        /// paired by position. In the example above it yields the document code, the product code
        /// and 3.
        /// </summary>
        private List<Object> GetValores()
        {
            List<Object> Valores = new List<Object>();

            try
            {
                if (Documento.Codigo > 0)
                {
                    Valores.Add(Documento.Codigo);
                }

                if (ProdutosNed.Codigo > 0)
                {
                    Valores.Add(ProdutosNed.Codigo);
                }

                if (Parcela > 0)
                {
                    Valores.Add(Parcela);
                }

                if (Esforco > 0)
                {
                    Valores.Add(Esforco);
                }

            }
            catch (Exception)
            {

            }
            return Valores;
        }

        /// <summary>
        /// A positive Codigo sends the call to Actualizar. Otherwise a new row is inserted and the
        /// key returned by InsertGetCodigo is stored in Codigo, so a second call on the same
        /// instance updates instead of inserting. Success means that key converted to a positive
        /// number.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;

            if (Codigo > 0)
            {
                return Actualizar();
            }

            try
            {
                Codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                if (Codigo > 0)
                {
                    Resultado = true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return Resultado;
        }

        public bool Actualizar()
        {
            bool Resultado = false;

            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception)
            {
                return false;
            }

            return Resultado;
        }

        /// <summary>
        /// Returns the grouped join for the single parcel row whose key is Codigo. Credit parcels
        /// are matched on their CodDocumento column, which holds a parcel key, as Get in
        /// ParcelasCreditoCentral reads it.
        /// </summary>
        public static DataTable MostraProdutoDocumento(int Codigo)
        {
            DataTable tabela = new DataTable();

            try
            {
                // Codigo is an int, so the formatted text holds only digits. The group by list
                // repeats every selected column, which collapses identical result rows.
                string sql = string.Format(@"select numero, valor, data, valor, total, parcelascredito.Juros as Custo, Parcela as Numerovenda,
                                 Imprevisibilidade as taxa, Processamento as tipo, descricao from documentosparcelas 
                                join parcelascredito on parcelascredito.CodDocumento = documentosparcelas.Codigo
                                join produtosned on produtosned.Codigo = documentosparcelas.CodProduto
                                where documentosparcelas.Codigo = {0}
                                group by numero, valor, data, valor, total, parcelascredito.juros , Parcela,
                                 Imprevisibilidade, Processamento, descricao;
                                ", Codigo);
                tabela = Motor.Conexao.Select(sql);
            }
            catch
            {
            }

            return tabela;
        }

        /// <summary>
        /// Same query as MostraProdutoDocumento, but filtered on the parcel rows' CodDocumento, so
        /// it returns the lines of every parcel that belongs to one document.
        /// </summary>
        public static DataTable MostraProdutoDocumentoPorDoc(int Codigo)
        {
            DataTable tabela = new DataTable();

            try
            {
                string sql = string.Format(@"select numero, valor, data, valor, total, parcelascredito.Juros as Custo, Parcela as Numerovenda,
                                 Imprevisibilidade as taxa, Processamento as tipo, descricao from documentosparcelas 
                                join parcelascredito on parcelascredito.CodDocumento = documentosparcelas.Codigo
                                join produtosned on produtosned.Codigo = documentosparcelas.CodProduto
                                where documentosparcelas.CodDocumento = {0}
                                group by numero, valor, data, valor, total, parcelascredito.juros , Parcela,
                                 Imprevisibilidade, Processamento, descricao;
                                ", Codigo);
                tabela = Motor.Conexao.Select(sql);
            }
            catch
            {
            }

            return tabela;
        }
        
    }
}
