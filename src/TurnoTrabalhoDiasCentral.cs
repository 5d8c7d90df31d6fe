/*
 * Stores and queries one row per contract and day in Tabela, holding entry and exit times and hour
 * totals. Get loads a row by Codigo and, when asked, the linked contract, weekday and Folha
 * objects. Inserir and Actualizar write the row from a column list and a value list that GetCampos
 * and GetValores build in matching order. The static methods read these rows directly with SQL for
 * schedules, attendance on a date, hour sums and day lists per contract and Folha. Errors inside
 * them are caught and give empty or zero results.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    /// <summary>
    /// Each instance mirrors one row of Tabela; the three linked objects hold only their codes
    /// until Get runs with ciclos above zero.
    /// </summary>
    public class TurnoTrabalhoDiasCentral
    {
        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public DateTime Entrada { get; set; }
        public DateTime Saida { get; set; }
        /// <summary>
        /// Hour totals are doubles; a negative value keeps the column out of GetCampos and
        /// GetValores, while zero is still written.
        /// </summary>
        public double Total { get; set; }
        public double HoraExtra { get; set; }
        public double HoraValida { get; set; }
        /// <summary>
        /// Inserir sets this to 1 on new rows, and BuscarPresenca lists only rows where the column
        /// is 1.
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// Column names for Tabela, taken from Constante.Campo, so that Get, GetCampos and
        /// VerificarEscala all read and write the same names.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo, CodFuncionarioContrato = Constante.Campo.CodFuncionarioContrato, CodDiaSemana = Constante.Campo.CodDiaSemana, CodFolha = Constante.Campo.CodFolha, Data = Constante.Campo.Data,
                Entrada = Constante.Campo.Entrada, Saida = Constante.Campo.Saida, Total = Constante.Campo.Total, HoraExtra = Constante.Campo.HoraExtra, HoraValida = Constante.Campo.HoraValida, status = Constante.Campo.status;
        }

        /// <summary>
        /// These objects are created up front so Get and GetCampos can read and set Codigo without
        /// null checks; a code of 0 means no link.
        /// </summary>
        public FuncionarioContratoCentral funcionarioContrato = new FuncionarioContratoCentral();

        public DiaSemanaCentral DiaSemana = new DiaSemanaCentral();

        public FolhaCentral Folha = new FolhaCentral();

        public static string Tabela = Constante.Tabela.TurnoTrablhoDiaSemana;
        public TurnoTrabalhoDiasCentral()
        {

        }
        /// <summary>
        /// Takes any object and converts it with Conversor.GetNumero, so a DataRow cell or a text
        /// code can be passed directly.
        /// </summary>
        public TurnoTrabalhoDiasCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Fills this instance from the row whose code is Codigo and returns it; ciclos controls
        /// whether the linked objects are loaded too.
        /// </summary>
        public TurnoTrabalhoDiasCentral Get(int ciclos)
        {
            try
            {
                // A zero code returns a new empty instance rather than this, so callers must use
                // the return value.
                if (this.Codigo == 0)
                {
                    return new TurnoTrabalhoDiasCentral();
                }

                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo);

                if (Dt.Rows.Count <= 0)
                    return new TurnoTrabalhoDiasCentral();


                // Only the codes of the linked objects are set here; their own data stays unloaded
                // until the ciclos check below.
                funcionarioContrato.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodFuncionarioContrato]);
                DiaSemana.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodDiaSemana]);
                Folha.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodFolha].ToString());
                Data = Conversor.GetDateTime(Dt.Rows[0][Campos.Data]);
                Total = Conversor.GetDouble(Dt.Rows[0][Campos.Total]);
                Entrada = Conversor.GetDateTime(Dt.Rows[0][Campos.Entrada]);
                Saida = Conversor.GetDateTime(Dt.Rows[0][Campos.Saida]);
                HoraExtra = Conversor.GetDouble(Dt.Rows[0][Campos.HoraExtra]);
                HoraValida = Conversor.GetDouble(Dt.Rows[0][Campos.HoraValida]);
                status = Conversor.GetNumero(Dt.Rows[0][Campos.status]);

                // A ciclos of 0 or less stops after the row's own columns and saves the extra
                // queries. Only funcionarioContrato receives ciclos, while DiaSemana and Folha use
                // their parameterless Get.
                if (ciclos <= 0) return this;


                funcionarioContrato.Get(ciclos);
                DiaSemana.Get();
                Folha.Get();

                return this;
            }
            catch (Exception)
            {
                // Any failure returns an empty instance, but this may already hold the fields
                // assigned before the error.
                return new TurnoTrabalhoDiasCentral();
            }

        }
        /// <summary>
        /// Builds the column list for insert and update from the fields that hold a value. It must
        /// test the same conditions in the same order as GetValores, because the two lists are
        /// paired by position. Example: contract 5, no DiaSemana or Folha, Data set, Entrada and
        /// Saida unset, Total 8 gives CodFuncionarioContrato, Data, Total, HoraExtra, HoraValida,
        /// status.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (funcionarioContrato.Codigo > 0)
                    campos.Add(Campos.CodFuncionarioContrato);
                if (DiaSemana.Codigo > 0)
                    campos.Add(Campos.CodDiaSemana);
                if (Folha.Codigo > 0)
                    campos.Add(Campos.CodFolha);
                // Unset dates equal default(DateTime) and are left out, so an update never
                // overwrites a stored date with an empty one.
                if (Data != default(DateTime))
                    campos.Add(Campos.Data);
                if (Entrada != default(DateTime))
                    campos.Add(Campos.Entrada);
                if (Saida != default(DateTime))
                    campos.Add(Campos.Saida);
                // Zero still passes, so an unset hour total is written as 0; only a negative value
                // leaves the column out.
                if (Total >= 0)
                    campos.Add(Campos.Total);
                if (HoraExtra >= 0)
                    campos.Add(Campos.HoraExtra);
                if (HoraValida >= 0)
                    campos.Add(Campos.HoraValida);
                if (status >= 0)
                    campos.Add(Campos.status);
            }
            catch (Exception)
            {
            }
            return campos;
        }
        /// <summary>
        /// Must mirror GetCampos check for check; adding a column to one list and not the other
        /// shifts every later value onto the wrong column.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {

                if (funcionarioContrato.Codigo > 0)
                    Valores.Add(funcionarioContrato.Codigo);
                if (DiaSemana.Codigo > 0)
                    Valores.Add(DiaSemana.Codigo);
                if (Folha.Codigo > 0)
                    Valores.Add(Folha.Codigo);
                if (Data != default(DateTime))
                    Valores.Add(Data);
                if (Entrada != default(DateTime))
                    Valores.Add(Entrada);
                if (Saida != default(DateTime))
                    Valores.Add(Saida);
                if (Total >= 0)
                    Valores.Add(Total);
                if (HoraExtra >= 0)
                    Valores.Add(HoraExtra);
                if (HoraValida >= 0)
                    Valores.Add(HoraValida);
                if (status >= 0)
                    Valores.Add(status);
            }
            catch (Exception)
            {
            }
            return Valores;
        }
        /// <summary>
        /// A positive Codigo turns the call into Actualizar, so a second Inserir on the same
        /// instance updates the row instead of adding another.
        /// </summary>
        public int Inserir()
        {

            int CodTurnoCalendario = 0;
            if (Codigo > 0)
                return this.Actualizar();
            // status is set before the lists are built so the new row is stored with status 1.
            this.status = 1;
            try
            {
                CodTurnoCalendario = Conversor.GetNumero(
                    Motor.Conexao.InsertGetCodigo(Tabela, this.GetCampos(), this.GetValores()));
                // Keeping the new code here makes later Inserir calls go through Actualizar.
                this.Codigo = CodTurnoCalendario;

            }
            catch (Exception)
            {
                // 0 signals failure, and Codigo keeps its earlier value.
                return 0;
            }

            return CodTurnoCalendario;
        }
        /// <summary>
        /// Writes the same column and value pairs as Inserir to the row with this Codigo. The
        /// result is whatever Motor.Conexao.Update returns, converted to a number, or 0 when the
        /// call throws.
        /// </summary>
        public int Actualizar()
        {

            int CodTurnoCalendario = 0;

            try
            {
                CodTurnoCalendario = Conversor.GetNumero(
                    Motor.Conexao.Update(Tabela, this.GetCampos(), this.GetValores(), this.Codigo));

            }
            catch (Exception)
            {
                return 0;
            }

            return CodTurnoCalendario;
        }
        /// <summary>
        /// Lists the date, weekday description and the shift's entry and exit for one contract and
        /// Folha, oldest date first. codFuncionario is matched against the contract column, and
        /// only contracts with status 1 count. The times come from turnotrabalho, not from the day
        /// row. An error gives an empty table.
        /// </summary>
        public static DataTable BuscarEscalaFuncionario(int codFuncionario, int codFolha)
        {

            DataTable Dt = new DataTable();
            try
            {
                string SelectSQL = "select data, diassemana.descricao, turnotrabalho.entrada, turnotrabalho.saida from TurnoTrabalhoDiaSemana";

                SelectSQL += " join diassemana on diassemana.codigo=TurnoTrabalhoDiaSemana.coddiasemana join funcionariocontrato on funcionariocontrato.codigo=TurnoTrabalhoDiaSemana.codfuncionariocontrato" +
                    " join turnotrabalho on turnotrabalho.codigo=funcionariocontrato.codturnotrabalho where TurnoTrabalhoDiaSemana.codfuncionariocontrato=" + codFuncionario + " and funcionariocontrato.status=1 and TurnoTrabalhoDiaSemana.codfolha =" + codFolha;

                SelectSQL += " order by data asc";



                Dt = (DataTable)Motor.Conexao.Select(SelectSQL);
            }
            catch (Exception)
            {
            }

            return Dt;
        }
        /// <summary>
        /// Lists the recorded entry, exit and hour totals of every active day row on one date for
        /// the current company. Only shifts whose Controlar flag is 1 count, and rows are sorted by
        /// name. The date goes through culture-dependent ToShortDateString before
        /// Motor.GetDataMysql. Errors show in a message box and return an empty table.
        /// </summary>
        public static DataTable BuscarPresenca(DateTime Data)
        {
            DataTable Dt = new DataTable();

            try
            {


                string SelectSql = "select turnotrabalhodiasemana.codigo, entidades.Nome, turnotrabalhodiasemana.Entrada, turnotrabalhodiasemana.Saida, turnotrabalhodiasemana.horaextra,turnotrabalhodiasemana.HoraValida, turnotrabalhodiasemana.Total from turnotrabalhodiasemana";
                SelectSql += " join funcionariocontrato on funcionariocontrato.codigo=turnotrabalhodiasemana.codfuncionariocontrato join TurnoTrabalho on TurnoTrabalho.Codigo=FuncionarioContrato.CodTurnoTrabalho join funcionarios on funcionarios.codigo=funcionariocontrato.codfuncionario" +
                    " join entidades on entidades.codigo=funcionarios.codentidade where TurnoTrabalho.Controlar=1 and entidades.codempresa=" + Motor.Empresa.Codigo + " and data='" + Motor.GetDataMysql(Data.ToShortDateString()) +
                    "' and turnotrabalhodiasemana.status=1 and funcionariocontrato.status=1 order by Entidades.Nome";

                Dt = (DataTable)Motor.Conexao.Select(SelectSql);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("erro: " + ex.Message);
            }


            return Dt;
        }

        /// <summary>
        /// True when at least one day row exists for the contract and Folha; false when none exists
        /// or the query fails.
        /// </summary>
        public static bool VerificarEscala(int codFuncionario, int codFolha)
        {
            bool estado = false;

            try
            {
                if (Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodFuncionarioContrato + "=" + codFuncionario + " and " + Campos.CodFolha + "=" + codFolha).Rows.Count > 0)
                {
                    estado = true;
                }
            }
            catch (Exception)
            {
            }
            return estado;
        }

        /// <summary>
        /// Estimates the scheduled hours for a contract in one Folha from the shift length and the
        /// number of day rows.
        /// </summary>
        public static double GetTotalHoras(int codFolha, int CodFuncionarioContrato)
        {
            double Valor = 0, dia = 0, diaSabado = 0;
            try
            {


                // Counts every day row of the contract in this Folha.
                string SelectSql = "select COUNT(*) as Dias from TurnoTrabalhoDiaSemana where CodFolha=" + codFolha + " and CodFuncionarioContrato=" + CodFuncionarioContrato;
                DataTable Dt = (DataTable)Motor.Conexao.Select(SelectSql);
                if (Dt.Rows.Count > 0)
                    dia = Conversor.GetDouble(Dt.Rows[0]["Dias"]);



                // Counts only the rows whose codDiaSemana is 7; this count matters only when the
                // shift's SegundaSabado is above zero.
                SelectSql = "select COUNT(*) as Dias from TurnoTrabalhoDiaSemana where CodFolha=" + codFolha + " and CodFuncionarioContrato=" + CodFuncionarioContrato + " and codDiaSemana=" + 7;
                Dt = (DataTable)Motor.Conexao.Select(SelectSql);
                if (Dt.Rows.Count > 0)
                    diaSabado = Conversor.GetDouble(Dt.Rows[0]["Dias"]);

                // The contract is loaded with ciclos 1, and its Turno supplies the entry, exit and
                // Sabado times used below.
                FuncionarioContratoCentral funcionarioContrato = new FuncionarioContratoCentral(CodFuncionarioContrato).Get(1);

                DateTime EntradaSemana = Conversor.GetDateTime(funcionarioContrato.Turno.Entrada);
                DateTime SaidaSama = Conversor.GetDateTime(funcionarioContrato.Turno.Saida);
                TimeSpan HoraSemana = SaidaSama - EntradaSemana;

                Valor = HoraSemana.TotalHours * dia;

                TimeSpan HoraSegundaSabado;
                // Example: Entrada 08:00 and Saida 17:00 give 9 hours, and 22 day rows give 198.
                // With SegundaSabado above zero, Sabado at 13:00 and 4 rows with code 7, the Saida
                // minus Sabado span of 4 hours is subtracted 4 times: 198 − 16 = 182.
                if (funcionarioContrato.Turno.SegundaSabado > 0)
                {
                    DateTime SabadoINICIAL = Conversor.GetDateTime(funcionarioContrato.Turno.Sabado);
                    HoraSegundaSabado = SaidaSama - SabadoINICIAL;

                    Valor = (HoraSemana.TotalHours * dia) - (HoraSegundaSabado.TotalHours * diaSabado);
                }

            }
            catch (Exception)
            {
            }

            // On error, Valor keeps whatever was computed before the failure, or 0 if nothing was.
            return Valor;


        }


        /// <summary>
        /// Sums HoraExtra over the contract's rows in this Folha that have a Total above 0. An
        /// aggregate with no GROUP BY returns one row, so Rows[0][0] is read directly; any failure
        /// leaves 0.
        /// </summary>
        public static double getTotalHoraExtraTrabalhada(int codFolha, int codFuncionarioContrato)
        {
            double total = 0;

            try
            {
                string SelectSql = "select sum(HoraExtra) as Total from TurnoTrabalhoDiaSemana where CodFolha=" + codFolha + " and CodFuncionarioContrato=" + codFuncionarioContrato + " and Total>0";

                total = Conversor.GetDouble(((DataTable)Motor.Conexao.Select(SelectSql)).Rows[0][0]);

            }
            catch (Exception)
            {

            }


            return total;
        }

        /// <summary>
        /// Same shape as getTotalHoraExtraTrabalhada, but sums HoraValida.
        /// </summary>
        public static double getTotalHoraTrabalhada(int codFolha, int codFuncionarioContrato)
        {
            double total = 0;

            try
            {
                string SelectSql = "select sum(HoraValida) as Total from TurnoTrabalhoDiaSemana where CodFolha=" + codFolha + " and CodFuncionarioContrato=" + codFuncionarioContrato + " and Total>0";

                total = Conversor.GetDouble(((DataTable)Motor.Conexao.Select(SelectSql)).Rows[0][0]);

            }
            catch (Exception)
            {

            }


            return total;
        }

        /// <summary>
        /// Total &gt;= 0 returns the rows that getPresencaSalario (Total &gt; 0) and
        /// getFaltaSalario (total = 0) split between them, with HoraValida renamed to Hora.
        /// </summary>
        public static DataTable getPresencaFaltaSalario(int codFolha, int codFuncionarioContrato)
        {
            DataTable Dt = new DataTable();

            try
            {
                string SelectSql = "select Entrada, Saida, Total, HoraExtra, HoraValida as Hora, Data from TurnoTrabalhoDiaSemana where CodFolha=" + codFolha + " and CodFuncionarioContrato=" + codFuncionarioContrato + " and Total>= 0";
                Dt = (DataTable)Motor.Conexao.Select(SelectSql);
            }
            catch (Exception)
            {
            }
            return Dt;
        }


        /// <summary>
        /// Rows with a positive Total, with their codes so each can be found again.
        /// </summary>
        public static DataTable getPresencaSalario(int codFolha, int codFuncionarioContrato)
        {
            DataTable TabelaPresenca = new DataTable();

            try
            {
                string SelectSql = "select codigo, Entrada, Saida, Total, HoraExtra, HoraValida from TurnoTrabalhoDiaSemana where CodFolha=" + codFolha + " and CodFuncionarioContrato=" + codFuncionarioContrato + " and Total> 0";
                TabelaPresenca = (DataTable)Motor.Conexao.Select(SelectSql);
            }
            catch (Exception)
            {
            }
            return TabelaPresenca;
        }

        /// <summary>
        /// Rows whose total is exactly 0, giving only code and date.
        /// </summary>
        public static DataTable getFaltaSalario(int codFolha, int codFuncionarioContrato)
        {
            // This local Tabela hides the static table name inside this method only.
            DataTable Tabela = new DataTable();
            try
            {
                string SelectSql = "select codigo, Data from TurnoTrabalhoDiaSemana where CodFolha=" + codFolha + " and CodFuncionarioContrato=" + codFuncionarioContrato + " and total=0";
                Tabela = (DataTable)Motor.Conexao.Select(SelectSql);
            }
            catch (Exception)
            {
            }
            return Tabela;

        }

        /// <summary>
        /// Returns the code of the first day row for a contract on a date, or 0 when there is none
        /// or the query fails. CodFuncionario is compared with the contract column. Unlike
        /// BuscarPresenca, the DateTime goes to Motor.GetDataMysql directly.
        /// </summary>
        public static int GetCodTurnoDiaSemana(int CodFuncionario, DateTime Data)
        {
            int Codigo = 0;
            try
            {


                string SelectSQL = "select Codigo from turnotrabalhodiasemana where CodFuncionarioContrato=" + CodFuncionario + " and data ='" + Motor.GetDataMysql(Data) + "'";
                DataTable Dt = (DataTable)Motor.Conexao.Select(SelectSQL);
                if (Dt.Rows.Count > 0)
                {
                    Codigo = Conversor.GetNumero(Dt.Rows[0][0]);
                }

            }
            catch (Exception)
            {
            }
            return Codigo;

        }
    }
}
