/*
 * Maps a reader, stored as a row in the readers table keyed by an entity code with a profession
 * code and a place, to an object holding the linked entity and profession. Get reads the row and
 * can then load both. Inserir and Actualizar write the filled fields from GetCampos and
 * GetValores. BuscarEntidade searches readers by name. Load and insert errors are shown to the
 * user in a MessageBox.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes.Constante;
using System.Windows.Forms;

namespace SyneVo
{
    public class LeitorCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Leitores;
     
        public int Codigo { get; set; }
   
        /// <summary>
        /// Entidade and Profissao are created eagerly so Get can set their codes. Only those codes
        /// are filled unless ciclos is above zero.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();
        public ProfissaoCentral Profissao = new ProfissaoCentral();
        public String Local
        {
            get;set;
        }

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.CodEntidade;
            public static string CodProfissao = NPSolucoes.Constante.Campo.CodProfissao;
            public static string Local = NPSolucoes.Constante.Campo.Local;
        }

        public LeitorCentral()
        {
        }

        public LeitorCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this filled from the row matching Codigo, or a new empty instance when Codigo is
        /// 0, no row matches or an error occurs. With ciclos above zero it also loads the entity,
        /// passing ciclos on, and the profession.
        /// </summary>
        public LeitorCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new LeitorCentral();
                }

                var tabela = Motor.BuscarTabela_com_Criterio(LeitorCentral.Tabela, Campo.CodEntidade + " =" + this.Codigo.ToString());
                if (tabela.Rows.Count > 0)
                {
                    this.Entidade.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Codigo].ToString());
                    // Both codes go through ToString before GetNumero, so a DBNull cell gives an
                    // empty string to convert rather than the raw value.
                    this.Profissao.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodProfissao].ToString());
                    this.Local = tabela.Rows[0][Campos.Local].ToString();

                }
                else
                {
                    return new LeitorCentral();
                }

                if (ciclos <= 0)
                {
                    return this;
                }

                this.Entidade.Get(ciclos);
                // The profession's Get takes no depth argument, so it loads only its own row.
                this.Profissao.Get();
                return this;
            }
            catch (Exception ex)
            {
                MessageBox.Show("erro ao carregar funcionario " + ex);
                return new LeitorCentral();
            }
        }

        /// <summary>
        /// Each column is written only when it holds a value: Codigo and profession code when
        /// positive, Local when non-empty. Example: code 40, profession 0, Local "Sala" gives the
        /// key column and Local.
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
                if (Profissao.Codigo > 0)
                {
                    resultado.Add(Campos.CodProfissao);
                }
                if (!string.IsNullOrEmpty(this.Local))
                {
                    resultado.Add(Campos.Local);
                }
            }
            catch (Exception)
            {
            }
            return resultado;
        }

        /// <summary>
        /// Follows the same tests and order as GetCampos. For that example the values are 40 and
        /// "Sala".
        /// </summary>
        private List<Object> GetValores()
        {
            var resultado = new List<Object>();
            try
            {
                if (Codigo > 0)
                {
                    resultado.Add(Codigo);
                }

                if (Profissao.Codigo > 0)
                {
                    resultado.Add(Profissao.Codigo);
                }
                if (!string.IsNullOrEmpty(this.Local))
                {
                    resultado.Add(this.Local);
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
        /// Returns the reader's code when the converted Update result is positive. Otherwise it
        /// returns that converted result, or 0 on an exception. The condition is the key column
        /// constant, "=" and Codigo.
        /// </summary>
        public int Actualizar()
        {
            var resultado = 0;

            try
            {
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
        /// Searches readers whose entity name contains the text: entity code above 3, current
        /// company, status 1. The text is uppercased and single quotes are doubled before it goes
        /// into the LIKE pattern. Errors give an empty table.
        /// </summary>
        public static DataTable BuscarEntidade(string Descricao)
        {
            var resultado = new DataTable();
            try
            {
                string Sql = "select Leitores.CodEntidade as Codigo, entidades.nome, entidades.contribuinte, tipoentidades.descricao as tipo  from Leitores";
                Sql += " join entidades on entidades.codigo = Leitores.codentidade ";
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
