/*
 * Maps one row of the consulta table to an object and back, and offers static queries that list
 * consultas filtered by state, doctor, patient or document. Get loads a row by Codigo into the
 * instance's fields and, when ciclo is nonzero, asks the linked state, type, schedule and document
 * objects to load themselves. Inserir and Actualizar send a column list from GetCampos and a value
 * list from GetValores. The two lists must keep the same order and conditions because the engine
 * pairs them by position. The static methods build SQL joins over schedule, document, doctor and
 * entity tables and return the resulting DataTable, or an empty one when the query throws.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using NPSolucoesSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SyneVo.Hospitalar
{
    #region Columns


    /// <summary>
    /// Holds one consulta. Related records are kept as nested objects whose Codigo holds the
    /// foreign key; their other fields are filled only when Get runs with a nonzero ciclo.
    /// </summary>
    public class ConsultaCentral
    {
        public int Codigo { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataTermino { get; set; }
        public string Observacao { get; set; }
        public string Pontuario { get; set; }

        /// <summary>
        /// The four linked objects are created up front, so Get, GetCampos and GetValores can read
        /// and set their Codigo directly. A code of 0 means no link.
        /// </summary>
        public EstadoConsultaCentral Estado = new EstadoConsultaCentral();
        public AgendasHorarioPacienteCentral AgendaHorario = new AgendasHorarioPacienteCentral();
        public DocumentoCentral Documento = new DocumentoCentral();
        public TipoConsultaCentral TipoConsulta = new TipoConsultaCentral();
        /// <summary>
        /// Column names used both to read DataTable rows in Get and as the column list in
        /// GetCampos. CodEntidade has no property of its own; its value is taken from the linked
        /// document.
        /// </summary>
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Codestado = Constante.Campo.CodEstado;
            public static string CodAgendasHorarioPaciente = Constante.Campo.CodAgendasHorarioPaciente;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string CodTipoConsulta = Constante.Campo.CodTipoConsulta;
            public static string Observacao = Constante.Campo.Observacao;
            public static string Pontuario = Constante.Campo.Pontuario;
            public static string DataInicio = Constante.Campo.DataInicio;
            public static string DataTermino = Constante.Campo.DataTermino;
        }
        #endregion

        #region Metodos

        public ConsultaCentral()
        {

        }
        /// <summary>
        /// Only sets the key; call Get to fill the remaining fields.
        /// </summary>
        public ConsultaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this instance filled from the row whose Codigo matches. It returns a new empty
        /// instance instead when Codigo is 0, no row is found, or any step throws, so callers
        /// should use the return value rather than the object they called Get on. With ciclo 0 the
        /// linked objects receive only their codes.
        /// </summary>
        public ConsultaCentral Get(int ciclo)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new ConsultaCentral();
                }
                // For every provider except MySQL this generic lookup is the final result; on
                // MySQL it is replaced just below.
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " = " + Codigo);
                // On MySQL the row is fetched again with an explicit column list, so that a zero
                // DataTermino ('0000-00-00 00:00:00.00') arrives as null. If that query throws,
                // the message is shown and the generic table is kept.
                if (Definicoes.SGBD == SGBD.MySQL)
                {

                    try
                    {
                        string query = @"SELECT Codigo, CodDocumento, CodAgendasHorarioPaciente, 
                        Observacao, DataInicio, CodEstado, Pontuario, CodTipoConsulta,
                                    if(DataTermino = '0000-00-00 00:00:00.00', null, DataTermino) as DataTermino   FROM Consulta WHERE Codigo = " + Codigo + ";";
                        tabela = Motor.Conexao.Select(query);
                    }
                    catch (Exception ex)
                    {

                        MessageBox.Show(ex.Message);
                    }

                }
                // Only the first row is read from here on.
                if (tabela.Rows.Count <= 0)
                {
                    return new ConsultaCentral();
                }
                Documento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodDocumento]);
                Estado.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.Codestado]);
                AgendaHorario.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodAgendasHorarioPaciente]);
                TipoConsulta.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodTipoConsulta]);
                Observacao = tabela.Rows[0][Campos.Observacao].ToString();
                Pontuario = tabela.Rows[0][Campos.Pontuario].ToString();
                DataInicio = Conversor.GetDateTime(tabela.Rows[0][Campos.DataInicio]);
                DataTermino = Conversor.GetDateTime(tabela.Rows[0][Campos.DataTermino]);
                // Stopping here avoids loading the linked objects when only the keys are needed.
                if (ciclo == 0)
                {
                    return this;
                }
                // Estado and TipoConsulta are loaded without a ciclo argument. AgendaHorario and
                // Documento get the same ciclo this call received.
                Estado.Get();
                TipoConsulta.Get();
                AgendaHorario.Get(ciclo);
                Documento.Get(ciclo);
                return this;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return new ConsultaCentral();
            }
        }
        /// <summary>
        /// Lists the columns to write and skips every unset value: codes of 0 or less,
        /// DateTime.MinValue dates, and null or empty strings. Because of this, an update built
        /// from the list leaves those columns untouched in the database rather than clearing them.
        /// Any change here must be mirrored in GetValores.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (Estado.Codigo > 0)
                {
                    lista.Add(Campos.Codestado);
                }
                if (AgendaHorario.Codigo > 0)
                {
                    lista.Add(Campos.CodAgendasHorarioPaciente);
                }
                // A linked document contributes two columns: its own code and the entity code,
                // which GetValores reads from the document.
                if (Documento.Codigo > 0)
                {
                    lista.Add(Campos.CodDocumento);
                    lista.Add(Campos.CodEntidade);
                }
                if (TipoConsulta.Codigo > 0)
                {
                    lista.Add(Campos.CodTipoConsulta);
                }
                if (DataInicio != DateTime.MinValue)
                {
                    lista.Add(Campos.DataInicio);
                }
                if (DataTermino != DateTime.MinValue)
                {
                    lista.Add(Campos.DataTermino);
                }
                if (!string.IsNullOrEmpty(Observacao))
                {
                    lista.Add(Campos.Observacao);
                }
                if (!string.IsNullOrEmpty(Pontuario))
                {
                    lista.Add(Campos.Pontuario);
                }

            }
            catch (Exception)
            {
            }
            return lista;
        }
        /// <summary>
        /// Builds the values in exactly the order and under exactly the conditions of GetCampos.
        /// Example: with Estado.Codigo 2, Documento.Codigo 7, Observacao "x" and everything else
        /// unset, the columns are CodEstado, CodDocumento, CodEntidade, Observacao. The matching
        /// values are 2, 7, the entity of document 7, and "x".
        /// </summary>
        List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {
                if (Estado.Codigo > 0)
                {
                    lista.Add(Estado.Codigo);
                }
                if (AgendaHorario.Codigo > 0)
                {
                    lista.Add(AgendaHorario.Codigo);
                }
                if (Documento.Codigo > 0)
                {
                    lista.Add(Documento.Codigo);
                    // The patient is the document's entity, read from its row.
                    lista.Add(new DocumentoCentral(Documento.Codigo).Get(0).Entidade.Codigo);
                }
                if (TipoConsulta.Codigo > 0)
                {
                    lista.Add(TipoConsulta.Codigo);
                }
                if (DataInicio != DateTime.MinValue)
                {
                    lista.Add(DataInicio);
                }
                if (DataTermino != DateTime.MinValue)
                {
                    lista.Add(DataTermino);
                }
                if (!string.IsNullOrEmpty(Observacao))
                {
                    lista.Add(Observacao);
                }
                if (!string.IsNullOrEmpty(Pontuario))
                {
                    lista.Add(Pontuario);
                }
            }
            catch (Exception)
            {
            }
            return lista;
        }
        /// <summary>
        /// Works as a save. A positive Codigo means the row already exists, so the call goes to
        /// Actualizar. Otherwise it inserts the set columns, stores the returned key in Codigo, and
        /// reports true only when that key is nonzero. An exception gives false.
        /// </summary>
        public bool Inserir()
        {
            bool inserido = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                Codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                if (Codigo != 0)
                {
                    inserido = true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return inserido;
        }
        /// <summary>
        /// Updates the row with key Codigo using only the set columns from GetCampos. The result is
        /// the engine's own success flag, or false when the call throws.
        /// </summary>
        public bool Actualizar()
        {
            bool actualizado = false;
            try
            {
                actualizado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {

                return false;
            }
            return actualizado;
        }

        #endregion

        #region Metodos Estaticos
        /// <summary>
        /// Lists consultas with state code 1, showing document number and name, schedule
        /// description, start time as Hora, and the doctor's name as Doutor. The inner joins from
        /// schedule through doctor, employee and entity drop any consulta whose chain is
        /// incomplete. On an exception the empty table created first is returned, as in every
        /// static query here.
        /// </summary>
        public static DataTable GetConsultaTriagem()
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
@"select Consulta.Codigo, Documentos.NumDocumento, Documentos.Nome, AgendasHorarioPaciente.Descricao, Consulta.DataInicio as Hora, Entidades.Nome as Doutor from Consulta";
                sql +=
  @" join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo=Consulta.CodAgendasHorarioPaciente join Documentos on Documentos.Codigo = Consulta.CodDocumento";
                sql +=
  @" join AgendasHorario on AgendasHorario.Codigo=AgendasHorarioPaciente.CodAgendaHorario join Medico on Medico.Codigo=AgendasHorario.CodMedico";
                sql +=
  @" join Funcionarios on Funcionarios.Codigo = Medico.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade";

                sql +=
 @" where Consulta.codEstado=1";
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
        /// <summary>
        /// Same columns as GetConsultaTriagem but for state code 3, and with left joins. A consulta
        /// with no schedule, document or doctor therefore still appears, with nulls in those
        /// columns.
        /// </summary>
        public static DataTable GetConsultaLaboratorio()
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
@"select Consulta.Codigo, Documentos.NumDocumento, Documentos.Nome, AgendasHorarioPaciente.Descricao, Consulta.DataInicio as Hora, Entidades.Nome as Doutor from Consulta";
                sql +=
  @" left join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo=Consulta.CodAgendasHorarioPaciente left join Documentos on Documentos.Codigo = Consulta.CodDocumento";
                sql +=
  @" left join AgendasHorario on AgendasHorario.Codigo=AgendasHorarioPaciente.CodAgendaHorario left join Medico on Medico.Codigo=AgendasHorario.CodMedico";
                sql +=
  @" left join Funcionarios on Funcionarios.Codigo = Medico.CodFuncionario left join Entidades on Entidades.Codigo=Funcionarios.CodEntidade";
                sql +=
 @" where Consulta.codEstado=3";
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
        /// <summary>
        /// Same shape and inner joins as GetConsultaTriagem, for state code 4.
        /// </summary>
        public static DataTable GetConsultaLaboratorioResultado()
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
@"select Consulta.Codigo, Documentos.NumDocumento, Documentos.Nome, AgendasHorarioPaciente.Descricao, Consulta.DataInicio as Hora, Entidades.Nome as Doutor from Consulta";
                sql +=
  @" join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo=Consulta.CodAgendasHorarioPaciente join Documentos on Documentos.Codigo = Consulta.CodDocumento";
                sql +=
  @" join AgendasHorario on AgendasHorario.Codigo=AgendasHorarioPaciente.CodAgendaHorario join Medico on Medico.Codigo=AgendasHorario.CodMedico";
                sql +=
  @" join Funcionarios on Funcionarios.Codigo = Medico.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade";

                sql +=
 @" where Consulta.codEstado=4";
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
        /// <summary>
        /// Overload of the state 4 listing, limited to consultas whose document belongs to the
        /// given entity code.
        /// </summary>
        public static DataTable GetConsultaLaboratorioResultado(int CodEntidade)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
@"select Consulta.Codigo, Documentos.NumDocumento, Documentos.Nome, AgendasHorarioPaciente.Descricao, Consulta.DataInicio as Hora, Entidades.Nome as Doutor from Consulta";
                sql +=
  @" join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo=Consulta.CodAgendasHorarioPaciente join Documentos on Documentos.Codigo = Consulta.CodDocumento";
                sql +=
  @" join AgendasHorario on AgendasHorario.Codigo=AgendasHorarioPaciente.CodAgendaHorario join Medico on Medico.Codigo=AgendasHorario.CodMedico";
                sql +=
  @" join Funcionarios on Funcionarios.Codigo = Medico.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade";

                sql +=
 @" where Consulta.codEstado=4 and Documentos.CodEntidade = " + CodEntidade;
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
        /// <summary>
        /// Lists the current doctor's consultas with state code 2 or 4 and type code 1 that started
        /// today or earlier. Each row shows patient name, schedule description and state
        /// description. The doctor code is read from MedicoCentral.GetCodigoMedico when the query
        /// is built.
        /// </summary>
        public static DataTable GetConsultaConsultorio()
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
@"select Consulta.Codigo, Documentos.Nome, AgendasHorarioPaciente.Descricao, EstadoConsulta.Descricao as Estado from Consulta";
                sql +=
  @" join Documentos on Documentos.Codigo=Consulta.CodDocumento join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo=Consulta.CodAgendasHorarioPaciente";
                sql +=
  @" join AgendasHorario on AgendasHorario.Codigo=AgendasHorarioPaciente.CodAgendaHorario join EstadoConsulta on EstadoConsulta.Codigo=Consulta.CodEstado";
                // The left join together with the "Codigo is null" test keeps only consultas that
                // have no pacienteinternamento row.
                sql +=
 @" left join pacienteinternamento on pacienteinternamento.CodConsulta=Consulta.Codigo";
                sql +=
 @" where AgendasHorario.CodMedico=" + Entidades.MedicoCentral.GetCodigoMedico() + " and (Consulta.CodEstado=2 or Consulta.CodEstado=4) and Consulta.CodTipoConsulta = 1 and pacienteinternamento.Codigo is null ";

                // The date cut-off compares calendar days only, so any time today passes. MySQL
                // and the other provider need different syntax for taking the date part and the
                // current date.
                if (Definicoes.SGBD == SGBD.MySQL)
                {
                    sql +=
    " and DATE(Consulta.DataInicio) <= DATE(current_timestamp()) ";
                }
                else
                {
                    sql +=
   " and CAST(Consulta.DataInicio AS DATE) <= CAST(GETDATE() AS DATE) ";
                }
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
        /// <summary>
        /// Returns the patient's other consultas, matched through the document's entity and
        /// excluding CodConsultaActual, newest code first. Each row has the doctor name, schedule
        /// description, schedule date and state description.
        /// </summary>
        public static DataTable GetConsultaHistorico(int CodPaciente, int CodConsultaActual)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
@"select Consulta.Codigo, Entidades.Nome, AgendasHorarioPaciente.Descricao, AgendasHorario.Data, EstadoConsulta.Descricao as Estado from Consulta";
                sql +=
  @" join Documentos on Documentos.Codigo=Consulta.CodDocumento join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo=Consulta.CodAgendasHorarioPaciente";
                sql +=
  @" join AgendasHorario on AgendasHorario.Codigo=AgendasHorarioPaciente.CodAgendaHorario join EstadoConsulta on EstadoConsulta.Codigo=Consulta.CodEstado";
                sql +=
 @" join Medico on Medico.Codigo = AgendasHorario.CodMedico";
                sql +=
 @" join Funcionarios on Funcionarios.Codigo = Medico.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade";
                sql +=
 @" where Documentos.CodEntidade=" + CodPaciente + " and Consulta.codigo<>" + CodConsultaActual + " order by Consulta.codigo desc"; ;
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
        /// <summary>
        /// Same listing, restricted to schedules whose DataInicio lies between the two dates;
        /// BETWEEN includes both ends. Both dates are formatted with Motor.GetDataMysql whatever
        /// the provider.
        /// </summary>
        public static DataTable GetConsultaHistorico(int CodPaciente, DateTime dtInicio, DateTime dtTermino)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
@"select Consulta.Codigo, Entidades.Nome, AgendasHorarioPaciente.Descricao, AgendasHorario.Data, EstadoConsulta.Descricao as Estado from Consulta ";
                sql +=
  @" join Documentos on Documentos.Codigo=Consulta.CodDocumento join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo=Consulta.CodAgendasHorarioPaciente";
                sql +=
  @" join AgendasHorario on AgendasHorario.Codigo=AgendasHorarioPaciente.CodAgendaHorario join EstadoConsulta on EstadoConsulta.Codigo=Consulta.CodEstado";
                sql +=
                                 @" join Medico on Medico.Codigo = AgendasHorario.CodMedico";
                sql +=
                               @" join Funcionarios on Funcionarios.Codigo = Medico.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade";
                sql +=
 @" where Documentos.CodEntidade=" + CodPaciente + " and AgendasHorario.DataInicio between '" + Motor.GetDataMysql(dtInicio) + "' and '" + Motor.GetDataMysql(dtTermino) + "'  order by Consulta.codigo desc";
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
        /// <summary>
        /// Returns the billing lines of a document. For each consulta on it, the row holds the
        /// procedure code as Internacional and the schedule description and value as Total. The
        /// discount, retention and tax columns are fixed at the text '0'. Because of the inner
        /// joins through ProcedimentoConvenio, a schedule without an agreed procedure yields no
        /// line.
        /// </summary>
        public static DataTable MostrarDados(int CodDocumento)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
@"select Procedimentos.CodigoProcedimento as Internacional, AgendasHorarioPaciente.Descricao, AgendasHorarioPaciente.Valor as Total,'0' as descontoTotal,'0' as Retencao,'0' as ImpostoTotal from Consulta";
                sql +=
  @" join AgendasHorarioPaciente on AgendasHorarioPaciente.Codigo=Consulta.CodAgendasHorarioPaciente join ProcedimentoConvenio on ProcedimentoConvenio.Codigo=AgendasHorarioPaciente.CodProcedimentoConvenio";
                sql +=
 @" join Procedimentos on Procedimentos.Codigo=ProcedimentoConvenio.CodProcedimento where Consulta.CodDocumento=" + CodDocumento; ;
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Table name used by Get, Inserir and Actualizar.
        /// </summary>
        public static string Tabela = Constante.Tabela.Consulta;

        /// <summary>
        /// Finds the consulta linked to a schedule entry and loads it with ciclo 2. The first
        /// column of the first matching row is passed as the code. With no match or an error, the
        /// result is a ConsultaCentral built by the parameterless constructor.
        /// </summary>
        public static ConsultaCentral GetConsultaPorAgenda(AgendasHorarioPacienteCentral agendaHorarioPaciente)
        {
            ConsultaCentral consultaCentral = new ConsultaCentral();
            DataTable tabela = new DataTable();
            try
            {
                string query = $"select * from Consulta WHERE CodAgendasHorarioPaciente = {agendaHorarioPaciente.Codigo};";
                tabela = Motor.Conexao.Select(query);

                if (tabela.Rows.Count > 0)
                {
                    consultaCentral = new ConsultaCentral(tabela.Rows[0][0]).Get(2);
                }
            }
            catch (Exception) { }
            return consultaCentral;
        }
        #endregion

        /// <summary>
        /// Returns every column of consultas with state code 5, or an empty table on error.
        /// </summary>
        public static DataTable GetConsultasEmAndamento()
        {
            DataTable tabela = new DataTable();
            try
            {
                string query = $"SELECT * FROM consulta where CodEstado = 5;";
                tabela = Motor.Conexao.Select(query);
            }
            catch (Exception) { }
            return tabela;
        }
    }
}
