/*
 * Reads and writes notification rows tied to an appointment (CompromissoCentral). Get loads date,
 * time, status and the appointment code by Codigo, Inserir and Actualizar persist through
 * Motor.Conexao, and Eliminar deletes the row with this Codigo. GetCampos and GetValores produce
 * index-aligned column and value lists, skipping default dates, non-positive status and an unset
 * appointment code. The static GetCompromissoNotificacao lists the notifications of one
 * appointment as a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;
using NPSolucoes.Constante;
using NPSolucoes.Sistema;

namespace SyneVo.Sistema
{
    public class CompromissoNotificacaoCentral
    {
        public static string Tabela = Constante.Tabela.CompromissoNotificacao;
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Data = Constante.Campo.Data;
            public static string Hora = Constante.Campo.Hora;
            public static string CodCompromisso = Constante.Campo.CodCompromisso;
            public static string Status = Constante.Campo.status;
        }
        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public DateTime Hora { get; set; }
        public int status { get; set; }
        /// <summary>
        /// Never null. Get fills its Codigo and loads the rest of the appointment only when ciclos
        /// is positive.
        /// </summary>
        public CompromissoCentral Compromisso = new CompromissoCentral();
        public CompromissoNotificacaoCentral()
        {
        }

        public CompromissoNotificacaoCentral(object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        /// <summary>
        /// With ciclos &lt;= 0, Get stops after this row; a positive value is passed unchanged to
        /// Compromisso.Get. Codigo &lt;= 0, no row, or any exception yields a new empty instance
        /// rather than this.
        /// </summary>
        public CompromissoNotificacaoCentral Get(int ciclos)
        {
            try
            {
                if (!(Codigo > 0))
                    return new CompromissoNotificacaoCentral();

                DataTable Des = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " = " + Codigo);
                if (Des.Rows.Count <= 0)
                    return new CompromissoNotificacaoCentral();
                Compromisso.Codigo = Des.Rows[0][Campos.CodCompromisso].GetNumero();
                Data = Des.Rows[0][Campos.Data].GetDateTime();
                Hora = Des.Rows[0][Campos.Hora].GetDateTime();
                status = Des.Rows[0][Campos.Status].GetNumero();
                if (ciclos <= 0)
                    return this;
                Compromisso.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new CompromissoNotificacaoCentral();
            }
        }
        private List<string> GetCampos()
        {
            var Campo = new List<string>();
            try
            {
                // A date or time left at default(DateTime) is treated as unset and omitted, so an
                // update never writes that column with the minimum date.
                if (Data != new DateTime())
                    Campo.Add(Campos.Data);
                if (Hora != new DateTime())
                    Campo.Add(Campos.Hora);
                if (status > 0)
                    Campo.Add(Campos.Status);
                if (Compromisso.Codigo > 0)
                    Campo.Add(Campos.CodCompromisso);

            }
            catch (Exception)
            {
            }
            return Campo;
        }

        /// <summary>
        /// Conditions and order mirror GetCampos so that each value lines up with its column name.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Campo = new List<object>();
            try
            {
                if (Data != new DateTime())
                    Campo.Add(Data);
                if (Hora != new DateTime())
                    Campo.Add(Hora);
                if (status > 0)
                    Campo.Add(status);
                if (Compromisso.Codigo > 0)
                    Campo.Add(Compromisso.Codigo);


            }
            catch (Exception)
            {
            }
            return Campo;
        }
        public bool Inserir()
        {
            bool Existe = false;
            try
            {
                if (Codigo > 0)
                    return Actualizar();

                // New notifications are always written with status 1, overriding whatever the
                // caller set. Because status is then positive, it is included in the column list.
                status = 1;
                string Cd = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                Codigo = Cd.GetNumero();
                if (Codigo > 0)
                    Existe = true;
            }
            catch (Exception)
            {
                return false;
            }
            return Existe;
        }
        public bool Actualizar()
        {
            bool Existe = false;
            try
            {
                Existe = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Existe;
        }
        /// <summary>
        /// Returns only the Codigo, Hora and Data columns. On a failed query the empty DataTable
        /// created above is returned, so callers cannot tell an error from an appointment with no
        /// notifications.
        /// </summary>
        public static DataTable GetCompromissoNotificacao(int CodCompromisso)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string SqlQuery = "select Codigo, Hora, Data from CompromissoNotificacao where CodCompromisso=" + CodCompromisso;
                Tabela = (DataTable)Motor.Conexao.Select(SqlQuery);
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        public bool Eliminar()
        {
            bool Existe = false;
            try
            {
                // The result of Delete is passed through, and any exception becomes false.
                Existe = Motor.Conexao.Delete(Tabela, " Codigo = " + Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Existe;
        }
    }
}
