/*
 * Maps one row of the product–unit table to an object and back. Get and GetProdutoUnidadePadrao
 * fill the instance from the first matching row and can also load the linked product and unit.
 * Inserir and Actualizar write the instance through the paired field and value lists that
 * GetCampos and GetValores build. Static helpers look up rows by product and unit, check for a
 * second active row, and return joined DataTables for display. Apart from GetPrecoUnidadePadrao,
 * every method catches its errors and falls back to an empty instance, zero, false or an empty
 * DataTable.
 */
using System;
using System.Collections.Generic;
using NPSolucoes;
using System.Data;

namespace SyneVo
{
    public class ProdutoUnidadeCentral
    {

        /// <summary>
        /// Row key. A value of 0 makes Inserir insert instead of update, and makes Get return an
        /// empty instance.
        /// </summary>
        public int Codigo { get; set; } = 0;
        public double Qtdade { get; set; } = 0;
        public double PrecoVenda { get; set; } = 0;
        public double Preco { get; set; } = 0;
        public double ContraMoeda { get; set; } = 0;
        /// <summary>
        /// Inserir sets this to 1 on new rows, and GetByProduto and VerificarUnidade select only
        /// rows with status 1.
        /// </summary>
        public int status { get; set; } = 0;


        public double Custo { get; set; } = 0;
        /// <summary>
        /// Only Produto.Codigo is read or written by this class's persistence. The rest of the
        /// product is filled only when Get runs with ciclos above 0.
        /// </summary>
        public ProdutoCentral Produto = new ProdutoCentral();
        public UnidadeCentral Unidade = new UnidadeCentral();

        /// <summary>
        /// Table name used by every query here except the hand-written SQL in GetByProduto,
        /// GetOutrasUnidades and TemProdiuto, which names ProdutoUnidade directly.
        /// </summary>
        public static string Tabela = Constante.Tabela.ProdutoUnidade;


        /// <summary>
        /// These names are used both to read DataRow values in Get and to build the field list for
        /// insert and update, so changing one affects both.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodProduto = Constante.Campo.CodProduto;
            public static string CodUnidade = Constante.Campo.CodUnidade;
            public static string Qtdade = Constante.Campo.Qtdade;
            public static string PrecoVenda = Constante.Campo.PrecoVenda;
            public static string Preco = Constante.Campo.Preco;
            public static string ContraMoeda = Constante.Campo.ContraMoeda;
            public static string status = Constante.Campo.status;
            public static string Custo = Constante.Campo.Custo;
        }

        public ProdutoUnidadeCentral()
        {
        }
        public ProdutoUnidadeCentral(object Codigo)
        {
            // The argument can be any object, such as a cell value, and Conversor.GetNumero turns
            // it into the int key.
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this, filled from the row whose Codigo matches. When Codigo is 0, no row matches
        /// or anything throws, a new empty instance comes back instead, so callers must use the
        /// return value.
        /// </summary>
        public ProdutoUnidadeCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) return new ProdutoUnidadeCentral();

                // Codigo is not read back from the row, because it is the key of the query.
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(ProdutoUnidadeCentral.Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (Tabela.Rows.Count <= 0) return new ProdutoUnidadeCentral();

                Produto.Codigo = Conversor.GetNumero(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.CodProduto]);
                Unidade.Codigo = Conversor.GetNumero(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.CodUnidade]);
                Qtdade = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.Qtdade]);
                Custo = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.Custo]);
                PrecoVenda = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.PrecoVenda]);
                Preco = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.Preco]);
                ContraMoeda = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.ContraMoeda]);
                status = Conversor.GetNumero(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.status]);

                // With ciclos 0 or less, only the row's own columns are set, and Produto and
                // Unidade keep just their codes.
                if (ciclos <= 0) return this;

                // ciclos goes to the product unchanged, while the unit is loaded with its
                // parameterless Get.
                Produto.Get(ciclos);
                Unidade.Get();

                return this;
            }
            catch (Exception) { return new ProdutoUnidadeCentral(); }
        }
        /// <summary>
        /// The filter takes the CodProduto parameter and fixes CodUnidade to 1.
        /// </summary>
        public ProdutoUnidadeCentral GetProdutoUnidadePadrao(int ciclos, int CodProduto)
        {
            try
            {
                // Same mapping as Get, but the row is chosen by product code instead of
                // this.Codigo, so it works on an instance whose Codigo is 0.
                if (CodProduto == 0) return new ProdutoUnidadeCentral();

                DataTable Tabela = Motor.BuscarTabela_com_Criterio(ProdutoUnidadeCentral.Tabela, Constante.Campo.CodProduto + " =" + CodProduto + " and CodUnidade=1");

                if (Tabela.Rows.Count <= 0) return new ProdutoUnidadeCentral();

                Produto.Codigo = Conversor.GetNumero(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.CodProduto]);
                Unidade.Codigo = Conversor.GetNumero(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.CodUnidade]);
                Qtdade = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.Qtdade]);
                Custo = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.Custo]);
                PrecoVenda = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.PrecoVenda]);
                Preco = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.Preco]);
                ContraMoeda = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.ContraMoeda]);
                status = Conversor.GetNumero(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.status]);

                if (ciclos <= 0) return this;

                Produto.Get(ciclos);
                Unidade.Get();

                return this;
            }
            catch (Exception) { return new ProdutoUnidadeCentral(); }
        }

        /// <summary>
        /// Returns the first column of the first row for the product and unit pair, as an int. It
        /// returns 0 when nothing matches or the query fails.
        /// </summary>
        public static int GetByProdutoUnidade(int CodProduto, int CodUnidade)
        {
            int Codigo = 0;
            try
            {
                string criterio = "codproduto =" + CodProduto + " and codunidade=" + CodUnidade;
                DataTable t = Motor.BuscarTabela_com_Criterio(Tabela, criterio);

                if (t.Rows.Count > 0)
                {
                    Codigo = Conversor.GetNumero(t.Rows[0][0]);
                }
            }
            catch (Exception)
            {

            }
            return Codigo;
        }
        /// <summary>
        /// The unit code is found by the description "UNIDADE" in the units table. The method
        /// returns the Preco column of the matching row, not PrecoVenda, or 0 when there is no row
        /// or an error.
        /// </summary>
        public static double GetByPrecoUnidade(int CodProduto)
        {
            double Codigo = 0;
            try
            {
                string criterio = "codproduto =" + CodProduto + " and codunidade=" + Motor.BuscarCodigoPelaDescricao(UnidadeCentral.Tabela, "UNIDADE").ToString();
                DataTable t = Motor.BuscarTabela_com_Criterio(Tabela, criterio);

                if (t.Rows.Count > 0)
                {
                    Codigo = Conversor.GetDouble(t.Rows[0]["Preco"]);
                }
            }
            catch (Exception)
            {

            }
            return Codigo;
        }
        //verificar a existencia do mesmo produto na mesma unidade noutro registo activo
        public static bool VerificarUnidade(int CodProduto, int CodUnidade, int codProdutoUnidade)
        {
            bool Existe = false;
            try
            {
                string criterio = "codproduto =" + CodProduto + " and codunidade=" + CodUnidade + " and status=1";
                DataTable t = Motor.BuscarTabela_com_Criterio(Tabela, criterio);

                if ((t.Rows.Count > 0) && (Conversor.GetNumero(t.Rows[0][0]) != codProdutoUnidade))
                {
                    Existe = true;
                }
            }
            catch (Exception)
            {

            }
            return Existe;
        }
        //obter o preco da unidade padrao
        public static double GetPrecoUnidadePadrao(int CodProduto)
        {
            // Reads PrecoVenda of unit code 1, whereas GetByPrecoUnidade reads Preco of the unit
            // described as "UNIDADE".
            double PrecoUnidadePadrao = 0;

            try
            {
                // Unlike its neighbours, this method rethrows query errors.
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(ProdutoUnidadeCentral.Tabela, "CodProduto=" + CodProduto + " and CodUnidade=1");

                if (Tabela.Rows.Count > 0)
                {
                    PrecoUnidadePadrao = Conversor.GetDouble(Tabela.Rows[0][ProdutoUnidadeCentral.Campos.PrecoVenda]);
                }
            }
            catch (Exception)
            {

                throw;
            }

            return PrecoUnidadePadrao;
        }


        #region METODOS

        /// <summary>
        /// GetCampos and GetValores must test the same conditions in the same order, because Insert
        /// and Update pair each field with the value at the same position.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                // Codes are written only when above 0, so an update leaves the stored product or
                // unit unchanged when the linked object has no code.
                if (Produto.Codigo > 0) Campos.Add(ProdutoUnidadeCentral.Campos.CodProduto);
                if (Unidade.Codigo > 0) Campos.Add(ProdutoUnidadeCentral.Campos.CodUnidade);
                // The numeric columns use >= 0, so zeros are written and only negative values are
                // left out. Example: Produto 5, Unidade 0, Qtdade 2, status 1 and all other
                // numbers 0 give seven fields (CodProduto, Qtdade, PrecoVenda, Preco, ContraMoeda,
                // status, Custo) with the values 5, 2, 0, 0, 0, 1, 0.
                if (Qtdade >= 0) Campos.Add(ProdutoUnidadeCentral.Campos.Qtdade);
                if (PrecoVenda >= 0) Campos.Add(ProdutoUnidadeCentral.Campos.PrecoVenda);
                if (Preco >= 0) Campos.Add(ProdutoUnidadeCentral.Campos.Preco);
                if (ContraMoeda >= 0) Campos.Add(ProdutoUnidadeCentral.Campos.ContraMoeda);
                if (status >= 0) Campos.Add(ProdutoUnidadeCentral.Campos.status);
                if (Custo >= 0) Campos.Add(ProdutoUnidadeCentral.Campos.Custo);

            }
            catch (Exception)
            { }
            return Campos;
        }
        List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (Produto.Codigo > 0) Valores.Add(Produto.Codigo);
                if (Unidade.Codigo > 0) Valores.Add(Unidade.Codigo);
                if (Qtdade >= 0) Valores.Add(Qtdade);
                if (PrecoVenda >= 0) Valores.Add(PrecoVenda);
                if (Preco >= 0) Valores.Add(Preco);
                if (ContraMoeda >= 0) Valores.Add(ContraMoeda);
                if (status >= 0) Valores.Add(status);
                if (Custo >= 0) Valores.Add(Custo);
            }
            catch (Exception)
            { }
            return Valores;
        }


        public bool Inserir()
        {
            bool insert = false;

            // An object that already has a Codigo goes through Actualizar, so Inserir serves as a
            // save for both new and stored rows.
            if (Codigo > 0) return Actualizar();
            // Set before GetCampos runs, so the new row is stored as active.
            status = 1;
            try
            {
                insert = Motor.Conexao.Insert(Tabela: Tabela, Campos: GetCampos(), Valores: GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return insert;
        }
        public bool Actualizar()
        {
            bool actualizado = false;
            try
            {
                // Writes every field that GetCampos selects to the row keyed by this.Codigo. Any
                // exception becomes false.
                actualizado = Motor.Conexao.Update(Tabela: Tabela, Campos: this.GetCampos(), Valores: this.GetValores(), Codigo: this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return actualizado;
        }

        #endregion

        #region METODOS ESTATICOS

        /// <summary>
        /// Returns the code, unit description, Qtdade, Preco and PrecoVenda of the product's active
        /// units, joining Unidades to get the description. On error it returns an empty DataTable.
        /// </summary>
        public static DataTable GetByProduto(int CodProduto)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string Comando = "select ProdutoUnidade.Codigo, Unidades.Descricao, ProdutoUnidade.Qtdade, ProdutoUnidade.Preco, ProdutoUnidade.PrecoVenda " +
                " from ProdutoUnidade join Unidades on Unidades.Codigo = ProdutoUnidade.CodUnidade where CodProduto=" + CodProduto + " and produtounidade.status=1";
                Tabela = (DataTable)Motor.Conexao.Select(Comando);



            }
            catch (Exception)
            {
            }

            return Tabela;
        }

        /// <summary>
        /// Unlike GetByProduto, this has no status filter: it returns every column of every row of
        /// the product except row CodProdutoUnidade.
        /// </summary>
        public static DataTable GetOutrasUnidades(int CodProdutoUnidade, int CodProduto)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string Comando = "select*from ProdutoUnidade where CodProduto=" + CodProduto + " and Codigo!=" + CodProdutoUnidade;
                Tabela = (DataTable)Motor.Conexao.Select(Comando);
            }
            catch (Exception)
            {
            }

            return Tabela;
        }
        /// <summary>
        /// True when any product–unit row uses unit Codunidade, active or not. Only the row count
        /// is used, not the selected columns.
        /// </summary>
        public static bool TemProdiuto(int Codunidade)
        {
            bool Existe = false;
            try
            {
                string Comando = "select ProdutoUnidade.Codigo, Unidades.Descricao, ProdutoUnidade.Qtdade, ProdutoUnidade.Preco, ProdutoUnidade.PrecoVenda " +
                " from ProdutoUnidade join Unidades on Unidades.Codigo = ProdutoUnidade.CodUnidade where Unidades.Codigo=" + Codunidade;
                if (((DataTable)Motor.Conexao.Select(Comando)).Rows.Count > 0)
                {
                    Existe = true;
                }
            }
            catch (Exception)
            {
            }

            return Existe;
        }

        #endregion




    }


}
