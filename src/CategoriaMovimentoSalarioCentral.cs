/*
 * Maps a row of the CategoriaMovimentoSalario table, which ties a movement category to a salary
 * with an amount. Each instance holds a CategoriaMovimentoCentral and a SalarioCentral whose codes
 * come from the row. Get fills them and, when ciclos is above 0, asks each to load itself with the
 * same ciclos value. Inserir and Actualizar write only fields with positive values, using parallel
 * lists from GetCampos and GetValores, and report the record code or 0. BuscarOutroMovimentos
 * lists the movements of one salary together with their category and type descriptions.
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
    public class CategoriaMovimentoSalarioCentral
    {
        public class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String codCategoriaMovimento = NPSolucoes.Constante.Campo.codCategoriaMovimento;
            public static String codSalario = NPSolucoes.Constante.Campo.codSalario;
            public static String Valor = NPSolucoes.Constante.Campo.Valor;
        }

        public static String Tabela = NPSolucoes.Constante.Tabela.CategoriaMovimentoSalario;

        #region Propriedades

        public Int32 Codigo { get; set; }
        /// <summary>
        /// Created up front so Get can set Categoria.Codigo and Salario.Codigo directly. Until Get
        /// runs with ciclos above 0, only those codes are filled.
        /// </summary>
        public CategoriaMovimentoCentral Categoria = new CategoriaMovimentoCentral();
        public SalarioCentral Salario = new SalarioCentral();
        public Double Valor { get; set; }

        #endregion

        #region Construtores

        public CategoriaMovimentoSalarioCentral()
        {
        }

        public CategoriaMovimentoSalarioCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion
        #region Buscar
        /// <summary>
        /// With ciclos at 0 or below, only the two codes and Valor are read. Above 0, Categoria.Get
        /// and Salario.Get are called with the same ciclos, so each loads one level further;
        /// CategoriaMovimentoCentral.Get then also loads its type. Any exception, a zero Codigo or
        /// a missing row gives a new empty object instead of this.
        /// </summary>
        public CategoriaMovimentoSalarioCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new CategoriaMovimentoSalarioCentral();
                DataTable T = Motor.BuscarTabela_com_Criterio(CategoriaMovimentoSalarioCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (T.Rows.Count <= 0)
                    return new CategoriaMovimentoSalarioCentral();
                Categoria.Codigo = Conversor.GetNumero(T.Rows[0][CategoriaMovimentoSalarioCentral.Campos.codCategoriaMovimento].ToString());
                Salario.Codigo = Conversor.GetNumero(T.Rows[0][CategoriaMovimentoSalarioCentral.Campos.codSalario].ToString());
                // Valor is passed to Conversor.GetDouble straight from the row, not through
                // ToString as the two codes are.
                Valor = Conversor.GetDouble(T.Rows[0][CategoriaMovimentoSalarioCentral.Campos.Valor]);
                if (ciclos <= 0)
                    return this;
                Categoria.Get(ciclos);
                Salario.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new CategoriaMovimentoSalarioCentral();
            }
        }

        /// <summary>
        /// Each column is included only when its value is above 0. A Valor of 0 is not written, so
        /// on update an existing amount cannot be set to zero through this path.
        /// </summary>
        private List<String> GetCampos()
        {
            var result = new List<String>();
            try
            {
                if (Categoria.Codigo > 0)
                    result.Add(CategoriaMovimentoSalarioCentral.Campos.codCategoriaMovimento);
                if (Salario.Codigo > 0)
                    result.Add(CategoriaMovimentoSalarioCentral.Campos.codSalario);
                if (Valor > 0)
                    result.Add(CategoriaMovimentoSalarioCentral.Campos.Valor);
            }
            catch (Exception) { }
            return result;
        }
        /// <summary>
        /// Order must match GetCampos. For category 3, salary 8 and Valor 150.5 the pairs are
        /// (codCategoriaMovimento, 3), (codSalario, 8) and (Valor, 150.5).
        /// </summary>
        private List<Object> GetValores()
        {
            var result = new List<Object>();
            try
            {
                if (Categoria.Codigo > 0)
                    result.Add(Categoria.Codigo);
                if (Salario.Codigo > 0)
                    result.Add(Salario.Codigo);
                if (Valor > 0)
                    result.Add(Valor);
            }
            catch (Exception)
            { }

            return result;
        }

        #endregion

        #region Actualizar

        /// <summary>
        /// Codigo above 0 means the row is treated as existing, and the call becomes Actualizar.
        /// Otherwise the key from InsertGetCodigo is stored in Codigo and returned. A return of 0
        /// signals failure.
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
                // Any positive result from Update is reported as Codigo. Otherwise the method
                // returns 0, including on exception.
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
        /// CodSalario is an int, so it is appended as digits. The inner joins mean a movement whose
        /// category or type row is missing is not listed. Returns an empty table on exception.
        /// </summary>
        public static DataTable BuscarOutroMovimentos(int CodSalario)
        {
            DataTable Dt = new DataTable();
            try
            {
                string queryProc = "select CategoriaMovimentoSalario.codigo, CategoriaMovimento.descricao, tipomovimentos.descricao as Tipo, CategoriaMovimentoSalario.valor from CategoriaMovimentoSalario";
                queryProc += " join CategoriaMovimento on CategoriaMovimento.codigo=CategoriaMovimentoSalario.codCategoriaMovimento join tipomovimentos on tipomovimentos.codigo=CategoriaMovimento.codtipo where CategoriaMovimentoSalario.codsalario="+CodSalario;
                
                Dt = Motor.Conexao.Select(queryProc);
            }
            catch (Exception)
            {
            }
            return Dt;
        }
    }
}
