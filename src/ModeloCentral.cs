/*
 * Maps one model row, including its brand code, and saves it through Motor.Conexao. Get loads the
 * row and, when called with a positive cycle count, also loads the linked brand. Inserir updates
 * through Actualizar when Codigo is positive and otherwise inserts with InsertGetCodigo, storing
 * the returned code so a later Inserir becomes an update. GetCampos and GetValores supply the
 * matching column and value lists for both writes.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class ModeloCentral
    {
        #region Propriedades
        public int Codigo { get; set; }

        /// <summary>
        /// Holds the brand code read by Get and written as CodMarca.
        /// </summary>
        public MarcaCentral Marca = new MarcaCentral();

        public string Descricao { get; set; }

        public static string Tabela = Constante.Tabela.Modelos;
        #endregion

        #region Construtor
        public ModeloCentral()
        {

        }

        public ModeloCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        #endregion

        #region Metodos Privados

        /// <summary>
        /// ciclos sets how deep related records are loaded: 0 or less reads only this row, and any
        /// positive value also calls Marca.Get. Returns this on success, and a new empty model for
        /// code 0, no row or an exception.
        /// </summary>
        public ModeloCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new ModeloCentral();

                DataTable Resultado = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Resultado.Rows.Count <= 0)
                    return new ModeloCentral();

                Marca.Codigo = Resultado.Rows[0][ModeloCentral.Campos.CodMarca].GetNumero();
                Descricao = Resultado.Rows[0][ModeloCentral.Campos.Descricao].ToString();

                if (ciclos <= 0)
                    return this;

                if (ciclos > 0)
                {
                    ciclos = ciclos - 1;
                    // The returned brand is not kept, so Marca gets its Descricao only when its
                    // row is found and otherwise keeps just the code.
                    Marca.Get();
                }
                return this;
            }
            catch (Exception)
            {
                return new ModeloCentral();
            }
        }

        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                // The brand comes before Descricao here and in GetValores; the two lists must keep
                // the same order to pair up.
                if (Marca.Codigo > 0)
                    Campos.Add(ModeloCentral.Campos.CodMarca);

                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(ModeloCentral.Campos.Descricao);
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
                if (Marca.Codigo > 0)
                    Valores.Add(Marca.Codigo);

                if (!string.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        public int Inserir()
        {
            if (Codigo > 0)
            {
                // Actualizar returns a bool, which is passed through GetNumero to fit this
                // method's int return.
                return Actualizar().GetNumero();
            }

            try
            {
                string Cod = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                // Storing the new code makes a second Inserir call update this row instead of
                // adding another.
                this.Codigo = Cod.GetNumero();
            }
            catch (Exception)
            {
                return 0;
            }

            return Codigo;
        }

        public bool Actualizar()
        {
            bool Retorno = false;

            try
            {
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

            public static string CodMarca = Constante.Campo.CodMarca;

            public static string Descricao = Constante.Campo.Descricao;
        }

        #endregion
    }
}
