/*
 * Reads and writes vehicle rows: plate, chassis, year, a photo image, and the codes of the owner
 * entity and the model. Get fills this instance from the row chosen by Codigo and can go on to
 * load the owner through its own Get. Inserir and Actualizar write the set fields through matching
 * column and value lists. The photo column name comes from ProdutoCentral.Campos.Foto on both the
 * read side and the write side. A static search finds an owner's vehicles by plate, brand or model
 * text, and all database methods swallow exceptions into empty results or false.
 */
namespace SyneVo.Oficina
{

    using SyneVo.Financeiro;


    using NPSolucoes;
    using NPSolucoes.Constante;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;

    public class ViaturaCentral
    {
        public static string Tabela;

        public int Codigo { get; set; }

        public string Matricula { get; set; }

        public Image Foto { get; set; }

        public string Chassi { get; set; }

        public int Ano { get; set; }

        /// <summary>
        /// Created with the instance, so its code can be set and read without null checks.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();

        public ModeloCentral Modelo = new ModeloCentral();


        public ViaturaCentral()
        {
        }

        public ViaturaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads the row's columns and the owner and model codes. ciclos at 0 or below stops before
        /// the owner entity is loaded.
        /// </summary>
        public ViaturaCentral Get(int ciclos)
        {
            try
            {
                // A code of 0 or below, a missing row and any exception return a new empty object,
                // so the caller must use the returned reference.
                if (Codigo <= 0)
                {
                    return new ViaturaCentral();
                }

                var Query = Motor.BuscarTabela_com_Criterio(ViaturaCentral.Tabela, Campo.Codigo + " = " + Codigo.ToString());
                if (Query.Rows.Count <= 0)
                    return new ViaturaCentral();

                // Conversor.ImageFromBytes turns the photo bytes into an Image. The column name
                // here must match the one GetCampos writes.
                Foto = NPSolucoes.Conversor.ImageFromBytes(Query.Rows[0][ProdutoCentral.Campos.Foto]);
                Entidade.Codigo = Conversor.GetNumero(Query.Rows[0][ViaturaCentral.Campos.CodEntidade]);
                Ano = Conversor.GetNumero(Query.Rows[0][ViaturaCentral.Campos.Ano]);
                Modelo.Codigo = Conversor.GetNumero(Query.Rows[0][ViaturaCentral.Campos.CodModelo]);
                Matricula = Query.Rows[0][ViaturaCentral.Campos.Matricula].ToString();
                Chassi = Query.Rows[0][ViaturaCentral.Campos.Chassi].ToString();

                if (ciclos <= 0)
                    return this;


                // ciclos is passed on unchanged, so the entity's own Get decides how much more it
                // loads.
                Entidade.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                return new ViaturaCentral();
            }
        }

        /// <summary>
        /// The order is entity, model, year, plate, chassis, photo, each only when set. GetValores
        /// must follow the same order and tests, or values shift onto the wrong columns. The year
        /// test is != 0 rather than &gt; 0, so a negative year is still written.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> s = new List<string>();
            try
            {
                if (this.Entidade.Codigo > 0)
                {
                    s.Add(ViaturaCentral.Campos.CodEntidade);
                }

                if (this.Modelo.Codigo > 0)
                {
                    s.Add(ViaturaCentral.Campos.CodModelo);
                }

                if (this.Ano != 0)
                {
                    s.Add(ViaturaCentral.Campos.Ano);
                }

                if (!string.IsNullOrEmpty(this.Matricula))
                {
                    s.Add(ViaturaCentral.Campos.Matricula);
                }

                if (!string.IsNullOrEmpty(this.Chassi))
                {
                    s.Add(ViaturaCentral.Campos.Chassi);
                }


                // Written only when an image is present, so an update never removes a stored
                // photo.
                if (this.Foto != null)
                {
                    s.Add(ProdutoCentral.Campos.Foto);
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
                if (this.Entidade.Codigo > 0)
                {
                    s.Add(this.Entidade.Codigo);
                }

                if (this.Modelo.Codigo > 0)
                {
                    s.Add(Modelo.Codigo);
                }

                if (Ano != 0)
                {
                    s.Add(Ano);
                }

                if (!string.IsNullOrEmpty(Matricula))
                {
                    s.Add(this.Matricula);
                }

                if (!string.IsNullOrEmpty(Chassi))
                {
                    s.Add(this.Chassi);
                }

                if (this.Foto != null)
                {
                    s.Add(this.Foto);
                }
            }
            catch (Exception)
            {
            }
            return s;
        }

        /// <summary>
        /// Inserts whatever Codigo holds and reports success only as a bool, without the new code.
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
        /// Lists one owner's vehicles whose plate, brand description or model description contains
        /// the term. Single quotes in the term are doubled before it enters the LIKE patterns, so
        /// it's becomes it''s. A null term becomes empty, and the patterns reduce to '%%'. Returns
        /// an empty table if the query throws.
        /// </summary>
        public static DataTable BuscarEntidade(int cod, string Descricao)
        {
            DataTable dt = new DataTable();
            try
            {
                Descricao = (Descricao ?? string.Empty).Replace("'", "''");
                string Query = "select viaturas.Codigo, Matricula, modelos.Descricao as modelo, marcas.Descricao as marca " +
                                " from viaturas " +
                                 " join modelos on modelos.Codigo= CodModelo" +
                                 " join marcas on marcas.Codigo= modelos.CodMarca" +
                                 " where CodEntidade = " + cod + " and " +
                                 " (Matricula like '%" + Descricao + "%' " +
                                 " or marcas.Descricao like '%" + Descricao + "%'" +
                                 " or modelos.Descricao like '%" + Descricao + "%')";

                dt = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {
            }
            return dt;
        }


        /// <summary>
        /// Sets the shared table name before first use.
        /// </summary>
        static ViaturaCentral()
        {
            ViaturaCentral.Tabela = NPSolucoes.Constante.Tabela.Viaturas;
        }

        /// <summary>
        /// Holds no code column, because Get filters on Campo.Codigo directly.
        /// </summary>
        public static class Campos
        {
            public static string CodEntidade;

            public static string CodModelo;

            public static string Ano;

            public static string Matricula;

            public static string Chassi;

            public static string Foto;

            static Campos()
            {
                Campos.CodEntidade = Campo.CodEntidade;
                Campos.CodModelo = Campo.CodModelo;
                Campos.Ano = Campo.Ano;
                Campos.Matricula = Campo.Matricula;
                Campos.Chassi = Campo.Chassi;
                Campos.Foto = Campo.Foto;
            }
        }
    }
}
