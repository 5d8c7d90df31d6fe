/*
 * Saves and queries the links between a course-class pair and a discipline in the table named by
 * Tabela. An instance holds the link's own Codigo plus two nested objects whose Codigo values
 * become the foreign-key columns. GetCampos and GetValores build matching column and value lists
 * from whichever of those codes are positive. Inserir inserts them or, when Codigo is already set,
 * hands over to Actualizar. The static helpers first turn a course code and a class code into a
 * course-class code through SyneVo.CursoClasseCentral.GetCodigoPorCursoClasse, then read that
 * course-class's discipline codes or delete all of its rows. Failures are caught and reported as
 * false or an empty list rather than thrown.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Escolar

{
    public class CursoClasseDisciplinaCentral
    {
        public static string Tabela = Constante.Tabela.CursosClasseDisciplinas;

        public int Codigo { get; set; }

        public CursoClasseCentral cursoClasse = new CursoClasseCentral();

        public DisciplinaCentral Disciplina = new DisciplinaCentral();

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodCursoClasse = Constante.Campo.CodCursoClasse;
            public static string CodDisciplina = Constante.Campo.CodDisciplina;
        }

        /// <summary>
        /// Must stay in step with GetValores: both test the same conditions in the same order, so
        /// the nth column name pairs with the nth value. A zero or negative code leaves that column
        /// out, so an update never writes it and an insert omits it.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {

                if (cursoClasse.Codigo > 0)
                {
                    campos.Add(Campos.CodCursoClasse);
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

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();

            try
            {

                if (cursoClasse.Codigo > 0)
                {
                    valores.Add(cursoClasse.Codigo);
                }

                if (Disciplina.Codigo > 0)
                {
                    valores.Add(Disciplina.Codigo);
                }

            }
            catch (Exception)
            {


            }
            return valores;
        }

        public bool Inserir()
        {
            bool ok = false;

            // A positive Codigo means the row already exists, so the call becomes an update of
            // that row.
            if (this.Codigo > 0)
            {
                return Actualizar();
            }

            try
            {

                // Returns the bool reported by Insert; ok is still false if the call throws.
                ok = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());


            }
            catch (Exception)
            {
                return ok;
            }

            return ok;
        }

        public bool Actualizar()
        {
            bool ok = false;

            try
            {

                ok = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);

            }
            catch (Exception)
            {
                return false;
            }

            return ok;
        }

        public static List<int> BuscarDisciplinas(Object CodCurso, Object CodClasse)
        {
            DataTable dt = new DataTable();

            List<int> codigos = new List<int>();


            try
            {
                Object codcursoclasse = SyneVo.CursoClasseCentral.GetCodigoPorCursoClasse(CodCurso, CodClasse);

                // The inner joins drop any link whose course-class, class or course row is
                // missing, so only fully joined rows contribute discipline codes.
                String sql = string.Format(@"SELECT * FROM cursosclassedisciplinas
                            inner join cursoclasses on cursoclasses.Codigo=cursosclassedisciplinas.CodCursoClasse
                            inner join classes on classes.Codigo=cursoclasses.CodClasse
                            inner join curso on curso.Codigo=cursoclasses.CodCurso
                            where cursoclasses.Codigo={0}", codcursoclasse);

                dt = Motor.Conexao.Select(sql);

                // If a conversion throws partway through, the catch returns the codes gathered so
                // far.
                foreach (DataRow item in dt.Rows)
                {
                    codigos.Add(Conversor.GetNumero(item["CodDisciplina"]));
                }
            }
            catch (Exception)
            {
            }

            return codigos;
        }

        public static bool EliminarDisciplinasPorCursoClasse(Object CodCurso, Object CodClasse)
        {
            bool ok = false;

            try
            {
                Object codcursoclasse = SyneVo.CursoClasseCentral.GetCodigoPorCursoClasse(CodCurso, CodClasse);

                // Removes every discipline link of that course-class at once, not a single row.
                ok = Motor.Conexao.Delete(Tabela, "CodCursoClasse=" + codcursoclasse);
            }
            catch (Exception)
            {
                return ok;
            }

            return ok;
        }
    }
}
