/*
 * Maps one row of the Cargos table (code, description and base salary) to an object that can load
 * itself by code and write itself back through Motor. Get fills Descricao and SalarioBase from the
 * row whose code equals Codigo. Inserir and Actualizar send only the fields chosen by GetCampos
 * and GetValores. Those two methods keep the same checks in the same order, so each column name
 * lines up with its value. BuscarCargos is a static search that returns the matching rows as a
 * DataTable.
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
    public class CargoCentral
    {
        /// <summary>
        /// Column names for the table, taken from the shared constant set so that queries and row
        /// lookups use the same spelling.
        /// </summary>
        public class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static String SalarioBase = NPSolucoes.Constante.Campo.SalarioBase;
        }

        public static String Tabela = NPSolucoes.Constante.Tabela.Cargos;

        #region Propriedades

        public Int32 Codigo { get; set; }
        public String Descricao { get; set; }
        public Double SalarioBase { get; set; }

        #endregion
        #region Construtores

        public CargoCentral()
        {
        }

        public CargoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion


        #region Buscar
        /// <summary>
        /// Returns this instance filled from the database, or a fresh empty CargoCentral when
        /// Codigo is 0, no row matches or any exception is thrown. Callers should use the returned
        /// object, because on failure this instance keeps its old values.
        /// </summary>
        public CargoCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new CargoCentral();
                // The criterion is built as "<code column> =<Codigo>". Codigo is an Int32, so only
                // digits and a sign reach the text.
                DataTable T = Motor.BuscarTabela_com_Criterio(CargoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (T.Rows.Count <= 0)
                    return new CargoCentral();
                // Only the first row is read if several match.
                Descricao = T.Rows[0][CargoCentral.Campos.Descricao].ToString();
                SalarioBase = Conversor.GetDouble(T.Rows[0][CargoCentral.Campos.SalarioBase]);
                return this;
            }
            catch (Exception)
            {
                return new CargoCentral();
            }
        }

        /// <summary>
        /// Descricao is listed only when it is not null or empty, and SalarioBase only when it is
        /// above zero. A salary of 0 or below is therefore never written, and on update the stored
        /// value stays as it was.
        /// </summary>
        private List<String> GetCampos()
        {
            var result = new List<String>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    result.Add(CargoCentral.Campos.Descricao);
                if (SalarioBase > 0)
                    result.Add(CargoCentral.Campos.SalarioBase);
            }
            catch (Exception) { }
            return result;
        }
        /// <summary>
        /// Mirrors GetCampos check for check. For Descricao "X" and SalarioBase 0 it yields ["X"]
        /// against columns [Descricao].
        /// </summary>
        private List<Object> GetValores()
        {
            var result = new List<Object>();
            try
            {

                if (!String.IsNullOrEmpty(Descricao))
                    result.Add(Descricao);
                if (SalarioBase > 0)
                    result.Add(SalarioBase);
            }
            catch (Exception) { }
            return result;
        }


        #endregion

        #region Actualizar

        /// <summary>
        /// With Codigo above 0 the record is treated as existing and the call becomes an update.
        /// Otherwise a new row is inserted, and Codigo is not set from it because Insert returns
        /// only a bool. Any exception gives false.
        /// </summary>
        public bool Inserir()
        {
            Boolean result = false;
            if (Codigo > 0)
                return Actualizar();

            try
            {
                result = Motor.Conexao.Insert(Tabela,
                    GetCampos(), GetValores()); 
            }
            catch (Exception)
            {
                return false;
            }

            return result;
        }

        public bool Actualizar()
        {

            Boolean result = false;

            try
            {
                // Update uses Codigo to pick the row. Fields left out by GetCampos keep their
                // stored values.
                result = Motor.Conexao.Update(Tabela,
                    GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Searches by partial description. Each single quote is doubled so the text stays inside
        /// the SQL string literal, and the value is wrapped in % wildcards, so "Chefe" gives
        /// "descricao like '%Chefe%'". A null argument concatenates as empty, giving '%%', which
        /// matches any non-null description. On any exception an empty DataTable is returned.
        /// </summary>
        public static DataTable BuscarCargos(string Descricao)
        {
            DataTable Dt = new DataTable();
            try
            {
                string descricaoSegura = Descricao == null ? null : Descricao.Replace("'", "''");
                Dt = Motor.BuscarTabela_com_Criterio(CargoCentral.Tabela, "descricao like '%" + descricaoSegura + "%'");
            }
            catch (Exception)
            {
            }
            return Dt;
        }
    }
}
