/*
 * Holds one row of the table named by Tabela as Codigo and Descricao. Get fills the description
 * from the database for a given code. Inserir adds a row using GetCampos and GetValores, whose
 * entries must line up one to one. Errors are swallowed and reported as an empty object or false.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class EstadoAgendaCentral
    {
        /// <summary>
        /// Target table for every query and insert below, taken from the shared constants.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.EstadoAgenda;

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public EstadoAgendaCentral()
        {

        }

        public EstadoAgendaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills Descricao and returns this when a row with Codigo exists. For Codigo 0, an empty
        /// result, or a thrown exception it returns a new empty instance, leaving this object
        /// untouched.
        /// </summary>
        public EstadoAgendaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new EstadoAgendaCentral();

                // Codigo 3 gives the code column name followed by " =3"; only the first row is
                // read.
                DataTable dtbDados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dtbDados.Rows.Count <= 0)
                    return new EstadoAgendaCentral();

                Descricao = dtbDados.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new EstadoAgendaCentral();
            }
        }

        /// <summary>
        /// A null or empty Descricao yields no columns, and GetValores then yields no values,
        /// keeping both lists the same length.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    Campos.Add(EstadoAgendaCentral.Campos.Descricao);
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
        /// Always inserts, even when Codigo is already set; exceptions return false.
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
