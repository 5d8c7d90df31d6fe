/*
 * Loads, inserts and updates one record of the ContasPrincipais table through the Motor helpers,
 * holding its code, description and number. Get fills Descricao and Numero from the row whose
 * Codigo matches. Inserir and Actualizar build paired field and value lists from the non-empty
 * properties, so only set columns are sent. Inserir switches to an update whenever Codigo is
 * already positive.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Financeiro
{
    public class ContasPrincipalCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ContasPrincipais;
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Numero = NPSolucoes.Constante.Campo.Numero;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Numero { get; set; }

        public ContasPrincipalCentral()
        {

        }
        public ContasPrincipalCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this instance filled from the database. When Codigo is 0, no row matches or the
        /// query throws, it returns a new empty instance and leaves this object untouched, so
        /// callers should use the return value.
        /// </summary>
        public ContasPrincipalCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new ContasPrincipalCentral();
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                    return new ContasPrincipalCentral();

                Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                Numero = tabela.Rows[0][Campos.Numero].ToString();
                return this;

            }
            catch (Exception)
            {
                return new ContasPrincipalCentral();
            }
        }

        /// <summary>
        /// Adds fields in the same order and under the same conditions as GetValores, because the
        /// two lists are paired by position. An empty Descricao or Numero is simply not sent.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> campos = new List<string>();
            try
            {

                if (!string.IsNullOrEmpty(Descricao))
                    campos.Add(Campos.Descricao);
                if (!string.IsNullOrEmpty(Numero))
                    campos.Add(Campos.Numero);
            }
            catch (Exception)
            {
            }
            return campos;
        }

        private List<Object> GetValores()
        {
            List<Object> valores = new List<object>();
            try
            {

                if (!string.IsNullOrEmpty(Descricao))
                    valores.Add(Descricao);
                if (!string.IsNullOrEmpty(Numero))
                    valores.Add(Numero);
            }
            catch (Exception)
            {

            }
            return valores;
        }

        /// <summary>
        /// Returns false on any exception. On the insert path the bool from Conexao.Insert is
        /// passed through, and the generated code is not read back into Codigo.
        /// </summary>
        public bool Inserir()
        {
            bool resp = false;
            if (Codigo > 0)
                return Actualizar();
            try
            {
                resp = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }

        public bool Actualizar()
        {
            bool resp = false;
            try
            {
                resp = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }
    }
}
