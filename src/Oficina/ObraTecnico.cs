/*
 * Links a technician to a stock-out line and answers queries about those links. An instance
 * carries its own code plus a technician object and a stock-line object, whose codes are the only
 * values that Get reads and that Inserir and Actualizar write. Deletion locates rows by that pair
 * of codes rather than by Codigo. Two static queries join the link table through technician,
 * employee and entity to reach the technician's name: one lists the technicians on a document's
 * stock lines, and the other counts the links for one technician and one stock line. Exceptions
 * are caught and give false, an empty table or a count of 0.
 */
namespace SyneVo.Oficina
{
    using SyneVo.Financeiro;
    using SyneVo.Funcionarios;

    using NPSolucoes;
    using NPSolucoes.Constante;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class ObraTecnico
    {
        public static string Tabela;

        public int Codigo { get; set; }

        /// <summary>
        /// Get fills only the Codigo of this object, so the technician's other data stays unloaded.
        /// </summary>
        public TecnicoCentral Tecnico = new TecnicoCentral();

        public StockSaidaCentral stockSaida = new StockSaidaCentral();

        public ObraTecnico()
        {
        }

        public ObraTecnico(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads the technician and stock line codes; ciclos is ignored.
        /// </summary>
        public ObraTecnico Get(int ciclos)
        {
            try
            {
                // Codigo 0 or below, a missing row and an exception all return a new empty object,
                // so callers should keep the returned reference.
                if (Codigo <= 0)
                {
                    return new ObraTecnico();
                }
                var Query = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " = " + Codigo.ToString());
                if (Query.Rows.Count <= 0)
                    return new ObraTecnico();
                Tecnico.Codigo = Conversor.GetNumero(Query.Rows[0][Campos.CodTecnico]);
                stockSaida.Codigo = Conversor.GetNumero(Query.Rows[0][Campos.CodStockSaida]);

                return this;
            }
            catch (Exception)
            {
                return new ObraTecnico();
            }
        }

        /// <summary>
        /// Stock line comes first, then technician. GetValores follows the same order and
        /// conditions, so each value lands on its own column. A code of 0 or less is left out, so
        /// Actualizar cannot clear a link to zero.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> s = new List<string>();
            try
            {
                if (this.stockSaida.Codigo > 0)
                {
                    s.Add(ObraTecnico.Campos.CodStockSaida);
                }
                if (this.Tecnico.Codigo > 0)
                {
                    s.Add(Campos.CodTecnico);
                }


            }
            catch (Exception)
            {
            }
            return s;
        }

        private List<object> GetValores()
        {
            List<object> s = new List<object>();
            try
            {
                if (this.stockSaida.Codigo > 0)
                {
                    s.Add(stockSaida.Codigo);
                }
                if (this.Tecnico.Codigo > 0)
                {
                    s.Add(Tecnico.Codigo);
                }


            }
            catch (Exception)
            {
            }
            return s;
        }

        /// <summary>
        /// Inserts whatever Codigo holds, because there is no redirect to Actualizar here. Codigo
        /// itself is never sent.
        /// </summary>
        public bool Inserir()
        {
            bool s = false;

            try
            {
                s = Motor.Conexao.Insert(Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return s;
        }

        public bool Actualizar()
        {
            bool s = false;
            try
            {
                s = Motor.Conexao.Update(Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return s;
        }

        /// <summary>
        /// Deletes this technician's link to this stock line.
        /// </summary>
        public bool Eliminar()
        {
            bool s = false;
            try
            {

                // Example: Tecnico.Codigo 4 and stockSaida.Codigo 9 build a criterion that matches
                // every row whose technician column is 4 and whose stock-line column is 9. With
                // either code at 0, the criterion looks for 0 in that column.
                s = Motor.Conexao.Delete(Tabela, string.Format(" {0}={1} and {2}={3}", Campos.CodTecnico, Tecnico.Codigo, Campos.CodStockSaida, stockSaida.Codigo));
            }
            catch (Exception)
            {
                return false;
            }
            return s;
        }

        /// <summary>
        /// Lists the technician code, the technician's name and the stock-line description for each
        /// stock line of one document. The product-unit and product joins add no columns, but as
        /// inner joins they drop lines whose unit or product has no matching row. Returns an empty
        /// table if the query throws.
        /// </summary>
        public static DataTable BuscarTecnico(int documento)
        {
            DataTable dt = new DataTable();
            try
            {
                string Query = "select tecnico.Codigo, Entidades.Nome as Tecnico,stocksaida.Descricao "
                                + " from ObraTecnico "
                                + " join Tecnico on tecnico.Codigo=obratecnico.CodTecnico "
                                + " join Funcionarios on Funcionarios.Codigo=Tecnico.CodFuncionario"
                                + " join Entidades on Entidades.Codigo= Funcionarios.CodEntidade"
                                + " join stocksaida on stocksaida.Codigo=obratecnico.CodStockSaida"
                                + " join produtounidade on produtounidade.Codigo=stocksaida.CodProdutoUnidade"
                                + " join produtos on produtos.Codigo=produtounidade.CodProduto"
                                + " where stocksaida.CodDocumento=" + documento;

                dt = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Returns how many link rows for the given stock line and technician join to an existing
        /// technician, employee and entity. A result above 0 therefore means the pair is already
        /// linked. A failed query leaves the table empty and returns 0.
        /// </summary>
        public static int VerificarTecnico(int codStockSaida, int codTecnico)
        {
            DataTable dt = new DataTable();
            try
            {
                // Placeholders map as follows: 0-3 are the selected technician code and entity
                // name, 4 is the link table, 5-9 the technician join, 10-14 the employee join on
                // the technician's employee code, 15-19 the entity join on the employee's entity
                // code, and 20-25 the two filters. Campos.Codigo also serves as the code column of
                // the other tables, and inserting an argument shifts every later index.
                string Query = string.Format(

                      "select {0}.{1},{2}.{3}  from {4}"
                    +
                    "\r\n\r\n                               inner join {5} on {6}.{7}={8}.{9}"
                    +
                    "\r\n\r\n                               inner join {10} on {11}.{12}={13}.{14}"
                    +
                    "\r\n\r\n                               inner join {15} on {16}.{17}={18}.{19}"
                    +
                    "\r\n                                "
                    +
                    "\r\n                                where {20}.{21}={22} and {23}.{24}={25}",

                        NPSolucoes.Constante.Tabela.Tecnico, Campos.Codigo,

                        NPSolucoes.Constante.Tabela.Entidades, Campo.Nome,

                        Tabela,

                        NPSolucoes.Constante.Tabela.Tecnico,

                        Tabela, Campos.CodTecnico, NPSolucoes.Constante.Tabela.Tecnico, Campos.Codigo,

                        NPSolucoes.Constante.Tabela.Funcionarios, NPSolucoes.Constante.Tabela.Tecnico, Campo.CodFuncionario,

                        NPSolucoes.Constante.Tabela.Funcionarios, Campos.Codigo, NPSolucoes.Constante.Tabela.Entidades,

                        NPSolucoes.Constante.Tabela.Funcionarios, Campo.CodEntidade, NPSolucoes.Constante.Tabela.Entidades,

                        Campos.Codigo,

                        Tabela, Campos.CodStockSaida, codStockSaida,

                        Tabela, Campos.CodTecnico, codTecnico

                );

                dt = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {
            }
            return dt.Rows.Count;
        }


        /// <summary>
        /// Sets the shared table name before any member uses it.
        /// </summary>
        static ObraTecnico()
        {
            ObraTecnico.Tabela = NPSolucoes.Constante.Tabela.ObraTecnico;

        }

        public static class Campos
        {
            public static string Codigo;

            public static string CodStockSaida;

            public static string CodTecnico;

            static Campos()
            {
                ObraTecnico.Campos.Codigo = Campo.Codigo;
                ObraTecnico.Campos.CodStockSaida = Campo.CodStockSaida;
                ObraTecnico.Campos.CodTecnico = Campo.CodTecnico;
            }



        }
    }
}
