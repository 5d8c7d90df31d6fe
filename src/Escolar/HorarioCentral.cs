using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NPSolucoes;
using NPSolucoesSGBD;


namespace SyneVo.Escolar
{
    /// <summary>
    /// A timetable entry links a class, a time slot, a weekday and a teacher-subject pair. Each
    /// linked object starts as an empty instance, so reading its Codigo never throws on a fresh
    /// entry.
    /// </summary>
    public class HorarioCentral
    {
        public int Codigo { get; set; }

        public TurmaCentral Turma = new TurmaCentral();
        public PeriodoHorarioCentral PeriodoHorario = new PeriodoHorarioCentral();
        public DiaSemanaCentral DiaSemana = new DiaSemanaCentral();
        public ProfessorDisciplinasCentral ProfessorDisciplinas = new ProfessorDisciplinasCentral();

        public HorarioCentral():this(0)
        {
            
        }
        public HorarioCentral(int codigo)
        {
            Codigo = codigo;
        }
        #region Métodos
        public static String Tabela = Constante.Tabela.Horarios;
        public static class Campos
        {
            public static String Codigo = Constante.Campo.Codigo;
            public static String CodTurma = Constante.Campo.CodTurma;
            public static String CodPeriodoHorario = Constante.Campo.CodPeriodoHorarios;
            public static String CodDiaSemana = Constante.Campo.CodDiaSemana;
            public static String CodProfessorDisciplinas = Constante.Campo.CodProfessorDisciplina;

        }

        //Método get. Busca um registo específico no banco de dados baseado na propriedade Codigo
        public HorarioCentral Get()
        {
            try
            {
                

                if (this.Codigo==0) return new HorarioCentral(); //Se o código da instância for 0 ele não faz a busca e retorna uma instância vazia

                
                // The criterion is built by concatenating the integer Codigo, so it only ever
                // holds digits.
                DataTable dados = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + "=" + Codigo );

                //Se a quantidade de linhas na tabela retornada for menor ou igual a 0 ele retornará uma instância vazia de HorarioCentral
                if (dados.Rows.Count <= 0) return new HorarioCentral();
                
                // All four link codes are read from the row before any nested Get runs, so each
                // nested lookup already has its key when it starts.
                Turma.Codigo = Conversor.GetNumero(dados.Rows[0][Campos.CodTurma]);
                PeriodoHorario.Codigo = Conversor.GetNumero(dados.Rows[0][Campos.CodPeriodoHorario]);
                DiaSemana.Codigo = Conversor.GetNumero(dados.Rows[0][Campos.CodDiaSemana]);
                ProfessorDisciplinas.Codigo = Conversor.GetNumero(dados.Rows[0][Campos.CodProfessorDisciplinas]);
                // The argument 1 is the depth passed to the class lookup. Its meaning is defined
                // by TurmaCentral.Get.
                Turma.Get(1);
                PeriodoHorario.Get();
                DiaSemana.Get();
                ProfessorDisciplinas.Get();

                // On success the method returns this same instance, filled in. On a missing row or
                // an exception it returns a new empty instance, so callers must use the return
                // value rather than assume this object was loaded.
                return this;
            }
            catch (Exception)
            {

                return new HorarioCentral(); 
            }
            
        }
        

        //Que retornará uma lista com campos .
        private List<String> GetCampos()
        {

            List<String> campos = new List<String>();
            try
            {
                // A link is written only when its code is above 0. This means an unset link is
                // left out of the insert or update instead of being stored as 0.
                if (Turma.Codigo > 0) campos.Add(Campos.CodTurma);
                if (PeriodoHorario.Codigo > 0) campos.Add(Campos.CodPeriodoHorario);
                if (DiaSemana.Codigo > 0) campos.Add(Campos.CodDiaSemana);
                if (ProfessorDisciplinas.Codigo > 0) campos.Add(Campos.CodProfessorDisciplinas);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return campos;
        }
        //Que retornará uma lista com valores.
        private List<Object> GetValores()
        {

            List<Object> valores = new List<Object>();
            try
            {
                // The conditions here must match GetCampos one for one and in the same order.
                // Otherwise values end up in the wrong columns. For example, with no weekday set,
                // both lists hold three items and skip the weekday column.
                if (Turma.Codigo > 0) valores.Add(Turma.Codigo);
                if (PeriodoHorario.Codigo > 0) valores.Add(PeriodoHorario.Codigo);
                if (DiaSemana.Codigo > 0) valores.Add(DiaSemana.Codigo);
                if (ProfessorDisciplinas.Codigo > 0) valores.Add(ProfessorDisciplinas.Codigo);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return valores;
        }

        //Insere na tabela a instância atual e retorna o código da insercao
        //Caso aconteça algum erro na tentativa de inserção, ele retornará 0.
        public int Inserir()
        {
            //Variável que receberá o código de inserção e que será retornada.
            int resultado = 0;

            //Se a instância atual já existe ao invés de inserir, ele atualiza
            if (Codigo > 0)
            {
                // Any entry that already has a positive Codigo is routed to an update. The return
                // value is then whatever Actualizar returns, not a new code.
                return Actualizar();
            }


            try
            {
                resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
            return resultado;

        }

        //Atualiza os dados da instância atual na tabela e retorna o código da atualização
        //Caso aconteça algum erro na tentativa de atualização, ele retornará 0.
        public int Actualizar()
        {
            //Variável que receberá o código de inserção e que será retornada.
            int resultado = 0;


            try
            {
                // Errors here are swallowed and 0 is returned with no message, unlike Inserir,
                // which shows the message.
                resultado = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return resultado;
        }

        //Elimina a instância  da tabela . Se a eliminação for bem sucedida ele retorna true, caso contrário false.
        public Boolean Eliminar()
        {
            Boolean resultado = false;

            try
            {
                resultado = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + Codigo);

            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }
        public bool DesvincularPorProf(int CodProfDisc, int codturma)
        {
            bool select=false;
            try
            {
                // This clears only the teacher-subject link for the given class. The timetable
                // rows themselves stay, with an empty teacher slot.
                string sql = string.Format("update Horarios set CodProfessorDisciplina=null where Horarios.CodTurma={0} and Horarios.CodProfessorDisciplina={1};", codturma, CodProfDisc);
                select = Motor.Conexao.Update(sql);
            }
            catch (Exception)
            {
                return false;
            }
            return select;
        }
        public bool DesvincularPorProf(int CodProfDisc)
        {
            bool select = false;
            try
            {
                // Same as the overload above, but across every class that uses this
                // teacher-subject pair.
                string sql = string.Format("update Horarios set CodProfessorDisciplina=null where Horarios.CodProfessorDisciplina={0};", CodProfDisc);
                select = Motor.Conexao.Update(sql);
            }
            catch (Exception)
            {
                return false;
            }
            return select;
        }
        #endregion

        #region Métodos Estáticos
        /// <summary>
        /// Returns the Codigo of the entry that already holds this class, slot and weekday, or 0 if
        /// none exists or the query fails. Only the first row is used.
        /// </summary>
        public static int Verificar(int codTurma, int codPeriodoHorario, int codDiaSemana)
        {
            //variável que armazena o código do horário encontrado
            int codigo = 0;
            try
            {
                //tabela que irá conter o retorno da consulta
                DataTable dados = new DataTable();

                //consulta
                string sql = string.Format(@"select Horarios.Codigo from Horarios where 
                                Horarios.CodDiaSemana={0} and Horarios.CodPeriodoHorarios={1} and 
                                Horarios.CodTurma={2};",
                                codDiaSemana, codPeriodoHorario, codTurma);

                //atribuição da tabela com o resultado da consulta que foi executada
                dados = Motor.Conexao.Select(sql);

                //Verifica se o número de linhas na tabela é maior do que 0, se for
                //significa que foram encontrados dados retornados pela consulta, logo
                //atribui o primeiro e único valor da tabela à varíavel codigo que será retornada
                if (dados.Rows.Count > 0) codigo = Conversor.GetNumero(dados.Rows[0][0]);
            }
            catch
            {
            }

            return codigo;
        }
        /// <summary>
        /// Returns the class code of the given entry, or 0 if it is not found or the query fails.
        /// </summary>
        public static int BuscarTurma(int Codigo)
        {
            //variável que armazena o código da turma encontrada
            int turma = 0;
            try
            {
                //tabela que irá conter o retorno da consulta
                DataTable dados = new DataTable();

                //consulta
                string sql = string.Format(@"select Horarios.CodTurma from Horarios where Horarios.Codigo={0}"
                                ,Codigo);

                //atribuição da tabela com o resultado da consulta que foi executada
                dados = Motor.Conexao.Select(sql);

                //Verifica se o número de linhas na tabela é maior do que 0, se for
                //significa que foram encontrados dados retornados pela consulta, logo
                //atribui o primeiro e único valor da tabela à varíavel turma que será retornada
                if (dados.Rows.Count > 0) turma = Conversor.GetNumero(dados.Rows[0][0]);
            }
            catch
            {
            }

            return turma;
        }
        /// <summary>
        /// Returns true when the teacher already has an entry on the same weekday whose slot
        /// overlaps the given entry's slot. Since that entry's
        /// own row matches as well, the result is also true when the teacher is already in it.
        /// </summary>
        public static bool VerificarDisponibilidade(int Codigo, int CodProfesosr)
        {
            bool resultado = false;
            try
            {
                //objeto de horário para pegar o dia da semana e o período horário
                HorarioCentral horario = new HorarioCentral(Codigo).Get();

                //tabela que armazena o retorno da consulta
                DataTable dados = new DataTable();

                //consulta
                string sql = string.Format(@"select * from Horarios
                                join ProfessorDisciplinas on ProfessorDisciplinas.Codigo=Horarios.CodProfessorDisciplina
                                join Professores on Professores.Codigo=ProfessorDisciplinas.CodProfessor
                                join PeriodoHorarios on PeriodoHorarios.Codigo=Horarios.CodPeriodoHorarios
                                where Professores.Codigo={0} and Horarios.CodDiaSemana={1} and 
                                ((CONVERT(time,'{2}') between CONVERT(time,PeriodoHorarios.Entrada) and CONVERT(time,PeriodoHorarios.Saida)) or
                                 (CONVERT(time,'{3}') between CONVERT(time,PeriodoHorarios.Entrada)  and CONVERT(time,PeriodoHorarios.Saida)) or
                                 (CONVERT(time,PeriodoHorarios.Entrada) between CONVERT(time,'{2}') and CONVERT(time,'{3}')));"
                                , 
                                CodProfesosr,
                                horario.DiaSemana.Codigo,
                                (horario.PeriodoHorario.Entrada ?? "").Replace("'", "''"), 
                                (horario.PeriodoHorario.Saida ?? "").Replace("'", "''"));
                // MariaDB has no CONVERT(time, x), so it compares with TIME(x) instead.
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    return Motor.Conexao.Select(@"select * from Horarios
                                join ProfessorDisciplinas on ProfessorDisciplinas.Codigo=Horarios.CodProfessorDisciplina
                                join Professores on Professores.Codigo=ProfessorDisciplinas.CodProfessor
                                join PeriodoHorarios on PeriodoHorarios.Codigo=Horarios.CodPeriodoHorarios
                                where Professores.Codigo=@p0 and Horarios.CodDiaSemana=@p1 and
                                ((TIME(@p2) between TIME(PeriodoHorarios.Entrada) and TIME(PeriodoHorarios.Saida)) or
                                 (TIME(@p3) between TIME(PeriodoHorarios.Entrada) and TIME(PeriodoHorarios.Saida)) or
                                 (TIME(PeriodoHorarios.Entrada) between TIME(@p2) and TIME(@p3)));",
                                CodProfesosr, horario.DiaSemana.Codigo, horario.PeriodoHorario.Entrada ?? "", horario.PeriodoHorario.Saida ?? "").Rows.Count > 0;
                }

                //verifica se o número de linhas da tabela é maior do que 0
                //significa que existe algum horário com a disciplina e professor passados por parâmetros
                //e marcados para a mesma data em uma cola com período de horário igual ao que o usuário 
                //está tentando inserir atualmente
                if (Motor.Conexao.Select(sql).Rows.Count > 0) resultado = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return resultado;
        }
        /// <summary>
        /// Returns true when any entry of this class using the given teacher-subject overlaps, on
        /// the same weekday, an entry of the given teacher. The overlap rule is the same BETWEEN test
        /// as the overload above. Errors give false silently.
        /// </summary>
        public static bool VerificarDisponibilidade(int Codturma, int CodProfessor, int CodProfessorDisciplina)
        {
            bool resultado = false;
            try
            {
                //tabela que armazena o retorno da consulta
                DataTable dados = new DataTable();

                //consulta
                string sql = $@"  select * from Horarios as h1 
                                    join ProfessorDisciplinas on ProfessorDisciplinas.Codigo=h1.CodProfessorDisciplina
	                                join Professores on Professores.Codigo=ProfessorDisciplinas.CodProfessor
	                                join PeriodoHorarios as p1 on p1.Codigo=h1.CodPeriodoHorarios
                                  where h1.CodTurma={Codturma} and h1.CodProfessorDisciplina={CodProfessorDisciplina} 
                                  and Exists 
                                  (
	                                select * from Horarios as h2
	                                join ProfessorDisciplinas on ProfessorDisciplinas.Codigo=h2.CodProfessorDisciplina
	                                join Professores on Professores.Codigo=ProfessorDisciplinas.CodProfessor
	                                join PeriodoHorarios as p2 on p2.Codigo=h2.CodPeriodoHorarios
	                                where Professores.Codigo={CodProfessor} and h2.CodDiaSemana=h1.CodDiaSemana and 
	                                ((p1.Entrada between p2.Entrada and p2.Saida) or
	                                (p1.Saida between p2.Entrada and p2.Saida) or
	                                (p2.Entrada between p1.Entrada and p1.Saida))
                                   );
                                ";

                //verifica se o número de linhas da tabela é maior do que 0
                //significa que existe algum horário com a disciplina e professor passados por parâmetros
                //e marcados para a mesma data em uma cola com período de horário igual ao que o usuário 
                //está tentando inserir atualmente
                if (Motor.Conexao.Select(sql).Rows.Count > 0) resultado = true;
            }
            catch (Exception)
            {
            }
            return resultado;
        }
        #endregion
    }
}
