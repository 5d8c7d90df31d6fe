/*
 * Stores a cancellation note against a patient time-slot booking in the local database. Get reads
 * the row by Codigo and, when ciclos is positive, loads the linked booking. Inserir and Actualizar
 * write the set fields through the matching GetCampos and GetValores lists and report success as a
 * bool.
 */
using SyneVo.Entidades;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class AgendasHorarioPacienteCanceladoCentral
    {
        public static string Tabela = Constante.Tabela.AgendasHorarioPacienteCancelado;

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodAgendasHorarioPaciente = Constante.Campo.CodAgendasHorarioPaciente;
            public static string Observacao = Constante.Campo.Observacao;
        }

        public int Codigo { get; set; }

        /// <summary>
        /// The booking being cancelled. Get fills only its Codigo unless ciclos is positive, and
        /// then passes ciclos unchanged to its Get.
        /// </summary>
        public AgendasHorarioPacienteCentral Agendamento = new AgendasHorarioPacienteCentral();

        public string Observacao { get; set; }


        public AgendasHorarioPacienteCanceladoCentral()
        {

        }

        public AgendasHorarioPacienteCanceladoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this filled from the row, or a new empty object when Codigo is not positive, the
        /// row is missing or anything throws. A DBNull Observacao becomes an empty string and is
        /// then left out of a later save.
        /// </summary>
        public AgendasHorarioPacienteCanceladoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                    return new AgendasHorarioPacienteCanceladoCentral();
                else
                {
                    DataTable dados = Motor.BuscarTabela_com_Criterio(AgendasHorarioPacienteCanceladoCentral.Tabela, Constante.Campo.Codigo + " =" + this.Codigo);

                    if (dados.Rows.Count > 0)
                    {
                        this.Agendamento.Codigo = Conversor.GetNumero(dados.Rows[0][AgendasHorarioPacienteCanceladoCentral.Campos.CodAgendasHorarioPaciente].ToString());

                        this.Observacao = dados.Rows[0][AgendasHorarioPacienteCanceladoCentral.Campos.Observacao].ToString();

                        if (ciclos <= 0)
                            return this;

                        this.Agendamento.Get(ciclos);

                        return this;
                    }
                    else
                        return new AgendasHorarioPacienteCanceladoCentral();
                }
            }
            catch
            {
                return new AgendasHorarioPacienteCanceladoCentral();
            }
        }

        /// <summary>
        /// Uses the same checks in the same order as GetValores, so each column pairs with its
        /// value by position. With neither field set, both lists are empty.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Agendamento.Codigo > 0)
                    campos.Add(AgendasHorarioPacienteCanceladoCentral.Campos.CodAgendasHorarioPaciente);

                if (!string.IsNullOrEmpty(this.Observacao))
                    campos.Add(AgendasHorarioPacienteCanceladoCentral.Campos.Observacao);

            }
            catch
            {

            }

            return campos;
        }

        private List<object> GetValores()
        {
            List<Object> valores = new List<object>();
            try
            {
                if (this.Agendamento.Codigo > 0)
                    valores.Add(this.Agendamento.Codigo);

                if (!string.IsNullOrEmpty(this.Observacao))
                    valores.Add(this.Observacao);


            }
            catch
            {

            }
            return valores;
        }

        /// <summary>
        /// A positive Codigo turns this into an update. Insert returns only a bool, so Codigo is
        /// not given the new key, and an exception returns false.
        /// </summary>
        public bool Inserir()
        {
            bool inserir = false;

            if (this.Codigo > 0)
                return this.Actualizar();

            try
            {
                inserir = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch
            {
                return false;
            }

            return inserir;
        }

        /// <summary>
        /// Returns what Update reports, or false if it throws.
        /// </summary>
        public bool Actualizar()
        {
            bool actualizar = false;

            try
            {
                actualizar = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch
            {
                return false;
            }

            return actualizar;
        }
    }
}
