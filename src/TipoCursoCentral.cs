/*
 * Reads and inserts course types, which carry only a code and a description. Get fills Descricao
 * from the row matching Codigo, and Inserir writes Descricao through GetCampos and GetValores;
 * this class has no update or delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class TipoCursoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoCurso;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }


        public TipoCursoCentral()
        { }
        public TipoCursoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Only a code of exactly 0 returns early, so negative codes still query. Returns this on
        /// success, and a new empty object when nothing matches or an error occurs.
        /// </summary>
        public TipoCursoCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                { return new TipoCursoCentral(); }
                DataTable tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());
                if (tab.Rows.Count <= 0)
                { return new TipoCursoCentral(); }
                this.Descricao = tab.Rows[0][Campos.Descricao].ToString();
                return this;
            }
            catch (Exception)
            {
                return new TipoCursoCentral();
            }
        }

        /// <summary>
        /// With an empty Descricao both lists are empty, and Inserir passes no columns.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                { campos.Add(Campos.Descricao); }          
            }
            catch (Exception)
            { }
            return campos;
        }
        List<object> GetValores()
        {
            List<object> campos = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                { campos.Add(this.Descricao); }
              

            }
            catch (Exception)
            { }
            return campos;
        }

        /// <summary>
        /// Always inserts, even when Codigo is already set; returns the new key, or 0 when the
        /// insert throws.
        /// </summary>
        public int Inserir()
        {
            int Cod = 0;
            try
            {
                Cod = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            { return 0; }
            return Cod;
        }
    }
}
