/*
 * Maps a row of the Contratos table, with the contract type held as a TipoContratoCentral. The row
 * carries a description, the type, a duration, a trial period and two notice periods. Get loads
 * all of these for Codigo and, with ciclos above 0, also loads the type record. Inserir and
 * Actualizar return only success as a bool, so after an insert the object does not know the new
 * contract's code. GetCampos and GetValores build matching column and value lists from the
 * non-empty fields, and BuscarContrato returns every contract joined with its type description.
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
    public class ContratoCentral
    {
        public class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static String CodTipoContrato = NPSolucoes.Constante.Campo.CodTipoContrato;
            public static String Duracao = NPSolucoes.Constante.Campo.Duracao;
            /// <summary>
            /// The property names differ from the column constants: Experiencia maps to
            /// PeriodoExperiencia, AvisoEmpresa to CaducidadeEmpresa and AvisoFuncionaria to
            /// CaducidadeFuncionario.
            /// </summary>
            public static String Experiencia = NPSolucoes.Constante.Campo.PeriodoExperiencia;
            public static String AvisoEmpresa = NPSolucoes.Constante.Campo.CaducidadeEmpresa;
            public static String AvisoFuncionaria = NPSolucoes.Constante.Campo.CaducidadeFuncionario;
        }

        public static String Tabela = NPSolucoes.Constante.Tabela.Contratos;

        #region Propriedades

        public Int32 Codigo { get; set; }
        public String Descricao { get; set; }
        public TipoContratoCentral TipoContrato = new TipoContratoCentral();
        public Int32 Duracao { get; set; }
        public Int32 Experiencia { get; set; }
        public Int32 AvisoEmpresa { get; set; }
        /// <summary>
        /// Its column constant is Campos.AvisoFuncionaria, not AvisoFuncionario, and both names
        /// refer to the same column.
        /// </summary>
        public Int32 AvisoFuncionario { get; set; }

        #endregion

        #region Construtores

        public ContratoCentral()
        {
        }

        public ContratoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion


        #region Buscar
        /// <summary>
        /// Returns this filled from the row, or a new empty ContratoCentral when Codigo is 0, no
        /// row matches or an exception occurs. ciclos only decides whether TipoContrato.Get runs,
        /// since that call takes no depth argument.
        /// </summary>
        public ContratoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new ContratoCentral();
                DataTable T = Motor.BuscarTabela_com_Criterio(ContratoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (T.Rows.Count <= 0)
                    return new ContratoCentral();
                Descricao = T.Rows[0][ContratoCentral.Campos.Descricao].ToString();
                TipoContrato.Codigo = Conversor.GetNumero(T.Rows[0][ContratoCentral.Campos.CodTipoContrato].ToString());
                Duracao = Conversor.GetNumero(T.Rows[0][ContratoCentral.Campos.Duracao].ToString());
                // Unlike Duracao, these three pass the row value to Conversor.GetNumero without
                // calling ToString first.
                Experiencia = Conversor.GetNumero(T.Rows[0][ContratoCentral.Campos.Experiencia]);
                AvisoEmpresa = Conversor.GetNumero(T.Rows[0][ContratoCentral.Campos.AvisoEmpresa]);
                AvisoFuncionario = Conversor.GetNumero(T.Rows[0][ContratoCentral.Campos.AvisoFuncionaria]);
                if (ciclos <= 0)
                    return this;
                TipoContrato.Get();
                return this;

            }
            catch (Exception)
            {
                return new ContratoCentral();
            }
        }

        /// <summary>
        /// A number is written only when above 0 and the description only when non-empty. Zero or
        /// blank values are left out, so on update the row keeps whatever it held for them.
        /// </summary>
        private List<String> GetCampos()
        {
            var result = new List<String>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    result.Add(ContratoCentral.Campos.Descricao);
                if (TipoContrato.Codigo > 0)
                    result.Add(ContratoCentral.Campos.CodTipoContrato);
                if (Duracao > 0)
                    result.Add(ContratoCentral.Campos.Duracao);
                if (Experiencia > 0)
                    result.Add(ContratoCentral.Campos.Experiencia);
                if (AvisoEmpresa > 0)
                    result.Add(ContratoCentral.Campos.AvisoEmpresa);
                if (AvisoFuncionario > 0)
                    result.Add(ContratoCentral.Campos.AvisoFuncionaria);
            }
            catch (Exception) { }
            return result;
        }
        /// <summary>
        /// Must keep the exact order of GetCampos. For example, Descricao "Prazo", type 2, Duracao
        /// 12 and the rest 0 gives columns [Descricao, CodTipoContrato, Duracao] with values
        /// ["Prazo", 2, 12].
        /// </summary>
        private List<Object> GetValores()
        {
            var result = new List<Object>();
            try
            {

                if (!String.IsNullOrEmpty(Descricao))
                    result.Add(Descricao);
                if (TipoContrato.Codigo > 0)
                    result.Add(TipoContrato.Codigo);
                if (Duracao > 0)
                    result.Add(Duracao);
                if (Experiencia > 0)
                    result.Add(Experiencia);
                if (AvisoEmpresa > 0)
                    result.Add(AvisoEmpresa);
                if (AvisoFuncionario > 0)
                    result.Add(AvisoFuncionario);
            }
            catch (Exception) { }
            return result;
        }

        #endregion

        #region Actualizar

        /// <summary>
        /// A contract with Codigo above 0 is updated instead. The insert does not read back a key,
        /// so Codigo stays 0 after success and a second call inserts another row.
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

        /// <summary>
        /// Returns the result of Update for the row with this Codigo, or false on exception.
        /// </summary>
        public bool Actualizar()
        {

            Boolean result = false;

            try
            {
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
        /// Returns every contract with no filter, with tipocontrato.descricao aliased as Tipo. The
        /// inner join leaves out contracts whose type row does not exist. Returns an empty table on
        /// exception.
        /// </summary>
        public static DataTable BuscarContrato()
        {
            DataTable Dt = new DataTable();
            try
            {
                string queryProc = "select contratos.codigo, Contratos.descricao, tipocontrato.descricao as Tipo, Contratos.Duracao, Contratos.Experiencia, Contratos.caducidadeempresa, Contratos.caducidadefuncionario from contratos";
                queryProc += " join tipocontrato on tipocontrato.codigo = Contratos.codtipocontrato";
                
                Dt = Motor.Conexao.Select(queryProc);
            }
            catch (Exception)
            {
            }
            return Dt;
        }
    }
}
