/*
 * Maps one accessory row of the table in Tabela to an object and writes it back. Get fills
 * Descricao and the type code for the current Codigo. Inserir and Atualizar send the parallel
 * column and value lists from GetCampos and GetValores through Motor.Conexao, and Inserir switches
 * to Atualizar for any non-zero Codigo. BuscarAcessorio is a static search that joins accessories
 * to their type descriptions. Each method catches its own exceptions and reports failure as an
 * empty object, false or an empty table.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class AcessorioCentral
    {
        #region Propriedades
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        /// <summary>
        /// Get fills only this type's Codigo, not its other data.
        /// </summary>
        public TipoAcessorioCentral Tipo = new TipoAcessorioCentral();

        /// <summary>
        /// Static, so every instance reads and writes the same table name.
        /// </summary>
        public static string Tabela = Constante.Tabela.Acessorios;
        #endregion

        #region Construtor
        public AcessorioCentral()
        {

        }

        public AcessorioCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        #endregion

        #region Metodos Privados

        /// <summary>
        /// Returns this when a row is found. Code 0, no row or an exception each give a new empty
        /// object, so callers must use the returned value. After an exception, this instance may
        /// already hold the new type code.
        /// </summary>
        public AcessorioCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new AcessorioCentral();

                // The criterion is the code column followed by " =" and the number, so Codigo 7
                // ends in " =7".
                DataTable Resultado = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Resultado.Rows.Count <= 0)
                    return new AcessorioCentral();

                Tipo.Codigo = Resultado.Rows[0][AcessorioCentral.Campos.CodTipo].GetNumero();
                Descricao = Resultado.Rows[0][AcessorioCentral.Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new AcessorioCentral();
            }
        }

        /// <summary>
        /// Adds a name only when its value is set. GetValores tests the same conditions in the same
        /// order, so the two lists pair up by position: an empty Descricao with type 3 gives
        /// [CodTipo] and [3].
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(AcessorioCentral.Campos.Descricao);

                if (Tipo.Codigo > 0)
                    Campos.Add(AcessorioCentral.Campos.CodTipo);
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
                if (Tipo.Codigo > 0)
                    Valores.Add(Tipo.Codigo);

            }
            catch (Exception)
            {

            }

            return Valores;
        }

        public bool Inserir()
        {
            bool Retorno = false;

            try
            {
                // Negative codes are treated as existing rows as well.
                if (Codigo != 0)
                {
                    return Atualizar();
                }

                Retorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }

            return Retorno;
        }

        public bool Atualizar()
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

        public static DataTable BuscarAcessorio(string text)
        {
            DataTable Retorno = new DataTable();

            try
            {
                string SQL = "select Acessorios.Codigo, Acessorios.Descricao, tipoacessorios.descricao as Tipo from Acessorios join tipoacessorios on tipoacessorios.codigo=Acessorios.codtipo";

                // Single quotes are doubled so they stay inside the quoted literal. Null text
                // becomes an empty string, which the % wildcards match against any non-null
                // description.
                SQL += " where Acessorios.Descricao like '%" + (text ?? string.Empty).Replace("'", "''") + "%'";

                Retorno = Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {

            }

            return Retorno;
        }
        #endregion

        #region SubClasses
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;

            public static string Descricao = Constante.Campo.Descricao;

            public static string CodTipo = Constante.Campo.CodTipo;
        }

        #endregion
    }
}
