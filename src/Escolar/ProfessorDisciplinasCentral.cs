/*
 * Reads and writes rows that link a teacher to a subject, and runs several static lookups over
 * those links and the timetable tables. An instance is used in one of two ways. Either set Codigo
 * and call Get, which loads the row and then both related objects. Or fill professor.Codigo and
 * Disciplina.Codigo and call Inserir, which turns into Actualizar once Codigo is already positive.
 * GetCampos and GetValores apply the same tests in the same order, so column names and values
 * match by position. Most methods catch every exception and return 0, false, "-", an empty list or
 * an empty table, while DisciplinaProf and Disciplinas show a message box instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


using QRCoder;

using SyneVo.Oficina;
using NPSolucoesSGBD;

namespace SyneVo.Escolar
{
    public class ProfessorDisciplinasCentral
    {
        /// <summary>
        /// Table name taken from the shared constants; the instance methods and most static queries
        /// read and write this table.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.ProfessorDisciplinas;
        /// <summary>
        /// Column names used both for reading result rows and for building insert, update and
        /// delete criteria.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodProfessor = NPSolucoes.Constante.Campo.CodProfessor;
            public static string CodDisciplina = NPSolucoes.Constante.Campo.CodDisciplina;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// Only its Codigo is filled from the row; Get then asks it to load the rest.
        /// </summary>
        public ProfessorCentral professor = new ProfessorCentral();
        public DisciplinaCentral Disciplina = new DisciplinaCentral();
        public ProfessorDisciplinasCentral() { }
        /// <summary>
        /// Sets only the key; nothing is read until Get is called.
        /// </summary>
        public ProfessorDisciplinasCentral(int codigo)
        {
            Codigo = codigo;
        }
        /// <summary>
        /// Returns this object filled in, or a brand-new empty instance when Codigo is 0, no row
        /// matches, or anything throws. Callers must use the return value: on failure the current
        /// object is left unchanged and a different object comes back.
        /// </summary>
        public ProfessorDisciplinasCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new ProfessorDisciplinasCentral();

                // The criterion is plain "Codigo=<n>" text, and only the first returned row is
                // read.
                DataTable table = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + "=" + Codigo.ToString());

                if (table.Rows.Count <= 0)
                    return new ProfessorDisciplinasCentral();

                professor.Codigo = NPSolucoes.Conversor.GetNumero(table.Rows[0][Campos.CodProfessor]);
                Disciplina.Codigo = NPSolucoes.Conversor.GetNumero(table.Rows[0][Campos.CodDisciplina]);
                // Both codes are set before either related object loads; professor.Get receives 2,
                // while Disciplina.Get takes no argument.
                professor.Get(2);
                Disciplina.Get();
                return this;
            }
            catch (Exception)
            {

                return new ProfessorDisciplinasCentral();
            }
        }
        /// <summary>
        /// A column is added only when its code is positive, so a zero code is left out of the
        /// insert or update entirely. Example: professor 5 and Disciplina 0 give ["CodProfessor"]
        /// here and [5] from GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {
                if (professor.Codigo > 0)
                {
                    campos.Add(Campos.CodProfessor);
                }

                if (Disciplina.Codigo > 0)
                {
                    campos.Add(Campos.CodDisciplina);
                }
            }
            catch (Exception)
            {

            }

            return campos;
        }
        /// <summary>
        /// Must keep exactly the same conditions and order as GetCampos, or values would land in
        /// the wrong columns.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> values = new List<object>();

            try
            {
                if (professor.Codigo > 0)
                {
                    values.Add(professor.Codigo);
                }

                if (Disciplina.Codigo > 0)
                {
                    values.Add(Disciplina.Codigo);
                }

            }
            catch (Exception)
            {

            }

            return values;

        }
        /// <summary>
        /// A positive Codigo means the row already exists, so the call is passed on to Actualizar.
        /// Otherwise Insert runs and its return value is converted with GetNumero. Any exception
        /// gives 0.
        /// </summary>
        public int Inserir()
        {
            int txt = 0;

            if (Codigo > 0)
                return Actualizar();
            try
            {
                txt = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Insert(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return txt;
        }

        /// <summary>
        /// Updates the row whose key is Codigo, writing only the columns GetCampos returns. The
        /// result is Update's return value converted to int, or 0 on an exception.
        /// </summary>
        public int Actualizar()
        {
            int txt = 0;
            try
            {
                txt = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return txt;
        }
        /// <summary>
        /// Deletes the single row keyed by Codigo; an exception gives false.
        /// </summary>
        public bool Eliminar()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + Codigo.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// Deletes every link row of the given teacher in one statement; on an exception result
        /// stays false.
        /// </summary>
        public static bool EliminarDisciplinasPorProf(int codigo)
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Delete(Tabela, Campos.CodProfessor + "=" + codigo.ToString());
            }
            catch (Exception)
            {

            }
            return result;
        }
        /// <summary>
        /// Returns one subject code per link row of the teacher, keeping duplicates in row order.
        /// On an error it shows a message and returns whatever was collected before the failure.
        /// </summary>
        public static List<int> DisciplinaProf(int Codigo)
        {
            DataTable table = new DataTable();
            List<int> disciplinas = new List<int>();
            try
            {
                string query = string.Format(" SELECT CodDisciplina FROM {0} where {1}={2}", Tabela, Campos.CodProfessor, Codigo);
                table = Motor.Conexao.Select(query);
                foreach (DataRow row in table.Rows)
                {
                    disciplinas.Add(NPSolucoes.Conversor.GetNumero(row["CodDisciplina"]));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(" DisciplinaProf erro: " + ex.Message);
            }
            return disciplinas;
        }

        /// <summary>
        /// Takes a class (turma) code, not a teacher code, and returns the code and description of
        /// each subject attached to that class's course-class. It reads the class and course tables
        /// rather than Tabela, and an error leaves the returned table empty.
        /// </summary>
        public static DataTable Disciplinas(int Codigo)
        {

            DataTable table = new DataTable();
            try
            {
                string query = string.Format(" select CodDisciplina, disciplinas.Descricao from turmas " +
                                "inner join cursoclasses on cursoclasses.Codigo=turmas.CodCursoClasse " +
                                "inner join cursosclassedisciplinas on cursosclassedisciplinas.CodCursoClasse=cursoclasses.Codigo " +
                                "inner join disciplinas on disciplinas.Codigo=cursosclassedisciplinas.CodDisciplina " +
                                "where turmas.Codigo={0};", Codigo);
                table = Motor.Conexao.Select(query);
            }
            catch (Exception ex)
            {
                MessageBox.Show(" DisciplinaProf erro: " + ex.Message);
            }
            return table;
        }

        /// <summary>
        /// Both arguments go through GetNumero before being placed in the query. The result is the
        /// key of the first link for that teacher and subject, or 0 when there is none or on an
        /// error.
        /// </summary>
        public static int Buscar(object codProf, object codDiscip)
        {
            try
            {
                List<int> disciplinas = new List<int>();
                DataTable table = new DataTable();
                string query = string.Format("select Codigo from professordisciplinas " +
                                "where professordisciplinas.CodProfessor={0} " +
                                "and professordisciplinas.CodDisciplina={1};",
                                NPSolucoes.Conversor.GetNumero(codProf), NPSolucoes.Conversor.GetNumero(codDiscip));
                table = Motor.Conexao.Select(query);

                if (table.Rows.Count > 0)
                {
                    return NPSolucoes.Conversor.GetNumero(table.Rows[0]["Codigo"]);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception)
            {

            }
            return 0;

        }
        /// <summary>
        /// This overload is chosen by its three arguments and returns text instead of a key. The
        /// text is the subject abbreviation scheduled for that class, period and weekday, or "-"
        /// when nothing matches or an error occurs.
        /// </summary>
        public static string Buscar(object codTurma, object codPeriodoHorario, object codDiasSemanas)
        {
            try
            {
                DataTable table = new DataTable();
                string query = string.Format("select Disciplinas.Abreviatura from Horarios " +
                                "join ProfessorDisciplinas on ProfessorDisciplinas.Codigo=Horarios.CodProfessorDisciplina " +
                                "join Disciplinas on Disciplinas.Codigo=ProfessorDisciplinas.CodDisciplina " +
                                "where Horarios.CodTurma={0} and Horarios.CodPeriodoHorarios={1} " +
                                "and Horarios.CodDiaSemana={2};",
                                NPSolucoes.Conversor.GetNumero(codTurma), NPSolucoes.Conversor.GetNumero(codPeriodoHorario), NPSolucoes.Conversor.GetNumero(codDiasSemanas));
                table = Motor.Conexao.Select(query);

                if (table.Rows.Count > 0)
                {

                    return NPSolucoes.Conversor.GetString(table.Rows[0]["Abreviatura"]);
                }
            }
            catch (Exception)
            {

            }
            return "-";

        }
        /// <summary>
        /// Returns "abbreviation - class description" for what the teacher has in that period and
        /// weekday, or "-" when nothing matches or on an error.
        /// </summary>
        public static string BuscarProfessor(object codProfessor, object codPeriodoHorario, object codDiasSemanas)
        {
            try
            {
                DataTable table = new DataTable();
                string query = string.Format("select (Disciplinas.Abreviatura +' - '+ Turmas.Descricao) as Abreviatura from Horarios\r\n" +
                                            "\t\t\t\t\t\t\tjoin Turmas on Turmas.Codigo=Horarios.CodTurma\r\n" +
                                            "                            join ProfessorDisciplinas on ProfessorDisciplinas.Codigo=Horarios.CodProfessorDisciplina\r\n" +
                                            "                            join Disciplinas on Disciplinas.Codigo=ProfessorDisciplinas.CodDisciplina\r\n" +
                                            "                            where ProfessorDisciplinas.CodProfessor={0} and Horarios.CodPeriodoHorarios={1}\r\n" +
                                            "                            and Horarios.CodDiaSemana={2};",
                                            NPSolucoes.Conversor.GetNumero(codProfessor), NPSolucoes.Conversor.GetNumero(codPeriodoHorario), NPSolucoes.Conversor.GetNumero(codDiasSemanas));
                // MySQL treats + as numeric addition, so for that engine the query is rebuilt with
                // concat() to join the two texts.
                if(NPSolucoesSGBD.Definicoes.SGBD ==  NPSolucoes.Constante.SGBD.MySQL)
                {

                    query = string.Format("select concat(Disciplinas.Abreviatura,' - ',Turmas.Descricao) as Abreviatura from Horarios\r\n" +
                                            "\t\t\t\t\t\t\tjoin Turmas on Turmas.Codigo=Horarios.CodTurma\r\n" +
                                            "                            join ProfessorDisciplinas on ProfessorDisciplinas.Codigo=Horarios.CodProfessorDisciplina\r\n" +
                                            "                            join Disciplinas on Disciplinas.Codigo=ProfessorDisciplinas.CodDisciplina\r\n" +
                                            "                            where ProfessorDisciplinas.CodProfessor={0} and Horarios.CodPeriodoHorarios={1}\r\n" +
                                            "                            and Horarios.CodDiaSemana={2};",
                                            NPSolucoes.Conversor.GetNumero(codProfessor), NPSolucoes.Conversor.GetNumero(codPeriodoHorario), NPSolucoes.Conversor.GetNumero(codDiasSemanas));
                }
                table = Motor.Conexao.Select(query);

                if (table.Rows.Count > 0)
                {

                    return NPSolucoes.Conversor.GetString(table.Rows[0]["Abreviatura"]);
                }
            }
            catch (Exception)
            {

            }
            return "-";

        }

        /// <summary>
        /// Returns the teacher code stored on the given link row, or 0.
        /// </summary>
        public static int BuscarProf(int Codigo)
        {
            try
            {
                DataTable table = new DataTable();
                string query = string.Format("select ProfessorDisciplinas.CodProfessor from ProfessorDisciplinas where ProfessorDisciplinas.Codigo={0};", Codigo);
                table = Motor.Conexao.Select(query);

                if (table.Rows.Count > 0)
                {
                    return NPSolucoes.Conversor.GetNumero(table.Rows[0]["CodProfessor"]);
                }
            }
            catch (Exception)
            {

            }
            return 0;

        }

        /// <summary>
        /// Queries the class-link table joined to this one, and returns that table's key as text.
        /// When nothing matches or an error occurs it returns the string "0". The subject code
        /// arrives as a string and is converted with GetNumero.
        /// </summary>
        public static string BuscarCodigoPorTurmaDiscplina(int codTurma, string codDisciplina)
        {
            try
            {
                DataTable table = new DataTable();
                string query = string.Format("select p.Codigo from ProfessorDisciplinasTurmas as p\r\n" +
                                                "join ProfessorDisciplinas on ProfessorDisciplinas.Codigo=p.CodProfessorDisciplina\r\n " +
                                                "where p.CodTurma={0} and ProfessorDisciplinas.CodDisciplina={1};",
                                            codTurma, NPSolucoes.Conversor.GetNumero(codDisciplina));
                table = Motor.Conexao.Select(query);

                if (table.Rows.Count > 0)
                {
                    return NPSolucoes.Conversor.GetString(table.Rows[0]["Codigo"]);
                }
            }
            catch (Exception)
            {

            }
            return "0";
        }

        /// <summary>
        /// Same lookup as the two-argument Buscar, but it takes ints directly and places them in
        /// the query in subject-then-teacher order.
        /// </summary>
        public static int BuscarCodigoPorProfDiscp(int codProf, int codDiscp)
        {
            try
            {
                DataTable table = new DataTable();
                string query = string.Format("select  Codigo from ProfessorDisciplinas where CodDisciplina={0} and CodProfessor={1};",
                                            codDiscp, codProf);
                table = Motor.Conexao.Select(query);

                if (table.Rows.Count > 0)
                {
                    return NPSolucoes.Conversor.GetNumero(table.Rows[0]["Codigo"]);
                }
            }
            catch (Exception)
            {

            }
            return 0;
        }
    }
}
