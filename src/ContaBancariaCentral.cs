/*
 * Maps rows of the bank-account table to objects holding a description, a bank, an IBAN, a company
 * and a status, and writes them back. Get loads by code, and when ciclos is positive it also loads
 * the linked bank and company. Inserir stamps new accounts with the current company from
 * Motor.Empresa and marks them active before inserting; an existing code goes to Actualizar.
 * GetCampos and GetValores build paired column and value lists. The static helpers list the
 * current company's active accounts, or test whether another account of that company already has a
 * given description or IBAN.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneVo
{
    public class ContaBancariaCentral
    {
       public static  string Tabela = NPSolucoes.Constante.Tabela.ContaBancaria;


        public class Campos
        {
            public Campos()
            {

            }

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string CodBanco = NPSolucoes.Constante.Campo.CodBanco;
            public static string Iban = NPSolucoes.Constante.Campo.Iban;
            public static string Status = NPSolucoes.Constante.Campo.status;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
        }


        //propriedades
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Bank and company are held as objects, but the account row stores only their codes.
        /// </summary>
        public BancoCentral Banco = new BancoCentral();
        public string Iban { get; set; }
        public EmpresaCentral Empresa = new EmpresaCentral();
        public int Status { get; set; }

        //construtor
        public ContaBancariaCentral() { }

        public ContaBancariaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }



        //metodo get
        public ContaBancariaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new ContaBancariaCentral();
                }
                System.Data.DataTable DT_Resultado = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (DT_Resultado.Rows.Count <= 0)
                {
                    return new ContaBancariaCentral();
                }

                Descricao = DT_Resultado.Rows[0][Campos.Descricao].ToString();
                // Each column is read from the first matching row; missing codes are converted
                // through GetNumero.
                Banco.Codigo = NPSolucoes.Conversor.GetNumero(DT_Resultado.Rows[0][Campos.CodBanco].ToString());
                Iban = DT_Resultado.Rows[0][Campos.Iban].ToString();
                Empresa.Codigo = NPSolucoes.Conversor.GetNumero(DT_Resultado.Rows[0][Campos.CodEmpresa]);
                Status = NPSolucoes.Conversor.GetNumero(DT_Resultado.Rows[0][Campos.Status]);
                // With ciclos 0 only the codes of Banco and Empresa are set. With a positive
                // value, each is loaded once. Banco.Get fills the same Banco instance in place
                // when its row is found, and its returned object is not used.
                if (ciclos <= 0)
                {
                    return this;
                }
                else
                {
                    ciclos--;
                    Banco.Get();
                    Empresa.Get();
                }
                return this;
            }
            catch (Exception ex)
            {
                return new ContaBancariaCentral();
            }
        }

        //metodos de apoio
        private List<string> GetCampos()
        {
            List<string> lstCampos = new List<string>();

            try
            {
                // A field is included only when it holds a value, so an empty description or IBAN,
                // or a non-positive bank or company code, leaves that column out. GetValores must
                // keep the same conditions and order so that the two lists pair up by position.
                if (!string.IsNullOrEmpty(Descricao)) { lstCampos.Add(Campos.Descricao); }
                if (Banco.Codigo > 0) { lstCampos.Add(Campos.CodBanco); }
                if (!string.IsNullOrEmpty(Iban)) { lstCampos.Add(Campos.Iban); }
                if (Empresa.Codigo > 0) { lstCampos.Add(Campos.CodEmpresa); }
                // Status is skipped only when negative, so 0 and 1 are always written.
                if (Status >= 0) { lstCampos.Add(Campos.Status); }
            }
            catch (Exception ex)
            {
            }


            return lstCampos;
        }

        private List<object> GetValores()
        {
            List<object> lstValores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { lstValores.Add(Descricao); }
                if (Banco.Codigo > 0) { lstValores.Add(Banco.Codigo); }
                if (!string.IsNullOrEmpty(Iban)) { lstValores.Add(Iban); }
                if (Empresa.Codigo > 0) { lstValores.Add(Empresa.Codigo); }
                if (Status >= 0) { lstValores.Add(Status); }
            }
            catch (Exception ex)
            {
            }
          

            return lstValores;
        }

        //metodo de inserção

        public int Inserir()
        {

            if (Codigo > 0)
            {
                // For an existing account, the update's boolean result is returned after GetNumero
                // conversion instead of a row code.
                return NPSolucoes.Conversor.GetNumero(Actualizar());
            }
            // The company and active status are forced before GetCampos and GetValores run, so
            // both are part of every insert.
            Empresa.Codigo = Motor.Empresa.Codigo;
            Status = 1;
            try
            {
                string result = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                // The code generated by the insert is kept on this object and returned; 0 signals
                // that an exception occurred.
                Codigo = NPSolucoes.Conversor.GetNumero(result);
            }
            catch (Exception ex)
            {
                return 0;
            }
            return Codigo;
        }
        //metodo de actualizar
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {

                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception ex)
            {
                return false;
            }
            return Resultado;
        }

        ///metodos especificos


        public static System.Data.DataTable BuscarContaBancaria()
        {
            System.Data.DataTable dt_contas = new System.Data.DataTable();
            try
            {
                // The result has three columns: the bank's description aliased as Banco, the
                // account description and the IBAN. It is limited to active accounts of the
                // current company; an error leaves the empty table created above.
                string sql = "select Bancos.Descricao as Banco, contabancaria.Descricao, contabancaria.iban from contabancaria join bancos on bancos.codigo = contabancaria.codbanco";
                sql += " where contabancaria.codempresa=" + Motor.Empresa.Codigo + " and contabancaria.status = 1";
                dt_contas = Motor.Conexao.Select(sql);
            }
            catch (Exception ex)
            { }
            return dt_contas;
        }

        public static bool VerificarNUmerodaconta(string Numero, int codconta)
        {
            bool existe = false;
            try
            {
                // Null input becomes an empty string, and each single quote is doubled so the
                // value stays inside the quoted literal.
                string numeroSeguro = (Numero ?? string.Empty).Replace("'", "''");
                // The row with code codconta is excluded so an account does not match itself when
                // edited; passing 0 checks every account of the company. With LIKE, any % or _ in
                // the input acts as a wildcard.
                string sql = "select*from contabancaria where descricao like '" + numeroSeguro + "' and Codigo != " + codconta + " and codempresa = " + Motor.Empresa.Codigo;
                System.Data.DataTable dt = Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    existe = true;
                }
            }
            catch (Exception ex)
            { }
            // Returns true only when the query succeeded and found a row; any exception yields
            // false.
            return existe;
        }

        public static bool VerificarIban(string Numero, int codconta)
        {
            bool existe = false;
            try
            {
                string numeroSeguro = (Numero ?? string.Empty).Replace("'", "''");
                // Same check as VerificarNUmerodaconta, applied to the iban column instead of the
                // description.
                string sql = "select*from contabancaria where iban like '" + numeroSeguro + "' and Codigo != " + codconta + " and codempresa = " + Motor.Empresa.Codigo;
                System.Data.DataTable dt = Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    existe = true;
                }
            }
            catch (Exception ex)
            { }
            return existe;
        }
    }
}
