/*
 * Handles a code-and-description lookup table in the same shape as ModoPosologiaCentral. Get loads
 * Descricao for the current Codigo and falls back to a new empty instance on Codigo 0, a missing
 * row or an exception. Inserir builds one column name and one value from Descricao, only when
 * Descricao is non-empty, and passes them to the data layer's Insert.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class OrigemAgendamentoCentral 
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.OrigemAgendamento;

        public class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String Descricao = NPSolucoes.Constante.Campo.Descricao;

        }
        public int Codigo { get; set; }
        public String Descricao { get; set; }

        public OrigemAgendamentoCentral()
        {
        }

        public OrigemAgendamentoCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this when the row is found; otherwise returns a separate empty object, so the
        /// caller's reference decides which one it keeps.
        /// </summary>
        public OrigemAgendamentoCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new OrigemAgendamentoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new OrigemAgendamentoCentral();
                }
                this.Descricao = dt.Rows[0][Campos.Descricao].ToString();
                return this;

            }
            catch (Exception)
            {
                return new OrigemAgendamentoCentral();
            }
        }

        /// <summary>
        /// Codigo is not included; the IsNullOrEmpty check here and in GetValores must match so the
        /// name and value lists stay paired.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    campos.Add(Campos.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return campos;
        }

        List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    valores.Add(Descricao);
                }
            }
            catch (Exception)
            {
            }
            return valores;
        }
        
        /// <summary>
        /// Insert only, with no branch to an update; a thrown exception is turned into false.
        /// </summary>
        public bool Inserir()
        {
            bool inserir = false;
            try
            {
                inserir = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return inserir;
        }
        
    }
}
