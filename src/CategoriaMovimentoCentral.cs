/*
 * Maps a row of the CategoriaMovimento table, which holds a description plus a link to a
 * TipoMovimentoCentral by its code, and stores, loads and searches such rows through Motor. Get
 * reads the row for Codigo and, depending on the ciclos argument, can follow the link to load the
 * movement type too. Inserir returns the new code and writes it into Codigo, so a later Inserir on
 * the same object turns into an update. GetCampos and GetValores build parallel column and value
 * lists that must stay in step. BuscarCategoria returns a joined listing that includes the type
 * description.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using NPMultiSGBD;
using NPSolucoes;
using NPSolucoes.Constante;


namespace SyneVo
{
    public class CategoriaMovimentoCentral
    {
        public class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String CodTipo = NPSolucoes.Constante.Campo.CodTipo;
            public static String Descricao = NPSolucoes.Constante.Campo.Descricao;
        }
        public static String Tabela = NPSolucoes.Constante.Tabela.CategoriaMovimento;

        #region Propriedades

        public Int32 Codigo { get; set; }
        public String Descricao { get; set; }
        /// <summary>
        /// Created with the object, so Get and GetCampos can read and write Tipo.Codigo directly.
        /// Only the code is filled until Tipo.Get runs.
        /// </summary>
        public TipoMovimentoCentral Tipo = new TipoMovimentoCentral();

        #endregion

        #region Construtores

        public CategoriaMovimentoCentral()
        {
        }

        public CategoriaMovimentoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion
        #region Buscar
        /// <summary>
        /// ciclos controls how far loading goes. At 0 or below only Tipo.Codigo is set; above 0,
        /// Tipo.Get also loads the type's own fields. Returns a fresh empty object when Codigo is
        /// 0, no row matches or anything throws.
        /// </summary>
        public CategoriaMovimentoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new CategoriaMovimentoCentral();
                DataTable T = Motor.BuscarTabela_com_Criterio(CategoriaMovimentoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (T.Rows.Count <= 0)
                    return new CategoriaMovimentoCentral();
                // The column value is turned into text before Conversor.GetNumero reads it.
                Tipo.Codigo = Conversor.GetNumero(T.Rows[0][CategoriaMovimentoCentral.Campos.CodTipo].ToString());
                Descricao = T.Rows[0][CategoriaMovimentoCentral.Campos.Descricao].ToString();
                if (ciclos <= 0)
                    return this;
                Tipo.Get();
                return this;
            }
            catch (Exception)
            {
                return new CategoriaMovimentoCentral();
            }
        }

        /// <summary>
        /// Tipo.Codigo is written only when above 0 and Descricao only when non-empty, so fields
        /// left blank keep their stored values on update.
        /// </summary>
        private List<String> GetCampos()
        {
            var result = new List<String>();
            try
            {
                if (Tipo.Codigo > 0)
                    result.Add(CategoriaMovimentoCentral.Campos.CodTipo);
                if (!String.IsNullOrEmpty(Descricao))
                    result.Add(CategoriaMovimentoCentral.Campos.Descricao);
            }
            catch (Exception) { }
            return result;
        }
        private List<Object> GetValores()
        {
            var result = new List<Object>();
            try
            {
                if (Tipo.Codigo > 0)
                    result.Add(Tipo.Codigo);
                if (!String.IsNullOrEmpty(Descricao))
                    result.Add(Descricao.ToUpper());

            }
            catch (Exception)
            { }
            return result;
        }

        #endregion

        #region Actualizar

        /// <summary>
        /// Records with Codigo above 0 are routed to Actualizar. For new records, the key returned
        /// by InsertGetCodigo is converted to int, stored in Codigo and returned. A return of 0
        /// means failure, including any exception.
        /// </summary>
        public int Inserir()
        {
            int result = 0;

            if (Codigo > 0)
                return Actualizar();

            try
            {
                result = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela,
                    GetCampos(), GetValores()));

                Codigo = result;
            }
            catch (Exception)
            {
                return 0;
            }

            return result;
        }

        public int Actualizar()
        {

            int result = 0;

            try
            {
                // The result of Update goes through Conversor.GetNumero, and any value above 0 is
                // replaced by Codigo. Callers therefore get the record's code on success and 0
                // otherwise.
                result = Conversor.GetNumero(Motor.Conexao.Update(Tabela,
                GetCampos(), GetValores(), Codigo));

                if (result > 0)
                    result = Codigo;
            }
            catch (Exception)
            {
                return 0;
            }

            return result;
        }

        #endregion
        /// <summary>
        /// Lists categories whose description contains the given text, each with its type's
        /// description under the alias Tipo. The inner join on codtipo leaves out categories that
        /// have no matching type row. Single quotes are doubled so the text stays inside the SQL
        /// literal, and an exception yields an empty table.
        /// </summary>
        public static DataTable BuscarCategoria(string Descricao)
        {
            DataTable Dt = new DataTable();
            try
            { string queryProc = "select CategoriaMovimento.codigo, CategoriaMovimento.descricao, tipomovimentos.Descricao as Tipo from CategoriaMovimento";
                string descricaoSegura = Descricao == null ? null : Descricao.Replace("'", "''");
                queryProc +=" join tipomovimentos on tipomovimentos.codigo=CategoriaMovimento.codtipo where CategoriaMovimento.descricao like '%" + descricaoSegura + "%'";
                Dt = Motor.Conexao.Select(queryProc);
            }
            catch (Exception)
            {
            }
            return Dt;
        }
    }
}
