/*
 * Keeps an employee's bank account link (description, IBAN, bank, employee contract and account)
 * in step with its table row. Get reads the row for Codigo and, with ciclos above 0, loads the
 * contract, the account and the bank. GetCampos and GetValores pair set fields with columns for
 * Inserir and Actualizar, which return the bool from Motor.Conexao. The static helpers query the
 * table directly. TemConta finds an account code for an employee, and the two Verificar methods
 * report whether another row already has the same description or IBAN.
 */
using NPSolucoes.Constante; using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SyneVo.Rh
{
    public class FuncionarioContaCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Iban { get; set; }
        public BancoCentral Banco = new BancoCentral();
        public FuncionarioContratoCentral FuncionarioContrato = new FuncionarioContratoCentral();
        public ContaBancariaCentral Conta = new ContaBancariaCentral();
        public static string Tabela = Constante.Tabela.FuncionarioConta;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Iban = Constante.Campo.Iban;
            public static string CodBanco = Constante.Campo.CodBanco;
            public static string CodFuncionarioContrato = Constante.Campo.CodFuncionarioContrato;
            public static string CodConta = Constante.Campo.CodConta;
        }
        public FuncionarioContaCentral() { }
        public FuncionarioContaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this object filled from the row for Codigo, or a new empty instance on a zero
        /// Codigo, a missing row or an exception; Codigo is not reread. With ciclos above 0, the
        /// contract and account are loaded with the same ciclos, and the bank through Banco.Get(),
        /// which takes no ciclos.
        /// </summary>
        public FuncionarioContaCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new FuncionarioContaCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new FuncionarioContaCentral();
                }
                this.Descricao = NPSolucoes.Conversor.GetString(dt.Rows[0][FuncionarioContaCentral.Campos.Descricao]);
                this.Iban = NPSolucoes.Conversor.GetString(dt.Rows[0][FuncionarioContaCentral.Campos.Iban]);
                this.Banco.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][FuncionarioContaCentral.Campos.CodBanco]);
                this.FuncionarioContrato.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][FuncionarioContaCentral.Campos.CodFuncionarioContrato]);
                this.Conta.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][FuncionarioContaCentral.Campos.CodConta]);
                if (ciclos <= 0)
                {
                    return this;
                }

                this.FuncionarioContrato.Get(ciclos);
                this.Conta.Get(ciclos);
                this.Banco.Get();
                return this;
            }
            catch (Exception) { return new FuncionarioContaCentral(); }
        }
        /// <summary>
        /// A description or IBAN that is null or whitespace is left out, as is any code of 0 or
        /// less. The order must match GetValores, since names and values are paired by position.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.FuncionarioContrato.Codigo > 0)
                    campos.Add(FuncionarioContaCentral.Campos.CodFuncionarioContrato);
                if (!string.IsNullOrWhiteSpace(this.Descricao))
                    campos.Add(FuncionarioContaCentral.Campos.Descricao);
                if (!string.IsNullOrWhiteSpace(this.Iban))
                    campos.Add(FuncionarioContaCentral.Campos.Iban);
                if (this.Banco.Codigo > 0)
                    campos.Add(FuncionarioContaCentral.Campos.CodBanco);
                if (this.Conta.Codigo > 0)
                    campos.Add(FuncionarioContaCentral.Campos.CodConta);

            }
            catch (Exception) { }
            return campos;
        }
        /// <summary>
        /// The description and IBAN are written as given, without any case change.
        /// </summary>
        List<object> GetValores()
        {
            List<object> valors = new List<object>();
            try
            {
                if (FuncionarioContrato.Codigo > 0)
                    valors.Add(this.FuncionarioContrato.Codigo);
                if (!string.IsNullOrWhiteSpace(this.Descricao))
                    valors.Add(this.Descricao);
                if (!string.IsNullOrWhiteSpace(this.Iban))
                    valors.Add(this.Iban);
                if (this.Banco.Codigo > 0)
                    valors.Add(this.Banco.Codigo);
                if (this.Conta.Codigo > 0)
                    valors.Add(this.Conta.Codigo);
            }
            catch (Exception) { }

            return valors;
        }
        /// <summary>
        /// A positive Codigo sends the call to Actualizar. A new insert does not store a code in
        /// Codigo, and any exception gives false.
        /// </summary>
        public bool Inserir()
        {
            bool inserir = false;
            if (this.Codigo > 0)
                return Actualizar();
            try
            {
                inserir = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception) { return false; }
            return inserir;
        }
        public bool Actualizar()
        {
            bool actualizar = false;
            try
            {
                actualizar = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return actualizar;
        }
        /// <summary>
        /// Returns the code of the first account row whose contract belongs to CodFuncionario, with
        /// the query filtered on status=1. Returns 0 when nothing matches or the query fails. With
        /// more than one match, the first row the database returns is used.
        /// </summary>
        public static int TemConta(int CodFuncionario)
        {
            int codigo = 0;
            try
            {
                string sql = string.Format(@"select FuncionarioConta.Codigo from FuncionarioConta
                                join FuncionarioContrato on FuncionarioContrato.Codigo = FuncionarioConta.CodFuncionarioContrato
                                 where FuncionarioContrato.codfuncionario={0} and status=1", CodFuncionario);
                DataTable data = (DataTable)Motor.Conexao.Select(sql);
                if (data.Rows.Count > 0)
                {
                    codigo = NPSolucoes.Conversor.GetNumero(data.Rows[0][0]);
                }
            }
            catch (Exception) { }
            return codigo;
        }
        /// <summary>
        /// Returns true when another row (code different from codigo) has a description matching
        /// text. Because LIKE is used, % and _ in text act as wildcards. Quotes are doubled before
        /// the text goes into the SQL. Failures return false.
        /// </summary>
        public static bool VerificarNumerodaconta(string text, int codigo)
        {
            bool nada = false;
            try
            {
                string sql = "select*from FuncionarioConta where descricao like '" + (text ?? string.Empty).Replace("'", "''") + "' and Codigo != " + codigo.ToString();
                DataTable data = (DataTable)Motor.Conexao.Select(sql);
                if (data.Rows.Count > 0)
                {
                    nada = true;
                }
            }
            catch (Exception e) { }
            return nada;
        }
        /// <summary>
        /// Runs the same check as VerificarNumerodaconta, but against the Iban column. Pass the
        /// current row's code so the row does not match itself, or 0 for a new row.
        /// </summary>
        public static bool VerificarIban(string iban, int codigo)
        {
            bool nada = false;
            try
            {
                string sql = "select*from FuncionarioConta where Iban like '" + (iban ?? string.Empty).Replace("'", "''") + "' and Codigo != " + codigo.ToString();
                DataTable data = (DataTable)Motor.Conexao.Select(sql);
                if (data.Rows.Count > 0)
                {
                    nada = true;
                }
            }
            catch (Exception e) { }
            return nada;
        }
    }
}
