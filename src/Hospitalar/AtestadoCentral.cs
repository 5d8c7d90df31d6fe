/*
 * Maps one row of the medical certificate table to an object and back. Get loads a row by Codigo
 * and fills CID, the two dates and the key of the linked consultation, and it can go on to load
 * that consultation. Inserir and Actualizar write the object back through GetCampos and
 * GetValores. Those two methods run the same checks in the same order, so the nth column name
 * pairs with the nth value, and they must always be changed together. The static BuscarAtestado
 * overloads return DataTables for listing, either all rows or the rows of one consultation.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using SyneVo;

namespace SyneVo.Hospitalar
{
    public class AtestadoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Atestado;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CID = NPSolucoes.Constante.Campo.CID;
            public static string DataInicio = NPSolucoes.Constante.Campo.DataInicio;
            public static string DataTermino = NPSolucoes.Constante.Campo.DataTermino;
            public static string CodConsulta = NPSolucoes.Constante.Campo.CodConsulta;
        }


        public int Codigo { get; set; }
        public string CID { get; set; }
        public DateTime DataInicio;
        public DateTime DataTermino;
        /// <summary>
        /// Created up front so that Get can assign consulta.Codigo and GetCampos can read it
        /// without a null check; after a plain Get it holds only the foreign key.
        /// </summary>
        public ConsultaCentral consulta = new ConsultaCentral();

        /// <summary>
        /// Conversor.GetNumero lets callers pass any object, such as a grid cell value, as the key.
        /// </summary>
        public AtestadoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        public AtestadoCentral()
        {
        }

        /// <summary>
        /// A ciclo of 0 loads only this row; any other value, negative included, also calls
        /// consulta.Get with the same ciclo. A missing key, a missing row or any exception returns
        /// a new empty instance whose Codigo is 0, so callers detect failure by checking Codigo on
        /// the returned object, not on this.
        /// </summary>
        public AtestadoCentral Get(int ciclo)
        {
            try
            {
                if (Codigo == 0) { return new AtestadoCentral(); };

                // The clause is the key column name, then " =", then the integer, for example
                // Codigo 5 gives "<column> =5".
                var Where = NPSolucoes.Constante.Campo.Codigo + " =" + Codigo;
                var oDt = Motor.BuscarTabela_com_Criterio(Tabela, Where);
                if (oDt.Rows.Count <= 0) { return new AtestadoCentral(); };

                // Only the first row is read; the filter is on the key.
                CID = Conversor.GetString(oDt.Rows[0][Campos.CID].ToString());
                DataInicio = Conversor.GetDateTime(oDt.Rows[0][Campos.DataInicio].ToString());
                DataTermino = Conversor.GetDateTime(oDt.Rows[0][Campos.DataTermino].ToString());
                consulta.Codigo = Conversor.GetNumero(oDt.Rows[0][Campos.CodConsulta].ToString());

                if (ciclo == 0) { return this; }

                consulta.Get(ciclo);
                return this;
            }

            catch (Exception)
            {
                return new AtestadoCentral();
            }
        }
        /// <summary>
        /// A field is listed only when it differs from its default: non-empty CID, dates other than
        /// new DateTime() (DateTime.MinValue), and a consultation key above 0. An update therefore
        /// never writes a blank or default value; leaving a field empty just omits its column.
        /// </summary>
        private List<string> GetCampos()
        {
            var oCampos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(CID))
                {
                    oCampos.Add(Campos.CID);
                }
                if (DataInicio != new DateTime())
                {
                    oCampos.Add(Campos.DataInicio);
                }
                if (DataTermino != new DateTime())
                {
                    oCampos.Add(Campos.DataTermino);
                }
                if (consulta.Codigo > 0)
                {
                    oCampos.Add(Campos.CodConsulta);
                }
            }
            catch (Exception)
            {
            }
            return oCampos;
        }

        /// <summary>
        /// Must mirror GetCampos condition for condition and in the same order, or values land in
        /// the wrong columns.
        /// </summary>
        private List<object> GetValores()
        {
            var oValores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(CID))
                {
                    oValores.Add(CID);
                }
                if (DataInicio != new DateTime())
                {
                    oValores.Add(DataInicio);
                }
                if (DataTermino != new DateTime())
                {
                    oValores.Add(DataTermino);
                }
                if (consulta.Codigo > 0)
                {
                    oValores.Add(consulta.Codigo);
                }
            }
            catch (Exception)
            {
            }
            return oValores;
        }

        /// <summary>
        /// When Codigo is 0, inserts the row and returns the new key. When Codigo is above 0, it
        /// hands off to Actualizar, which returns 1 or 0 instead of a key: with Codigo 7, a
        /// successful call returns 1, not 7. Any exception returns 0.
        /// </summary>
        public int Inserir()
        {
            int Resultado = 0;
            if (Codigo > 0) { return Actualizar(); }
            try
            {
                var oCampos = GetCampos();
                var oValores = GetValores();

                Resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, oCampos, oValores));
                // Storing the new key makes a later Inserir call on the same object take the
                // update path.
                Codigo = Resultado;
            }
            catch (Exception)
            {
                return 0;
            }
            return Resultado;
        }

        /// <summary>
        /// Updates the row keyed by Codigo and returns 1 when Motor.Conexao.Update reports true. It
        /// returns 0 on false or on an exception.
        /// </summary>
        public int Actualizar()
        {
            var Resultado = 0;
            try
            {
                var oCampos = GetCampos();
                var oValores = GetValores();
                var Update= Motor.Conexao.Update(Tabela, oCampos, oValores, Codigo);
                if (Update)
                {
                    Resultado = 1;
                }
              
            }
            catch (Exception)
            {
                return 0;
            }
            return Resultado;
        }

        /// <summary>
        /// Every row, unfiltered; query errors are swallowed and an empty DataTable is returned.
        /// </summary>
        public static System.Data.DataTable BuscarAtestado()
        {
            System.Data.DataTable oDT = new System.Data.DataTable();
            try
            {
                var oSql = @"select Codigo, CID, DataInicio, DataTermino from Atestado";
                oDT = (System.Data.DataTable)Motor.Conexao.Select(oSql);
            }
            catch
            {
            }

            return oDT;
        }
        /// <summary>
        /// Despite its name, the parameter is matched against CodConsulta, and CID is returned
        /// under the alias Descricao.
        /// </summary>
        public static System.Data.DataTable BuscarAtestado(int Codigo)
        {
            System.Data.DataTable oDT = new System.Data.DataTable();
            try
            {
                var oSql = string.Format(@"select Codigo, CID as Descricao, DataInicio, DataTermino from Atestado where CodConsulta={0};", Codigo);
                oDT = (System.Data.DataTable)Motor.Conexao.Select(oSql);
            }
            catch
            {
            }

            return oDT;
        }
    }
}
