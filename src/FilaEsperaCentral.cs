/*
 * Manages waiting-queue entries that point to a patient booking, with an arrival Hora and a queue
 * position Ordem. Get loads one entry and, when asked, its booking. Inserir assigns Ordem from a
 * count of today's entries before inserting new rows and updates existing ones instead.
 * GetFilaEspera returns the joined listing of queued patients with their doctor's name. Database
 * errors are swallowed: lookups return empty objects or tables, and GetNumeroAgendamento falls
 * back to 1.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class FilaEsperaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.FilaEspera;

        /// <summary>
        /// Column names of the queue table, used to read rows in Get and to build insert and update
        /// lists.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodAgendasHorarioPaciente = NPSolucoes.Constante.Campo.CodAgendasHorarioPaciente;
            public static string Hora = NPSolucoes.Constante.Campo.Hora;
            public static string Ordem = NPSolucoes.Constante.Campo.Ordem;
        }

        /// <summary>
        /// Linked booking. Only its Codigo is stored in this table, under
        /// CodAgendasHorarioPaciente.
        /// </summary>
        public AgendasHorarioPacienteCentral Agendamento = new AgendasHorarioPacienteCentral();
        public int Codigo { get; set; }
        public DateTime Hora { get; set; }
        public int Ordem { get; set; }

        public FilaEsperaCentral()
        {

        }

        public FilaEsperaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads the booking code, Hora and Ordem into this instance. If ciclos is above zero, it
        /// also asks the booking to load itself with the same ciclos value. Codigo 0 or below, no
        /// matching row, or an exception returns a new empty instance.
        /// </summary>
        public FilaEsperaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new FilaEsperaCentral();

                DataTable dtbDados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dtbDados.Rows.Count <= 0)
                    return new FilaEsperaCentral();

                Agendamento.Codigo = Conversor.GetNumero(dtbDados.Rows[0][Campos.CodAgendasHorarioPaciente].ToString());
                Hora = Conversor.GetDateTime(dtbDados.Rows[0][Campos.Hora]);
                Ordem = Conversor.GetNumero(dtbDados.Rows[0][Campos.Ordem]);

                // Agendamento.Get's return value is not kept, so only changes that call makes to
                // the existing Agendamento object show here.
                if (ciclos <= 0)
                    return this;
                else
                    Agendamento.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                return new FilaEsperaCentral();
            }
        }

        /// <summary>
        /// Each column is listed only when its value is set: booking code above 0, Hora not
        /// default(DateTime), Ordem above 0. GetValores repeats these tests in the same order. For
        /// example, a zero Ordem drops both the column and its value together.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (Agendamento.Codigo > 0)
                    Campos.Add(FilaEsperaCentral.Campos.CodAgendasHorarioPaciente);

                if (Hora != default(DateTime))
                    Campos.Add(FilaEsperaCentral.Campos.Hora);

                if (Ordem > 0)
                    Campos.Add(FilaEsperaCentral.Campos.Ordem);
            }
            catch (Exception) { }

            return Campos;
        }

        List<Object> GetValores()
        {
            List<Object> Valores = new List<object>();

            try
            {
                if (Agendamento.Codigo > 0)
                    Valores.Add(Agendamento.Codigo);

                if (Hora != default(DateTime))
                    Valores.Add(Hora);

                if (Ordem > 0)
                    Valores.Add(Ordem);
            }
            catch (Exception) { }

            return Valores;
        }

        /// <summary>
        /// Positive Codigo routes to Actualizar, which keeps the stored Ordem. Only new entries get
        /// Ordem recomputed, and this happens before the lists are built so the new value is
        /// included.
        /// </summary>
        public bool Inserir()
        {
            bool Sucesso = false;

            if (Codigo > 0)
                return Actualizar();

            Ordem = GetNumeroAgendamento();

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

        /// <summary>
        /// Counts queue entries whose booking belongs to a schedule with DataInicio equal to
        /// today's date, and returns the count plus one. With 4 entries today the result is 5. If
        /// the query throws, the result stays 1.
        /// </summary>
        public static int GetNumeroAgendamento()
        {
            int Numero = 1;

            try
            {
                string Sql = "select COUNT(*) from FilaEspera join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo=FilaEspera.CodAgendasHorarioPaciente";
                // The current date from Motor.getDataActual is turned into a short date string,
                // then passed through Motor.GetDataMysql before being quoted into the comparison.
                Sql += " join AgendasHorario on AgendasHorario.Codigo=AgendasHorarioPaciente.CodAgendaHorario where AgendasHorario.DataInicio='" + Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()) + "'";
                Numero = Conversor.GetNumero(Motor.Conexao.Select(Sql).Rows[0][0]) + 1;
            }
            catch (Exception)
            { }

            return Numero;
        }

        /// <summary>
        /// Inner joins take each queue entry through its booking, the booking's document, its
        /// schedule, the doctor, the employee and the entity. An entry lacking any of these links
        /// is left out. Only bookings whose CodEstado is 3 are listed.
        /// </summary>
        public static DataTable GetFilaEspera(bool Chegada)
        {
            DataTable dt = new DataTable();

            try
            {
                string Sql = "select FilaEspera.Codigo, FilaEspera.Ordem, Documentos.Nome, AgendasHorarioPaciente.Descricao, AgendasHorario.Data, FilaEspera.Hora, Entidades.Nome as Doutor from FilaEspera";

                Sql += " join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo = FilaEspera.CodAgendasHorarioPaciente join Documentos on Documentos.Codigo = AgendasHorarioPaciente.CodDocumento";
                Sql += " join AgendasHorario on AgendasHorario.Codigo = AgendasHorarioPaciente.CodAgendaHorario join Medico on Medico.Codigo = AgendasHorario.CodMedico";
                Sql += " join Funcionarios on Funcionarios.Codigo = Medico.CodFuncionario join Entidades on Entidades.Codigo = Funcionarios.CodEntidade where AgendasHorarioPaciente.CodEstado = 3";

                // Chegada true sorts by the queue entry's own Codigo; false sorts by booking code.
                if (!Chegada)
                    Sql += " order by FilaEspera.CodAgendasHorarioPaciente";
                else
                    Sql += " order by FilaEspera.codigo";

                // On any exception the empty DataTable created above is returned.
                dt = Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }
    }
}
