/*
 * Maps a row of the reservation-state table, which holds only a code and a description, to an
 * object. Get loads Descricao by Codigo. Inserir writes a new row, or hands over to Atualizacao
 * when Codigo is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class EstadoReservaCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public static string Tabela = NPSolucoes.Constante.Tabela.EstadoReserva;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public EstadoReservaCentral()
        {

        }

        public EstadoReservaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Codigo must be set first. A zero key, a missing row or a failure each return a new empty
        /// instance rather than this.
        /// </summary>
        public EstadoReservaCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                    return new EstadoReservaCentral();

                DataTable Dt;

                Dt = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (Dt.Rows.Count <= 0)
                    return new EstadoReservaCentral();

                this.Descricao = Dt.Rows[0][EstadoReservaCentral.Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new EstadoReservaCentral();
            }
        }

        /// <summary>
        /// Descricao is the only writable column. When it is null or empty, this list and
        /// GetValores's list are both empty, so the write sends no columns.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    Campos.Add(EstadoReservaCentral.Campos.Descricao);
            }
            catch (Exception ex)
            {
            }
            return Campos;
        }

        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    Valores.Add(this.Descricao);


            }
            catch (Exception ex)
            {
            }
            return Valores;
        }

        public bool Inserir()
        {
            bool insert = false;

            // An existing key turns the insert into an update of that row.
            if (this.Codigo > 0)
                return Atualizacao();
            try
            {
                insert = Motor.Conexao.Insert(EstadoReservaCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception ex)
            {
                return false;
            }

            return insert;
        }

        public bool Atualizacao()
        {
            bool Actualizar = false;
            try
            {
                Actualizar = Motor.Conexao.Update(EstadoReservaCentral.Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception ex)
            {
                return false;
            }

            return Actualizar;
        }

    }
}
