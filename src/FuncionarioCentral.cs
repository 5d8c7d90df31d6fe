/*
 * Maps one employee row of the Funcionarios table (name taken from Constante.Tabela) to an object,
 * and offers static queries over employees and their contracts. Get reads the row for Codigo and,
 * when ciclos is above zero, asks the linked entity, municipality, sex and marital-status objects
 * to load themselves. GetCampos and GetValores turn the current state into paired column and value
 * lists, which Inserir and Actualizar hand to Motor.Conexao. The static search methods build SQL
 * text by concatenation, mostly filter by Motor.Empresa.Codigo, swallow errors and return an empty
 * DataTable when the query fails.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using Newtonsoft.Json;
using System.Text.Json.Serialization;
using NPSolucoes;
using NPSolucoesSGBD;


using System.Linq;

namespace SyneVo
{
    public class FuncionarioCentral
    {
        /// <summary>
        /// Column names for this table, taken from Constante.Campo. Get reads by these names and
        /// GetCampos emits them, so changing one here changes both reading and writing.
        /// </summary>
        public class Campos
        {
            public Campos() { }

            public static string Codigo = Constante.Campo.Codigo;

            public static string CodEntidade = Constante.Campo.CodEntidade;

            public static string CodTipoFuncionario = Constante.Campo.CodTipoFuncionario;

            public static string CodGrauAcademico = Constante.Campo.CodGrauAcademico;

            public static string CodInstituicaoAcademica = Constante.Campo.CodInstituicaoAcademica;

            public static string DataNascimento = Constante.Campo.DataNascimento;

            public static string DataTerminoGrau = Constante.Campo.DataTerminoGrauAcademico;

            public static string CodMunicipio = Constante.Campo.CodMunicipio;

            public static string CodEstadoCivil = Constante.Campo.CodEstadoCivil;

            public static string CodSexo = Constante.Campo.CodSexo;

            public static string Email = Constante.Campo.Email;

            public static string Telefone = Constante.Campo.Telefone;

            public static string Telefone2 = Constante.Campo.Telefone2;

            public static string SegurancaSocial = Constante.Campo.SegurancaSocial;
        }

        /// <summary>
        /// Table name used by Get, Inserir, Actualizar and BuscarCodFuncionario.
        /// </summary>
        public static string Tabela = Constante.Tabela.Funcionarios;

        /// <summary>
        /// Linked objects start as empty instances so Get can set their Codigo without null checks;
        /// only Codigo is filled until their own Get is called.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();

        public int Codigo { get; set; }

        public DateTime DataNascimento { get; set; }

        public MunicipioCentral Municipio = new MunicipioCentral();

        public EstadoCivilCentral EstadoCivil = new EstadoCivilCentral();

        public SexoCentral Sexo = new SexoCentral();

        public string Email { get; set; }

        public string Telefone { get; set; }

        public string Telefone2 { get; set; }

        public string SegurancaSocial { get; set; }
        public FuncionarioCentral()
        {
        }
        /// <summary>
        /// Accepts any object, such as a grid cell or a string, and converts it through
        /// Conversor.GetNumero; nothing is loaded until Get is called.
        /// </summary>
        public FuncionarioCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Fills this instance from the row whose Codigo matches and returns it. When Codigo is 0,
        /// no row matches or an error occurs, it returns a fresh empty object instead, so callers
        /// must use the return value rather than the instance they called on.
        /// </summary>
        public FuncionarioCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    // Codigo 0 means an unsaved record, so no query is run.
                    return new FuncionarioCentral();
                }
                DataTable t = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo + "");
                if (t.Rows.Count > 0)
                {
                    // Only the first row is read; Codigo is the key, so at most one row is
                    // expected.
                    this.Entidade.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodEntidade].ToString());
                    this.DataNascimento = Conversor.GetDate(t.Rows[0][Campos.DataNascimento]);
                    this.Municipio.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodMunicipio]);
                    this.EstadoCivil.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodEstadoCivil]);
                    this.Sexo.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodSexo]);
                    this.Email = t.Rows[0][Campos.Email].ToString();
                    this.Telefone = t.Rows[0][Campos.Telefone].ToString();
                    this.Telefone2 = t.Rows[0][Campos.Telefone2].ToString();
                    this.SegurancaSocial = t.Rows[0][Campos.SegurancaSocial].ToString();

                    // With ciclos 0 the linked objects keep only their codes. The same ciclos
                    // value is passed on to Entidade and Municipio, while Sexo and EstadoCivil
                    // load without it.
                    if (ciclos > 0)
                    {
                        this.Entidade.Get(ciclos);
                        this.Municipio.Get(ciclos);
                        this.Sexo.Get();
                        this.EstadoCivil.Get();
                    }

                    return this;
                }
                return new FuncionarioCentral();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user with the full exception text and then treated like
                // a missing row.
                MessageBox.Show("erro ao carregar funcionario " + ex);
                return new FuncionarioCentral();
            }
        }
        /// <summary>
        /// Builds the column list for insert and update. It must add columns in exactly the same
        /// order and under the same conditions as GetValores, since the two lists are paired by
        /// position. Changing a condition in one without the other shifts every later value into
        /// the wrong column.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> listaCampos = new List<string>();
            try
            {
                // Foreign keys of 0 are left out, so the column keeps its stored or default value.
                // Example: with Entidade 7, no birth date, Municipio 0, EstadoCivil 2, Sexo 1 and
                // an empty Telefone, the list is CodEntidade, CodEstadoCivil, CodSexo, Email,
                // Telefone2, SegurancaSocial.
                if (this.Entidade.Codigo > 0)
                {
                    listaCampos.Add(Campos.CodEntidade);
                }
                // default(DateTime) stands for an unset date and is not written.
                if (this.DataNascimento != new DateTime())
                {
                    listaCampos.Add(Campos.DataNascimento);
                }
                if (this.Municipio.Codigo > 0)
                {
                    listaCampos.Add(Campos.CodMunicipio);
                }
                if (this.EstadoCivil.Codigo > 0)
                {
                    listaCampos.Add(Campos.CodEstadoCivil);
                }
                if (this.Sexo.Codigo > 0)
                {
                    listaCampos.Add(Campos.CodSexo);
                }
                // Email, Telefone2 and SegurancaSocial are added unconditionally, even when null
                // or empty, whereas Telefone is added only when it has text.
                listaCampos.Add(Campos.Email);
                if (!string.IsNullOrEmpty(Telefone))
                {
                    listaCampos.Add(Campos.Telefone);
                }
                listaCampos.Add(Campos.Telefone2);
                listaCampos.Add(Campos.SegurancaSocial);
            }
            catch (Exception)
            {
            }
            return listaCampos;
        }
        /// <summary>
        /// Mirrors GetCampos condition for condition; each value here sits at the same index as its
        /// column there.
        /// </summary>
        List<object> GetValores()
        {
            List<object> listaValores = new List<object>();
            try
            {
                if (this.Entidade.Codigo > 0)
                {
                    listaValores.Add(this.Entidade.Codigo);
                }
                if (this.DataNascimento != new DateTime())
                {
                    listaValores.Add(this.DataNascimento);
                }
                if (this.Municipio.Codigo > 0)
                {
                    listaValores.Add(this.Municipio.Codigo);
                }
                if (this.EstadoCivil.Codigo > 0)
                {
                    listaValores.Add(this.EstadoCivil.Codigo);
                }
                if (this.Sexo.Codigo > 0)
                {
                    listaValores.Add(this.Sexo.Codigo);
                }
                listaValores.Add(this.Email);
                if (!string.IsNullOrEmpty(Telefone))
                {
                    listaValores.Add(this.Telefone);
                }
                listaValores.Add(this.Telefone2);
                listaValores.Add(this.SegurancaSocial);
            }
            catch (Exception)
            {
            }
            return listaValores;
        }

        public static DataTable GetContratos(int Codigo)
        {
            DataTable Dt2 = new DataTable();
            try
            {
                string Query = "";
                Dt2 = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {
            }

            return Dt2;
        }
        /// <summary>
        /// Saves the record: an object that already has a Codigo is updated instead of inserted. On
        /// insert, the key returned by InsertGetCodigo is stored in Codigo and returned. On failure
        /// a message box shows the error and 0 is returned.
        /// </summary>
        public int Inserir()
        {
            int i = 0;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                i = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                Codigo = i;
            }
            catch (Exception ex)
            {
                MessageBox.Show("erro " + ex.Message);
                return 0;
            }

            return i;
        }

        /// <summary>
        /// Writes the current fields to the row identified by Codigo. The Update result is
        /// converted to a number, and a positive result is replaced by Codigo, so success returns
        /// the record's key just as Inserir does; an exception returns 0.
        /// </summary>
        public int Actualizar()
        {
            int i = 0;
            try
            {
                i = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (i > 0)
                {
                    i = Codigo;
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return i;
        }

        /// <summary>
        /// Lists employees (codigo, name, contribuinte) of the current company whose entity is
        /// active and whose name contains Descricao. Descricao is upper-cased and each single quote
        /// doubled so it fits inside the SQL literal; a null Descricao throws inside the try and
        /// yields an empty table. filtro chooses the contract condition, and any value other than
        /// the three handled leaves Query empty.
        /// </summary>
        public static DataTable BuscarFuncionario(string Descricao, string filtro = null)
        {
            DataTable Dt2 = new DataTable();
            try
            {
                string Query = "";


                if (string.IsNullOrEmpty(filtro) || filtro == "Todos")
                {
                    Query = "select funcionarios.codigo, entidades.nome, entidades.contribuinte from entidades";
                    Query += $" join funcionarios on funcionarios.Codentidade = entidades.codigo where entidades.codempresa=" + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";
                    Query += " order by entidades.nome asc";
                }
                else if (filtro == "Com Contrato")
                {
                    // The inner join keeps only employees with a contract of status 1. Group by
                    // collapses the repeated rows that an employee with several such contracts
                    // would otherwise produce.
                    Query = string.Format(@"select funcionarios.codigo, entidades.nome, entidades.contribuinte from entidades
                                join funcionarios on funcionarios.Codentidade = entidades.codigo 
							    join FuncionarioContrato on FuncionarioContrato.CodFuncionario = Funcionarios.Codigo
                                where entidades.codempresa={0} and entidades.status = 1 
                                and entidades.nome like '%{1}%' 
                                and FuncionarioContrato.status = 1
							    group by funcionarios.codigo, entidades.nome, entidades.contribuinte 
								    order by entidades.nome asc",Motor.Empresa.Codigo, Descricao.ToUpper().Replace("'", "''"));
                }
                else if (filtro == "Sem Contrato")
                {
                    // Employees with no active contract (status 1), whatever their ended ones.
                    Query = string.Format(@"select funcionarios.codigo, entidades.nome, entidades.contribuinte from entidades
                                join funcionarios on funcionarios.Codentidade = entidades.codigo 
                                where entidades.codempresa={0} and entidades.status = 1 
                                and entidades.nome like '%{1}%' 
                                and not exists (select * from FuncionarioContrato where FuncionarioContrato.CodFuncionario = Funcionarios.Codigo and FuncionarioContrato.status = 1)
							    group by funcionarios.codigo, entidades.nome, entidades.contribuinte 
								    order by entidades.nome asc", Motor.Empresa.Codigo, Descricao.ToUpper().Replace("'", "''"));
                }
                Dt2 = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {
            }

            return Dt2;
        }

        /// <summary>
        /// Returns entity codes (aliased as Codigo) of active employees of the current company
        /// whose name contains Descricao and who have no row in professores. The left join leaves
        /// professores.CodFuncionario null exactly for those employees. Entity codes 3 and below
        /// are excluded.
        /// </summary>
        public static DataTable BuscarEntidade(string Descricao)
        {
            DataTable Dt2 = new DataTable();
            try
            {
                string Query = "select funcionarios.CodEntidade as Codigo, entidades.nome, entidades.contribuinte from funcionarios";
                Query += $" left join professores on professores.CodFuncionario=funcionarios.Codigo ";
                Query += $" join entidades on entidades.codigo = funcionarios.codentidade where entidades.codigo > 3 and entidades.codempresa=" + Motor.Empresa.Codigo + " and professores.CodFuncionario is NULL and entidades.status = 1 and entidades.nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";
                Dt2 = (DataTable)Motor.Conexao.Select(Query);
            }
            catch
            {
            }

            return Dt2;
        }
        
        /// <summary>
        /// Returns professor employees linked through professordisciplinas to the discipline held
        /// in Motor.Professor.CodDisciplina. Unlike the other searches, Descricao is not
        /// upper-cased, and a null value becomes an empty string, so the pattern '%%' matches every
        /// name.
        /// </summary>
        public static DataTable BuscarEntidadeLivre(string Descricao)
        {
            DataTable Dt2 = new DataTable();
            try
            {
                string Query = string.Format(@"select funcionarios.CodEntidade as Codigo, entidades.nome, entidades.contribuinte from funcionarios
                    join professores on professores.CodFuncionario=funcionarios.Codigo 
                                join entidades on entidades.codigo = funcionarios.codentidade 
                                join professordisciplinas on professordisciplinas.CodProfessor=professores.Codigo
                                where entidades.codigo > 3 and entidades.codempresa={0}
                                and entidades.status = 1 and entidades.nome like '%{1}%' 
                                and professordisciplinas.CodDisciplina={2};",Motor.Empresa.Codigo, (Descricao ?? "").Replace("'", "''"), Motor.Professor.CodDisciplina);

                Dt2 = (DataTable)Motor.Conexao.Select(Query);
            }
            catch
            {
            }

            return Dt2;
        }

        /// <summary>
        /// Finds the employee code for an entity code given as text. The entity must belong to the
        /// current company, be active and have a code above 3. Returns 0 when nothing matches or
        /// the query fails, because Dt2 then has no rows.
        /// </summary>
        public static int BuscarCodFuncionario(string codEntidade)
        {
            DataTable Dt2 = new DataTable();
            try
            {
                string Query = "select funcionarios.Codigo from " + Tabela;

                Query += $" join entidades on entidades.codigo = funcionarios.codEntidade where entidades.codigo > 3 and entidades.codempresa=" + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.codigo=" + Conversor.GetNumero(codEntidade);
                Dt2 = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {
            }

            return Dt2.Rows.Count > 0 ? Conversor.GetNumero(Dt2.Rows[0][Campos.Codigo]) : 0;
        }
        /// <summary>
        /// True when the employee has at least one contract with status 1; errors give false.
        /// </summary>
        public static bool TemContrato(int CodFuncionario)
        {
            bool x = false;
            try
            {
                string Query = "select*from funcionarioContrato where codfuncionario=" + CodFuncionario + " and status=1";
                if (((DataTable)Motor.Conexao.Select(Query)).Rows.Count > 0)
                {
                    x = true;
                }
            }
            catch (Exception)
            {
            }

            return x;
        }
        /// <summary>
        /// True when the employee has any contract row at all, whatever its status; errors give
        /// false.
        /// </summary>
        public static bool SemContrato(int CodFuncionario)
        {
            bool x = false;
            try
            {
                string Query = "select*from funcionarioContrato where codfuncionario=" + CodFuncionario + "";
                if (((DataTable)Motor.Conexao.Select(Query)).Rows.Count > 0)
                {
                    x = true;
                }
            }
            catch (Exception)
            {
            }

            return x;
        }
        /// <summary>
        /// Returns the code of a status-1 contract of the employee, or 0 if there is none. Every
        /// row is visited and each one overwrites i, so with several such contracts the last row
        /// returned wins. The query has no order by, so which row that is depends on the database.
        /// </summary>
        public static int GetCodContrato(int CodFuncionario)
        {
            int i = 0;
            try
            {
                string Query = "select funcionarioContrato.Codigo from funcionarioContrato where codfuncionario=" + CodFuncionario + " and status=1";
                foreach (DataRow row in ((DataTable)Motor.Conexao.Select(Query)).Rows)
                {
                    i = Conversor.GetNumero(row[0]);
                }
            }
            catch (Exception)
            {

            }
            return i;
        }
    }
}
