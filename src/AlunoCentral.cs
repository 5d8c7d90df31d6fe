/*
 * Maps a student row to an object and back, and runs the student search queries. Get fills the
 * object from the row whose code matches Codigo. When ciclos is positive, it also asks the linked
 * entity, sex, marital-status and guardian objects to load themselves. Inserir and Actualizar send
 * only the filled fields through Motor.Conexao, using the paired GetCampos and GetValores lists,
 * and Inserir switches to Actualizar when Codigo is already set. The static search methods build
 * SQL text with single quotes doubled in the search text, and return an empty DataTable when the
 * query throws.
 */
using NPSolucoes;
using SyneVo.Escolar;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class AlunoCentral
    {
        /// <summary>
        /// Table name resolved from the shared constants; Get, Inserir, Actualizar and Eliminar all
        /// address this table.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Aluno;
        /// <summary>
        /// Column names used to read rows in Get and to build the column list in GetCampos; they
        /// are static fields, so changing one affects every instance.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodEntidade = NPSolucoes.Constante.Campo.CodEntidade;
            public static string numero = NPSolucoes.Constante.Campo.Numero;
            public static string data = NPSolucoes.Constante.Campo.Data;
            public static string dataNascimento = NPSolucoes.Constante.Campo.DataNascimento;
            public static string CodSexo = NPSolucoes.Constante.Campo.CodSexo;
            public static string CodEstadoCivil = NPSolucoes.Constante.Campo.CodEstadoCivil;
            public static string CodEncarregado = NPSolucoes.Constante.Campo.CodEncarregado;
        }
        //Atributos
        public int Codigo { get; set; }
        /// <summary>
        /// The related objects are created up front so Get and GetCampos can read and set their
        /// Codigo without null checks. Only that code is filled until Get runs with ciclos above 0.
        /// </summary>
        public EntidadeCentral entidade = new EntidadeCentral();
        public string Numero { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataNascimento { get; set; }
        public SexoCentral Sexo = new SexoCentral();
        public EstadoCivilCentral EstadoCivil = new EstadoCivilCentral();
        public EncarregadoCentral Encarregado = new EncarregadoCentral();
        //Construtor Vazio
        public AlunoCentral()
        {

        }
        //Construtor com Parametros
        public AlunoCentral(Object Codigo)
        {
            // The argument goes through Conversor.GetNumero, so callers can pass a raw cell or
            // text value instead of an int.
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        //Obter por Codigo
        public AlunoCentral Get(int ciclos)
        {
            // Fills this instance and returns it. A code of 0, no matching row or any exception
            // yields a fresh empty AlunoCentral instead, so callers should read the returned
            // object rather than the one they called on.
            try
            {
                if (Codigo == 0)
                {
                    return new AlunoCentral();
                }

                // The criterion is built as text: for Codigo 15 it is the code column name
                // followed by " =15". Only the first returned row is read.
                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, "" + NPSolucoes.Constante.Campo.Codigo + " =" + Codigo + "");
                if (Tab.Rows.Count <= 0)
                {
                    return new AlunoCentral();
                }

                // Only foreign-key codes are copied into the related objects here; their other
                // fields stay empty until their own Get runs below.
                this.entidade.Codigo = Conversor.GetNumero(Tab.Rows[0][Campos.CodEntidade].ToString());
                this.DataNascimento = Conversor.GetDate(Tab.Rows[0][Campos.dataNascimento]);
                this.EstadoCivil.Codigo = Conversor.GetNumero(Tab.Rows[0][Campos.CodEstadoCivil]);
                this.Encarregado.Codigo = Conversor.GetNumero(Tab.Rows[0][Campos.CodEncarregado]);
                this.Sexo.Codigo = Conversor.GetNumero(Tab.Rows[0][Campos.CodSexo]);
                this.Numero = Tab.Rows[0][Campos.numero].ToString();
                this.Data = Conversor.GetDate(Tab.Rows[0][Campos.data]);
                // With ciclos 0 or less the method stops after the flat columns, so the related
                // objects cost no extra queries.
                if (ciclos <= 0)
                {
                    return this;
                }
                // The same ciclos value is handed to the entity and guardian loaders, while sex
                // and marital status load without a depth argument.
                this.entidade.Get(ciclos);
                this.Sexo.Get();
                this.EstadoCivil.Get();
                this.Encarregado.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new AlunoCentral();
            }
        }
        //Obter campos 
        private List<string> GetCampos()
        {
            // Lists only columns that hold a usable value: codes above 0, a non-empty Numero and
            // dates other than DateTime's default. Unset fields are left out of the INSERT or
            // UPDATE rather than written as 0 or empty. GetValores must test the same conditions
            // in the same order, because the nth column pairs with the nth value, so adding a
            // field means editing both methods identically.
            List<string> Campos = new List<string>();
            try
            {
                if (this.entidade.Codigo > 0)
                {
                    Campos.Add(AlunoCentral.Campos.CodEntidade);
                }
                if (!string.IsNullOrEmpty(this.Numero))
                {
                    Campos.Add(AlunoCentral.Campos.numero);
                }
                // default(DateTime) is DateTime.MinValue, the value of a Data never assigned, so
                // only dates that were set get saved.
                if (this.Data != default(DateTime))
                {
                    Campos.Add(AlunoCentral.Campos.data);
                }
                if (this.DataNascimento != default(DateTime))
                {
                    Campos.Add(AlunoCentral.Campos.dataNascimento);
                }
                if (this.Sexo.Codigo > 0)
                {
                    Campos.Add(AlunoCentral.Campos.CodSexo);
                }
                if (this.EstadoCivil.Codigo > 0)
                {
                    Campos.Add(AlunoCentral.Campos.CodEstadoCivil);
                }
                if (this.Encarregado.Codigo > 0)
                {
                    Campos.Add(AlunoCentral.Campos.CodEncarregado);
                }

            }
            catch (Exception)
            {
            }
            return Campos;
        }
        //Obter Valores
        private List<object> GetValores()
        {
            // Mirror of GetCampos, check for check. Example: with only Numero and Sexo.Codigo 2
            // set, the columns are [numero, CodSexo] and the values are [Numero, 2].
            List<object> Valores = new List<object>();
            try
            {
                if (this.entidade.Codigo > 0)
                {
                    Valores.Add(this.entidade.Codigo);
                }
                if (!string.IsNullOrEmpty(this.Numero))
                {
                    Valores.Add(this.Numero);
                }
                if (this.Data != default(DateTime))
                {
                    Valores.Add(this.Data);
                }
                if (this.DataNascimento != default(DateTime))
                {
                    Valores.Add(this.DataNascimento);
                }
                if (this.Sexo.Codigo > 0)
                {
                    Valores.Add(this.Sexo.Codigo);
                }
                if (this.EstadoCivil.Codigo > 0)
                {
                    Valores.Add(this.EstadoCivil.Codigo);
                }
                if (this.Encarregado.Codigo > 0)
                {
                    Valores.Add(this.Encarregado.Codigo);
                }

            }
            catch (Exception)
            {
            }
            return Valores;
        }
        public static DataTable GetContratos(int Codigo)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        //Inserir
        public int Inserir()
        {
            int Retorno = 0;
            // An object that already has a code is saved as an update, so Inserir works as a save
            // call for both new and existing students.
            if (this.Codigo > 0)
            {
                return this.Actualizar();
            }
            try
            {
                // The new code from InsertGetCodigo is returned but not written to this.Codigo. A
                // second Inserir on the same object therefore inserts again unless the caller
                // stores the code.
                Retorno = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                // Any failure reports 0, the same value as no code, so callers treat 0 as failure.
                return 0;
            }
            return Retorno;
        }
        //Actualizar
        public int Actualizar()
        {
            int Retorno = 0;
            try
            {
                Retorno = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
                // A positive result from Update is replaced with the student's own code, so
                // Inserir and Actualizar both return the record's code on success. A result of 0
                // or less comes back unchanged.
                if (Retorno > 0)
                {
                    Retorno = this.Codigo;
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return Retorno;
        }
        //Eliminar
        public Boolean Eliminar()
        {
            bool Retorno = false;
            try
            {
                // Deletes by primary key only. Returns the data layer's result, or false when the
                // call throws.
                Retorno = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + this.Codigo + "");
            }
            catch (Exception)
            {
            }
            return Retorno;
        }
        /// <summary>
        /// Name search over all students, returning student code, name and tax number ordered by
        /// name. A null Descricao becomes an empty pattern, so '%%' matches every joined row.
        /// </summary>
        public static DataTable BuscarAluno(string Descricao)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "select alunos.codigo, entidades.Nome, entidades.contribuinte from alunos";
                // Single quotes are doubled, so a search text like ab'c stays inside the SQL
                // string literal.
                sql += " join entidades on entidades.codigo=alunos.codentidade where entidades.nome like '%" + (Descricao ?? "").Replace("'", "''") + "%' order by entidades.nome asc";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Returns enrolment rows, not student rows: the first column is matriculaescolar.codigo,
        /// followed by name, tax number, student number and class. Only enrolments with status 1
        /// are included, and the inner joins drop students with no enrolment or whose enrolment has
        /// no matching class.
        /// </summary>
        public static DataTable BuscarMatriculados(string Descricao)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = @"select matriculaescolar.codigo, entidades.Nome, entidades.contribuinte,  
                                alunos.Numero, Turmas.Descricao as Turma
                                from alunos
                                join entidades on entidades.codigo=alunos.codentidade 
                                join matriculaescolar on matriculaescolar.CodAluno=alunos.Codigo
								join Turmas on Turmas.Codigo = MatriculaEscolar.CodTurma
                                where entidades.nome like '%" + (Descricao ?? "").Replace("'", "''") + "%' and MatriculaEscolar.status = 1 order by entidades.nome asc\r\n                                ";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Enrolments whose own status is 0, or whose class's school year has status 0. The first
        /// column is again the enrolment code, and a student appears once per qualifying enrolment.
        /// </summary>
        public static DataTable BuscarPorConfirmar(string Descricao)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = @"select matriculaescolar.codigo, entidades.Nome, entidades.contribuinte from alunos
                                join entidades on entidades.codigo=alunos.codentidade 
                                join matriculaescolar on matriculaescolar.CodAluno=alunos.Codigo
								join Turmas on Turmas.Codigo=matriculaescolar.CodTurma
								join AnoLectivo on AnoLectivo.Codigo=Turmas.CodAnoLectivo
                                where entidades.nome like '%" + (Descricao ?? "").Replace("'", "''") + @"%' and 
                                (AnoLectivo.status = 0 or MatriculaEscolar.status = 0)
                                order by entidades.nome asc
                                ";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Limited to the current company (Motor.Empresa.Codigo) and to entities with status 1.
        /// typeSearh picks the filtered column: Nome, Numero, or BI matched against Contribuinte.
        /// Any other value adds no filter and returns every active student of the company.
        /// Descricao is upper-cased, so a null Descricao throws inside the try and yields an empty
        /// table.
        /// </summary>
        public static DataTable BuscarAlunoGeral(string Descricao, string typeSearh, bool OrderByName = false)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "select Alunos.codigo, entidades.nome, Alunos.Numero, entidades.contribuinte from Alunos ";
                sql += " join entidades on Alunos.Codentidade = entidades.codigo where entidades.codempresa=" + Motor.Empresa.Codigo + " and   entidades.status = 1 ";
                if (typeSearh == "Nome")
                {
                    sql += " and entidades.Nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%' ";
                }
                else if (typeSearh == "Numero")
                {
                    sql += " and alunos.Numero like '%" + Descricao.ToUpper().Replace("'", "''") + "%' ";
                }
                else if (typeSearh == "BI")
                {
                    sql += " and Entidades.Contribuinte like '%" + Descricao.ToUpper().Replace("'", "''") + "%' ";
                }
                // OrderByName defaults to false, which orders by student number.
                if (OrderByName)
                {
                    sql += " order by entidades.Nome asc";
                }
                else
                {
                    sql += " order by alunos.Numero asc";
                }
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// The entity code is returned under the alias Codigo, not the student code. Rows are
        /// limited to the current company, active entities, entity codes above 3 and a matching
        /// name.
        /// </summary>
        public static DataTable BuscarEntidade(string Descricao)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "select Alunos.CodEntidade as Codigo, entidades.nome, entidades.contribuinte from Alunos";
                sql += " join entidades on entidades.codigo = Alunos.codentidade where entidades.codigo > 3 and entidades.codempresa=" + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Students with no enrolment row at all (the left join leaves CodAluno null) or with an
        /// enrolment of status 0. The join yields one row per enrolment, so a student with several
        /// enrolments can appear more than once.
        /// </summary>
        public static DataTable Buscar(string Descricao)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = @"select alunos.Codigo, entidades.nome, entidades.contribuinte from Alunos 
                                join entidades on entidades.codigo = Alunos.codentidade
                                left join matriculaescolar on matriculaescolar.CodAluno=Alunos.Codigo 
                                where (matriculaescolar.CodAluno is null or matriculaescolar.status = 0) and entidades.nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%';";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// The guardian code passes through Conversor.GetNumero before formatting, so only a number
        /// reaches the SQL. The inner joins keep only students that have an enrolment and a
        /// matching sex row, giving one row per enrolment with its status.
        /// </summary>
        public static DataTable BuscarPorEncarregado(Object CodEncarregado)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = string.Format(@"select Alunos.Codigo, alunos.Numero, Entidades.Nome, Sexo.Descricao as Sexo, MatriculaEscolar.status from Alunos
								join MatriculaEscolar on MatriculaEscolar.CodAluno = alunos.Codigo
                                join Entidades on Entidades.Codigo = alunos.CodEntidade
                                join Sexo on Sexo.Codigo = alunos.CodSexo 
                                where Alunos.CodEncarregado={0};", Conversor.GetNumero(CodEncarregado));
                Tabela = (DataTable)Motor.Conexao.Select(sql);
                return Tabela;
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// True when AlunoContrato has at least one row for the student. A query failure also gives
        /// false, which looks the same as having no contract.
        /// </summary>
        public static Boolean TemContrato(int CodAluno)
        {
            Boolean Retorno = false;
            try
            {
                string sql = "select*from AlunoContrato where codAluno=" + CodAluno;
                DataTable Tabela = (DataTable)Motor.Conexao.Select(sql);
                if (Tabela.Rows.Count > 0)
                {
                    Retorno = true;
                }
            }
            catch (Exception)
            {
            }
            return Retorno;
        }
        /// <summary>
        /// Proposes the next student number from the highest Codigo in alunos, left-padded with
        /// zeros to six characters. Example: a maximum of 41 gives 42, whose two digits leave
        /// Substring(0, 4) = "0000", so the result is "000042". A converted maximum of 0 gives
        /// "000001", and a failing query gives "000000".
        /// </summary>
        public static string GetNumero()
        {
            // Retorno still holds six zeros when its length is read below, which fixes the padded
            // width at six.
            string Retorno = "000000";

            try
            {
                string sql = "select Max(Codigo) as numero  from alunos";

                DataTable Tabela = (DataTable)Motor.Conexao.Select(sql);

                if (Tabela.Rows[0]["numero"] == null)
                {
                    Retorno = "000001";

                }
                else
                {
                    string Valor;

                    if (Conversor.GetNumero(Tabela.Rows[0]["numero"]) == 0)
                    {
                        Retorno = "000001";
                        return Retorno;
                    };
                    try
                    {
                        // When the next number has more than six digits the length goes negative,
                        // Substring throws and the padding becomes empty, so 1234567 is returned
                        // as is.
                        Valor = Retorno.Substring(0, (Retorno.Length - (Conversor.GetNumero(Tabela.Rows[0]["numero"]) + 1).ToString().Length));
                    }
                    catch (Exception)
                    {
                        Valor = "";
                    }
                    Retorno = Valor + (Conversor.GetNumero(Tabela.Rows[0]["numero"]) + 1).ToString();

                }

            }
            catch (Exception)
            {
            }



            return Retorno;
        }
    }
}
