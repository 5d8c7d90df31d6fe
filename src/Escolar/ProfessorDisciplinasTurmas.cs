/*
 * Stores rows that attach a teacher-subject link to a class (turma). The only data written are
 * ProfessorDisciplinas.Codigo and Turma.Codigo, which callers set directly because this type has
 * no Get. Inserir, Actualizar and the delete methods report success as a bool. The static methods
 * look up classes, link keys and the subject lists for a class or a teacher. Failures give false,
 * 0 or empty collections instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;



namespace SyneVo.Escolar
{
    public class ProfessorDisciplinasTurmas
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ProfessorDisciplinasTurmas;
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodProfessorDisciplina = NPSolucoes.Constante.Campo.CodProfessorDisciplina;
            public static string CodTurma = NPSolucoes.Constante.Campo.CodTurma;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// Reads fields declared lower down; field initializers run at construction whatever their
        /// position, so those objects already exist here. GetValores must keep the same conditions
        /// and order.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {
                if (ProfessorDisciplinas.Codigo > 0)
                {
                    campos.Add(Campos.CodProfessorDisciplina);
                }

                if (Turma.Codigo > 0)
                {
                    campos.Add(Campos.CodTurma);
                }
            }
            catch (Exception)
            {

            }

            return campos;
        }
        private List<object> GetValores()
        {
            List<object> values = new List<object>();

            try
            {
                if (ProfessorDisciplinas.Codigo > 0)
                {
                    values.Add(ProfessorDisciplinas.Codigo);
                }

                if (Turma.Codigo > 0)
                {
                    values.Add(Turma.Codigo);
                }

            }
            catch (Exception)
            {

            }

            return values;

        }

        /// <summary>
        /// A positive Codigo passes the call to Actualizar. Otherwise the row is inserted, and an
        /// exception returns the still-false txt.
        /// </summary>
        public bool Inserir()
        {
            bool txt = false;

            if (Codigo > 0)
                return Actualizar();
            try
            {
                txt = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return txt;
            }
            return txt;
        }

        /// <summary>
        /// Updates the row keyed by Codigo with only the positive codes; an exception gives false.
        /// </summary>
        public bool Actualizar()
        {
            bool txt = false;
            try
            {
                txt = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return txt;
        }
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
        /// Removes every class link of the current teacher-subject code at once. If that code is 0,
        /// the criterion becomes "CodProfessorDisciplina=0".
        /// </summary>
        public bool EliminarPorDisciplinaProfessor()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Delete(Tabela, Campos.CodProfessorDisciplina + "=" + ProfessorDisciplinas.Codigo.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// Returns the class codes linked to one teacher-subject row. On failure it returns an
        /// empty list.
        /// </summary>
        public static List<int> BuscarTurmas(object value)
        {
            try
            {
                List<int> Turmas = new List<int>();
                DataTable dt = new DataTable();
                // The description is selected, but only the class code is kept, one per joined
                // row.
                string cmd = string.Format("SELECT turmas.Codigo,turmas.Descricao FROM turmas " +
                                "inner join professordisciplinasturmas on professordisciplinasturmas.CodTurma=turmas.Codigo " +
                                "where professordisciplinasturmas.CodProfessorDisciplina={0}", NPSolucoes.Conversor.GetNumero(value));
                dt = Motor.Conexao.Select(cmd);
                foreach (DataRow dr in dt.Rows)
                    Turmas.Add(NPSolucoes.Conversor.GetNumero(dr["Codigo"]));

                return Turmas;
            }
            catch (Exception)
            {

            }
            return new List<int>();
        }
        /// <summary>
        /// Its Codigo feeds GetCampos, GetValores and EliminarPorDisciplinaProfessor.
        /// </summary>
        public ProfessorDisciplinasCentral ProfessorDisciplinas = new ProfessorDisciplinasCentral();
        public TurmaCentral Turma = new TurmaCentral();

        /// <summary>
        /// The parameters are taken as class then subject, but the query puts the subject in {0}
        /// and the class in {1}. It returns the first matching class-link key, or 0.
        /// </summary>
        public static int BuscarCodigo(object CodTurma, object CodDisciplina)
        {
            try
            {
                DataTable dt = new DataTable();
                string cmd = string.Format("SELECT professordisciplinasturmas.Codigo FROM professordisciplinasturmas\r\n" +
                                            "                                inner join professordisciplinas on professordisciplinas.Codigo=professordisciplinasturmas.CodProfessorDisciplina\r\n" +
                                            "                                where professordisciplinas.CodDisciplina={0} \r\n" +
                                            "                                and professordisciplinasturmas.CodTurma={1};",
                                            NPSolucoes.Conversor.GetNumero(CodDisciplina), NPSolucoes.Conversor.GetNumero(CodTurma));
                dt = Motor.Conexao.Select(cmd);
                if (dt.Rows.Count > 0)
                    return NPSolucoes.Conversor.GetNumero(dt.Rows[0]["Codigo"]);

            }
            catch (Exception)
            {

            }
            return 0;
        }

        /// <summary>
        /// Groups by subject description, so each subject name appears once even when several
        /// teachers give it in the class. Its Codigo is the smallest teacher-subject key among
        /// them: links 7 and 12 with the same Descricao give one row with Codigo 7. An error
        /// returns an empty table.
        /// </summary>
        public static DataTable BuscarDisciplinasPorTurma(int codTurma)
        {
            try
            {
                DataTable dt = new DataTable();

                string cmd = string.Format("SELECT min(professordisciplinasturmas.CodProfessorDisciplina) as Codigo,Descricao FROM professordisciplinasturmas\r\n" +
                                            "                                inner join professordisciplinas on professordisciplinas.Codigo=professordisciplinasturmas.CodProfessorDisciplina\r\n" +
                                            "\t\t\t\t\t\t\t\tinner join Disciplinas on Disciplinas.Codigo=ProfessorDisciplinas.CodDisciplina\r\n" +
                                            "                                where professordisciplinasturmas.CodTurma={0} group by Descricao;", codTurma);

                return Motor.Conexao.Select(cmd);
            }
            catch (Exception)
            {

            }

            return new DataTable();
        }

        /// <summary>
        /// Same grouping as BuscarDisciplinasPorTurma, filtered by teacher instead of class, so
        /// only subjects that already have at least one class link are listed.
        /// </summary>
        public static DataTable BuscarDisciplinasPorProfessor(int codProfessor)
        {
            try
            {
                DataTable dt = new DataTable();

                string cmd = string.Format("SELECT min(professordisciplinasturmas.CodProfessorDisciplina) as Codigo,Descricao FROM professordisciplinasturmas\r\n" +
                                            "  inner join professordisciplinas on professordisciplinas.Codigo=professordisciplinasturmas.CodProfessorDisciplina\r\n" +
                                            "\t\t\t\t\t\t\t\tinner join Disciplinas on Disciplinas.Codigo=ProfessorDisciplinas.CodDisciplina\r\n" +
                                            "  where professordisciplinas.CodProfessor={0} group by Descricao;", codProfessor);

                return Motor.Conexao.Select(cmd);
            }
            catch
            {

            }

            return new DataTable();
        }
    }
}
