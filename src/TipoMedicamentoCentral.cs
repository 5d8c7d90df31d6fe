/*
 * Reads and inserts rows of a lookup table that holds a key and a description. Get fills Descricao
 * from the row whose key equals Codigo. Inserir writes the description through the column and
 * value lists built by GetCampos and GetValores, which must test the same condition so they stay
 * the same length. Exceptions are caught and turned into an empty object or false.
 */
using System;
using System.Collections.Generic;
using NPSolucoes;
using System.Data;

namespace SyneVo
{
    public class TipoMedicamentoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoMedicamento;
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;

        }

        public TipoMedicamentoCentral() { }

        /// <summary>
        /// Converts any object, such as a cell value, into the key through Conversor.GetNumero.
        /// </summary>
        public TipoMedicamentoCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }

        /// <summary>
        /// Returns this when a row matches. When Codigo is 0, no row exists, or the lookup throws,
        /// it returns a new empty instance, so callers must use the returned object.
        /// </summary>
        public TipoMedicamentoCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new TipoMedicamentoCentral(); }
                DataTable TabelaTipoMedicamento = Motor.BuscarTabela_com_Criterio(TipoMedicamentoCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (TabelaTipoMedicamento.Rows.Count > 0)
                {
                    Descricao = TabelaTipoMedicamento.Rows[0][TipoMedicamentoCentral.Campos.Descricao].ToString();

                    return this;
                }
                return new TipoMedicamentoCentral();
            }
            catch (Exception ex)
            {
                return new TipoMedicamentoCentral();
            }
        }
        /// <summary>
        /// A null or empty Descricao gives an empty column list, and GetValores then gives an empty
        /// value list to match.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao)) { Campos.Add(TipoMedicamentoCentral.Campos.Descricao); }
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
        /// Always inserts, even when Codigo is already set. The new key is not read back, so Codigo
        /// keeps its old value. Returns Insert's result, or false on exception.
        /// </summary>
        public bool Inserir()
        {
            bool Incluido = false;
            try
            {
                Incluido = Motor.Conexao.Insert(TipoMedicamentoCentral.Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception e)
            {
                return false;
            }
            return Incluido;
        }
    }
}
