/*
 * Maps one row of the agenda time-slot table to an object and back. Get reads the row by Codigo
 * and, on request, loads the linked agenda and doctor. Inserir and Actualizar write through
 * GetCampos and GetValores, which build matching column and value lists from the fields that are
 * set. Two static queries return slot lists from the local connection, either for an agenda and
 * doctor or for slots with no agenda inside a start-date range.
 */
using SyneVo.Entidades;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class AgendaHorarioCentral
    {
        /// <summary>
        /// Table name used by Get, Inserir and Actualizar.
        /// </summary>
        public static string Tabela = Constante.Tabela.AgendasHorario;

        public int Codigo { get; set; }
 
        public AgendaCentral Agenda = new AgendaCentral();

        public MedicoCentral Medico = new MedicoCentral();

        public DateTime Data { get; set; }

        public DateTime DataInicio { get; set; }

        public int status { get; set; }


        /// <summary>
        /// Column names used both to read the DataRow in Get and to build the column list in
        /// GetCampos.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodAgenda = Constante.Campo.CodAgenda;
            public static string CodMedico = Constante.Campo.CodMedico;
            public static string Data = Constante.Campo.Data;
            public static string DataInicio = Constante.Campo.DataInicio;
            public static string status = Constante.Campo.status;
        }
 
        public AgendaHorarioCentral()
        {

        }

        public AgendaHorarioCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
 
        /// <summary>
        /// Fills this object from its row and returns it. A fresh empty object comes back when
        /// Codigo is 0, the row is missing or anything throws, so callers cannot tell a failure
        /// from a missing row. A negative Codigo still runs the query. A ciclo of 0 stops after the
        /// row's own columns; any other value also loads Agenda and passes ciclo unchanged to
        /// Medico.Get.
        /// </summary>
        public AgendaHorarioCentral Get(int ciclo)
        {
            try 
            {
                if (this.Codigo == 0)
                    return new AgendaHorarioCentral();
                else
                {
                    DataTable dados = Motor.BuscarTabela_com_Criterio(AgendaHorarioCentral.Tabela, Constante.Campo.Codigo + " =" + this.Codigo);
                    if (dados.Rows.Count > 0)
                    {
                        this.Agenda.Codigo = Conversor.GetNumero(dados.Rows[0][AgendaHorarioCentral.Campos.CodAgenda].ToString());

                        this.Medico.Codigo = Conversor.GetNumero(dados.Rows[0][AgendaHorarioCentral.Campos.CodMedico].ToString());

                        this.status = Conversor.GetNumero(dados.Rows[0][AgendaHorarioCentral.Campos.status]);
                        this.Data = Conversor.GetDateTime(dados.Rows[0][AgendaHorarioCentral.Campos.Data]);
                        this.DataInicio = Conversor.GetDateTime(dados.Rows[0][AgendaHorarioCentral.Campos.DataInicio]);

                        if (ciclo == 0)
                            return this;

                        this.Agenda.Get();
                        this.Medico.Get(ciclo);

                        return this;
                    }
                    else
                        return new AgendaHorarioCentral();
                }
            }
            catch
            {
                return new AgendaHorarioCentral();
            }
        }

        /// <summary>
        /// Skips a link whose Codigo is not positive and a date still at DateTime.MinValue.
        /// GetValores must keep the same checks in the same order, because item i of one list pairs
        /// with item i of the other. status defaults to 0, so it is written unless it is set
        /// negative.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Agenda.Codigo > 0)
                    campos.Add(AgendaHorarioCentral.Campos.CodAgenda);

                if (this.Medico.Codigo > 0)
                    campos.Add(AgendaHorarioCentral.Campos.CodMedico);

                if (this.Data != DateTime.MinValue)
                    campos.Add(AgendaHorarioCentral.Campos.Data);

                if (this.DataInicio != DateTime.MinValue)
                    campos.Add(AgendaHorarioCentral.Campos.DataInicio);

                if (this.status >= 0)
                    campos.Add(AgendaHorarioCentral.Campos.status);
            }
            catch
            {

            }

            return campos;
        }

        /// <summary>
        /// Mirror of GetCampos with the same conditions in the same order; a change to one must be
        /// made in the other.
        /// </summary>
        private List<object> GetValores()
        {
            List<Object> valores = new List<object>();
            try
            {
                if (this.Agenda.Codigo > 0)
                    valores.Add(this.Agenda.Codigo);

                if (this.Medico.Codigo > 0)
                    valores.Add(this.Medico.Codigo);

                if (this.Data != DateTime.MinValue)
                    valores.Add(this.Data);

                if (this.DataInicio != DateTime.MinValue)
                    valores.Add(this.DataInicio);

                if (this.status >= 0)
                    valores.Add(this.status);
            }
            catch
            {

            }
            return valores;
        }

        /// <summary>
        /// With a positive Codigo this becomes an update. Otherwise status is forced to 0 before
        /// the lists are built, so every new slot is stored with status 0, and the key returned by
        /// the insert is kept in Codigo. If the insert throws, Codigo keeps its earlier value, 0 or
        /// less, and that value is returned.
        /// </summary>
        public int Inserir()
        {
            if (this.Codigo > 0)
                return this.Actualizar();

            this.status = 0;

            try
            {
                this.Codigo= Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch
            {
                return this.Codigo;
            }

            return this.Codigo;
        }

        /// <summary>
        /// Returns Codigo whenever Update does not throw, whatever Update itself reports, and 0 on
        /// an exception.
        /// </summary>
        public int Actualizar()
        {
            try
            {
                Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch
            {
                return 0;
            }
            return this.Codigo;
        }
       
        /// <summary>
        /// Returns Codigo, Data and status for one agenda and doctor, or an empty table if the
        /// query fails.
        /// </summary>
        public static DataTable BuscarAgenda(int CodAgenda, int CodDoutor)
        {
            DataTable dados = new DataTable();
            try
            {
                string SQL = string.Format("select Codigo, Data, status from Agendashorario where codAgenda ={0} and CodMedico = {1}", CodAgenda, CodDoutor);
                dados = (DataTable)Motor.Conexao.Select(SQL);
            }
            catch
            {

            }
            return dados;
        }

        /// <summary>
        /// Returns slots with no agenda (CodAgenda 0 or null) for one doctor whose DataInicio lies
        /// between inicio and termino, with both ends included by BETWEEN. The dates are formatted
        /// by Motor.GetDataMysql, and an empty table is returned on failure.
        /// </summary>
        public static DataTable BuscarAgendaUrgente(int CodDoutor, DateTime inicio, DateTime termino)
        {
            DataTable dados = new DataTable();
            try
            {
                string SQL = string.Format(@"select Codigo, Data, status from Agendashorario 
                                where agendashorario.DataInicio between '{0}' and '{1}' and
                                (codAgenda = 0 or codAgenda is null) and CodMedico = {2}", Motor.GetDataMysql(inicio), Motor.GetDataMysql(termino), CodDoutor);
                dados = (DataTable)Motor.Conexao.Select(SQL);
            }
            catch
            {

            }
            return dados;
        }


    }
}
