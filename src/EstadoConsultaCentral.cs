/*
 * Maps one row of the table named by Tabela to Codigo and Descricao. Get reads the description for
 * a known code. Inserir saves the object, sending existing codes to Actualizar and inserting
 * otherwise. Both write paths use the column list from GetCampos and the matching value list from
 * GetValores. Exceptions are caught and turned into an empty object or false.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class EstadoConsultaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.EstadoConsulta;

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public EstadoConsultaCentral()
        {

        }

        public EstadoConsultaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this with Descricao filled when Codigo matches a row. Codigo 0, no row, or an
        /// exception produce a separate empty instance, so the caller's reference only changes
        /// meaning through the return value.
        /// </summary>
        public EstadoConsultaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new EstadoConsultaCentral();

                // With Codigo 4 the filter is the code column name followed by " =4"; the first
                // row wins if several match.
                DataTable dtbDados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dtbDados.Rows.Count <= 0)
                    return new EstadoConsultaCentral();

                Descricao = dtbDados.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new EstadoConsultaCentral();
            }
        }

        /// <summary>
        /// Descricao is added only if non-empty; GetValores applies the same rule in the same
        /// position so index i in each list refers to the same column.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    Campos.Add(EstadoConsultaCentral.Campos.Descricao);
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
        /// Codigo above zero is treated as an existing row and routed to Actualizar. Zero or
        /// negative codes insert a new row.
        /// </summary>
        public bool Inserir()
        {
            bool Sucesso = false;

            if (Codigo > 0)
                return Actualizar();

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

        /// <summary>
        /// Updates the row whose key equals Codigo with the listed columns. If Descricao is blank,
        /// the lists passed are empty. Any exception returns false.
        /// </summary>
        public bool Actualizar()
        {
            bool Sucesso = false;

            try
            {
                Sucesso = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return Sucesso;
        }
    }
}
