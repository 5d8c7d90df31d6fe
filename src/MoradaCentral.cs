/*
 * Maps an address row, a description tied to an entity code, to an object. Get loads it by Codigo
 * and, with ciclos above zero, the owning entity. Inserir inserts, or hands off to Actualizar when
 * Codigo is set. BuscarMorada lists an entity's addresses.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class MoradaCentral
    {
        public static string Tabela = Constante.Tabela.Morada;
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string CodEntidade = Constante.Campo.CodEntidade;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Only Entidade.Codigo is saved, as the CodEntidade column.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();

        public MoradaCentral()
        {

        }

        public MoradaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns a new empty instance when Codigo is not positive, nothing matches or an error
        /// occurs; ciclos goes unchanged to EntidadeCentral.Get.
        /// </summary>
        public MoradaCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                    return new MoradaCentral();
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Constante.Tabela.Morada, Constante.Campo.Codigo + " = " + this.Codigo);

                if (Dt.Rows.Count <= 0)
                    return new MoradaCentral();
                this.Entidade.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodEntidade]);
                this.Descricao = Dt.Rows[0][Campos.Descricao].ToString();
                if (ciclos <= 0)
                    return this;
                this.Entidade.Get(ciclos);

                return this;

            }
            catch (Exception)
            {
                return new MoradaCentral();
            }

        }

        /// <summary>
        /// An empty Descricao or an unset entity is left out, so an update cannot clear them. The
        /// fields must stay in GetValores order.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (!String.IsNullOrEmpty(this.Descricao))
                    Campos.Add(MoradaCentral.Campos.Descricao);
                if (this.Entidade.Codigo > 0)
                    Campos.Add(MoradaCentral.Campos.CodEntidade);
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
                if (!String.IsNullOrEmpty(this.Descricao))
                    Valores.Add(this.Descricao);
                if (this.Entidade.Codigo > 0)
                    Valores.Add(this.Entidade.Codigo);
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        /// <summary>
        /// The insert path does not read back the new key, so Codigo stays 0 and a second call
        /// inserts again.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            if (this.Codigo > 0)
                return Actualizar();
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
        /// Rewrites the row keyed by Codigo; exceptions give false.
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
        /// <summary>
        /// Code and description of each address of the entity, with no company or status filter;
        /// errors give an empty table.
        /// </summary>
        public static DataTable BuscarMorada(int CodEntidade)
        {
            DataTable Dt = new DataTable();
            try
            {
                string SQL = "select codigo, descricao FROM morada where codentidade=" + CodEntidade;
                Dt = Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {
            }
            return Dt;
        }
    }
}
