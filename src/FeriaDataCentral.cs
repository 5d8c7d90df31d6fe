/*
 * Stores single dated days of a holiday entitlement: each row links a date and a month to a
 * FeriaCentral through CodFeria. Get reads the row keyed by Codigo and, with a positive ciclos,
 * also loads the linked entitlement. Inserir and Actualizar write only the fields that are set,
 * using the parallel lists from GetCampos and GetValores. GetFeriaData looks up the rows of one
 * entitlement on one date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;

namespace SyneVo
{
    public class FeriaDataCentral
    {
        public static string Tabela = Constante.Tabela.FeriaDatas;

        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodFeria = Constante.Campo.CodFeria;
            public static string Data = Constante.Campo.Data;
            public static string Mes = Constante.Campo.Mes;
        }

        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public int Mes { get; set; }
        /// <summary>
        /// Created eagerly so Get can store the CodFeria key in Feria.Codigo without a null check.
        /// </summary>
        public FeriaCentral Feria = new FeriaCentral();

        public FeriaDataCentral() { }

        public FeriaDataCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Behaves like FeriaCentral.Get: a key of 0, no row or an exception gives a new empty
        /// instance, so check the returned object rather than this one.
        /// </summary>
        public FeriaDataCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new FeriaDataCentral();

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count <= 0)
                    return new FeriaDataCentral();

                Feria.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodFeria].ToString());
                Data = Conversor.GetDate(dt.Rows[0][Campos.Data]);
                Mes = Conversor.GetNumero(dt.Rows[0][Campos.Mes]);

                if (ciclos <= 0)
                    return this;

                Feria.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                return new FeriaDataCentral();
            }
        }

        /// <summary>
        /// Each column is listed only when set, mirroring GetValores. A month of 0, a feria key of
        /// 0 or the default date is left out of both lists, so such a value is never written.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> temp = new List<string>();

            try
            {
                if (Feria.Codigo > 0)
                    temp.Add(Campos.CodFeria);
                if (Data != new DateTime())
                    temp.Add(Campos.Data);
                if (Mes > 0)
                    temp.Add(Campos.Mes);
            }
            catch (Exception)
            {
            }

            return temp;
        }
        private List<object> GetValores()
        {
            List<object> temp = new List<object>();
            try
            {
                if (Feria.Codigo > 0)
                    temp.Add(Feria.Codigo);
                if (Data != new DateTime())
                    temp.Add(Data);
                if (Mes > 0)
                    temp.Add(Mes);
            }
            catch (Exception)
            {
            }

            return temp;
        }

        /// <summary>
        /// Updates when a key exists; otherwise inserts and keeps the generated key in Codigo. Any
        /// exception gives 0 and shows no message.
        /// </summary>
        public int Inserir()
        {
            int result = 0;

            if (Codigo > 0)
                return this.Actualizar();
            try
            {
                result = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = result;
            }
            catch (Exception )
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
                result = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (result > 0)
                    result = Codigo;
            }
            catch (Exception)
            {
                return 0;
            }

            return result;
        }

        public static DataTable GetFeriaData(int codFeria, DateTime data)
        {
            DataTable dt = new DataTable();
            try
            {
                // The date is reduced to its short date text and passed through Motor.GetDataMysql
                // before being quoted into the query, so the time of day plays no part. Gives an
                // empty table on error.
                string sql = $"select*from FeriaDatas where CodFeria={codFeria} and Data ='{Motor.GetDataMysql(data.ToShortDateString())}'";
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {

            }
            return dt;
        }

    }
}
