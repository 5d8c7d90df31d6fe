/*
 * Reads and writes one row of the table named by Tabela as a Codigo/Descricao pair. Get loads
 * Descricao for the current Codigo. Inserir writes a new row from the paired lists built by
 * GetCampos and GetValores. Failures come back as an empty object or false, not as exceptions.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class EscolaridadeCentral
    {
        /// <summary>
        /// Table name from the shared constants; every lookup and insert in this class targets it.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Escolaridade;

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public EscolaridadeCentral()
        {

        }

        public EscolaridadeCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// On a match, sets Descricao on this instance and returns it. A Codigo of 0, no matching
        /// row, or any exception returns a fresh empty instance instead, so callers must use the
        /// returned object. Only 0 skips the query; any other value, negative ones included, is
        /// looked up.
        /// </summary>
        public EscolaridadeCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new EscolaridadeCentral();

                // With Codigo 7 the criterion is the code column name followed by " =7"; only the
                // first row returned is read.
                DataTable dtbDados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dtbDados.Rows.Count <= 0)
                    return new EscolaridadeCentral();

                Descricao = dtbDados.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new EscolaridadeCentral();
            }
        }

        /// <summary>
        /// Descricao is listed only when it is non-empty, so a blank description gives an empty
        /// list. GetValores uses the same test so both lists stay aligned.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    Campos.Add(EscolaridadeCentral.Campos.Descricao);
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
        /// Always inserts a new row, whatever Codigo holds. A false result from the insert or any
        /// exception gives false.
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
