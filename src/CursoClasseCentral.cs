/*
 * Maps one row of the course-class table to an object that holds three fee amounts and links to a
 * course, a class and an assessment criterion. It also offers static queries that join that table
 * with classes, course types and courses. Get loads the row whose key is in Codigo and, when
 * ciclos is positive, asks the linked objects to load themselves. Inserir and Actualizar write
 * back only the columns that GetCampos and GetValores choose from the current values. Each method
 * that reaches the database goes through Motor and turns an exception into an empty or zero
 * result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class CursoClasseCentral
    {
        /// <summary>
        /// Column names used both to read rows in Get and to build the column list for writes; each
        /// value is taken from the shared constants.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string ValorMatricula = NPSolucoes.Constante.Campo.ValorMatricula;
            public static string ValorConfirmacao = NPSolucoes.Constante.Campo.ValorConfirmacao;
            public static string ValorMensalidade = NPSolucoes.Constante.Campo.ValorMensalidade;
            public static string CodCurso = NPSolucoes.Constante.Campo.CodCurso;
            public static string CodClasse = NPSolucoes.Constante.Campo.CodClasse;
            public static string CodCriterioAvaliacao = NPSolucoes.Constante.Campo.CodCriterioAvaliacao;
        }

        public int Codigo { get; set; }
        public double ValorMatricula { get; set; }
        public double ValorConfirmacao { get; set; }
        public double ValorMensalidade { get; set; }
        public CriterioAvaliacaoCentral CriterioAvaliacao = new CriterioAvaliacaoCentral();
        public static string Tabela = NPSolucoes.Constante.Tabela.CursoClasse;
        public CursoCentral Curso = new CursoCentral();
        public ClasseCentral Classe = new ClasseCentral();

        public CursoClasseCentral() { }

        public CursoClasseCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills this instance from the row whose key is Codigo and returns it. A zero or negative
        /// key, no matching row or any exception returns a fresh empty instance instead, so callers
        /// must use the return value rather than assume this was filled.
        /// </summary>
        public CursoClasseCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new CursoClasseCentral();

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString());
                if (Tab.Rows.Count <= 0)
                    return new CursoClasseCentral();

                ValorMensalidade = NPSolucoes.Conversor.GetDouble(Tab.Rows[0][Campos.ValorMensalidade]);
                ValorMatricula = NPSolucoes.Conversor.GetDouble(Tab.Rows[0][Campos.ValorMatricula]);
                ValorConfirmacao = NPSolucoes.Conversor.GetDouble(Tab.Rows[0][Campos.ValorConfirmacao]);
                Curso.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][Campos.CodCurso]);
                Classe.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][Campos.CodClasse]);
                CriterioAvaliacao.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][Campos.CodCriterioAvaliacao]);

                // With ciclos zero or less only the linked codes are set. A positive ciclos makes
                // Curso, Classe and CriterioAvaliacao load their own rows, and each receives the
                // same ciclos value unchanged.
                if (ciclos <= 0)
                    return this;

                Curso.Get(ciclos);
                Classe.Get(ciclos);
                CriterioAvaliacao.Get(ciclos);

                return this;
            }
            catch (Exception e)
            {
                // Fields assigned before the failure stay on this instance, but the caller
                // receives an empty object.
                return new CursoClasseCentral();
            }
        }

        /// <summary>
        /// Builds the column list for a write. It must test the same conditions in the same order
        /// as GetValores, because the two lists are paired by position. Amounts are sent when zero
        /// or above, so an amount is left out only when it is negative; links are sent only when
        /// their code is positive. Example: ValorConfirmacao 0, ValorMatricula 5000,
        /// ValorMensalidade -1, Curso 3, Classe 0 and CriterioAvaliacao 2 give ValorConfirmacao,
        /// ValorMatricula, CodCurso, CodCriterioAvaliacao.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (ValorConfirmacao >= 0)
                    Campos.Add(CursoClasseCentral.Campos.ValorConfirmacao);
                if (ValorMatricula >= 0)
                    Campos.Add(CursoClasseCentral.Campos.ValorMatricula);
                if (ValorMensalidade >= 0)
                    Campos.Add(CursoClasseCentral.Campos.ValorMensalidade);
                if (Curso.Codigo > 0)
                    Campos.Add(CursoClasseCentral.Campos.CodCurso);
                if (Classe.Codigo > 0)
                    Campos.Add(CursoClasseCentral.Campos.CodClasse);
                if (CriterioAvaliacao.Codigo > 0)
                    Campos.Add(CursoClasseCentral.Campos.CodCriterioAvaliacao);
            }
            catch (Exception e)
            {
            }
            return Campos;
        }

        /// <summary>
        /// Produces the values matching GetCampos one for one; for the example there it yields 0,
        /// 5000, 3, 2.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (ValorConfirmacao >= 0)
                    Valores.Add(ValorConfirmacao);
                if (ValorMatricula >= 0)
                    Valores.Add(ValorMatricula);
                if (ValorMensalidade >= 0)
                    Valores.Add(ValorMensalidade);
                if (Curso.Codigo > 0)
                    Valores.Add(Curso.Codigo);
                if (Classe.Codigo > 0)
                    Valores.Add(Classe.Codigo);
                if (CriterioAvaliacao.Codigo > 0)
                    Valores.Add(CriterioAvaliacao.Codigo);
            }
            catch (Exception e)
            {
            }
            return Valores;
        }

        /// <summary>
        /// Returns the key of the new row as read back by InsertGetCodigo, or 0 if the insert
        /// throws.
        /// </summary>
        public int Inserir()
        {
            int Resultado = 0;
            // An instance that already has a key is updated instead, so Inserir serves for both
            // new and existing rows.
            if (Codigo > 0)
                return Actualizar();

            try
            {
                Resultado = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception e)
            {
                return 0;
            }
            return Resultado;
        }

        /// <summary>
        /// Writes the columns chosen by GetCampos to the row keyed by Codigo. The Update result is
        /// converted to a number, and a positive result is replaced by Codigo, so a successful call
        /// returns the row's key; an exception returns 0.
        /// </summary>
        public int Actualizar()
        {
            int Resultado = 0;
            try
            {
                Resultado = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (Resultado > 0)
                    Resultado = Codigo;
            }
            catch (Exception e)
            {
                return 0;
            }
            return Resultado;
        }

        /// <summary>
        /// Deletes every course-class row of the given course and returns Delete's result, or false
        /// on an exception; it does not read this instance's fields.
        /// </summary>
        public bool EliminarPorCurso(int CodCurso)
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Delete(Tabela, Campos.CodCurso + " = " + CodCurso.ToString());
            }
            catch (Exception e)
            {
                return Resultado;
            }
            return Resultado;
        }

        /// <summary>
        /// Lists, for one course, each course-class key with its class key and class description.
        /// The inner joins to tipocurso and curso keep only classes whose course type and course
        /// rows exist. Errors give an empty table.
        /// </summary>
        public static DataTable BuscarClassesPorCurso(object CodCurso)
        {
            DataTable Tab = new DataTable();
            try
            {
                string Sql = string.Format(@"select cursoclasses.Codigo,classes.Codigo as CodClasse, classes.Descricao  
                            from cursoclasses 
                            inner join classes on classes.Codigo=cursoclasses.CodClasse
                            inner join tipocurso on tipocurso.Codigo=classes.CodTipoCurso
                            inner join curso on curso.Codigo=cursoclasses.CodCurso
                            where curso.Codigo={0}", NPSolucoes.Conversor.GetNumero(CodCurso));
                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception e)
            {
            }
            return Tab;
        }

        /// <summary>
        /// Same query as BuscarClassesPorCurso, with the monthly fee added as a fourth column.
        /// </summary>
        public static DataTable BuscarClassesMensalidadePorCurso(object CodCurso)
        {
            DataTable Tab = new DataTable();
            try
            {
                string Sql = string.Format(@"select cursoclasses.Codigo,classes.Codigo as CodClasse, classes.Descricao,  
                                CursoClasses.ValorMensalidade
                            from cursoclasses 
                            inner join classes on classes.Codigo=cursoclasses.CodClasse
                            inner join tipocurso on tipocurso.Codigo=classes.CodTipoCurso
                            inner join curso on curso.Codigo=cursoclasses.CodCurso
                            where curso.Codigo={0}", NPSolucoes.Conversor.GetNumero(CodCurso));
                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception e)
            {
            }
            return Tab;
        }

        /// <summary>
        /// Returns one course-type description per course-class row of the course, so a course with
        /// several classes of the same type yields repeated rows.
        /// </summary>
        public static DataTable BuscarTipo(object CodCurso)
        {
            DataTable Tab = new DataTable();
            try
            {
                string Sql = string.Format(@"select tipocurso.Descricao as tipo  
                            from cursoclasses 
                            inner join classes on classes.Codigo=cursoclasses.CodClasse
                            inner join tipocurso on tipocurso.Codigo=classes.CodTipoCurso
                            where cursoclasses.CodCurso={0};", NPSolucoes.Conversor.GetNumero(CodCurso));
                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception e)
            {
            }
            return Tab;
        }

        /// <summary>
        /// Returns the classes of one course type with their fees and assessment criterion. The
        /// format slots are filled in the reverse of the parameter order: {0} gets CodTipoCurso and
        /// {1} gets CodCurso. The OR keeps course-class rows of the course as well as rows with no
        /// course. For CodCurso 4, a class priced both for course 4 and with a null course appears
        /// twice. The inner join to CriterioAvaliacao drops rows without a matching criterion.
        /// </summary>
        public static DataTable BuscarValores(object CodCurso, object CodTipoCurso)
        {
            DataTable Tab = new DataTable();
            try
            {
                string Sql = string.Format(@"select classes.Codigo,classes.Descricao as classe, ValorConfirmacao, ValorMatricula, CriterioAvaliacao.Descricao as Criterio, CodCriterioAvaliacao, ValorMensalidade,tipocurso.Descricao as tipo from classes
                                join cursoclasses on cursoclasses.CodClasse=classes.Codigo
                                join tipocurso on tipocurso.Codigo=classes.CodTipoCurso join CriterioAvaliacao on CriterioAvaliacao.codigo=CursoClasses.CodCriterioAvaliacao 
                                where classes.CodTipoCurso={0} and 
                                (cursoclasses.CodCurso={1} or cursoclasses.CodCurso is null);", NPSolucoes.Conversor.GetNumero(CodTipoCurso), NPSolucoes.Conversor.GetNumero(CodCurso));
                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception e)
            {
            }
            return Tab;
        }

        /// <summary>
        /// Finds the course-class key for a course and class pair. It returns the integer 0 when
        /// nothing matches or on error, but the key as a string when one is found, so callers must
        /// convert the result rather than cast it.
        /// </summary>
        public static object GetCodigoPorCursoClasse(object CodCurso, object CodClasse)
        {
            DataTable Tab = new DataTable();
            try
            {
                string Sql = string.Format(@"select cursoclasses.Codigo from cursoclasses 
                            inner join classes on classes.Codigo=cursoclasses.CodClasse
                            inner join curso on curso.Codigo=cursoclasses.CodCurso
                            where curso.Codigo={0} and classes.Codigo={1}", NPSolucoes.Conversor.GetNumero(CodCurso), NPSolucoes.Conversor.GetNumero(CodClasse));
                Tab = (DataTable)Motor.Conexao.Select(Sql);

                if (Tab.Rows.Count <= 0)
                    return 0;

                // The column is read by the name held in Campos.Codigo, which must match the name
                // the query selects; with several matching rows only the first is used.
                return Tab.Rows[0][Campos.Codigo].ToString();
            }
            catch (Exception e)
            {
            }
            return 0;
        }
        
        /// <summary>
        /// Looks up a class key by exact class description through its course-class rows. Like
        /// GetCodigoPorCursoClasse, it returns 0 as an int or the key as a string.
        /// </summary>
        public static object BuscarCodClasse(object Descricao)
        {
            DataTable Tab = new DataTable();
            try
            {
                // Single quotes in the description are doubled so they stay inside the SQL
                // literal. The alias Codigo lets the result be read through Campos.Codigo below. A
                // class used by several courses matches several rows, and the first is taken.
                string Sql = string.Format(@"select CursoClasses.CodClasse as Codigo FROM CursoClasses 
                                join Classes on Classes.Codigo= CursoClasses.CodClasse
                                where Classes.Descricao='{0}';", Convert.ToString(Descricao).Replace("'", "''"));
                Tab = (DataTable)Motor.Conexao.Select(Sql);

                if (Tab.Rows.Count <= 0)
                    return 0;

                return Tab.Rows[0][Campos.Codigo].ToString();
            }
            catch (Exception e)
            { }
            return 0;
        }
    }
}
