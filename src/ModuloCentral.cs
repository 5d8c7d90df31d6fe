/*
 * Reads and writes rows of the module table, each holding a description and a status keyed by
 * Codigo. Get reads through Motor.BuscarTabela_com_Criterio and GetRemoto through
 * BuscarTabela_com_CriterioRemoto; both fill this instance or return a blank one. Inserir and
 * Actualizar send the columns chosen by GetCampos with the values from GetValores.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using NPSolucoes;


namespace SyneVo
{
    public class ModuloCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Modulo;
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Status = NPSolucoes.Constante.Campo.status;
        }


        #region Propriedades
        public Int32 Codigo { get; set; }
        public string Descricao { get; set; }

        public Int32 Status { get; set; }
        #endregion

        #region Construtores
        public ModuloCentral()
        {

        }
        public ModuloCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion

        #region Metados
        /// <summary>
        /// Only Codigo 0 short-circuits. A negative code is still queried and, when no row is
        /// found, yields a new blank module.
        /// </summary>
        public ModuloCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new ModuloCentral(); }
                DataTable Resultado = Motor.BuscarTabela_com_Criterio (Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Resultado.Rows.Count <= 0) { return new ModuloCentral(); }
                Descricao = Resultado.Rows[0][Campos.Descricao].ToString();
                Status = Conversor.GetNumero(Resultado.Rows[0][Campos.Status]);
                return this;
            }
            catch (Exception)
            {
                return new ModuloCentral();
            }
        }
        /// <summary>
        /// Same fields and fallbacks as Get; only the query goes through
        /// BuscarTabela_com_CriterioRemoto.
        /// </summary>
        public ModuloCentral GetRemoto()
        {
            try
            {
                if (Codigo == 0) { return new ModuloCentral(); }
                DataTable Resultado = Motor.BuscarTabela_com_CriterioRemoto(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Resultado.Rows.Count <= 0) { return new ModuloCentral(); }
                Descricao = Resultado.Rows[0][Campos.Descricao].ToString();
                Status = Conversor.GetNumero(Resultado.Rows[0][Campos.Status]);
                return this;
            }
            catch (Exception)
            {
                return new ModuloCentral();
            }
        }

        /// <summary>
        /// Descricao is sent only when non-empty and Status only when zero or more, in the same
        /// order as GetValores; with an empty Descricao and a negative Status, both lists are
        /// empty.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    campos.Add(Campos.Descricao);
                }
                if (Status >= 0)
                {
                    campos.Add(Campos.Status);
                }
            }
            catch (Exception) { }
            return campos;
        }
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    valores.Add(Descricao);
                }
                if (Status >= 0)
                {
                    valores.Add(Status);
                }
            }
            catch (Exception) { }
            return valores;
        }
        /// <summary>
        /// A positive Codigo routes to Actualizar; otherwise the row is inserted without reading
        /// back the new key, so Codigo stays 0.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        /// <summary>
        /// Updates the row keyed by Codigo; returns Update's result, or false on exception.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        #endregion
    }
}
