/*
 * Maps a publisher, stored as a row in the publishers table keyed by an entity code, to an object
 * that holds the linked entity. Get reads the row and can then load the entity. Inserir and
 * Actualizar write the key column built by GetCampos and GetValores. BuscarEntidade searches
 * publishers by name. Load and insert errors are shown in a MessageBox.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes.Constante;
using System.Windows.Forms;

namespace SyneVo
{
    public class EditoraCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Editoras;
     
        public int Codigo { get; set; }
   
        /// <summary>
        /// Get sets this entity's Codigo from CodEntidade, so after a load it equals this.Codigo.
        /// The entity's other fields fill only when ciclos is above zero.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.CodEntidade;
        }

        public EditoraCentral()
        {
        }

        public EditoraCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this loaded from the row matching Codigo, or a new empty instance when Codigo is
        /// 0, no row is found or an error occurs; the error is also shown to the user. With ciclos
        /// above zero the linked entity is loaded with the same ciclos.
        /// </summary>
        public EditoraCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new EditoraCentral();
                }

                var tabela = Motor.BuscarTabela_com_Criterio(EditoraCentral.Tabela, Campo.CodEntidade + " =" + this.Codigo.ToString());
                if (tabela.Rows.Count > 0)
                {
                    this.Entidade.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Codigo].ToString());

                }
                else
                {
                    return new EditoraCentral();
                }

                if (ciclos <= 0)
                {
                    return this;
                }

                this.Entidade.Get(ciclos);
                return this;
            }
            catch (Exception ex)
            {
                MessageBox.Show("erro ao carregar funcionario " + ex);
                return new EditoraCentral();
            }
        }

        /// <summary>
        /// Includes the CodEntidade column only when Codigo is positive, which matches the single
        /// value from GetValores.
        /// </summary>
        private List<String> GetCampos()
        {
            var resultado = new List<string>();
            try
            {
                if (Codigo > 0)
                {
                    resultado.Add(Campos.Codigo);
                }
 
            }
            catch (Exception)
            {
            }
            return resultado;
        }

        private List<Object> GetValores()
        {
            var resultado = new List<Object>();
            try
            {
                if (Codigo > 0)
                {
                    resultado.Add(Codigo);
                }
 
            }
            catch (Exception)
            {
            }
            return resultado;
        }

        public static DataTable GetContratos(int Codigo)
        {
            var resultado = new DataTable();
            try
            {
                string Sql = "";
                resultado = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {

            }
            return resultado;
        }

        /// <summary>
        /// Inserts a row containing only the entity code. Errors are shown in a MessageBox and give
        /// false.
        /// </summary>
        public bool Inserir()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception ex)
            {
                MessageBox.Show("erro " + ex.Message);
                return false;
            }
            return resultado;
        }
        /// <summary>
        /// Returns the publisher's code when the update reports a positive result. Otherwise it
        /// returns the converted result, and 0 when an error occurs.
        /// </summary>
        public int Actualizar()
        {
            var resultado = 0;

            try
            {
                // The condition is the key column constant followed by "=" and the code, for
                // example "=12" when Codigo is 12. Whatever Update returns is converted with
                // GetNumero, then tested.
                resultado = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Campos.Codigo + "=" + this.Codigo));
                if (resultado>0)
                {
                    resultado = this.Codigo;
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return resultado;
        }

        /// <summary>
        /// Searches publishers whose entity name contains the text: entity code above 3, current
        /// company, status 1. The text is uppercased and its single quotes are doubled before it is
        /// placed in the LIKE pattern.
        /// </summary>
        public static DataTable BuscarEntidade(string Descricao)
        {
            var resultado = new DataTable();
            try
            {
                string Sql = "select Editoras.CodEntidade as Codigo, entidades.nome, entidades.contribuinte, tipoentidades.descricao as tipo  from Editoras";
                Sql += " join entidades on entidades.codigo = Editoras.codentidade ";
                Sql += " join tipoentidades on  tipoentidades.codigo = entidades.CodTipoEntidade  where entidades.codigo > 3 and entidades.codempresa= " + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";
                resultado = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {

            }
            return resultado;
        }
    }
}
