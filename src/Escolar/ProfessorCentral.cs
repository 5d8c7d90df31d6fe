/*
 * Reads and writes professor rows, each tied to an employee record, a grade record and a date, and
 * offers static queries that list or summarise professors. Get fills the foreign-key codes and,
 * when asked, loads the linked objects. GetCampos and GetValores build matching column and value
 * lists that Inserir and Actualizar hand to Motor.Conexao, and Inserir switches to Actualizar once
 * Codigo is set. The name and code lookups are limited to active entities of the current company
 * (Motor.Empresa.Codigo). The summary queries go through professor-discipline-class links and join
 * their results into comma-separated text. Loading, saving and lookup methods catch errors and
 * return empty tables, empty strings, empty instances or 0.
 */
using NPMultiSGBD;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NPSolucoesSGBD;
namespace SyneVo.Escolar
{
    public class ProfessorCentral
    {
        // Propriedades
        public int Codigo { get; set; }

        /// <summary>
        /// Written only when it differs from default(DateTime), so an unset date is left out of
        /// both inserts and updates.
        /// </summary>
        public DateTime data { get; set; }
        public FuncionarioCentral Funcionario = new FuncionarioCentral();
        public GrauCentral grau = new GrauCentral();

        /// <summary>
        /// Accepts any object and converts it through Conversor.GetNumero, so a code read straight
        /// from a DataRow can be passed in.
        /// </summary>
        public ProfessorCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        // Construtores
        public ProfessorCentral()
        {
            
        }
        // Métodos
        public static string Tabela = Constante.Tabela.Professores;
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodFuncionario = Constante.Campo.CodFuncionario;
            public static string CodGrau = Constante.Campo.CodGrau;
            public static string Data = Constante.Campo.Data;
        }

        // Método get. Busca um professor específico no banco de dados baseado na propriedade Codigo
        public ProfessorCentral Get(int ciclos)
        {
            try
            {


                // A missing code yields a new empty instance and leaves this one untouched, so
                // callers must use the returned value rather than the object they called Get on.
                if (this.Codigo <= 0)
                {
                    return new ProfessorCentral(); //Se o código da instância for menor ou igual a 0 ele não faz a busca e retorna uma instância vazia
                }

                DataTable dados = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " = " + Codigo.ToString());

                //Se a quantidade de linhas na tabela retornada for menor ou igual a 0 ele retornará uma instância vazia de ProfessorCentral
                if (dados.Rows.Count <= 0)
                {
                    return new ProfessorCentral();
                }

                Funcionario.Codigo = Conversor.GetNumero(dados.Rows[0][Campos.CodFuncionario]);
                grau.Codigo = Conversor.GetNumero(dados.Rows[0][Campos.CodGrau]);
                data = Conversor.GetDateTime(dados.Rows[0][Campos.Data]);
                // With ciclos at 0 or below, only the linked codes are filled and no further
                // queries run. A positive value is passed unchanged to Funcionario.Get.
                if (ciclos <= 0)
                {
                    return this;
                }
                Funcionario.Get(ciclos);
                grau.Get();
                return this;
            }
            catch (Exception)
            {

                // Fields already assigned on this instance before the failure stay assigned, even
                // though a fresh empty instance is returned.
                return new ProfessorCentral();
            }

        }



        //Que retornará uma lista com campos .
        private List<String> GetCampos()
        {

            // The conditions here must match GetValores one for one and in the same order, because
            // columns and values are paired by position. For example, Funcionario 5, grau 0 and a
            // set date give [CodFuncionario, Data] here and [5, date] there.
            List<String> campos = new List<String>();
            try
            {
                if (Funcionario.Codigo > 0) campos.Add(Campos.CodFuncionario);
                if (grau.Codigo > 0) campos.Add(Campos.CodGrau);
                if (this.data != default(DateTime)) campos.Add(Campos.Data);


            }
            catch (Exception)
            {
                
            }
            return campos;
        }
        //Que retornará uma lista com valores.
        private List<Object> GetValores()
        {

            // Adds a value under exactly the same tests and in the same order as GetCampos, so
            // that each value lines up with its column.
            List<Object> valores = new List<Object>();
            try
            {
                if (Funcionario.Codigo > 0) valores.Add(Funcionario.Codigo);
                if (grau.Codigo > 0) valores.Add(grau.Codigo);
                if(this.data != default(DateTime)) valores.Add(data);

            }
            catch (Exception)
            {
                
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
                // A positive Codigo means the row already exists, so the call becomes an update
                // and its result is the existing code.
                return Actualizar();
            }


            try
            {

                resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                // resultado is still 0 here, so a failed insert returns 0 as the header comment
                // says.
                return resultado;
            }
            return resultado;

        }

        //Atualiza os dados da instância atual na tabela e retorna o código da instância
        //Caso aconteça algum erro na tentativa de atualização, ele retornará 0.
        public int Actualizar()
        {
            try
            {

                // The value returned by Update is converted and then discarded. The method returns
                // Codigo whenever the call does not throw.
                Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return Codigo;
        }
        public static DataTable BuscarProfessor(string Descricao)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select funcionarios.codigo, entidades.nome, entidades.contribuinte, Professores.Codigo as CodProfessor, entidades.foto from Professores ";
                sql += " join funcionarios on funcionarios.Codigo=Professores.CodFuncionario " ;
                sql += " join entidades on entidades.Codigo=funcionarios.CodEntidade " ;

                sql += " where entidades.codempresa=" + Motor.Empresa.Codigo;
                // The search text is uppercased and its single quotes are doubled before it goes
                // inside the LIKE literal. For example, "ana" becomes like '%ANA%'. A null
                // Descricao throws in ToUpper, which is caught, and the empty table is returned.
                sql += " and entidades.status = 1 and entidades.nome like '%"+ Descricao.ToUpper().Replace("'", "''")+"%' " ;
                sql += " order by entidades.nome asc" ;

                dados=(DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dados;
        }

        public static DataTable BuscarProfessor(int CodProfessor)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select funcionarios.codigo, entidades.Nome, entidades.contribuinte, Professores.Codigo as CodProfessor, entidades.foto from Professores ";
                sql += " join funcionarios on funcionarios.Codigo=Professores.CodFuncionario " ;
                sql += " join entidades on entidades.Codigo=funcionarios.CodEntidade " ;

                sql += " where entidades.codempresa=" + Motor.Empresa.Codigo;
                // Uses the same columns, joins and company and status filters as the name search,
                // so callers can read both results the same way.
                sql += " and entidades.status = 1 and Professores.Codigo=" + CodProfessor ;
                sql += " order by entidades.nome asc" ;

                dados = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dados;
        }

        public static int BuscarCodProfessorPorEntidade(string codEntidade)
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select Professores.Codigo from Professores ";
                sql += " join funcionarios on funcionarios.Codigo=Professores.CodFuncionario ";
                sql += " join entidades on entidades.Codigo=funcionarios.CodEntidade ";

                sql += " where entidades.codempresa=" + Motor.Empresa.Codigo;
                // The string is converted with Conversor.GetNumero, so only a number is put into
                // the SQL text.
                sql += " and entidades.status = 1 and entidades.Codigo=" + Conversor.GetNumero(codEntidade) + " ";

                dados = (DataTable)Motor.Conexao.Select(sql);
                if (dados.Rows.Count > 0)
                {
                    // Only the first matching row is used. No match, or any error, falls through
                    // to 0.
                    return Conversor.GetNumero(dados.Rows[0]["Codigo"]);
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }
        public static String BuscarPeriodo(int codigo)
        {
            DataTable dados = new DataTable();
            string descricao = "";
            try
            {
                // group by returns each period description once, even when the professor teaches
                // several classes in that period.
                string sql = string.Format(@"select Periodos.Descricao from Professores
                                join ProfessorDisciplinas on ProfessorDisciplinas.CodProfessor = Professores.Codigo
                                join ProfessorDisciplinasTurmas on ProfessorDisciplinasTurmas.CodProfessorDisciplina = ProfessorDisciplinas.Codigo
                                join Turmas on Turmas.Codigo = ProfessorDisciplinasTurmas.CodTurma
                                join Periodos on Periodos.Codigo = Turmas.CodPeriodo
                                where Professores.Codigo={0} group by Periodos.Descricao;", codigo);
                dados = (DataTable)Motor.Conexao.Select(sql);
                for (int i = 0; i < dados.Rows.Count; i++)
                {
                    descricao += Conversor.GetString(dados.Rows[i]["Descricao"]) + ", ";
                }
                // Removes the trailing ", ". For example, "Manhã, Tarde, " becomes "Manhã, Tarde".
                // With no rows the string stays empty and no cut is made.
                if(descricao.Length>0) descricao = descricao.Substring(0, descricao.Length - 2);
            }
            catch (Exception)
            {
            }
            return descricao;
        }
        public static String BuscarAbrevDisciplina(int codigo)
        {
            DataTable dados = new DataTable();
            string descricao = "";
            try
            {
                // The join through Turmas keeps only disciplines that are linked to at least one
                // class. The alias Descricao lets the loop read the same column name as
                // BuscarPeriodo.
                string sql = string.Format(@"select Disciplinas.Abreviatura as Descricao from Professores
                                join ProfessorDisciplinas on ProfessorDisciplinas.CodProfessor = Professores.Codigo
                                join ProfessorDisciplinasTurmas on ProfessorDisciplinasTurmas.CodProfessorDisciplina = ProfessorDisciplinas.Codigo
                                join Turmas on Turmas.Codigo = ProfessorDisciplinasTurmas.CodTurma
                                join Disciplinas on Disciplinas.Codigo = ProfessorDisciplinas.CodDisciplina
                                where Professores.Codigo={0} group by Disciplinas.Abreviatura;", codigo);
                dados = (DataTable)Motor.Conexao.Select(sql);
                for (int i = 0; i < dados.Rows.Count; i++)
                {
                    descricao += Conversor.GetString(dados.Rows[i]["Descricao"]) + ", ";
                }
                if(descricao.Length>0)   descricao = descricao.Substring(0, descricao.Length - 2);
            }
            catch (Exception)
            {
            }
            return descricao;
        }
    }
}
