/*
 * Maps an author, stored as a row in the authors table keyed by an entity code, to an object that
 * holds the linked entity. Get reads the row for Codigo and can then load the entity. Inserir and
 * Actualizar write the single key column built by GetCampos and GetValores. BuscarEntidade
 * searches authors by name for lookup screens. Load and insert errors are shown to the user in a
 * MessageBox.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes.Constante;
using System.Windows.Forms;

namespace SyneVo
{
    public class AutoresCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Autores;
     
        public int Codigo { get; set; }
   
        /// <summary>
        /// Created eagerly so Get can set its code. After a load its Codigo equals this.Codigo,
        /// since both come from the same CodEntidade column.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();

        /// <summary>
        /// Codigo maps to the CodEntidade column, so an author's code is the code of its entity.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.CodEntidade;
        }

        public AutoresCentral()
        {
        }

        public AutoresCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this filled from the row matching Codigo, or a new empty instance when Codigo is
        /// 0, no row exists or an error occurs. With ciclos above zero the linked entity is loaded
        /// too, using the same ciclos.
        /// </summary>
        public AutoresCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new AutoresCentral();
                }

                var tabela = Motor.BuscarTabela_com_Criterio(AutoresCentral.Tabela, Campo.CodEntidade + " =" + this.Codigo.ToString());
                if (tabela.Rows.Count > 0)
                {
                    this.Entidade.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Codigo].ToString());

                }
                else
                {
                    return new AutoresCentral();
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
                // The whole exception, including its stack trace, is shown to the user before an
                // empty author is returned.
                MessageBox.Show("erro ao carregar funcionario " + ex);
                return new AutoresCentral();
            }
        }

        /// <summary>
        /// The only writable column is the key, and it is included only when Codigo is positive.
        /// GetValores must follow the same rule to keep the lists aligned.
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
        /// Inserts a row holding just the entity code. Errors are reported in a MessageBox and give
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

        public bool Actualizar()
        {
            bool resultado = false;

            try
            {
                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }

        /// <summary>
        /// Searches authors whose entity name contains the text: entity code above 3, current
        /// company, status 1. The text is uppercased and its single quotes are doubled before it
        /// goes into the LIKE pattern. Errors give an empty table.
        /// </summary>
        public static DataTable BuscarEntidade(string Descricao)
        {
            var resultado = new DataTable();
            try
            {
                string Sql = "select Autores.CodEntidade as Codigo, entidades.nome, entidades.contribuinte, tipoentidades.descricao as tipo  from Autores";
                Sql += " join entidades on entidades.codigo = Autores.codentidade ";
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
