/*
 * Maps one row of the exam table, which holds just a code and a description. Get fills Descricao
 * for the current Codigo, and Inserir or Actualizar write the description through the same
 * GetCampos and GetValores pairing used by the other record classes; with an empty description
 * both lists are empty.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace SyneVo
{
    public class ProvaCentral
    {
        public static string Tabela = Constante.Tabela.Provas;
        public static class Campos
        {
            public static string Descricao = Constante.Campo.Descricao;
            public static string Codigo = Constante.Campo.Codigo;
        }

        public string Descricao { get; set; }
        public int Codigo { get; set; }

        public ProvaCentral()
        {
        }

        /// <summary>
        /// Converts the argument with Conversor.GetNumero, so a cell value of any type can be
        /// passed in.
        /// </summary>
        public ProvaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns a fresh empty instance when Codigo is 0, the row is missing or an error occurs;
        /// only 0 is tested here, so a negative Codigo still reaches the query.
        /// </summary>
        public ProvaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new ProvaCentral();
                }

                DataTable Dados = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (Dados.Rows.Count <= 0)
                {
                    return new ProvaCentral();
                }

                Descricao = Conversor.GetString(Dados.Rows[0][Campos.Descricao]);

                return this;
            }
            catch (Exception)
            {
                return new ProvaCentral();
            }
        }

        /// <summary>
        /// Descricao is the only column ever written; GetValores applies the same condition so the
        /// lists line up.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Campos.Add(ProvaCentral.Campos.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return Campos;
        }

        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }
            }
            catch (Exception)
            {
            }
            return Valores;
        }

        /// <summary>
        /// Updates when Codigo is positive. Otherwise it calls Insert rather than InsertGetCodigo,
        /// returns the converted result of that call and leaves Codigo unchanged; any exception
        /// gives 0.
        /// </summary>
        public int Inserir()
        {
            int Inseridos = 0;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                Inseridos = Conversor.GetNumero(Motor.Conexao.Insert(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {

                return 0;
            }

            return Inseridos;
        }

        public int Actualizar()
        {
            int Inseridos = 0;

            try
            {
                // Returns the converted Update result directly, not Codigo.
                Inseridos = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return Inseridos;
        }


    }

}
