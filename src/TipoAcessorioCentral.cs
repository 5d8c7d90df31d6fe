/*
 * Loads and saves accessory types, which hold only a Descricao, on Motor.Conexao, and searches
 * them by description. Inserir switches to Atualizar for any non-zero Codigo, and both save
 * Descricao only when it is non-empty.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class TipoAcessorioCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }

        public TipoAcessorioCentral()
        {

        }
        public TipoAcessorioCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Codigo 0, a missing row or any exception returns a new empty object. Otherwise only
        /// Descricao is filled and this object is returned.
        /// </summary>
        public TipoAcessorioCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new TipoAcessorioCentral(); }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + Codigo);
                if (tabela.Rows.Count <= 0) { return new TipoAcessorioCentral(); }
                Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                return this;
            }
            catch (Exception ex) { return new TipoAcessorioCentral(); }
        }
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { Campos.Add(TipoAcessorioCentral.Campos.Descricao); }
            }
            catch (Exception ex) { }
            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { Valores.Add(Descricao); }

            }
            catch (Exception ex) { }
            return Valores;
        }
        public bool Inserir()
        {
            bool resultado = false;
            try
            {
                // Any non-zero Codigo, negative included, is treated as an existing record. When
                // Descricao is empty, the insert is passed empty column and value lists.
                if (Codigo != 0) { return Atualizar(); }
                resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception ex) { return false; }
            return resultado;
        }
        public bool Atualizar()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception ex) { return false; }
            return resultado;
        }

        public static DataTable BuscarAcessorio(string text)
        {
            DataTable table = new DataTable();
            try
            {
                // Matches rows whose Descricao contains the text. Null becomes empty and lists
                // every row, and single quotes are doubled so the text stays inside the literal.
                // Errors return an empty table.
                table = Motor.BuscarTabela_com_Criterio(Tabela, Campos.Descricao + " like '%"+(text ?? "").Replace("'", "''")+"%'");
            }
            catch (Exception ex) { }
            return table;
        }
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoAcessorios;
    }
}
