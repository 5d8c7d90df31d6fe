/*
 * Maps one row of the holiday entitlement table to an object and back, and offers static queries
 * over that table. Get fills the properties from the row whose key is Codigo and, when ciclos is
 * positive, also loads the linked employee contract. Inserir and Actualizar write the object
 * through Motor.Conexao, using the column list from GetCampos and the parallel value list from
 * GetValores. The static helpers build SQL text and return a DataTable or a key, giving an empty
 * table or 0 when anything throws. All database access goes through the shared Motor state, which
 * also supplies the current company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SyneVo
{
    public class FeriaCentral
    {

        /// <summary>
        /// Table name shared by Get, Inserir and Actualizar; it is static, so changing it affects
        /// every instance.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Ferias;

        /// <summary>
        /// Column names used both when reading a row in Get and when listing the columns to write
        /// in GetCampos, so a renamed column needs only one change here.
        /// </summary>
        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Ano = NPSolucoes.Constante.Campo.Ano;
            public static string DiaDireito = NPSolucoes.Constante.Campo.DiaDireito;
            public static string AddAssiduidade = NPSolucoes.Constante.Campo.Assiduidade;
            public static string AddAntiguidade = NPSolucoes.Constante.Campo.Antiguidade;
            public static string AddIdade = NPSolucoes.Constante.Campo.Idade;
            public static string DiasAntecipados = NPSolucoes.Constante.Campo.DiasAntecipados;
            public static string Faltas = NPSolucoes.Constante.Campo.Falta;
            public static string Dias = NPSolucoes.Constante.Campo.Dias;
            public static string TotalDias = NPSolucoes.Constante.Campo.TotalDias;
            public static string Gozados = NPSolucoes.Constante.Campo.Gozados;
            public static string PorGozar = NPSolucoes.Constante.Campo.PorGozar;
            public static string PorMarcar = NPSolucoes.Constante.Campo.PorMarcar;
            public static string Total = NPSolucoes.Constante.Campo.Total;
            public static string Pago = NPSolucoes.Constante.Campo.Pago;
            public static string PorPagar = NPSolucoes.Constante.Campo.PorPagar;
            public static string Datainicio = NPSolucoes.Constante.Campo.DataInicio;
            public static string DataTermino = NPSolucoes.Constante.Campo.DataTermino;
            public static string CodFuncionarioContrato = NPSolucoes.Constante.Campo.CodFuncionarioContrato;
        }

        public int Codigo { get; set; }
        public DateTime Datainicio { get; set; }
        public DateTime DataTermino { get; set; }
        public int Ano { get; set; }
        public int DiaDireito { get; set; }
        public int AddAssiduidade { get; set; }
        public int AddAntiguidade { get; set; }
        public int AddIdade { get; set; }
        public int DiasAntecipados { get; set; }
        public int Faltas { get; set; }
        public int TotalDias { get; set; }
        public int Gozados { get; set; }
        public int PorGozar { get; set; }
        public int PorMarcar { get; set; }
        public double Total { get; set; }
        public double Pago { get; set; }
        public double PorPagar { get; set; }
        public int Dias { get; set; }
        /// <summary>
        /// Created eagerly so Get and GetCampos can read or set its Codigo without a null check;
        /// only its key is filled unless Get is given a positive ciclos.
        /// </summary>
        public FuncionarioContratoCentral FuncionarioContrato = new FuncionarioContratoCentral();

        public FeriaCentral() { }

        /// <summary>
        /// Takes the key as object so a raw grid or DataRow cell can be passed; the value goes
        /// through Conversor.GetNumero before Get uses it.
        /// </summary>
        public FeriaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);        
        }

        /// <summary>
        /// Loads this object from the row keyed by Codigo and returns it. A key of 0, a missing row
        /// or any exception returns a new empty instance instead, without resetting fields already
        /// set on this object, so callers should use the return value. When ciclos is 0 or less
        /// only the contract key is set; otherwise the contract is loaded too, with ciclos
        /// forwarded unchanged.
        /// </summary>
        public FeriaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new FeriaCentral();

                // The criterion is built as 'Codigo =<key>'; only the first returned row is read.
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                    return new FeriaCentral();

                Ano = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Ano]);
                DiaDireito = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.DiaDireito]);
                Datainicio = NPSolucoes.Conversor.GetDate(dt.Rows[0][Campos.Datainicio]);
                DataTermino = NPSolucoes.Conversor.GetDate(dt.Rows[0][Campos.DataTermino]);
                AddAssiduidade = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.AddAssiduidade]);
                AddIdade = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.AddIdade]);
                DiasAntecipados = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.DiasAntecipados]);
                Faltas = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Faltas]);
                Dias = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Dias]);
                TotalDias = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.TotalDias]);
                Gozados = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Gozados]);
                PorGozar = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.PorGozar]);
                PorMarcar = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.PorMarcar]);
                Total = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Total]);
                PorPagar = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.PorPagar]);
                Pago = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Pago]);

                AddAntiguidade = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.AddAntiguidade]);

                // The cell is turned into text before conversion, so a DBNull cell reaches
                // GetNumero as an empty string.
                FuncionarioContrato.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodFuncionarioContrato].ToString());

                if (ciclos <= 0)
                    return this;

                FuncionarioContrato.Get(ciclos);
                
                return this;
            }
            catch (Exception)
            {
                return new FeriaCentral();
            }
        }

        /// <summary>
        /// Lists the columns to write in the exact order in which GetValores lists their values.
        /// The two methods must keep identical conditions and order, because Update and
        /// InsertGetCodigo receive the names and values as separate lists. The contract, Ano,
        /// DiaDireito, Dias, TotalDias, Total and the two dates are included only when set, so a
        /// zero or unset value there is never written; the other counters are always written, zero
        /// included. Example: Ano = 0 with DiaDireito = 22 drops the year from both lists together.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> temp = new List<string>();

            try
            {
                if (FuncionarioContrato.Codigo > 0)
                    temp.Add(Campos.CodFuncionarioContrato);
                if (Ano > 0)
                    temp.Add(Campos.Ano);
                if (DiaDireito > 0)
                    temp.Add(Campos.DiaDireito);
                temp.Add(Campos.AddAssiduidade);
                temp.Add(Campos.AddAntiguidade);
                temp.Add(Campos.AddIdade);
                temp.Add(Campos.DiasAntecipados);
                temp.Add(Campos.Faltas);
                if (Dias > 0)
                    temp.Add(Campos.Dias);
                if (TotalDias > 0)
                    temp.Add(Campos.TotalDias);
                temp.Add(Campos.Gozados);
                temp.Add(Campos.PorGozar);
                temp.Add(Campos.PorMarcar);
                if (Total > 0)
                    temp.Add(Campos.Total);
                temp.Add(Campos.Pago);
                temp.Add(Campos.PorPagar);
                // new DateTime() is DateTime.MinValue, the default an unassigned date property
                // holds; it is treated here as no date.
                if (Datainicio != new DateTime())
                    temp.Add(Campos.Datainicio);
                if (DataTermino != new DateTime())
                    temp.Add(Campos.DataTermino);
            }
            catch (Exception)
            {
            }

            return temp;
        }

        /// <summary>
        /// Must mirror GetCampos condition for condition; a column added there without its value
        /// here shifts every later value onto the wrong column.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> temp = new List<object>();

            try
            {
                if (FuncionarioContrato.Codigo > 0)
                    temp.Add(FuncionarioContrato.Codigo);
                if (Ano > 0)
                    temp.Add(Ano);
                if (DiaDireito > 0)
                    temp.Add(DiaDireito);
                temp.Add(AddAssiduidade);
                temp.Add(AddAntiguidade);
                temp.Add(AddIdade);
                temp.Add(DiasAntecipados);
                temp.Add(Faltas);
                if (Dias > 0)
                    temp.Add(Dias);
                if (TotalDias > 0)
                    temp.Add(TotalDias);
                temp.Add(Gozados);
                temp.Add(PorGozar);
                temp.Add(PorMarcar);
                if (Total > 0)
                    temp.Add(Total);
                temp.Add(Pago);
                temp.Add(PorPagar);
                if (Datainicio != new DateTime())
                    temp.Add(Datainicio);
                if (DataTermino != new DateTime())
                    temp.Add(DataTermino);
            }
            catch (Exception)
            {
            }

            return temp;
        }

        /// <summary>
        /// Writes the current properties to the row keyed by Codigo. The Update result is converted
        /// to a number, and a positive result is replaced by Codigo, so on success the caller
        /// receives the record key; an exception yields 0.
        /// </summary>
        public int Actualizar()
        {
            int result = 0;

            try
            {
                result = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (result > 0)
                    result = Codigo;
            }
            catch (Exception )
            {
                return 0;
            }

            return result;
        }

        /// <summary>
        /// Acts as a save. An object that already has a key is updated through Actualizar;
        /// otherwise a new row is inserted and the generated key is stored in Codigo, so calling
        /// Inserir again on the same object updates that row instead of adding another. Errors are
        /// shown in a message box and give 0.
        /// </summary>
        public int Inserir()
        {
            int result = 0;

            if (Codigo > 0)
                return this.Actualizar();
            try
            {
                result = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = result;
            }
            catch (Exception e)
            {
                MessageBox.Show("erro "+e.Message);
                return 0;
            }

            return result;
        }

        /// <summary>
        /// Finds the newest entitlement (highest codigo) of a contract for a year, or 0 when none
        /// exists or the query fails.
        /// </summary>
        public static int GetCodigoFeriaAno(int CodigoFuncionarioContrato, int Ano)
        {
            int retorno = 0;
            try
            {
                string sql = $"select top(1) * from Ferias where CodFuncionarioContrato={CodigoFuncionarioContrato} and Ano={Ano} order by codigo desc";
                // Row limiting differs by database engine: TOP(1) syntax normally, LIMIT 1 when
                // the configured engine is MySQL.
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                    sql = $"select * from Ferias where CodFuncionarioContrato={CodigoFuncionarioContrato} and Ano={Ano} order by codigo desc limit 1";

                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    // Reads the first column of the top row, as returned by select *.
                    retorno = NPSolucoes.Conversor.GetNumero(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {

            }
            return retorno;
        }


        /// <summary>
        /// Entitlements of one year with employee name and job title. Inner joins drop rows whose
        /// contract, employee, entity or job is missing. Gives an empty table on error.
        /// Only the current company's employees are listed.
        /// </summary>
        public static DataTable BuscarFerias(int Ano)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select Ferias.Codigo, Entidades.Nome, Cargos.Descricao, Ferias.Dias, Ferias.DataInicio, Ferias.DataTermino from Ferias";

                sql += " join FuncionarioContrato on FuncionarioContrato.Codigo=Ferias.CodFuncionarioContrato join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario";

                sql += $" join Entidades on Entidades.Codigo=Funcionarios.CodEntidade join Cargos on Cargos.Codigo =FuncionarioContrato.CodCargo where Ferias.Ano={Ano} and Entidades.codempresa={Motor.Empresa.Codigo}";
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {

            }
            return dt;
        }

        /// <summary>
        /// Entitlements of one employee across all of that employee's contracts, with job title,
        /// days and dates. Unlike BuscarFerias, this query has no year or company filter. The inner
        /// joins drop rows with no matching contract, employee, entity or job. Gives an empty table
        /// on error.
        /// </summary>
        public static DataTable BuscarFeriasFuncionario(int CodFuncionario)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select Cargos.Descricao, Ferias.Dias, Ferias.DataInicio, Ferias.DataTermino from Ferias";

                sql += " join FuncionarioContrato on FuncionarioContrato.Codigo=Ferias.CodFuncionarioContrato join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario";

                sql += $" join Entidades on Entidades.Codigo=Funcionarios.CodEntidade join Cargos on Cargos.Codigo =FuncionarioContrato.CodCargo where Funcionarios.Codigo={CodFuncionario}";
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {

            }
            return dt;
        }
        /// <summary>
        /// Distinct holiday years of the current company, newest first.
        /// </summary>
        public static DataTable BuscarAnos()
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select distinct (Ano) from Ferias";
                sql += " join FuncionarioContrato on FuncionarioContrato.Codigo=Ferias.CodFuncionarioContrato join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario";
                // The join chain through contract, employee and entity only reaches codempresa; no
                // columns from those tables are selected.
                sql += $" join Entidades on Entidades.Codigo=Funcionarios.CodEntidade where Entidades.codempresa={Motor.Empresa.Codigo} order by ano desc";
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {

            }
            return dt;
        }

    }
}
