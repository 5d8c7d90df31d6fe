/*
 * Loads, inserts and updates one currency row in the table named by Constante.Tabela.Moeda, keyed
 * by Codigo, through the shared Motor connection. Get fills the instance from the matching row.
 * Inserir and Actualizar send parallel column and value lists built by GetCampos and GetValores,
 * so both helpers must keep the same checks in the same order. A static helper also lists the bank
 * accounts of the current company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;

namespace SyneVo
{
    public class MoedaCentral
    {
        public static string Tabela = Constante.Tabela.Moeda;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Abreviatura { get; set; }
        public int Padrao { get; set; }

        public MoedaCentral()
        { }
        /// <summary>
        /// Accepts any object and turns it into the numeric code through Conversor.GetNumero, so a
        /// cell value can be passed directly.
        /// </summary>
        public MoedaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this instance filled from the first matching row. When Codigo is 0, no row
        /// matches or the query throws, it returns a fresh empty instance instead and leaves this
        /// one unchanged, so callers must use the return value.
        /// </summary>
        public MoedaCentral Get()
        {
            try
            {
                if (this.Codigo == 0) { return new MoedaCentral(); }
                DataTable valores = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (valores.Rows.Count <= 0) { return new MoedaCentral(); }
                this.Descricao = valores.Rows[0][MoedaCentral.Campos.Descricao].ToString();
                this.Abreviatura = valores.Rows[0][MoedaCentral.Campos.Abreviatura].ToString();
                this.Padrao = Conversor.GetNumero(valores.Rows[0][MoedaCentral.Campos.Padrao]);
                return this;
            }
            catch (Exception)
            {
                return new MoedaCentral();
            }

        }
        /// <summary>
        /// Empty descriptions and abbreviations are skipped so they are not written over stored
        /// values. Padrao is included whenever it is zero or above, which covers its default of 0.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> rt = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(this.Descricao)) { rt.Add(Campos.Descricao); }
                if (!String.IsNullOrEmpty(this.Abreviatura)) { rt.Add(Campos.Abreviatura); }
                if (this.Padrao >= 0) { rt.Add(Campos.Padrao); }
            }
            catch (Exception)
            {
            }
            return rt;
        }
        /// <summary>
        /// Must add values under exactly the conditions and in exactly the order of GetCampos,
        /// because the two lists are paired by position.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> rt = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(this.Descricao)) { rt.Add(this.Descricao); }
                if (!String.IsNullOrEmpty(this.Abreviatura)) { rt.Add(this.Abreviatura); }
                if (this.Padrao >= 0) { rt.Add(this.Padrao); }
            }
            catch (Exception)
            {
            }
            return rt;
        }

        /// <summary>
        /// With a code above 0 the call becomes an update and returns the update result passed
        /// through Conversor.GetNumero. Otherwise it inserts, stores the returned id in Codigo and
        /// returns it, or returns 0 if the insert throws.
        /// </summary>
        public int Inserir()
        {
            if (this.Codigo > 0) { return Conversor.GetNumero(this.Actualizar()); }
            try
            {

                string id = Motor.Conexao.InsertGetCodigo(MoedaCentral.Tabela, this.GetCampos(), this.GetValores());
                this.Codigo = Conversor.GetNumero(id);
            }
            catch (Exception)
            {
                return 0;
            }

            return this.Codigo;
        }

        public bool Actualizar()
        {
            bool rt = false;
            try
            {
                rt = Motor.Conexao.Update(MoedaCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return rt;
        }

        /// <summary>
        /// Returns the bank name, account description and iban for each account of the company in
        /// Motor.Empresa. On an error the result is an empty DataTable with no columns.
        /// </summary>
        public static DataTable BuscarContaBancaria()
        {
            DataTable dados = new DataTable();
            try
            {
                string sql = "select Bancos.Descricao as Banco, contabancaria.Descricao, contabancaria.iban from contabancaria join bancos on bancos.codigo = contabancaria.codbanco";
                sql += " where contabancaria.codempresa=" + Motor.Empresa.Codigo.ToString();
                dados = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dados;
        }


        /// <summary>
        /// Maps property names to the Constante.Campo column names used when reading rows and
        /// building write lists.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Abreviatura = Constante.Campo.Abreviatura;
            public static string Padrao = Constante.Campo.Padrao;
            public Campos()
            { }
        }
    }
}
