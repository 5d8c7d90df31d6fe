/*
 * Handles a lookup table of keys and descriptions. Get copies the description of the row matching
 * Codigo into the object. Inserir adds a row whose columns and values come from GetCampos and
 * GetValores, which apply one shared condition in step. Errors are caught: Get then returns an
 * empty instance and Inserir returns false.
 */
using System;
using System.Collections.Generic;
using NPSolucoes;
using System.Data;

namespace SyneVo
{
    public class TipoSanguinoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoSanguino;
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;

        }

        public TipoSanguinoCentral() { }

        /// <summary>
        /// The key comes from Conversor.GetNumero, so any object can be passed.
        /// </summary>
        public TipoSanguinoCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }

        /// <summary>
        /// Only Descricao is read from the first matching row. A key of 0, no match, or an
        /// exception all yield a new empty object rather than this.
        /// </summary>
        public TipoSanguinoCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new TipoSanguinoCentral(); }
                DataTable TabelaTipoSanguino = Motor.BuscarTabela_com_Criterio(TipoSanguinoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (TabelaTipoSanguino.Rows.Count > 0)
                {
                    Descricao = TabelaTipoSanguino.Rows[0][TipoSanguinoCentral.Campos.Descricao].ToString();

                    return this;
                }
                return new TipoSanguinoCentral();
            }
            catch (Exception ex)
            {
                return new TipoSanguinoCentral();
            }
        }
        /// <summary>
        /// Includes the description column only when Descricao has text. GetValores uses the same
        /// test so both lists keep equal length.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao)) { Campos.Add(TipoSanguinoCentral.Campos.Descricao); }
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
        /// Does not check Codigo, so every call adds a new row. Codigo is not updated afterwards.
        /// Returns false when Insert throws.
        /// </summary>
        public bool Inserir()
        {
            bool Incluido = false;
            try
            {
                Incluido = Motor.Conexao.Insert(TipoSanguinoCentral.Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception e)
            {
                return false;
            }
            return Incluido;
        }
    }
}
