/*
 * Maps one row of the unit table, holding a description and an abbreviation, to an object and
 * back. Get fills the instance by Codigo, while GetCampos and GetValores collect only the
 * non-empty text fields as paired lists for Inserir and Actualizar, and Inserir turns into an
 * update when Codigo is already positive.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class UnidadeCentral
    {
        #region "PROPRIEDADES"
        public static string Tabela = NPSolucoes.Constante.Tabela.Unidade;

        /// <summary>
        /// Column names shared by Get for reading and by GetCampos for writing.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Abreviatura = NPSolucoes.Constante.Campo.Abreviatura;
        }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Abreviatura { get; set; }
        #endregion

        #region "CONSTRUTORES"
        public UnidadeCentral() { }

        public UnidadeCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        #endregion

        #region "METODOS DE OBJECTO"
        /// <summary>
        /// Returns this instance with Descricao and Abreviatura taken from the first matching row,
        /// or a new empty instance when Codigo is 0, no row matches or an exception occurs.
        /// </summary>
        public UnidadeCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new UnidadeCentral();
                }

                DataTable Tabela = Motor.BuscarTabela_com_Criterio(UnidadeCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());
                if (Tabela.Rows.Count > 0)
                {
                    this.Descricao = Tabela.Rows[0][UnidadeCentral.Campos.Descricao].ToString();
                    this.Abreviatura = Tabela.Rows[0][UnidadeCentral.Campos.Abreviatura].ToString();
                }
                else
                {
                    return new UnidadeCentral();
                }

                return this;
            }
            catch (Exception ex)
            {
                return new UnidadeCentral();
            }
        }
        /// <summary>
        /// Only non-empty strings are listed, so an empty Abreviatura is not passed. These checks
        /// must stay in step with GetValores, since the lists are paired by position: Descricao
        /// "Metro" with an empty Abreviatura gives just [Descricao] and ["Metro"].
        /// </summary>
        List<string> GetCampos()
        {
            List<String> Campos = new List<String>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    Campos.Add(UnidadeCentral.Campos.Descricao);
                }

                if (!string.IsNullOrEmpty(this.Abreviatura))
                {
                    Campos.Add(UnidadeCentral.Campos.Abreviatura);
                }
            }
            catch (Exception e)
            { }
            return Campos;
        }

        List<Object> GetValores()
        {
            List<Object> Valores = new List<Object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    Valores.Add(this.Descricao);
                }
                if (!string.IsNullOrEmpty(this.Abreviatura))
                {
                    Valores.Add(this.Abreviatura);
                }
            }
            catch (Exception e)
            { }
            return Valores;
        }
        /// <summary>
        /// A Codigo above zero is treated as an existing row and routed to Actualizar; otherwise a
        /// new row is inserted. Any exception gives false.
        /// </summary>
        public bool Inserir()
        {
            bool resultado = false;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                resultado = Motor.Conexao.Insert(UnidadeCentral.Tabela, GetCampos(), GetValores());
            }
            catch (Exception e)
            {
                return false;
            }
            return resultado;
        }
        /// <summary>
        /// Sends only the non-empty fields for the row with this Codigo; an exception gives false.
        /// </summary>
        public bool Actualizar()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Update(UnidadeCentral.Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception e)
            {
                return false;
            }
            return resultado;
        }
        #endregion
    }
}
