/*
 * Represents one contract assigned to an employee as a FuncionarioContrato row, linking an
 * employee, a contract template, a cargo and a work shift with admission, start and end dates, a
 * base salary and a status; it also provides static report queries over those contracts. Get and
 * GetByFuncionario read a row and optionally load the linked objects. GetCampos and GetValores
 * produce paired column and value lists, which Inserir and Actualizar pass to Motor.Conexao.
 * Inserir sets status to 1, and several lookups filter on that value. Most static queries restrict
 * rows to Motor.Empresa.Codigo, and every one returns an empty DataTable on error.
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
    public class FuncionarioContratoCentral
    {
        /// <summary>
        /// Column names from Constante.Campo, used both when reading rows in Get and
        /// GetByFuncionario and when writing through GetCampos. CodTurno maps to the
        /// CodTurnoTrabalho column.
        /// </summary>
        public class Campos
        {
            public Campos() { }

            public static string Codigo = Constante.Campo.Codigo;

            public static string CodFuncionario = Constante.Campo.CodFuncionario;

            public static string CodContrato = Constante.Campo.CodContrato;

            public static string CodCargo = Constante.Campo.CodCargo;

            public static string CodTurno = Constante.Campo.CodTurnoTrabalho;

            public static string DataAdmissao = Constante.Campo.DataAdmissao;

            public static string DataInicio = Constante.Campo.DataInicio;

            public static string DataTermino = Constante.Campo.DataTermino;

            public static string SalarioBase = Constante.Campo.SalarioBase;

            public static string status = Constante.Campo.status;
        }

        public static string Tabela = Constante.Tabela.FuncionarioContrato;

        /// <summary>
        /// Linked objects start empty so their Codigo can be set directly from the row; the rest of
        /// their data arrives only through their own Get.
        /// </summary>
        public FuncionarioCentral Funcionario = new FuncionarioCentral();

        public ContratoCentral Contrato = new ContratoCentral();

        public CargoCentral Cargo = new CargoCentral();

        public TurnoTrabalhoCentral Turno = new TurnoTrabalhoCentral();

        public int Codigo { get; set; }

        public DateTime DataAdmissao { get; set; }

        public DateTime DataInicio { get; set; }

        public DateTime DataTermino { get; set; }

        /// <summary>
        /// Read from the status column. Inserir writes 1 here, and GetByFuncionario and several
        /// list queries select only rows with status 1.
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// Read through Conversor.GetDouble. GetCampos writes zero but omits negative values.
        /// </summary>
        public double SalarioBase { get; set; }

        public FuncionarioContratoCentral()
        {
        }
        public FuncionarioContratoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Fills this instance from the row with the matching Codigo and returns it. Codigo 0, a
        /// missing row or any exception gives a new empty object, and the error is discarded
        /// without a message, so callers must use the return value.
        /// </summary>
        public FuncionarioContratoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new FuncionarioContratoCentral();
                }
                DataTable t = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo + "");
                if (t.Rows.Count > 0)
                {
                    // Only the first matching row is used, and at this point the linked objects
                    // receive just their codes.
                    this.Funcionario.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodFuncionario].ToString());
                    this.Contrato.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodContrato].ToString());
                    this.Cargo.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodCargo].ToString());
                    this.Turno.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodTurno]);
                    this.DataAdmissao = Conversor.GetDateTime(t.Rows[0][Campos.DataAdmissao]);
                    this.DataInicio = Conversor.GetDateTime(t.Rows[0][Campos.DataInicio]);
                    this.DataTermino = Conversor.GetDateTime(t.Rows[0][Campos.DataTermino]);
                    this.SalarioBase = Conversor.GetDouble(t.Rows[0][Campos.SalarioBase]);
                    this.status = Conversor.GetNumero(t.Rows[0][Campos.status]);

                    // When ciclos is above 0, all four linked objects are loaded. Funcionario and
                    // Contrato receive the same ciclos value, while Cargo and Turno load without
                    // it.
                    if (ciclos > 0)
                    {
                        this.Funcionario.Get(ciclos);
                        this.Contrato.Get(ciclos);
                        Cargo.Get();
                        Turno.Get();
                    }

                    return this;
                }
                return new FuncionarioContratoCentral();
            }
            catch (Exception)
            {
                return new FuncionarioContratoCentral();
            }
        }
        /// <summary>
        /// Finds the employee's contract with status 1 and returns it as a new object. If several
        /// rows match, only the first returned by the query is used. With no match, or on error, an
        /// empty object with Codigo 0 comes back.
        /// </summary>
        public static FuncionarioContratoCentral GetByFuncionario(int ciclos,int CodFuncionario)
        {
            try
            {
                FuncionarioContratoCentral o = new FuncionarioContratoCentral();
                DataTable t = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.CodFuncionario + " =" + CodFuncionario + " and " + Constante.Campo.status + "=1");
                if (t.Rows.Count > 0)
                {
                    // Unlike Get, the key is read from the row, because the lookup is by employee
                    // rather than by Codigo.
                    o.Codigo = Conversor.GetNumero(t.Rows[0][Campos.Codigo]);
                    o.Funcionario.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodFuncionario].ToString());
                    o.Contrato.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodContrato].ToString());
                    o.Cargo.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodCargo].ToString());
                    o.Turno.Codigo = Conversor.GetNumero(t.Rows[0][Campos.CodTurno].ToString());
                    o.DataAdmissao = Conversor.GetDateTime(t.Rows[0][Campos.DataAdmissao]);
                    o.DataInicio = Conversor.GetDateTime(t.Rows[0][Campos.DataInicio]);
                    o.DataTermino = Conversor.GetDateTime(t.Rows[0][Campos.DataTermino]);
                    o.SalarioBase = Conversor.GetDouble(t.Rows[0][Campos.SalarioBase]);
                    o.status = Conversor.GetNumero(t.Rows[0][Campos.status]);

                    // Turno keeps only its code here, whereas Get also loads it.
                    if (ciclos > 0)
                    {
                        o.Funcionario.Get(ciclos);
                        o.Contrato.Get(ciclos);
                        o.Cargo.Get();
                    }

                    return o;
                }
                return new FuncionarioContratoCentral();
            }
            catch (Exception)
            {
                return new FuncionarioContratoCentral();
            }
        }
        /// <summary>
        /// Column list paired by position with GetValores; both must keep the same order and
        /// conditions, or values land in the wrong columns. Codes of 0 and unset dates are left
        /// out, while SalarioBase and status are kept whenever they are not negative. Example:
        /// Funcionario 12, Contrato 3, Cargo 0, Turno 2, only DataInicio set, salary 0 and status 1
        /// yield CodFuncionario, CodContrato, CodTurno, DataInicio, SalarioBase, status.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> listaCampos = new List<string>();
            try
            {
                if (this.Funcionario.Codigo > 0)
                {
                    listaCampos.Add(Campos.CodFuncionario);
                }
                if (this.Contrato.Codigo > 0)
                {
                    listaCampos.Add(Campos.CodContrato);
                }
                if (this.Cargo.Codigo > 0)
                {
                    listaCampos.Add(Campos.CodCargo);
                }
                if (this.Turno.Codigo > 0)
                {
                    listaCampos.Add(Campos.CodTurno);
                }
                if (this.DataAdmissao != new DateTime())
                {
                    listaCampos.Add(Campos.DataAdmissao);
                }
                if (this.DataInicio != new DateTime())
                {
                    listaCampos.Add(Campos.DataInicio);
                }
                if (this.DataTermino != new DateTime())
                {
                    listaCampos.Add(Campos.DataTermino);
                }
                if (this.SalarioBase >= 0)
                {
                    listaCampos.Add(Campos.SalarioBase);
                }
                if (this.status >= 0)
                {
                    listaCampos.Add(Campos.status);
                }
            }
            catch (Exception)
            {
            }
            return listaCampos;
        }
        /// <summary>
        /// Values in the same order and under the same conditions as GetCampos.
        /// </summary>
        List<object> GetValores()
        {
            List<object> ListaValores = new List<object>();
            try
            {
                if (this.Funcionario.Codigo > 0)
                {
                    ListaValores.Add(this.Funcionario.Codigo);
                }
                if (this.Contrato.Codigo > 0)
                {
                    ListaValores.Add(this.Contrato.Codigo);
                }
                if (this.Cargo.Codigo > 0)
                {
                    ListaValores.Add(this.Cargo.Codigo);
                }
                if (this.Turno.Codigo > 0)
                {
                    ListaValores.Add(this.Turno.Codigo);
                }
                if (this.DataAdmissao != new DateTime())
                {
                    ListaValores.Add(this.DataAdmissao);
                }
                if (this.DataInicio != new DateTime())
                {
                    ListaValores.Add(this.DataInicio);
                }
                if (this.DataTermino != new DateTime())
                {
                    ListaValores.Add(this.DataTermino);
                }
                if (this.SalarioBase >= 0)
                {
                    ListaValores.Add(this.SalarioBase);
                }
                if (this.status >= 0)
                {
                    ListaValores.Add(this.status);
                }
            }
            catch (Exception)
            {
            }
            return ListaValores;
        }
        /// <summary>
        /// Inserts a new contract and returns its generated key, or updates it when Codigo is
        /// already set. In the update case the result is Actualizar's 1 or 0, not the key. Failures
        /// return 0 without a message.
        /// </summary>
        public int Inserir()
        {
            int i = 0;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            // New contracts are saved with status 1. This assignment must come before GetCampos
            // and GetValores run, so that the value written is 1.
            this.status = 1;
            try
            {
                i = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                Codigo = i;
            }
            catch (Exception)
            {
                return 0;
            }
            return i;
        }

        /// <summary>
        /// Returns 1 when Motor.Conexao.Update reports success, and 0 otherwise or on error; unlike
        /// FuncionarioCentral.Actualizar, it does not return Codigo. status is written as it
        /// stands, so an update keeps whatever status the object holds.
        /// </summary>
        public int Actualizar()
        {
            int i = 0;
            try
            {
                if (Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo))
                {
                    i = 1;
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return i;
        }

        /// <summary>
        /// Lists the current company's status-1 contracts with two notice dates: DataTermino minus
        /// the template's CaducidadeEmpresa days, and DataTermino minus its CaducidadeFuncionario
        /// days. Example: with CaducidadeEmpresa 30 and CaducidadeFuncionario 15, the two columns
        /// fall 30 and 15 days before the contract's end.
        /// </summary>
        public static DataTable BuscarAvisoPrevio()
        {
            DataTable Dtl = new DataTable();
            try
            {
                // The default text uses DATEADD; for MySQL it is replaced by DATE_SUB with the
                // same arithmetic. Both variants leave the second expression without an alias,
                // because the query below appends "as caducidadefuncionario" right after
                // funcaoAux.
                string funcaoAux = "DATEADD(day, -Contratos.CaducidadeEmpresa, FuncionarioContrato.DataTermino) as caducidadeempresa, DATEADD(day, -Contratos.CaducidadeFuncionario, FuncionarioContrato.DataTermino)";
                if (Definicoes.SGBD == Constante.SGBD.MySQL)
                {
                    funcaoAux = "DATE_SUB(FuncionarioContrato.DataTermino, INTERVAL Contratos.CaducidadeEmpresa DAY) as caducidadeempresa, DATE_SUB(FuncionarioContrato.DataTermino, INTERVAL Contratos.CaducidadeFuncionario DAY)";
                }
                string query = "select FuncionarioContrato.codigo, entidades.Nome, Contratos.descricao, tipocontrato.Descricao as Tipo, cargos.descricao as Cargo, " 
                    + funcaoAux + " as caducidadefuncionario, FuncionarioContrato.DataTermino from FuncionarioContrato";
                query += " join Funcionarios on Funcionarios.codigo = FuncionarioContrato.codfuncionario join entidades on entidades.codigo = Funcionarios.codentidade";
                query += " join Contratos on Contratos.codigo = FuncionarioContrato.codContrato join tipocontrato on tipocontrato.codigo = contratos.codTipocontrato";
                query += " join cargos on cargos.codigo = FuncionarioContrato.codcargo where FuncionarioContrato.status = 1 and entidades.codempresa=" + Motor.Empresa.Codigo;
                Dtl = (DataTable)Motor.Conexao.Select(query);
            }
            catch (Exception)
            {

            }
            return Dtl;
        }

        /// <summary>
        /// All contracts of one employee, whatever their status, with template duration, notice
        /// periods and salary. The only filter is the employee code; there is no company filter.
        /// </summary>
        public static DataTable BuscarContratos(int CodFuncionario)
        {
            DataTable Dtl = new DataTable();
            try
            {
                string query = "select FuncionarioContrato.codigo, Contratos.descricao, tipocontrato.Descricao as Tipo, cargos.descricao as Cargo,";
                query += " contratos.duracao, contratos.caducidadeempresa, contratos.caducidadefuncionario, FuncionarioContrato.Salariobase from FuncionarioContrato";
                query += " join Contratos on Contratos.codigo = FuncionarioContrato.codContrato join tipocontrato on tipocontrato.codigo = contratos.codTipocontrato";
                query += " join cargos on cargos.codigo = FuncionarioContrato.codcargo where FuncionarioContrato.codfuncionario=" + CodFuncionario;
                Dtl = (DataTable)Motor.Conexao.Select(query);
            }
            catch (Exception)
            {
            }
            return Dtl;
        }

        /// <summary>
        /// Status-1 contracts of the current company with salary and end date. Rows are not
        /// filtered by DataTermino, so every such contract appears.
        /// </summary>
        public static DataTable BuscarContratoRenovar()
        {
            DataTable Dtl = new DataTable();
            try
            {
                string query = "select FuncionarioContrato.codigo, entidades.Nome, Contratos.descricao, tipocontrato.Descricao as Tipo, cargos.descricao as Cargo, FuncionarioContrato.Salariobase, FuncionarioContrato.DataTermino from FuncionarioContrato";
                query += " join Funcionarios on Funcionarios.codigo=FuncionarioContrato.codfuncionario join entidades on entidades.codigo=Funcionarios.codentidade";
                query += " join Contratos on Contratos.codigo = FuncionarioContrato.codContrato join tipocontrato on tipocontrato.codigo = contratos.codTipocontrato";
                query += " join cargos on cargos.codigo = FuncionarioContrato.codcargo where FuncionarioContrato.status = 1 and entidades.codempresa=" + Motor.Empresa.Codigo;
                Dtl = (DataTable)Motor.Conexao.Select(query);
            }
            catch (Exception)
            {
            }
            return Dtl;
        }

        /// <summary>
        /// Every contract of the current company, whatever its status, with status, start and end
        /// dates included.
        /// </summary>
        public static DataTable BuscarHistoricoContratos()
        {
            DataTable Dtl = new DataTable();
            try
            {
                string query = "select FuncionarioContrato.codigo, entidades.Nome, Contratos.descricao, tipocontrato.Descricao as Tipo, cargos.descricao as Cargo,";
                query += " contratos.duracao, contratos.caducidadeempresa, contratos.caducidadefuncionario, FuncionarioContrato.Salariobase, FuncionarioContrato.status, FuncionarioContrato.DataInicio, FuncionarioContrato.DataTermino from FuncionarioContrato";
                query += " join Funcionarios on Funcionarios.codigo=FuncionarioContrato.codfuncionario join entidades on entidades.codigo=Funcionarios.codentidade";
                query += " join Contratos on Contratos.codigo = FuncionarioContrato.codContrato join tipocontrato on tipocontrato.codigo = contratos.codTipocontrato";
                query += " join cargos on cargos.codigo = FuncionarioContrato.codcargo where entidades.codempresa=" + Motor.Empresa.Codigo;

                Dtl = (DataTable)Motor.Conexao.Select(query);
            }
            catch (Exception)
            {
            }
            return Dtl;
        }

        /// <summary>
        /// Lists recorded contract terminations from fimcontrato, with the employee name, the
        /// cargo, the reason text from Terminotrabalho and the fimcontrato date, limited to the
        /// current company.
        /// </summary>
        public static DataTable BuscarHistoricoContratosTerminados()
        {
            DataTable dt = new DataTable();
            try
            {
                string query = "select fimcontrato.Codigo, Entidades.Nome, Cargos.Descricao, Terminotrabalho.descricao as Motivo, fimcontrato.data from fimcontrato";
                query += " join FuncionarioContrato on FuncionarioContrato.Codigo = fimcontrato.codfuncionariocontrato join Terminotrabalho on Terminotrabalho.codigo = fimcontrato.codtermiTrabalho";
                query += " join Cargos on Cargos.Codigo = FuncionarioContrato.CodCargo join Funcionarios on Funcionarios.Codigo = FuncionarioContrato.CodFuncionario join Entidades on Entidades.Codigo = Funcionarios.CodEntidade";
                query += " where entidades.codempresa=" + Motor.Empresa.Codigo;
                dt = (DataTable)Motor.Conexao.Select(query);
            }
            catch (Exception) { }
            return dt;
        }

        /// <summary>
        /// Returns the data for one employee contract, keyed by FuncionarioContrato.Codigo, with
        /// several columns renamed through aliases. The municipio, provincia and paises joins are
        /// inner joins, so an employee whose municipality, province or country row is missing
        /// yields no row. Morada is a left join, so a missing address gives a null Endereco, while
        /// several addresses give one row each.
        /// </summary>
        public static DataTable CarrgarContrato(int codContrato)
        {
            DataTable Dt = new DataTable();
            try
            {
                string select = "SELECT entidades.Nome, Entidades.Contribuinte, funcionarios.DataNascimento AS Data, paises.Descricao, Morada.Descricao AS Endereco, Cargos.Descricao as Barra, tipocontrato.Descricao as Tipo, contratos.Descricao as Documento, Contratos.Duracao as Mes, DataAdmissao as Inicio, DataInicio, DataTermino, funcionariocontrato.SalarioBase as valor FROM FuncionarioContrato";
                select += " join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario join Cargos on Cargos.Codigo=FuncionarioContrato.CodCargo join Contratos on Contratos.Codigo=FuncionarioContrato.CodContrato";
                select += " join TipoContrato on TipoContrato.Codigo=Contratos.CodTipoContrato JOIN entidades ON entidades.Codigo = funcionarios.CodEntidade JOIN municipio ON municipio.Codigo = funcionarios.CodMunicipio";
                select += " JOIN provincia ON provincia.Codigo = municipio.CodProvincia JOIN paises ON paises.Codigo = provincia.CodPais left JOIN Morada ON Morada.CodEntidade = entidades.Codigo where FuncionarioContrato.Codigo=" + codContrato;
                Dt = (DataTable)Motor.Conexao.Select(select);
            }
            catch (Exception)
            {

            }
            return Dt;
        }

        /// <summary>
        /// Lists the subsidies with a positive Valor attached to one employee contract. The
        /// parameter is matched against funcionariocontrato.Codigo, the same key CarrgarContrato
        /// takes, not a Contratos template code.
        /// </summary>
        public static DataTable CarregarSubsidioContrato(int CodContrato)
        {
            DataTable Dt = new DataTable();
            try
            {
                string select = " SELECT subsidios.Descricao, Valor FROM contratosubsidio " +
                    " join subsidios on subsidios.Codigo= contratosubsidio.CodSubsidio " +
                    " join funcionariocontrato on funcionariocontrato.Codigo = contratosubsidio.CodFuncionarioContrato " +
                    " where funcionariocontrato.Codigo = " + CodContrato + " and Valor > 0";
                Dt = (DataTable)Motor.Conexao.Select(select);
            }
            catch (Exception)
            {

            }
            return Dt;
        }
    }
}
