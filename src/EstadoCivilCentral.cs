/*
 * Reads and inserts rows of the civil-status lookup table, each a code and a description. Get
 * fills Descricao from the row matching Codigo, and Inserir saves Descricao through the matching
 * GetCampos and GetValores lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPSolucoes;
using System.Data;

namespace SyneVo
{
    public class EstadoCivilCentral
    {
        public static string Tabela = Constante.Tabela.EstadoCivil;
        public int Codigo { get; set; }
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }

        public string Descricao { get; set; }

        public EstadoCivilCentral()
        {

        }
        public EstadoCivilCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Code 0 returns an empty instance without a query, but a negative code is still queried.
        /// No matching row or an exception returns a new empty instance, so callers must use the
        /// return value.
        /// </summary>
        public EstadoCivilCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                    return new EstadoCivilCentral();
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo);
                if (Dt.Rows.Count <= 0)
                    return new EstadoCivilCentral();
                this.Descricao = Dt.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new EstadoCivilCentral();
            }
        }

        /// <summary>
        /// Descricao is the only column written; when it is empty, both lists are empty and Insert
        /// receives no columns.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (!String.IsNullOrEmpty(this.Descricao))
                    Campos.Add(EstadoCivilCentral.Campos.Descricao);
            }
            catch (Exception)
            {

            }

            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(this.Descricao))
                    Valores.Add(this.Descricao);
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        /// <summary>
        /// Returns the connection's success flag. The new key is not read back, so Codigo stays as
        /// it was. Exceptions give false.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
    }
}
