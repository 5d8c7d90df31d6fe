/*
 * Reads and inserts state records through Motor's remote lookup and remote connection, not the
 * local Motor.Conexao. Get fills Descricao for the current Codigo, and Inserir sends the column
 * and value lists built by GetCampos and GetValores. There is no update path, so Inserir always
 * inserts whatever Codigo holds.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    /// <summary>
    /// Remote state record, stored in the table named by Constante.Tabela.Estado on the remote
    /// connection.
    /// </summary>
    public class EstadoRemotoCentral
    {
        #region Propriedades
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        /// <summary>
        /// Static, so it is shared by all instances.
        /// </summary>
        public static string Tabela = Constante.Tabela.Estado;
        #endregion

        #region Construtor
        public EstadoRemotoCentral()
        {

        }

        public EstadoRemotoCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        #endregion

        #region Metodos Privados
        /// <summary>
        /// Returns this only when the row exists. Code 0, no row or an exception give a new empty
        /// object, and this instance is left unchanged.
        /// </summary>
        public EstadoRemotoCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new EstadoRemotoCentral();

                DataTable Resultado = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Resultado.Rows.Count <= 0)
                    return new EstadoRemotoCentral();

                Descricao = Resultado.Rows[0][EstadoRemotoCentral.Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new EstadoRemotoCentral();
            }
        }

        /// <summary>
        /// With an empty Descricao both lists come back empty, so the insert receives no columns.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(EstadoRemotoCentral.Campos.Descricao);
            }
            catch (Exception)
            {

            }

            return Campos;
        }

        /// <summary>
        /// Holds at most one value, Descricao, in the same position as its name in GetCampos.
        /// </summary>
        List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        public bool Inserir()
        {
            bool Retorno = false;

            try
            {
                // Codigo is not among the columns sent, and any exception is turned into false.
                Retorno = Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return Retorno;
        }
        #endregion

        #region SubClasses
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;

            public static string Descricao = Constante.Campo.Descricao;
        }

        #endregion
    }
}
