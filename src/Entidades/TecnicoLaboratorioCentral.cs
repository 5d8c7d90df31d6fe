/*
 * Loads and stores laboratory technicians; each row holds a number, a status and the codes of an
 * employee, a specialty and a title. An instance is filled by its own Codigo through Get, or by an
 * employee code through GetPorFuncionario or GetByCodigoTecnicoLaboratorio; a positive ciclos then
 * loads the nested objects. Static queries find the current user's technician, list active
 * technicians by name, count other technicians with a given number, and list one employee's
 * technicians. Inserir sets status to 1 before writing, and both writes go through the paired
 * GetCampos and GetValores lists.
 */
using System;
using System.Data;
using System.Collections.Generic;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo.Entidades
{
    public class TecnicoLaboratorioCentral
    {
        public int Codigo { get; set; }
        public int Numero { get; set; }
        public FuncionarioCentral Funcionario = new FuncionarioCentral();
        public EspecialidadeCentral Especialidade = new EspecialidadeCentral();
        public TituloCentral Titulo = new TituloCentral();
        public static string Tabela = NPSolucoes.Constante.Tabela.TecnicoLaboratorio;
        /// <summary>
        /// Public field read and written as the status column; BuscarListaTecnicoLaboratorios lists
        /// only rows where it is 1.
        /// </summary>
        public int status;
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Numero = NPSolucoes.Constante.Campo.Numero;
            public static string CodFuncionario = NPSolucoes.Constante.Campo.CodFuncionario;
            public static string CodEspecialidade = NPSolucoes.Constante.Campo.CodEspecialidade;
            public static string CodTitulo = NPSolucoes.Constante.Campo.CodTitulo;
            public static string status = NPSolucoes.Constante.Campo.status;
        }

        public TecnicoLaboratorioCentral() { }

        public TecnicoLaboratorioCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// With ciclos at 0 or below, only the scalar values and nested codes are filled. Above 0,
        /// the employee is loaded with ciclos, and the specialty and title with their own
        /// parameterless Get. A Codigo of 0 or below, no row, or an exception gives a new empty
        /// instance.
        /// </summary>
        public TecnicoLaboratorioCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0) { return new TecnicoLaboratorioCentral(); };
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(TecnicoLaboratorioCentral.Tabela, Campo.Codigo + " = " + this.Codigo);
                if (Tabela.Rows.Count <= 0) { return new TecnicoLaboratorioCentral(); };
                this.Numero = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.Numero]);
                this.Funcionario.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.CodFuncionario]);
                this.Especialidade.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.CodEspecialidade]);
                this.Titulo.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.CodTitulo]);
                this.status = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.status]);
                if (ciclos <= 0) { return this; }
                Funcionario.Get(ciclos);
                Especialidade.Get();
                Titulo.Get();
                return this;
            }
            catch (Exception) { return new TecnicoLaboratorioCentral(); }
        }

        /// <summary>
        /// Uses Funcionario.Codigo as the key, so the caller must set it before calling, and takes
        /// the first row for that employee. Unlike Get, an exception is swallowed and this is
        /// returned with whatever fields were filled before it.
        /// </summary>
        public TecnicoLaboratorioCentral GetPorFuncionario(int ciclos)
        {
            try
            {
                if (Funcionario.Codigo <= 0) { return new TecnicoLaboratorioCentral(); };
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(TecnicoLaboratorioCentral.Tabela, TecnicoLaboratorioCentral.Campos.CodFuncionario + " = " + this.Funcionario.Codigo);
                if (Tabela.Rows.Count <= 0) { return new TecnicoLaboratorioCentral(); };
                this.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.Codigo]);
                this.Numero = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.Numero]);
                this.Funcionario.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.CodFuncionario]);
                this.Especialidade.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.CodEspecialidade]);
                this.Titulo.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.CodTitulo]);
                this.status = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.status]);
                if (ciclos <= 0) { return this; }
                Especialidade.Get();
                Funcionario.Get(ciclos);
                Titulo.Get();
            }
            catch
            {

            }
            return this;
        }

        /// <summary>
        /// Same lookup as GetPorFuncionario, but the employee code is an argument and an exception
        /// returns a new empty instance. When ciclos is positive, only Funcionario and
        /// Especialidade are loaded, so Titulo carries just its code.
        /// </summary>
        public TecnicoLaboratorioCentral GetByCodigoTecnicoLaboratorio(int ciclos, int CodFuncionario)
        {
            try
            {
                if (CodFuncionario <= 0) { return new TecnicoLaboratorioCentral(); };
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(TecnicoLaboratorioCentral.Tabela, Campo.CodFuncionario + " = " + CodFuncionario);
                if (Tabela.Rows.Count <= 0) { return new TecnicoLaboratorioCentral(); };
                this.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.Codigo]);
                this.Numero = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.Numero]);
                this.Funcionario.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.CodFuncionario]);
                this.Especialidade.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.CodEspecialidade]);
                this.Titulo.Codigo = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.CodTitulo]);
                this.status = Conversor.GetNumero(Tabela.Rows[0][TecnicoLaboratorioCentral.Campos.status]);
                if (ciclos <= 0) { return this; }
                Funcionario.Get(ciclos);
                Especialidade.Get();

                return this;
            }
            catch (Exception) { return new TecnicoLaboratorioCentral(); }
        }

        /// <summary>
        /// Joins technician to employee to entity to user and keeps the row whose user code is
        /// Motor.UtilizadorCodigo. Returns the first column of the first row, or 0 when the current
        /// user has no technician row or the query throws.
        /// </summary>
        public static int GetCodigoTecnicoLaboratorio()
        {
            int Cod = 0;
            try
            {
                string sql = "select TecnicoLaboratorio.Codigo from TecnicoLaboratorio" +
                    " join Funcionarios on Funcionarios.Codigo = TecnicoLaboratorio.CodFuncionario" +
                    " join Entidades on Entidades.Codigo = Funcionarios.CodEntidade" +
                    " join Usuarios on Usuarios.CodEntidade = Entidades.Codigo";
                sql += " where usuarios.codigo=" + Motor.UtilizadorCodigo;
                DataTable Tabela = (DataTable)Motor.Conexao.Select(sql);
                if (Tabela.Rows.Count > 0)
                {
                    Cod = Conversor.GetNumero(Tabela.Rows[0][0]);
                }
            }
            catch (Exception) { }
            return Cod;
        }

        public static DataTable BuscarListaTecnicoLaboratorios(string descricao)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "select TecnicoLaboratorio.codigo, TecnicoLaboratorio.numero, entidades.Nome, Especialidades.descricao from TecnicoLaboratorio " +
                    " join Especialidades on Especialidades.codigo = TecnicoLaboratorio.CodEspecialidade" +
                    " join funcionarios on funcionarios.codigo = TecnicoLaboratorio.CodFuncionario " +
                    " join entidades on entidades.codigo = funcionarios.CodEntidade  ";
                // Single quotes in descricao are doubled, and the value is wrapped in % so it
                // matches anywhere in the name. Only technicians with status 1 are returned.
                sql += "  where entidades.Nome  like '%" + (descricao ?? "").Replace("'", "''") + "%' and TecnicoLaboratorio.status=1";
                Tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception) { }

            return Tabela;
        }

        /// <summary>
        /// Counts the other technicians that already use the number in descricao, excluding the row
        /// whose code is Codigo. Example: descricao "12" and Codigo 5 count rows with Numero 12 and
        /// codigo other than 5. A non-numeric descricao or an exception returns 0.
        /// </summary>
        public static int verificarTecnicoLaboratorio(string descricao,int Codigo)
        {
            DataTable Tabela = new DataTable();
            try
            {
                int numero;
                if (!int.TryParse(descricao, out numero)) { return 0; }
                string sql = string.Format("SELECT * FROM TecnicoLaboratorio where Numero={0} and codigo !={1} ", numero, Codigo);
                Tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception) { return 0; }

            return Tabela.Rows.Count;
        }

        /// <summary>
        /// A codFuncionario that does not parse as an integer returns the empty table without
        /// querying; otherwise the parsed value goes straight into the condition. The inner joins
        /// mean a technician without matching area, employee or entity rows is not returned.
        /// </summary>
        public static DataTable BuscarTecnicoLaboratorio(string codFuncionario)
        {
            DataTable Tabela = new DataTable();
            try
            {
                int cod;
                if (!int.TryParse(codFuncionario, out cod)) { return Tabela; }
                string sql = "select TecnicoLaboratorio.codigo, entidades.Nome, area_medica.descricao as area from TecnicoLaboratorio " +
                    " join area_medica on area_medica.codigo = TecnicoLaboratorio.CodArea_Medica" +
                    " join funcionarios on funcionarios.codigo = TecnicoLaboratorio.CodFuncionario " +
                    " join entidades on entidades.codigo = funcionarios.CodEntidade  ";
                sql += "  where funcionarios.codigo=" + cod;
                Tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception) { }

            return Tabela;
        }
        /// <summary>
        /// Numero and the nested codes are written only when positive, but status is written
        /// whenever it is 0 or more, so a status of 0 is stored. GetValores must test the same
        /// conditions in the same order to keep names and values paired.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (this.Numero>0) { Campos.Add(TecnicoLaboratorioCentral.Campos.Numero); }
                if (this.Funcionario.Codigo > 0) { Campos.Add(TecnicoLaboratorioCentral.Campos.CodFuncionario); }
                if (this.Especialidade.Codigo > 0) { Campos.Add(TecnicoLaboratorioCentral.Campos.CodEspecialidade); }
                if(this.Titulo.Codigo > 0) { Campos.Add(TecnicoLaboratorioCentral.Campos.CodTitulo); }
                if (status >= 0) { Campos.Add(TecnicoLaboratorioCentral.Campos.status); }
            }

            catch (Exception) { }
            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (this.Numero > 0) { Valores.Add(this.Numero); }
                if (this.Funcionario.Codigo > 0) { Valores.Add(this.Funcionario.Codigo); }
                if (this.Especialidade.Codigo > 0) { Valores.Add(this.Especialidade.Codigo); }
                if (this.Titulo.Codigo > 0) { Valores.Add(this.Titulo.Codigo); }
                if (status >= 0) { Valores.Add(status); }
            }
            catch (Exception) { }
            return Valores;
        }
        /// <summary>
        /// A positive Codigo turns the call into Actualizar, which returns that Codigo. Otherwise
        /// status becomes 1 before the lists are built, so the new row is stored with status 1. The
        /// code from InsertGetCodigo is returned but not copied into Codigo; 0 means failure.
        /// </summary>
        public int Inserir()
        {
            int Cod = 0;
            if (Codigo > 0) { return this.Actualizar(); }
            status = 1;
            try { 
                Cod =Conversor.GetNumero(  Motor.Conexao.InsertGetCodigo(TecnicoLaboratorioCentral.Tabela, GetCampos(), GetValores()));
           }
            catch (Exception) { return 0; }
            return Cod;
        }
        /// <summary>
        /// The Update result is converted but discarded, so the method returns this.Codigo whenever
        /// no exception occurs, and 0 only when one is thrown.
        /// </summary>
        public int Actualizar()
        {
            try {
                Conversor.GetNumero(Motor.Conexao.Update(TecnicoLaboratorioCentral.Tabela, GetCampos(), GetValores(), this.Codigo)); }
            catch (Exception) { return 0; }
            return this.Codigo;
        }
    }
}
