/*
 * Maps one row of the employer-entity table, keyed by the entity code itself, to an object holding
 * that code, a date and a nested EntidadeCentral. Get loads the row and, for a positive ciclos,
 * the entity. Inserir stamps the current date before writing, and Actualizar rewrites the row
 * found by the entity code. BuscarEntidade searches the active entities of the current company
 * that appear in this table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes.Constante;

namespace SyneVo.Entidades
{
    public class EntidadeEmpregadoraCentral
    {
        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public EntidadeCentral Entidade = new EntidadeCentral();
        public static string Tabela = NPSolucoes.Constante.Tabela.EntidadeEmpregadora;
        public static class Campos
        {

            /// <summary>
            /// Codigo maps to the entity-code column rather than to a separate row code, so Codigo
            /// and Entidade.Codigo hold the same value after Get.
            /// </summary>
            public static string Codigo = NPSolucoes.Constante.Campo.CodEntidade;
            public static string Data= NPSolucoes.Constante.Campo.Data;

        }

        public EntidadeEmpregadoraCentral()
        {

        }
        public EntidadeEmpregadoraCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this, filled, on success. A non-positive Codigo, a missing row or an exception
        /// each give a fresh empty object instead.
        /// </summary>
        public EntidadeEmpregadoraCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new EntidadeEmpregadoraCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.Codigo + " = " + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new EntidadeEmpregadoraCentral();
                }
                this.Entidade.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                this.Data = NPSolucoes.Conversor.GetDateTime(dt.Rows[0][Campos.Data]);

                if (ciclos <= 0)
                {
                    return this;
                }
                this.Entidade.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new EntidadeEmpregadoraCentral();
            }
        }
        /// <summary>
        /// The date is listed only when Data differs from DateTime.MinValue, the value of an unset
        /// DateTime. GetValores applies the same two tests in the same order so columns and values
        /// pair up.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Codigo > 0)
                {
                    campos.Add(Campos.Codigo);
                }
                if (this.Data != DateTime.MinValue)
                {
                    campos.Add(Campos.Data);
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
                if (this.Codigo > 0)
                {
                    valores.Add(this.Codigo);
                }
                if(this.Data != DateTime.MinValue)
                {
                    valores.Add(this.Data);
                }
            }
            catch (Exception)
            {
            }
            return valores;
        }
        public bool Inserir()
        {
            bool sucesso = false;
            // Data is overwritten before the lists are built, so any date the caller set is
            // replaced on insert.
            Data = Motor.getDataActual();
            try
            {
                sucesso = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception err)
            {
                return false;
            }
            return sucesso;
        }
        public bool Actualizar()
        {
            bool sucesso = false;
            try
            {
                // The row is identified by the text criterion '<entity-code column>=N' built from
                // Codigo.
                sucesso = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Campos.Codigo + "=" + this.Codigo);
            }
            catch (Exception err)
            {
                return false;
            }
            return sucesso;
        }

        public static DataTable BuscarEntidade(string Descricao)
        {
            DataTable dt = new DataTable ();
            try
            {
                string sql = "select EntidadeEmpregadora.CodEntidade as Codigo, entidades.nome, entidades.contribuinte, tipoentidades.descricao as tipo  from EntidadeEmpregadora";
                sql += " join entidades on entidades.codigo = EntidadeEmpregadora.codentidade ";
                // Excludes entity codes up to 3, other companies and inactive entities. The text
                // is upper-cased with single quotes doubled, and a null Descricao throws so the
                // empty table is returned.
                sql += " join tipoentidades on  tipoentidades.codigo = entidades.CodTipoEntidade " +
                        " where entidades.codigo > 3 " +
                        "and entidades.codempresa= " + Motor.Empresa.Codigo.ToString() +
                        " and entidades.status = 1 and entidades.nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";
                dt = Motor.Conexao.Select(sql);

            }
            catch(Exception err)
            {

            }
            return dt;
        }
    }
}
