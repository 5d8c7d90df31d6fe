/*
 * Reads and inserts reference records with a status value through Motor's remote lookup and remote
 * connection. Get fills Descricao and Status for the current Codigo. Inserir forces Status to 1
 * before GetCampos and GetValores build the column and value lists. There is no update path, so
 * every Inserir call adds a row.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class ReferenciaCentral
    {
        #region Propriedades
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public int Status { get; set; }

        public static string Tabela = Constante.Tabela.Referencias;
        #endregion

        #region Construtor
        public ReferenciaCentral()
        {

        }

        public ReferenciaCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        #endregion

        #region Metodos Privados
        /// <summary>
        /// Returns this on success. Code 0, no row or an exception give a new empty object whose
        /// Status is 0.
        /// </summary>
        public ReferenciaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new ReferenciaCentral();

                DataTable Resultado = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Resultado.Rows.Count <= 0)
                    return new ReferenciaCentral();

                Descricao = Resultado.Rows[0][ReferenciaCentral.Campos.Descricao].ToString();
                Status = Resultado.Rows[0][ReferenciaCentral.Campos.status].GetNumero();

                return this;
            }
            catch (Exception)
            {
                return new ReferenciaCentral();
            }
        }

        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(ReferenciaCentral.Campos.Descricao);

                // Status is sent whenever it is zero or more, so the default 0 is written too;
                // only a negative value is left out. GetValores applies the same test to keep
                // positions aligned.
                if (Status >= 0)
                    Campos.Add(ReferenciaCentral.Campos.status);
            }
            catch (Exception)
            {

            }

            return Campos;
        }

        List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);

                if (Status >= 0)
                    Valores.Add(Status);
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        public bool Inserir()
        {
            bool Retorno = false;
            // Set before the lists are built, so each insert writes status 1 whatever the caller
            // assigned. The instance keeps 1 afterwards even if the insert fails.
            Status = 1;
            try
            {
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

            public static string status = Constante.Campo.status;

        }

        #endregion
    }
}
