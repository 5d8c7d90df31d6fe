/*
 * Represents one row of the table named by Tabela as a code and a description. Get loads the
 * description for Codigo. Inserir writes a new row from the column and value lists produced by
 * GetCampos and GetValores in matching order. All errors are caught and returned as an empty
 * object or false.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class FactorRhCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.FatorRh;

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public FactorRhCentral()
        {

        }

        public FactorRhCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Sets Descricao and returns this for a matching row. Codigo 0, no match, or an exception
        /// return a new blank instance, so use the returned value.
        /// </summary>
        public FactorRhCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new FactorRhCentral();

                // Codigo 2 produces the code column name plus " =2"; only row 0 is read.
                DataTable dtbDados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dtbDados.Rows.Count <= 0)
                    return new FactorRhCentral();

                Descricao = dtbDados.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new FactorRhCentral();
            }
        }

        /// <summary>
        /// Includes Descricao only when non-empty. It must mirror GetValores condition for
        /// condition so the insert pairs each column with its value.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    Campos.Add(FactorRhCentral.Campos.Descricao);
            }
            catch (Exception) { }

            return Campos;
        }

        List<Object> GetValores()
        {
            List<Object> Valores = new List<object>();

            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);
            }
            catch (Exception) { }

            return Valores;
        }

        /// <summary>
        /// Inserts unconditionally, regardless of Codigo. Any failure, thrown or returned, ends as
        /// false.
        /// </summary>
        public bool Inserir()
        {
            bool Sucesso = false;

            try
            {
                Sucesso = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return Sucesso;
        }
    }
}
