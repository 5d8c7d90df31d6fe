/*
 * Maps doctor shift rows in the TurnoMedico table: a weekday, a doctor, entry and exit times kept
 * as strings, and a status. Instances load by Codigo and can also load the day and the doctor.
 * They save only the set fields plus status, and keep the generated code after insert. Static
 * helpers query the table by doctor and weekday. Verificar checks a time against this shift's
 * saida for its day and doctor, choosing MySQL or SQL Server syntax from the configured database.
 */
using SyneVo.Entidades;
using System;
using System.Collections.Generic;
using System.Data;


namespace SyneVo.Hospitalar
{
    public class TurnoMedicoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TurnoMedico;
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodMedico = NPSolucoes.Constante.Campo.CodMedico;
            public static string CodDia = NPSolucoes.Constante.Campo.CodDiaSemana;
            public static string entrada = NPSolucoes.Constante.Campo.Entrada;
            public static string saida = NPSolucoes.Constante.Campo.Saida;
            public static string status = NPSolucoes.Constante.Campo.status;
        }

        public int Codigo { get; set; }
        /// <summary>
        /// These objects hold only foreign codes until Get runs with a non-zero ciclo.
        /// </summary>
        public DiaSemanaCentral dia = new DiaSemanaCentral();
        public MedicoCentral medico = new MedicoCentral();
        public string entrada { get; set; }
        public string saida { get; set; }
        public int status { get; set; }

        public TurnoMedicoCentral() { }
        public TurnoMedicoCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// ciclo 0 fills only the codes, times and status. Any other value also loads dia with its
        /// parameterless Get and medico with Get(ciclo). Codigo 0, no row or an exception returns a
        /// new empty object.
        /// </summary>
        public TurnoMedicoCentral Get(int ciclo)
        {
            try
            {
                if (Codigo == 0)
                    return new TurnoMedicoCentral();

                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                    return new TurnoMedicoCentral();

                dia.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodDia].ToString());
                medico.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodMedico].ToString());
                entrada = tabela.Rows[0][Campos.entrada].ToString();
                saida = tabela.Rows[0][Campos.saida].ToString();
                status = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.status].ToString());
                if (ciclo == 0)
                    return this;

                dia.Get();
                medico.Get(ciclo);
                return this;
            }
            catch (Exception)
            {
                return new TurnoMedicoCentral();
            }
        }

        /// <summary>
        /// Must mirror GetValores item for item. status is added every time, so 0 is written on
        /// every insert and update, while zero codes and empty times are skipped.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> campos = new List<string>();
            try
            {
                if (dia.Codigo > 0)
                    campos.Add(Campos.CodDia);
                if (medico.Codigo > 0)
                    campos.Add(Campos.CodMedico);

                if (!string.IsNullOrEmpty(entrada))
                    campos.Add(Campos.entrada);

                if (!string.IsNullOrEmpty(saida))
                    campos.Add(Campos.saida);

                campos.Add(Campos.status);
            }
            catch (Exception)
            {
            }
            return campos;
        }

        private List<Object> GetValores()
        {
            List<Object> valores = new List<object>();
            try
            {
                if (dia.Codigo > 0)
                    valores.Add(dia.Codigo);
                if (medico.Codigo > 0)
                    valores.Add(medico.Codigo);

                if (!string.IsNullOrEmpty(entrada))
                    valores.Add(entrada);
                if (!string.IsNullOrEmpty(saida))
                    valores.Add(saida);

                valores.Add(status);
            }
            catch (Exception)
            {
            }
            return valores;
        }

        /// <summary>
        /// When Codigo is positive, this returns Actualizar's 1 or 0. Otherwise it returns the new
        /// code, also stored in Codigo, or 0 on failure.
        /// </summary>
        public int Inserir()
        {
            int resp = 0;
            if (Codigo > 0)
                return Actualizar();
            try
            {
                resp = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = resp;
            }
            catch (Exception)
            {
                return 0;
            }
            return resp;
        }

        public int Actualizar()
        {
            int resp = 0;
            try
            {
                if (Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo))
                    resp = 1;
            }
            catch (Exception)
            {
                return 0;
            }
            return resp;
        }
        /// <summary>
        /// Reads Agendashorario, not this class's table, and returns Codigo, Data and status for
        /// one agenda.
        /// </summary>
        public static DataTable BuscarAgenda(int CodAgenda)
        {
            DataTable tabela = new DataTable();

            try
            {
                string sql = "select Codigo, Data, status from Agendashorario where codAgenda =" + CodAgenda.ToString();
                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {

            }

            return tabela;
        }

        public static DataTable BuscarPorMedico(int CodMedico)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = string.Format("select Codigo from {0} where CodMedico={1}", Tabela, CodMedico);
                tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Returns the code from the first matching row, so with several shifts for the same doctor
        /// and weekday the first one the database returns is used. 0 means no match or a failed
        /// query.
        /// </summary>
        public static int BuscarCodigoTurnoMedico(int CodMedico, int codDiaSemana)
        {
            int codigo = 0;
            try
            {

                DataTable tabela = new DataTable();
                string sql = string.Format("select Codigo from {0} where CodMedico={1} and CodDiaSemana=", Tabela, CodMedico) + codDiaSemana.ToString();
                tabela = (DataTable)Motor.Conexao.Select(sql);
                if (tabela.Rows.Count > 0)
                {
                    codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }

            return codigo;
        }

        /// <summary>
        /// The parameter entrada hides the entrada property. The condition compares two literals:
        /// the time of the argument and this object's saida. If the argument's time is not later
        /// than saida, any TurnoMedico row for dia.Codigo and medico.Codigo makes the result true.
        /// Example: with saida "18:00", an argument of 14:30 gives true when such a row exists, and
        /// 19:00 gives false.
        /// </summary>
        public bool Verificar(DateTime entrada)
        {
            try
            {
                string sql = "";
                // Doubling single quotes keeps saida inside its SQL literal; null becomes an empty
                // string.
                string saidaSegura = (saida ?? "").Replace("'", "''");
                // The MySQL branch uses TIME(...) and the other branch uses SQL Server's
                // Convert(time, ...); both take entrada formatted with milliseconds.
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    sql = string.Format(@"SELECT *
                            FROM TurnoMedico
                            WHERE TIME('{0}') <= TIME('{1}')
                            AND CodDiaSemana = {2}
                            AND CodMedico = {3};", entrada.ToString("yyyy-MM-dd HH:mm:ss.fff"), saidaSegura, dia.Codigo, medico.Codigo);
                }
                else
                {
                    sql = string.Format(@"select * from TurnoMedico where 
                               Convert(time,'{0}') <= Convert(time,'{1}') 
                                and TurnoMedico.CodDiaSemana={2}
                                and TurnoMedico.CodMedico={3};", entrada.ToString("yyyy-MM-dd HH:mm:ss.fff"), saidaSegura, dia.Codigo, medico.Codigo);
                }

                if (((DataTable)Motor.Conexao.Select(sql)).Rows.Count > 0)
                    return true;
            }
            catch (Exception ex)
            {
                // The error is shown to the user and then reported as false, the same as when no
                // shift matches.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return false;
        }
    }
}
