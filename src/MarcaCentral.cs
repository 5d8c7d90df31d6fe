/*
 * Maps one brand row to Codigo and Descricao and saves it back through Motor.Conexao. Get loads
 * the description for the current code. Inserir inserts when Codigo is zero or negative and
 * otherwise hands over to Actualizar, which updates the row keyed by Codigo. Both writes use the
 * parallel name and value lists from GetCampos and GetValores, which hold only Descricao and only
 * when it is non-empty.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class MarcaCentral
    {
        #region Propriedades
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public static string Tabela = Constante.Tabela.Marcas;
        #endregion

        #region Construtor
        public MarcaCentral()
        {

        }

        public MarcaCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        #endregion

        #region Metodos Privados
        /// <summary>
        /// On success it fills Descricao and returns this. Code 0, no row or an exception return a
        /// new empty instance, and this instance is left unchanged.
        /// </summary>
        public MarcaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new MarcaCentral();

                DataTable Resultado = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Resultado.Rows.Count <= 0)
                    return new MarcaCentral();

                Descricao = Resultado.Rows[0][MarcaCentral.Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new MarcaCentral();
            }
        }

        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(MarcaCentral.Campos.Descricao);
            }
            catch (Exception)
            {

            }

            return Campos;
        }

        List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        public bool Inserir()
        {
            // A Codigo greater than zero means an existing row, so the call becomes an update;
            // zero or a negative value inserts a new row.
            if (Codigo > 0)
            {
                return Actualizar();
            }

            bool Retorno = false;

            try
            {
                Retorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return Retorno;
        }

        public bool Actualizar()
        {
            bool Retorno = false;

            try
            {
                // With an empty Descricao no columns are passed to the update.
                Retorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {

                return false;
            }

            return Retorno;
        }
        #endregion

        #region SubClasses
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;

            public static string Descricao = Constante.Campo.Descricao;
        }

        #endregion
    }
}
