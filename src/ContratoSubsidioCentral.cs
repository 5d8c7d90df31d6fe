/*
 * Maps a row of the ContratoSubsidio table, which attaches a subsidy with an amount to an employee
 * contract. Each instance holds a FuncionarioContratoCentral and a SubsidioCentral that Get fills
 * by code. With ciclos above 0, the contract is loaded with the same depth and the subsidy is
 * loaded as well. Inserir returns and stores the new code, Actualizar returns the code on success,
 * and both use parallel column and value lists from GetCampos and GetValores. Two static queries
 * list a contract's subsidies, either all of them or only those with an amount above 0.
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
    public class ContratoSubsidioCentral
    {
        public class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String CodFuncionarioContrato = NPSolucoes.Constante.Campo.CodFuncionarioContrato;
            public static String CodSubsidio = NPSolucoes.Constante.Campo.CodSubSidio;
            /// <summary>
            /// Lower-case name, unlike the other entries; it pairs with the Valor property.
            /// </summary>
            public static String valor = NPSolucoes.Constante.Campo.Valor;
        }

        public static String Tabela = NPSolucoes.Constante.Tabela.ContratoSubsidio;

        #region Propriedades

        public Int32 Codigo { get; set; }
        public FuncionarioContratoCentral FuncionarioContrato = new FuncionarioContratoCentral();
        public SubsidioCentral Subsidio = new SubsidioCentral();
        public Double Valor { get; set; }

        #endregion

        #region Construtores

        public ContratoSubsidioCentral()
        {
        }

        public ContratoSubsidioCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion


        #region Buscar
        /// <summary>
        /// Returns this filled from the row, or a new empty ContratoSubsidioCentral when Codigo is
        /// 0 or no row matches. On an exception it also shows a message box with the exception text
        /// before returning the empty object.
        /// </summary>
        public ContratoSubsidioCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new ContratoSubsidioCentral();
                DataTable T = Motor.BuscarTabela_com_Criterio(ContratoSubsidioCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (T.Rows.Count <= 0)
                    return new ContratoSubsidioCentral();
                FuncionarioContrato.Codigo = Conversor.GetNumero(T.Rows[0][ContratoSubsidioCentral.Campos.CodFuncionarioContrato].ToString());
                Subsidio.Codigo = Conversor.GetNumero(T.Rows[0][ContratoSubsidioCentral.Campos.CodSubsidio]);
                Valor = Conversor.GetDouble(T.Rows[0][ContratoSubsidioCentral.Campos.valor]);
                if (ciclos <= 0)
                    return this;
                // FuncionarioContrato receives ciclos unchanged, while Subsidio.Get takes no depth
                // argument.
                FuncionarioContrato.Get(ciclos);
                Subsidio.Get();
                return this;

            }
            catch (Exception e)
            {
                MessageBox.Show("erro ao carregar funcionario " + e);
                return new ContratoSubsidioCentral();
            }
        }

        /// <summary>
        /// Valor is included when it is 0 or above, while the codes must be above 0. A zero amount
        /// is therefore written, and a new object with no amount set also writes Valor 0.
        /// </summary>
        private List<String> GetCampos()
        {
            var result = new List<String>();
            try
            {
                if (FuncionarioContrato.Codigo > 0)
                    result.Add(ContratoSubsidioCentral.Campos.CodFuncionarioContrato);
                if (Subsidio.Codigo > 0)
                    result.Add(ContratoSubsidioCentral.Campos.CodSubsidio);
                if (Valor >= 0)
                    result.Add(ContratoSubsidioCentral.Campos.valor);
            }
            catch (Exception) { }
            return result;
        }
        /// <summary>
        /// Uses the same checks in the same order as GetCampos. Contract 5, subsidy 2 and Valor 0
        /// give columns [CodFuncionarioContrato, CodSubsidio, valor] with values [5, 2, 0.0].
        /// </summary>
        private List<Object> GetValores()
        {
            var result = new List<Object>();
            try
            {

                if (FuncionarioContrato.Codigo > 0)
                    result.Add(FuncionarioContrato.Codigo);
                if (Subsidio.Codigo > 0)
                    result.Add(Subsidio.Codigo);
                if (Valor >= 0)
                    result.Add(Valor);
            }
            catch (Exception) { }
            return result;
        }

        #endregion

        #region Actualizar

        /// <summary>
        /// An object with a positive Codigo is updated instead. After a successful insert the
        /// returned key is stored in Codigo, so the object then refers to its row. A return of 0
        /// means nothing was inserted or an exception occurred.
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
                // A positive result from Update is turned into Codigo. The method returns 0 when
                // there is no positive result or an exception occurs.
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
        /// Returns the subsidy rows for the given contract code, each with the subsidy description.
        /// The inner join drops rows whose subsidy row is missing. Returns an empty table on
        /// exception.
        /// </summary>
        public static DataTable BuscarSubsidio(int CodFuncionarioContrato)
        {
            DataTable Dt = new DataTable();
            try
            {
                string queryProc = "select ContratoSubsidio.Codigo, Subsidios.Descricao, ContratoSubsidio.Valor from ContratoSubsidio";
                queryProc += " join Subsidios on Subsidios.Codigo=ContratoSubsidio.CodSubsidio where ContratoSubsidio.CodFuncionarioContrato=" + CodFuncionarioContrato;

                Dt = Motor.Conexao.Select(queryProc);
            }
            catch (Exception)
            {
            }
            return Dt;
        }
        /// <summary>
        /// Same as BuscarSubsidio, but keeps only rows with Valor above 0 and omits the amount
        /// column.
        /// </summary>
        public static DataTable BuscarSubsidioPagos(int CodFuncionarioContrato)
        {
            DataTable Dt = new DataTable();
            try
            {
                string queryProc = "select ContratoSubsidio.Codigo, Subsidios.Descricao from ContratoSubsidio";
                queryProc += " join Subsidios on Subsidios.Codigo=ContratoSubsidio.CodSubsidio where ContratoSubsidio.Valor>0 and ContratoSubsidio.CodFuncionarioContrato=" + CodFuncionarioContrato;

                Dt = Motor.Conexao.Select(queryProc);
            }
            catch (Exception)
            {
            }
            return Dt;
        }
    }
}
