/*
 * Maps one row of the clauses table onto an object: the constructor stores a numeric Codigo, Get
 * fills Descricao and Clausula from the row with that code, and Inserir writes a new row from the
 * text properties. The column list and the value list are built by two private methods that must
 * keep the same order, so each value lines up with its column.
 */
using NPMultiSGBD;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    /// <summary>
    /// Descrição resumida de ClausulaCentral
    /// </summary>
    public class ClausulaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Clausulas;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Clausula = NPSolucoes.Constante.Campo.Clausula;
        }

        #region Atributos
        public int Codigo { get; set; }
        public string Clausula { get; set; }
        public string Descricao { get; set; }
        #endregion

        public ClausulaCentral()
        {
        }

        /// <summary>
        /// Codigo is converted with GetNumero, so Get later queries with whatever integer that
        /// conversion yields.
        /// </summary>
        public ClausulaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// On success Get fills this same instance and returns it. A zero Codigo, no matching row
        /// or any exception returns a fresh empty instance instead, whose Codigo is 0, so callers
        /// can test the returned Codigo to tell a hit from a miss.
        /// </summary>
        public ClausulaCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new ClausulaCentral();
                }
                // The criterion is the code column name, " =" and the integer code, and only the
                // first returned row is read.
                DataTable Resultado = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo+" =" + this.Codigo.ToString());
                if (Resultado.Rows.Count > 0)
                {
                    this.Descricao = Resultado.Rows[0][Campos.Descricao].ToString();
                    this.Clausula = Resultado.Rows[0][Campos.Clausula].ToString();
                    return this;
                }
                else
                {
                    return new ClausulaCentral();
                }

            }
            catch (Exception)
            {
                return new ClausulaCentral();
            }
        }

        /// <summary>
        /// Lists only the columns whose property is non-empty. GetValores applies the same tests in
        /// the same order, so a field added here must be added there at the same position.
        /// </summary>
        private List<string> GetCampos()
        {
            List<String> lista = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    lista.Add(Campos.Descricao);
                }
                if (!string.IsNullOrEmpty(this.Clausula))
                {
                    lista.Add(Campos.Clausula);
                }
                return lista;
            }
            catch (Exception)
            {
            }
            return lista;
        }

        private List<object> GetValores()
        {

            List<object> lista = new List<object>();
            try
            {

                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    lista.Add(this.Descricao);
                }
                if (!string.IsNullOrEmpty(this.Clausula))
                {
                    lista.Add(this.Clausula);
                }
                return lista;
            }
            catch (Exception)
            {
            }
            return lista;
        }

        /// <summary>
        /// Codigo is never sent, so the new row's key comes from the database. An object with both
        /// texts empty passes two empty lists to Insert, and any exception becomes false.
        /// </summary>
        public bool Inserir()
        {
            bool Inserido = false;
            try
            {
                Inserido = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }

            return Inserido;
        }
    }
}
