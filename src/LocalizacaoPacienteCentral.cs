/*
 * Wraps one row of the table named by Tabela as Codigo plus Descricao. Get reads the description
 * for the current code. Inserir writes a new row. The columns and values Inserir sends come from
 * GetCampos and GetValores, which share one condition so they stay aligned. Exceptions never
 * escape; callers see an empty object or false.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class LocalizacaoPacienteCentral
    {
        /// <summary>
        /// Table every lookup and insert in this class uses, from the shared constants.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Localizacaopaciente;

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public LocalizacaoPacienteCentral()
        {

        }

        public LocalizacaoPacienteCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills Descricao on this instance and returns it when Codigo matches. Codigo 0, no row
        /// found, or an exception return a separate empty instance instead.
        /// </summary>
        public LocalizacaoPacienteCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new LocalizacaoPacienteCentral();

                // Codigo 9 builds the code column name followed by " =9"; only the first row
                // counts.
                DataTable dtbDados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dtbDados.Rows.Count <= 0)
                    return new LocalizacaoPacienteCentral();

                Descricao = dtbDados.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new LocalizacaoPacienteCentral();
            }
        }

        /// <summary>
        /// A blank Descricao produces an empty column list; GetValores must then produce an empty
        /// value list too, so both use the same test.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    Campos.Add(LocalizacaoPacienteCentral.Campos.Descricao);
            }
            catch (Exception) { }

            return Campos;
        }

        List<Object> GetValores()
        {
            List<Object> Valores = new List<object>();

            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);
            }
            catch (Exception) { }

            return Valores;
        }

        /// <summary>
        /// Inserts a new row whatever Codigo holds; exceptions turn into false.
        /// </summary>
        public bool Inserir()
        {
            bool Sucesso = false;

            try
            {
                Sucesso = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return Sucesso;
        }
    }
}
