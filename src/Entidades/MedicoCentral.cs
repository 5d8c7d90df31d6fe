/*
 * Maps one row of the doctor table to an object holding the doctor's code, registration number and
 * status, plus nested FuncionarioCentral, EspecialidadeCentral and TituloCentral objects that
 * carry only codes until loaded. Three loaders fill the object: Get by doctor code,
 * GetPorFuncionario by the nested employee code, and GetByCodigoMedico by an employee code passed
 * in. Inserir and Actualizar return a doctor code rather than a flag and build their writes from
 * GetCampos and GetValores. The static queries find the current user's doctor code, search doctors
 * by name and count other doctors with a given registration number.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes.Constante;

namespace SyneVo.Entidades
{
    public class MedicoCentral
    {
        public int Codigo { get; set; }
        public int Numero { get; set; }
        public FuncionarioCentral Funcionario = new FuncionarioCentral();
        public EspecialidadeCentral Especialidade = new EspecialidadeCentral();
        public TituloCentral Titulo = new TituloCentral();

        /// <summary>
        /// Defaults to 0, and writes include it whenever it is zero or more, so an update stores 0
        /// unless the caller or a loader set it. Inserir sets it to 1 only on the insert path.
        /// </summary>
        public int status = 0;
        public static string Tabela = NPSolucoes.Constante.Tabela.Medico;
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Numero= NPSolucoes.Constante.Campo.Numero;
            public static string CodFuncionario = NPSolucoes.Constante.Campo.CodFuncionario;
            public static string CodEspecialidade = NPSolucoes.Constante.Campo.CodEspecialidade;
            public static string CodTitulo = NPSolucoes.Constante.Campo.CodTitulo;
            public static string status = NPSolucoes.Constante.Campo.status;
        }

        public MedicoCentral()
        {

        }
        public MedicoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this on success, and a fresh empty object on a non-positive Codigo, a missing
        /// row or an exception. For a positive ciclos the employee is loaded with the same depth,
        /// while speciality and title take none.
        /// </summary>
        public MedicoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new MedicoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " = " + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new MedicoCentral();
                }
                this.Numero = Conversor.GetNumero(dt.Rows[0][Campos.Numero]);
                this.Funcionario.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodFuncionario]);
                this.Especialidade.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEspecialidade]);
                this.Titulo.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodTitulo]);
                this.status = Conversor.GetNumero(dt.Rows[0][Campos.status]);
                if (ciclos <= 0)
                {
                    return this;
                }
                this.Funcionario.Get(ciclos);
                this.Especialidade.Get();
                this.Titulo.Get();
                return this;
            }
            catch (Exception)
            {
                return new MedicoCentral();
            }
        }
        /// <summary>
        /// Looks the doctor up by Funcionario.Codigo, which the caller sets first, and takes the
        /// first matching row. Unlike Get, an exception here returns this as it stands, possibly
        /// partly filled, instead of a new object.
        /// </summary>
        public MedicoCentral GetPorFuncionario(int ciclos)
        {
            try
            {
                if (this.Funcionario.Codigo <= 0)
                {
                    return new MedicoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, MedicoCentral.Campos.CodFuncionario + " = " + this.Funcionario.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new MedicoCentral();
                }
                this.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                this.Numero = Conversor.GetNumero(dt.Rows[0][Campos.Numero]);
                this.Funcionario.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodFuncionario]);
                this.Especialidade.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEspecialidade]);
                this.Titulo.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodTitulo]);
                this.status = Conversor.GetNumero(dt.Rows[0][Campos.status]);
                if (ciclos <= 0)
                {
                    return this;
                }
                this.Especialidade.Get();
                this.Funcionario.Get(ciclos);
                this.Titulo.Get();
            }
            catch { }
            return this;
        }

        /// <summary>
        /// Same lookup as GetPorFuncionario, but the employee code comes from the parameter and
        /// Funcionario.Codigo is then read from the row. For a positive ciclos only the employee
        /// and speciality are loaded, so Titulo keeps just its code. Any exception gives a new
        /// empty object.
        /// </summary>
        public MedicoCentral GetByCodigoMedico(int ciclos, int CodFuncionario)
        {
            try
            {
                if (CodFuncionario <= 0)
                {
                    return new MedicoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.CodFuncionario + " = " + CodFuncionario.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new MedicoCentral();
                }
                this.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                this.Numero = Conversor.GetNumero(dt.Rows[0][Campos.Numero]);
                this.Funcionario.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodFuncionario]);
                this.Especialidade.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEspecialidade]);
                this.Titulo.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodTitulo]);
                this.status = Conversor.GetNumero(dt.Rows[0][Campos.status]);
                if (ciclos <= 0)
                {
                    return this;
                }
                this.Funcionario.Get(ciclos);                
                this.Especialidade.Get();             
                return this;
            }
            catch (Exception)
            {
                return new MedicoCentral();
            }
        }
        
        
        /// <summary>
        /// Walks from the logged-in user (Motor.UtilizadorCodigo) through Usuarios.CodEntidade to
        /// the employee on that entity and the doctor on that employee. Returns the first doctor
        /// code found, or 0.
        /// </summary>
        public static int GetCodigoMedico()
        {
            int cod = 0;
            try
            {
                string sql = "select Medico.Codigo from Medico join Funcionarios on Funcionarios.Codigo = Medico.CodFuncionario join Entidades on Entidades.Codigo = Funcionarios.CodEntidade join Usuarios on Usuarios.CodEntidade = Entidades.Codigo";
                sql += $" where usuarios.codigo=" + Motor.UtilizadorCodigo.ToString();
                DataTable dt = Motor.Conexao.Select(sql);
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
        public static DataTable BuscarListamedicos(string descricao)
        {
            DataTable Lista = new DataTable();
            try
            {
                string sql = $@"select medico.codigo, medico.numero, entidades.Nome, Especialidades.descricao from medico 
                                join Especialidades on Especialidades.codigo = medico.CodEspecialidade
                                join funcionarios on funcionarios.codigo = medico.CodFuncionario 
                                join entidades on entidades.codigo = funcionarios.CodEntidade  ";
                // Lists only active doctors (status 1). Single quotes in the text are doubled, and
                // a null text leaves the pattern as '%%', which matches every name.
                sql += "  where entidades.Nome  like '%" + descricao?.Replace("'", "''") + "%' and medico.status=1";
                Lista = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        //validar numero do medico 
        public static int verificarmedico(string descricao,int Codigo)
        {
            // Counts the other doctors using the given number, leaving out the doctor with code
            // Codigo so a record can keep its own number. For example, descricao '12' with Codigo
            // 5 counts rows with Numero 12 and a code other than 5. Non-numeric text and query
            // errors both give 0.
            DataTable Lista = new DataTable();
            try
            {
                int numero;
                if (!int.TryParse(descricao, out numero))
                {
                    return 0;
                }
                string sql = $"SELECT * FROM medico where Numero={numero} and codigo !={Codigo} ";
                Lista = Motor.Conexao.Select(sql);
            }
            catch(Exception)
            {
                return 0;
            }
            return Lista.Rows.Count;
        }
        public static DataTable BuscarMedico(string codFuncionario)
        {
            DataTable Lista = new DataTable();
            try
            {
                int codigo;
                // A non-numeric employee code returns the empty table without running a query.
                if (!int.TryParse(codFuncionario, out codigo))
                {
                    return Lista;
                }
                // Joins the medical-area table through CodArea_Medica and returns the doctor code,
                // name and area for the given employee.
                string sql = $@"select medico.codigo, entidades.Nome, area_medica.descricao as area from medico 
                                join area_medica on area_medica.codigo = medico.CodArea_Medica
                                join funcionarios on funcionarios.codigo = medico.CodFuncionario 
                                join entidades on entidades.codigo = funcionarios.CodEntidade  ";
                sql += "  where funcionarios.codigo=" + codigo.ToString();
                Lista = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        /// <summary>
        /// The doctor code is never listed, so Actualizar leaves it as it is. Numero and the linked
        /// codes are listed only when positive and status whenever it is zero or more. GetValores
        /// repeats the same tests in the same order so the positions line up.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Numero > 0)
                {
                    campos.Add(Campos.Numero);
                }
                if (this.Funcionario.Codigo > 0)
                {
                    campos.Add(Campos.CodFuncionario);
                }
                if (this.Especialidade.Codigo > 0)
                {
                    campos.Add(Campos.CodEspecialidade);
                }
                if (this.Titulo.Codigo > 0)
                {
                    campos.Add(Campos.CodTitulo);
                }
                if (this.status >= 0)
                {
                    campos.Add(Campos.status);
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
                if (this.Numero > 0)
                {
                    valores.Add(this.Numero);
                }
                if (this.Funcionario.Codigo > 0)
                {
                    valores.Add(this.Funcionario.Codigo);
                }
                if (this.Especialidade.Codigo > 0)
                {
                    valores.Add(this.Especialidade.Codigo);
                }
                if (this.Titulo.Codigo > 0)
                {
                    valores.Add(this.Titulo.Codigo);
                }
                if (this.status >= 0)
                {
                    valores.Add(this.status);
                }
            }
            catch (Exception)
            {
            }
            return valores;
        }
        /// <summary>
        /// Acts as a save: with a positive Codigo it updates and returns that code. Otherwise
        /// status becomes 1 and the code returned by InsertGetCodigo is handed back, while
        /// this.Codigo itself stays unchanged; 0 means the insert threw.
        /// </summary>
        public int Inserir()
        {
            int Codigo = 0;
            if (this.Codigo > 0)
            {
                return this.Actualizar();
            }
            this.status = 1;
            try
            {
                Codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return Codigo;
        }
        public int Actualizar()
        {
            try
            {
                // The result of Update is converted but not kept. The method returns this.Codigo
                // whenever no exception occurs, and 0 when one does.
                Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return this.Codigo;
        }

        public static DataTable BuscarEntidade(string text)
        {

            DataTable tabela = new DataTable();
            try
            {
                // Matches doctors by entity name with no status filter and returns their code,
                // name and contribuinte. Single quotes in the text are doubled.
                string sql = $@"select medico.codigo, entidades.nome, entidades.contribuinte from medico 
                                join funcionarios on funcionarios.codigo = medico.CodFuncionario 
                                join entidades on entidades.codigo = funcionarios.CodEntidade  
                                where entidades.Nome like '%" + text?.Replace("'", "''") + "%';";
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {

            }
            return tabela;
        }

    }
}
