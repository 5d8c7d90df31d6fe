/*
 * Maps a supplier row, keyed by an entity code and holding a date, to an object. Get reads the row
 * for Codigo, copies that code into Entidade and, with ciclos above zero, loads the entity through
 * EntidadeCentral.Get. Inserir stamps the current date and inserts, and Actualizar rewrites the
 * row found by the entity code. BuscarEntidade lists active suppliers of the current company with
 * their entity type.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class FornecedorCentral
    {
        public static string Tabela = Constante.Tabela.Fornecedores;
        public static class Campos
        {
            /// <summary>
            /// Codigo maps to the CodEntidade column, so a supplier's key is its entity's code.
            /// </summary>
            public static string Codigo = Constante.Campo.CodEntidade;
            public static string Data = Constante.Campo.Data;

        }

        /// <summary>
        /// The entity code saved as CodEntidade. Entidade.Codigo is set only by Get and is not what
        /// Inserir saves.
        /// </summary>
        public int Codigo { get; set; }
        public DateTime Data { get; set; }

        public EntidadeCentral Entidade = new EntidadeCentral();

        public FornecedorCentral()
        {

        }
        public FornecedorCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns a new empty instance when Codigo is not positive, no row matches or an error
        /// occurs. ciclos is passed unchanged to EntidadeCentral.Get.
        /// </summary>
        public FornecedorCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                    return new FornecedorCentral();
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.Codigo + " = " + this.Codigo);

                if (Dt.Rows.Count <= 0)
                    return new FornecedorCentral();
                this.Entidade.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.Codigo]);
                this.Data = Conversor.GetDateTime(Dt.Rows[0][Campos.Data]);
                if (ciclos <= 0)
                    return this;
                this.Entidade.Get(ciclos);

                return this;

            }
            catch (Exception)
            {
                return new FornecedorCentral();
            }

        }

        /// <summary>
        /// Each field is sent only when set: Codigo when positive, Data when not the default. The
        /// order must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (this.Codigo > 0)
                    Campos.Add(FornecedorCentral.Campos.Codigo);
                if (this.Data != default(DateTime))
                    Campos.Add(FornecedorCentral.Campos.Data);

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
                if (this.Codigo > 0)
                    Valores.Add(this.Codigo);
                if (this.Data != default(DateTime))
                    Valores.Add(this.Data);

            }
            catch (Exception)
            {

            }

            return Valores;
        }

        /// <summary>
        /// Always inserts, even when a row for this entity already exists, and Codigo must be
        /// positive for the entity code to be sent. The date is set before the lists are built.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            this.Data = Motor.getDataActual();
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
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                // This Update overload takes a criterion string built from the entity-code column
                // name and Codigo, instead of a bare key.
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Campos.Codigo + "=" + this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        /// <summary>
        /// The inner joins drop suppliers whose entity or entity type is missing. Only active
        /// entities of the current company above code 3 whose name contains the uppercased
        /// Descricao are returned, unsorted. A null Descricao yields an empty table.
        /// </summary>
        public static DataTable BuscarEntidade(string Descricao)
        {
            DataTable Dt = new DataTable();
            try
            {

                string SQL = "select Fornecedores.CodEntidade as Codigo, entidades.nome, entidades.contribuinte, tipoentidades.descricao as tipo  from Fornecedores";
                SQL = SQL + " join entidades on entidades.codigo = fornecedores.codentidade ";
                SQL = SQL + " join tipoentidades on  tipoentidades.codigo = entidades.CodTipoEntidade  where entidades.codigo > 3 and entidades.codempresa= " + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.nome like '%" + EntidadeCentral.TextoSql(Descricao.ToUpper()) + "%'";
                Dt = Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {
            }
            return Dt;
        }

    }
}
