/*
 * Keeps key and description pairs in a lookup table. Get loads the description for Codigo. Inserir
 * writes the description using column and value lists that GetCampos and GetValores produce under
 * the same condition. Every failure is caught: Get returns an empty object and Inserir returns
 * false.
 */
using System;
using System.Collections.Generic;
using NPSolucoes;
using System.Data;

namespace SyneVo
{
    public class TituloCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public static string Tabela = NPSolucoes.Constante.Tabela.Titulo;
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;

        }

        public TituloCentral() { }

        public TituloCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }

        /// <summary>
        /// Returns this after copying Descricao from the first matching row. Returns a new empty
        /// instance when Codigo is 0, nothing matches, or an error occurs.
        /// </summary>
        public TituloCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new TituloCentral(); }
                DataTable TabelaTituloBarraManter = Motor.BuscarTabela_com_Criterio(TituloCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (TabelaTituloBarraManter.Rows.Count > 0)
                {
                    Descricao = TabelaTituloBarraManter.Rows[0][TituloCentral.Campos.Descricao].ToString();

                    return this;
                }
                return new TituloCentral();
            }
            catch (Exception ex)
            {
                return new TituloCentral();
            }
        }
        /// <summary>
        /// An empty or null Descricao gives no columns. GetValores must use the same test so the
        /// value list stays the same length.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao)) { Campos.Add(TituloCentral.Campos.Descricao); }
            }
            catch (Exception) { }
            return Campos;
        }
        private List<Object> GetValores()
        {
            List<Object> Valores = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao)) { Valores.Add(Descricao); }
            }
            catch (Exception e) { }
            return Valores;
        }
        /// <summary>
        /// Always adds a new row, even when Codigo is set. The generated key is not read back.
        /// Returns false on exception.
        /// </summary>
        public bool Inserir()
        {
            bool Incluido = false;
            try
            {
                Incluido = Motor.Conexao.Insert(TituloCentral.Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception e)
            {
                return false;
            }
            return Incluido;
        }
    }
}
