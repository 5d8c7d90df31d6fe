/*
 * Reads, writes and queries student enrolment records, each linking a student, a class group and a
 * document, with a date and a status. An instance is filled by setting Codigo and calling Get, or
 * built up field by field and saved through Inserir, which falls back to Actualizar when a code
 * already exists. GetCampos and GetValores together turn the set fields into the paired column and
 * value lists that both save paths send to the database layer. The static methods run standalone
 * SQL for searches, fee totals, code lookups and overdue fees, and return an empty table, 0 or
 * false when anything throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes;
using NPMultiSGBD;


namespace SyneVo
{
    public class MatriculasCentral
    {

        public static string Tabela = Constante.Tabela.MatriculaEscolar;
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodAluno = Constante.Campo.CodAluno;
            public static string CodTurma = Constante.Campo.CodTurma;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string Data = Constante.Campo.Data;
            public static string Status = Constante.Campo.status;
        }


        public int Codigo { get; set; }
        public AlunoCentral Aluno = new AlunoCentral();
        public TurmaCentral Turma = new TurmaCentral();
        public DocumentoCentral Documento = new DocumentoCentral();
        public DateTime data { get; set; }
        public int status { get; set; }

        public MatriculasCentral() { }
        public MatriculasCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns a new empty instance when Codigo is 0, when no row matches or when any step
        /// throws; otherwise fills this instance and returns it. Only the codes of the student,
        /// class group and document are read from the row, and their full objects are loaded only
        /// when ciclos is above 0, each being passed the same ciclos value unchanged.
        /// </summary>
        public MatriculasCentral Get(int ciclos)
        {
            try
            {
                //VERIFICA SE O CÓDIGO É ZERO
                if (Codigo == 0)
                {
                    return new MatriculasCentral();
                }
                //DECLARAÇÕES
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                //VERIFICANDO
                if (dt.Rows.Count <= 0)
                {
                    return new MatriculasCentral();
                }

                //ATRIBUIÇÕES
                this.Aluno.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodAluno].ToString());
                this.data = Conversor.GetDateTime(dt.Rows[0][Campos.Data]);
                this.Turma.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodTurma]);
                this.Documento.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodDocumento]);
                this.status = Conversor.GetNumero(dt.Rows[0][Campos.Status]);
                if (ciclos <= 0) return this;
                this.Documento.Get(ciclos);
                this.Aluno.Get(ciclos);
                this.Turma.Get(ciclos);
                return this;
            }
            catch (Exception) { return new MatriculasCentral(); }
        }

        /// <summary>
        /// Column names are matched to GetValores by position, so both methods must test the same
        /// fields in the same order. For example, student 5, class group 0, document 7, an unset
        /// date and status 1 give the columns CodAluno, CodDocumento and Status here and the values
        /// 5, 7 and 1 there.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (Aluno.Codigo > 0) lista.Add(Campos.CodAluno);
                if (Turma.Codigo > 0) lista.Add(Campos.CodTurma);
                if (Documento.Codigo > 0) lista.Add(Campos.CodDocumento);
                if (data != default(DateTime)) lista.Add(Campos.Data);
                // Status is sent whenever it is zero or positive, so a status of 0 is still
                // written; only a negative status leaves the column out.
                if (status >=0) lista.Add(Campos.Status);
            }
            catch (Exception)
            {
            }

            return lista;

        }
        private List<Object> GetValores()
        {
            List<Object> lista = new List<object>();
            try
            {
                if (Aluno.Codigo > 0) lista.Add(Aluno.Codigo);
                if (Turma.Codigo > 0) lista.Add(Turma.Codigo);
                if (Documento.Codigo > 0) lista.Add(Documento.Codigo);
                if (data != default(DateTime)) lista.Add(data);
                if (status >=0) lista.Add(status);
            }
            catch (Exception)
            {
            }

            return lista;
        }

        /// <summary>
        /// Saving a record that already has a code is passed to Actualizar, so this single method
        /// serves both new and existing enrolments.
        /// </summary>
        public int Inserir()
        {
            int actualizado = 0;

            if (Codigo > 0)
            {
                return Actualizar();
            }

            // Set before the lists are built, so every new enrolment is stored with status 1
            // whatever value it held before.
            status = 1;
            try
            {

                // The code returned by the insert is kept in Codigo, so a later call on the same
                // instance goes to Actualizar instead of inserting again.
                actualizado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                Codigo = actualizado;
            }
            catch (Exception ex)
            {
                // Insert errors are shown to the user in a Windows Forms message box, and 0 is
                // returned as the failed code.
                System.Windows.Forms.MessageBox.Show(ex.Message);return 0;
            }
            return actualizado;
        }
        /// <summary>
        /// Updates the row with the current Codigo, using only the columns GetCampos includes, so
        /// unset fields keep their stored values; returns 0 on error.
        /// </summary>
        public int Actualizar()
        {
            int actualizado = 0;

            try
            {

                actualizado = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));

            }
            catch (Exception)
            {
                return 0;
            }
            return actualizado;
        }

        /// <summary>
        /// Builds the search SQL piece by piece over active enrolments of active entities of the
        /// current company, and returns an empty table on any error.
        /// </summary>
        public static DataTable BuscarMatricula(string Descricao, string typeSearh, bool OrderByName = false, bool finalizado = false,int codTurma=0,int codAno=0)
        {
            DataTable dt = new DataTable();
            try
            {
                string SQL = string.Format(@"SELECT matriculaescolar.Codigo, entidades.Nome, alunos.Numero, turmas.Descricao Turma, classes.Descricao as Classe, curso.Descricao Curso, entidades.Foto 
                                FROM matriculaescolar join alunos on alunos.Codigo=matriculaescolar.CodAluno 
                                join turmas on turmas.Codigo=matriculaescolar.CodTurma
                                join AnoLectivo on AnoLectivo.Codigo=turmas.CodAnoLectivo
                                join entidades on entidades.Codigo=alunos.CodEntidade join cursoclasses on cursoclasses.Codigo=turmas.CodCursoClasse
                                join curso on curso.Codigo=cursoclasses.CodCurso join classes on classes.Codigo=cursoclasses.CodClasse
                                where entidades.codigo > 3 and entidades.codempresa={0} and entidades.status = 1 and matriculaescolar.status = 1 ", Motor.Empresa.Codigo);
                // finalizado picks enrolments of closed school years (status 0) instead of open
                // ones (status 1).
                if (finalizado)
                {
                    SQL += " and  AnoLectivo.status = 0";
                }
                else
                {
                    SQL += " and  AnoLectivo.status = 1";
                }

                // Only the exact values "Nome", "Numero" and "BI" add a text filter; any other
                // value searches with no text filter. The text is upper-cased and its single
                // quotes doubled, so "ana" becomes LIKE '%ANA%'.
                if (typeSearh == "Nome")
                {
                    SQL += " and entidades.Nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%' ";
                }
                else if (typeSearh == "Numero")
                {
                    SQL += " and alunos.Numero like '%" + Descricao.ToUpper().Replace("'", "''") + "%' ";
                }
                else if (typeSearh == "BI")
                {
                    SQL += " and Entidades.Contribuinte like '%" + Descricao.ToUpper().Replace("'", "''") + "%' ";
                }
                // Class group and school year filters apply only for codes above 0, so the default
                // 0 leaves them out.
                if (codTurma > 0)
                {
                    SQL += string.Format(" and turmas.Codigo={0} ",codTurma);
                }
                if (codAno > 0)
                {
                    SQL += string.Format(" and AnoLectivo.Codigo={0}",codAno);
                }


                if (OrderByName)
                {
                    SQL += " order by entidades.Nome ";
                }
                else
                {
                    SQL += " order by alunos.Numero " ;
                }
                dt = Motor.Conexao.Select(SQL);


            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Fetches the enrolment details of the enrolment linked to one document, including
        /// guardian names, shift and school year. Because every join is an inner join, an enrolment
        /// with no matching guardian or period row is not returned.
        /// </summary>
        public static DataTable BuscarDocMatricula(int cod)
        {
            DataTable dt = new DataTable();

            try
            {
                string SQL = string.Format(@"SELECT matriculaescolar.Codigo, entidades.Nome, alunos.Numero, turmas.Descricao as turma, classes.Descricao as classe, curso.Descricao as curso,Periodos.Descricao as Hora,AnoLectivo.Descricao as Sigla, entidades.Foto, encarregados.NomeDoPai as Pai, encarregados.NomeDaMae as Mae 
                                FROM matriculaescolar 
								join alunos on alunos.Codigo=matriculaescolar.CodAluno 
								join encarregados on encarregados.Codigo=alunos.CodEncarregado
								join turmas on turmas.Codigo=matriculaescolar.CodTurma
                                join entidades on entidades.Codigo=alunos.CodEntidade 
								join cursoclasses on cursoclasses.Codigo=turmas.CodCursoClasse
                                join curso on curso.Codigo=cursoclasses.CodCurso
								join classes on classes.Codigo=cursoclasses.CodClasse
								join Periodos on Periodos.Codigo=Turmas.CodPeriodo
								join AnoLectivo on AnoLectivo.Codigo=Turmas.CodAnoLectivo
                                where entidades.codigo > 3 and entidades.codempresa={0} and entidades.status = 1 and matriculaescolar.status = 1 and matriculaescolar.CodDocumento =", Motor.Empresa.Codigo) + cod.ToString();

                dt = Motor.Conexao.Select(SQL);

            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Totals each student's fee rows for one enrolment, grouped by class and fee value, with a
        /// sum of Total per group.
        /// </summary>
        public static DataTable Pagamentoanual(int CodMatricula)
        {
            DataTable dt = new DataTable();

            try
            {
                string SQL = string.Format(@"select Classes.Descricao, Propinas.Valor, sum(propinas.Total) as Total from Propinas
                                left join Documentos on Documentos.Codigo=Propinas.CodDocumento
                                join MatriculaEscolar on MatriculaEscolar.Codigo=Propinas.CodMatriculaEscolar
                                join Turmas on Turmas.Codigo=MatriculaEscolar.CodTurma
                                join CursoClasses on CursoClasses.Codigo=Turmas.CodCursoClasse
                                join Classes on Classes.Codigo=CursoClasses.CodClasse
                                where Propinas.CodMatriculaEscolar={0}
                                group by Classes.Descricao,Propinas.Valor ", CodMatricula);

                dt = Motor.Conexao.Select(SQL);

            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Returns the code of the first enrolment linked to the document, or 0 when none exists or
        /// the query fails.
        /// </summary>
        public static int GetCodigoPorDocumento(int CodDocumento)
        {
            int cod = 0;
            try
            {
                string SQL = "select Codigo from MatriculaEscolar where CodDocumento=" + CodDocumento.ToString();
                DataTable dt = Motor.Conexao.Select(SQL);
                if (dt.Rows.Count > 0)
                {
                    cod = Conversor.GetNumero(dt.Rows[0][0]);
                }

            }
            catch (Exception)
            {
            }
            return cod;
        }

        /// <summary>
        /// LIKE is used with no wildcards added, so the student number has to match as a whole;
        /// single quotes are doubled before it is put into the SQL. Returns 0 when nothing matches
        /// or on error, including a null number.
        /// </summary>
        public static int GetCodMatricula(string NumeroAluno, int CodTurma)
        {
            int cod = 0;
            try
            {
                string SQL = "select MatriculaEscolar.Codigo from MatriculaEscolar   join alunos on alunos.Codigo=MatriculaEscolar.CodAluno where alunos.Numero like '" + NumeroAluno.Replace("'", "''") + "' and CodTurma=" + CodTurma.ToString();
                DataTable dt = Motor.Conexao.Select(SQL);
                if (dt.Rows.Count > 0)
                {
                    cod = Conversor.GetNumero(dt.Rows[0][0]);
                }

            }
            catch (Exception)
            {
            }
            return cod;
        }

        /// <summary>
        /// Same grouping as Pagamentoanual, but only fee rows with Mes above 0 are counted and the
        /// documents table is not joined.
        /// </summary>
        public static DataTable BuscarPagamentoTotalMatricula(int CodMatricula)
        {
            DataTable dt = new DataTable();

            try
            {
                string SQL = @"select Classes.Descricao, Valor, sum(Total) as Total from Propinas join MatriculaEscolar on MatriculaEscolar.Codigo=Propinas.CodMatriculaEscolar";
                SQL += @" join Turmas on Turmas.Codigo=MatriculaEscolar.CodTurma join CursoClasses on CursoClasses.Codigo=Turmas.CodCursoClasse";
                SQL += @" join Classes on Classes.Codigo=CursoClasses.CodClasse where Propinas.Mes>0 and Propinas.CodMatriculaEscolar=" + CodMatricula.ToString();
                SQL += @" group by Classes.Descricao, Propinas.Valor";
                dt = Motor.Conexao.Select(SQL);

            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// True when the student has at least one enrolment row of any status; false when there is
        /// none or the query fails.
        /// </summary>
        public static bool BuscarAluno(object codAluno)
        {
            DataTable turmasAligadas = new DataTable();
            try
            {
                string SQL = string.Format(@"select * from MatriculaEscolar where MatriculaEscolar.CodAluno={0};", Conversor.GetNumero(codAluno));
                turmasAligadas = Motor.Conexao.Select(SQL);
                if (turmasAligadas.Rows.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Lists, for one class group, each enrolment with unpaid fees (status 0) due on or before
        /// today, with a count of those fees in PorLiquidar. Enrolments with no such fees do not
        /// appear.
        /// </summary>
        public static DataTable BuscarEndividados(int CodTurma)
        {
            DataTable table = new DataTable();

            try
            {

                // The date literal goes through convert(DATE, ...) by default, while for MySQL it
                // is replaced by a plain quoted string.
                string fomatDate = "convert(DATE, '" + Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()) + "')";
                if (NPSolucoesSGBD.Definicoes.SGBD == Constante.SGBD.MySQL)
                {
                    fomatDate = "'" + Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()) + "'";
                }
                string SQL = string.Format(@" select MatriculaEscolar.codigo, alunos.Numero,Entidades.Nome, COUNT(Propinas.Codigo) as PorLiquidar
                                 from propinas 
                                 join MatriculaEscolar on MatriculaEscolar.Codigo= Propinas.CodMatriculaEscolar
                                 join alunos on alunos.Codigo= MatriculaEscolar.CodAluno
                                 join Entidades on Entidades.Codigo= alunos.CodEntidade
                                 where Propinas.status=0 and MatriculaEscolar.{0}={1} and (Propinas.DataVencimento <={2})
                                 group by MatriculaEscolar.codigo,Entidades.Nome,alunos.Numero;",
                                         MatriculasCentral.Campos.CodTurma,
                                         CodTurma, fomatDate);
                table = Motor.Conexao.Select(SQL);

            }
            catch (Exception)
            {
            }
            return table;
        }
    }
}
