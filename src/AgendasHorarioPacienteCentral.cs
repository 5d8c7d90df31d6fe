/*
 * Maps one row of the AgendasHorarioPaciente table onto an object. The row links an AgendasHorario
 * slot to a document and to lookup rows for colour, origin, procedure, confirmation, location and
 * state, and each link is held as a nested Central object that carries its Codigo. Get and
 * GetByCodAgendaHorario fill the object from the first matching row; when ciclo is non-zero they
 * also ask each nested object to load itself. Inserir and Actualizar write back through GetCampos
 * and GetValores, two parallel lists of the fields that are set. The static helpers run SQL to
 * check for existing bookings or to build a booking summary table.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoesSGBD;

namespace SyneVo
{
    /// <summary>
    /// The load methods fill and return this same instance. If an exception stops a load partway,
    /// the caller receives a new empty object, but this instance keeps whatever fields were already
    /// set.
    /// </summary>
    public class AgendasHorarioPacienteCentral
    {
        #region Variaveis Globais

        /// <summary>
        /// Table name used by Get, GetByCodAgendaHorario, Inserir and Actualizar; the hand-written
        /// SQL further down names its tables directly.
        /// </summary>
        public static string Tabela = Constante.Tabela.AgendasHorarioPaciente;
        /// <summary>
        /// Column names read from Constante.Campo. GetCampos returns these strings to the write
        /// calls, so they must equal the real column names.
        /// </summary>
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string CodAgendaHorario = Constante.Campo.CodAgendaHorario;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodCor = Constante.Campo.CodCor;
            public static string CodOrigem = Constante.Campo.CodOrigem;
            public static string CodProcedimentoConvenio = Constante.Campo.CodProcedimentoConvenio;
            public static string CodConfirmarAngenda = Constante.Campo.CodConfirmarAngenda;
            public static string CodLocalizacaopaciente = Constante.Campo.CodLocalizacaopaciente;
            public static string CodEstado = Constante.Campo.CodEstado;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Valor = Constante.Campo.Valor;
        }
        #endregion
        #region Atributos
        /// <summary>
        /// Row key. Zero means the row is not stored yet: Get then returns an empty object, and
        /// Inserir inserts instead of updating.
        /// </summary>
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public double Valor { get; set; }
        /// <summary>
        /// Each linked object is created when the instance is built, so it starts non-null; a
        /// Codigo of zero on it means there is no link.
        /// </summary>
        public AgendaHorarioCentral AgendaHorario = new AgendaHorarioCentral();
        public DocumentoCentral Documento = new DocumentoCentral();
        public CorConsultaCentral CorConsulta = new CorConsultaCentral();
        public OrigemAgendamentoCentral Origem = new OrigemAgendamentoCentral();
        public ProcedimentoConvenioCentral ProcedimentoConvenio = new ProcedimentoConvenioCentral();
        public ConfirmarAngendaCentral Confirmacao = new ConfirmarAngendaCentral();
        public LocalizacaoPacienteCentral Localizacao= new LocalizacaoPacienteCentral();
        public EstadoAgendaCentral Estado= new EstadoAgendaCentral();
        #endregion

        #region Construtor
        public AgendasHorarioPacienteCentral()
        {
        }

        /// <summary>
        /// Accepts any value and converts it with Conversor.GetNumero, so a DataRow cell or a
        /// string key can be passed directly.
        /// </summary>
        public AgendasHorarioPacienteCentral(object Codigo)
      {
        this.Codigo = Conversor.GetNumero(Codigo);
      }

        #endregion
        #region Metodos
        /// <summary>
        /// Loads the row whose key equals this.Codigo and returns this. A zero Codigo, no matching
        /// row or any exception returns a new empty instance instead. ciclo controls only the
        /// linked objects: with 0 only their Codigo values are set; otherwise each linked object's
        /// Get is called, and ciclo is passed on to those whose Get accepts it.
        /// </summary>
        public AgendasHorarioPacienteCentral Get(int ciclo)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new AgendasHorarioPacienteCentral();
                }

                // The criterion is the key column name, then " =", then the number; for example,
                // Codigo 42 produces "<column> =42".
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count > 0)
                {
                    // Only the first row is read. Each cell is turned into a string before
                    // conversion, and DBNull.ToString() gives an empty string.
                    this.AgendaHorario.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodAgendaHorario].ToString());
                    this.Documento.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodDocumento].ToString());
                    this.CorConsulta.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodCor].ToString());
                    this.Origem.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodOrigem].ToString());
                    this.ProcedimentoConvenio.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodProcedimentoConvenio].ToString());
                    this.Confirmacao.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodConfirmarAngenda].ToString());
                    this.Localizacao.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodLocalizacaopaciente].ToString());
                    this.Estado.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEstado].ToString());
                    this.Descricao = dt.Rows[0][Campos.Descricao].ToString();
                    this.Valor = Conversor.GetDouble(dt.Rows[0][Campos.Valor].ToString());

                    // The nested loads run only after every link key is set, because each nested
                    // Get looks up its own Codigo.
                    if (ciclo != 0)
                    {
                        this.AgendaHorario.Get(ciclo);
                        this.Documento.Get(ciclo);
                        this.CorConsulta.Get();
                        this.Origem.Get();
                        this.ProcedimentoConvenio.Get(ciclo);
                        this.Confirmacao.Get();
                        this.Localizacao.Get();
                        this.Estado.Get();
                    }
                    return this;
                }
                else
                {
                    return new AgendasHorarioPacienteCentral();
                }

            }
            catch (Exception)
            {
                return new AgendasHorarioPacienteCentral();
            }
        }

        /// <summary>
        /// Same mapping as Get, but it finds the row by the slot key and also sets Codigo from that
        /// row. If several bookings share the slot, only the first returned row is used. A zero
        /// key, no row or an exception returns a new empty instance.
        /// </summary>
        public AgendasHorarioPacienteCentral GetByCodAgendaHorario(int ciclo, int CodAgendaHorario)
        {
            try
            {
                if (CodAgendaHorario == 0)
                {
                    return new AgendasHorarioPacienteCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.CodAgendaHorario + " =" + CodAgendaHorario.ToString());
                if (dt.Rows.Count > 0)
                {
                    // Unlike Get, this passes the raw cell object to Conversor.GetNumero without
                    // calling ToString first.
                    this.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                    this.AgendaHorario.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodAgendaHorario]);
                    this.Documento.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodDocumento]);
                    this.CorConsulta.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodCor]);
                    this.Origem.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodOrigem]);
                    this.ProcedimentoConvenio.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodProcedimentoConvenio]);
                    this.Confirmacao.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodConfirmarAngenda]);
                    this.Localizacao.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodLocalizacaopaciente]);
                    this.Estado.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEstado]);
                    this.Descricao = dt.Rows[0][Campos.Descricao].ToString();
                    this.Valor = Conversor.GetDouble(dt.Rows[0][Campos.Valor].ToString());

                    if (ciclo != 0)
                    {
                        this.AgendaHorario.Get(ciclo);
                        this.Documento.Get(ciclo);
                        this.CorConsulta.Get();
                        this.Origem.Get();
                        this.ProcedimentoConvenio.Get(ciclo);
                        this.Confirmacao.Get();
                        this.Localizacao.Get();
                        this.Estado.Get();
                    }
                    return this;
                }
                else
                {
                    return new AgendasHorarioPacienteCentral();
                }

            }
            catch (Exception)
            {
                return new AgendasHorarioPacienteCentral();
            }
        }


        /// <summary>
        /// Builds the column list for insert and update. A link is included only when its Codigo is
        /// positive, Descricao only when it is non-empty, and Valor only when it is above zero. The
        /// checks must stay in the same order as in GetValores, because the two lists are paired by
        /// position.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (AgendaHorario.Codigo > 0)
                {
                    lista.Add(Campos.CodAgendaHorario);
                }
                if (Documento.Codigo > 0)
                {
                    lista.Add(Campos.CodDocumento);
                }
                if (CorConsulta.Codigo > 0)
                {
                    lista.Add(Campos.CodCor);
                }
                if (Origem.Codigo > 0)
                {
                    lista.Add(Campos.CodOrigem);
                }
                if (ProcedimentoConvenio.Codigo > 0)
                {
                    lista.Add(Campos.CodProcedimentoConvenio);
                }
                if (Confirmacao.Codigo > 0)
                {
                    lista.Add(Campos.CodConfirmarAngenda);
                }
                if (Localizacao.Codigo > 0)
                {
                    lista.Add(Campos.CodLocalizacaopaciente);
                }
                if (Estado.Codigo > 0)
                {
                    lista.Add(Campos.CodEstado);
                }
                if (!string.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Campos.Descricao);
                }
                if (Valor > 0.0)
                {
                    lista.Add(Campos.Valor);
                }

            }
            catch (Exception)
            {
            }
            return lista;
        }

        /// <summary>
        /// Builds the values that match GetCampos position by position, under the same conditions.
        /// For example, AgendaHorario.Codigo 12, Estado.Codigo 3, an empty Descricao and Valor 25.5
        /// give the columns CodAgendaHorario, CodEstado, Valor and the values 12, 3, 25.5. Zero or
        /// empty fields are left out, so a write cannot set such a column back to zero or empty.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {
                
                if (AgendaHorario.Codigo > 0)
                {
                    lista.Add(AgendaHorario.Codigo);
                }
                if (Documento.Codigo > 0)
                {
                    lista.Add(Documento.Codigo);
                }
                if (CorConsulta.Codigo > 0)
                {
                    lista.Add(CorConsulta.Codigo);
                }
                if (Origem.Codigo > 0)
                {
                    lista.Add(Origem.Codigo);
                }
                if (ProcedimentoConvenio.Codigo > 0)
                {
                    lista.Add(ProcedimentoConvenio.Codigo);
                }
                if (Confirmacao.Codigo > 0)
                {
                    lista.Add(Confirmacao.Codigo);
                }
                if (Localizacao.Codigo > 0)
                {
                    lista.Add(Localizacao.Codigo);
                }
                if (Estado.Codigo > 0)
                {
                    lista.Add(Estado.Codigo);
                }
                if (!string.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Descricao);
                }
                if (Valor > 0.0)
                {
                    lista.Add(Valor);
                }
            }
            catch (Exception)
            {
            }
            return lista;
        }

        /// <summary>
        /// A positive Codigo makes this call Actualizar. Otherwise it inserts the set fields and
        /// stores the key returned by InsertGetCodigo in Codigo, so a later call to Inserir on the
        /// same instance updates that row. Returns false when the returned key converts to 0 or the
        /// call throws.
        /// </summary>
        public bool Inserir()
        {
            bool result = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                Codigo = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                if (Codigo != 0)
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// Updates the row with key Codigo, writing only the fields GetCampos selects; an exception
        /// returns false.
        /// </summary>
        public bool Actualizar()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }
        /// <summary>
        /// Returns true when at least one booking row refers to the given slot; no rows or any
        /// error returns false.
        /// </summary>
        public static bool TemMarcacao(int codAgendaHorario)
        {

            bool result = false;
            try
            {
                string sql = "select*from AgendasHorarioPaciente where codAgendaHorario=" + codAgendaHorario.ToString();
                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    result = true;
                }

            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Reads no instance fields. It converts CodEntidade with Conversor.GetNumero and returns
        /// true when any booking on that entity's documents passes the state filter; no rows or any
        /// error returns false.
        /// </summary>
        public bool TemMarcacaoNaoFinalizada(string CodEntidade)
        {

            bool result = false;
            try
            {
                // Consulta is left-joined, so a booking without a Consulta row has a NULL
                // Consulta.codEstado. In SQL that comparison is not true, so such a booking
                // qualifies only through its own CodEstado. The inner joins drop bookings that
                // have no matching Documentos or AgendasHorario row.
                string sql = @"select Consulta.CodEstado, AgendasHorarioPaciente.CodEstado from AgendasHorarioPaciente 
                            join Documentos on Documentos.Codigo = AgendasHorarioPaciente.CodDocumento
							left join Consulta on Consulta.CodAgendasHorarioPaciente = AgendasHorarioPaciente.Codigo 
							join AgendasHorario on AgendasHorario.Codigo = AgendasHorarioPaciente.CodAgendaHorario
                            where Documentos.CodEntidade = " + Conversor.GetNumero(CodEntidade).ToString() + " and " +
                            "(Consulta.codEstado != 5  or agendashorariopaciente.CodEstado !=5);";

                

                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    result = true;
                }

            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Booking summary for one document: doctor name as Descricao, slot times, patient tax
        /// number, state and the booking's origin. Returns an empty table
        /// on error.
        /// </summary>
        public static DataTable GetMarcacaoConsulta(int codDocumento)
        {
            DataTable dt = new DataTable();
            try
            {
                // Entidades is joined twice. Alias e is the entity of the booking's document and
                // supplies Contribuinte; the unaliased join reaches the doctor's entity through
                // Medico and Funcionarios and supplies Descricao. Because every join is inner, a
                // booking that lacks any linked row, such as its origin or state, is missing from
                // the result.
                string sql = string.Format(@"select Entidades.Nome as Descricao, AgendasHorario.Data as Hora, AgendasHorario.DataInicio as Data, 
                            Documentos.Nome, e.Contribuinte, EstadoAgenda.Descricao as Estado, OrigemAgendamento.Descricao as Outros,
                            AgendasHorarioPaciente.Valor
                            from AgendasHorarioPaciente
                            join AgendasHorario on AgendasHorario.Codigo = AgendasHorarioPaciente.CodAgendaHorario
                            join Documentos on AgendasHorarioPaciente.CodDocumento = Documentos.Codigo
                            join Entidades as e on e.Codigo = Documentos.CodEntidade
                            join Medico on Medico.Codigo = AgendasHorario.CodMedico
                            join Funcionarios on Funcionarios.Codigo = Medico.CodFuncionario
                            join Entidades on Entidades.Codigo = Funcionarios.CodEntidade
                            join OrigemAgendamento on AgendasHorarioPaciente.CodOrigem = OrigemAgendamento.Codigo
                            join EstadoAgenda on EstadoAgenda.Codigo = AgendasHorarioPaciente.CodEstado
                            where AgendasHorarioPaciente.CodDocumento = {0};",codDocumento);
                dt = (DataTable)Motor.Conexao.Select(sql);

            }
            catch (Exception)
            {
            }
            return dt;
        }
        /// <summary>
        /// Starts from true and returns false when a booking already exists for this patient,
        /// doctor and procedure on the compared day. It stays true if anything throws. The format
        /// placeholders take CodPaciente, CodMedico and CodProcedimento in that order, which
        /// differs from the parameter order.
        /// </summary>
        public static bool GetMarcacaoConsultaValida(int CodMedico, int CodProcedimento, int CodPaciente, AgendaHorarioCentral agenda)
        {
            DataTable dt = new DataTable();
            bool result = true;
            try
            {
                string sql = string.Format(@"select Consulta.CodEstado, AgendasHorarioPaciente.CodEstado from AgendasHorarioPaciente 
                            join Documentos on Documentos.Codigo = AgendasHorarioPaciente.CodDocumento
							left join Consulta on Consulta.CodAgendasHorarioPaciente = AgendasHorarioPaciente.Codigo 
							join AgendasHorario on AgendasHorario.Codigo = AgendasHorarioPaciente.CodAgendaHorario
                            where Documentos.CodEntidade = {0} and   AgendasHorario.CodMedico = {1} and 
                            AgendasHorarioPaciente.CodProcedimentoConvenio = {2} 
                            ", CodPaciente,CodMedico,CodProcedimento);

                // The day filter depends on the engine read from NPSolucoesSGBD.Definicoes.SGBD:
                // the MySQL branch uses DATE() on both sides, and the other branch uses CAST(...
                // AS DATE).
                if(NPSolucoesSGBD.Definicoes.SGBD == Constante.SGBD.MySQL)
                {
                    string data = ((object)agenda == (object)new AgendaHorarioCentral()) ? "current_timestamp()" : "'" + Motor.GetDataMysql(agenda.DataInicio) + "'";
                    // Filters on the slot's day, so bookings without a Consulta row count too.
                    sql += " and DATE(AgendasHorario.DataInicio) = DATE(" + data + ") ";
                }
                else {
                    string data = ((object)agenda == (object)new AgendaHorarioCentral()) ? "GETDATE()" : "'" + Motor.GetDataMysql(agenda.DataInicio) + "'";
                    sql += " and CAST(AgendasHorario.DataInicio AS DATE) = CAST(" + data + " AS DATE) ";
                }

                // Any returned row means a matching booking already exists, so the result becomes
                // false.
                dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    result = false;
                }

            }
            catch (Exception)
            {
            }
            return result;
        }
        #endregion
    }
}
