/*
 * Maps one customer-expense row to an object with an entity link, a description and an amount, and
 * moves it to and from the database through Motor. Get reads the row chosen by Codigo into this
 * instance, while Inserir, Actualizar and Eliminar write or remove it. GetCampos and GetValores
 * build a column list and a value list that are passed side by side to the connection, so both
 * skip the same unset fields. Table and column names are static strings filled by static
 * constructors from the NPSolucoes constants. Each database method catches exceptions and returns
 * an empty or false result instead.
 */
namespace SyneVo.LorbeRia
{
    using SyneVo;



    using NPSolucoes;
    using NPSolucoes.Constante;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;

    public class DespesasClienteCentral
    {
        /// <summary>
        /// Shared by all instances and set once by the static constructor. Each query in the class
        /// except BuscarDispesas takes its table name from here.
        /// </summary>
        public static string Tabela;

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public double Valor { get; set; }

        /// <summary>
        /// Created with each instance, so Get and the list builders can read and set
        /// Entidade.Codigo without a null check.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();

        public DespesasClienteCentral()
        {
        }

        public DespesasClienteCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills this instance from the row whose code equals Codigo and returns it. A Codigo of 0,
        /// a missing row or any exception yields a new empty object instead, so callers must use
        /// the returned object rather than the one they called on. Example: new
        /// DespesasClienteCentral(5).Get(0) with row 5 present returns the same object with
        /// Entidade.Codigo, Descricao and Valor set, but without loading the entity itself.
        /// </summary>
        public DespesasClienteCentral Get(int Ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new DespesasClienteCentral();
                }
                var Query = Motor.BuscarTabela_com_Criterio(DespesasClienteCentral.Tabela, Campo.Codigo + " =" + Codigo.ToString());
                if (Query.Rows.Count <= 0)
                    return new DespesasClienteCentral();

                Entidade.Codigo = Conversor.GetNumero(Query.Rows[0][DespesasClienteCentral.Campos.CodEntidade]);
                Descricao = Conversor.GetString(Query.Rows[0][DespesasClienteCentral.Campos.Descricao]);
                Valor = Conversor.GetDouble(Query.Rows[0][DespesasClienteCentral.Campos.Valor]);

                // Ciclos is passed on unchanged to the entity's own Get. At 0 or below, only the
                // entity code read from the row is kept.
                if (Ciclos > 0)
                    Entidade.Get(Ciclos);

                return this;
            }
            catch (Exception)
            {

                return new DespesasClienteCentral();
            }
        }

        /// <summary>
        /// Lists the columns to write and skips fields at their unset value: an entity code or
        /// Valor of 0 or less, and a null or empty description. Because of this, a field can never
        /// be cleared to zero or empty through Actualizar, since its column is simply left out.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> s = new List<string>();
            try
            {
                if (this.Entidade.Codigo > 0)
                {
                    s.Add(DespesasClienteCentral.Campos.CodEntidade);
                }
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    s.Add(DespesasClienteCentral.Campos.Descricao);
                }
                if (this.Valor > 0)
                {
                    s.Add(DespesasClienteCentral.Campos.Valor);
                }

                return s;
            }
            catch (Exception)
            {
            }
            return s;
        }

        /// <summary>
        /// Must add values in exactly the order and under exactly the conditions of GetCampos, so
        /// that each value sits at the same index as its column. Example: Entidade.Codigo 3, an
        /// empty Descricao and Valor 12.5 give the entity and amount columns with the values 3 and
        /// 12.5.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> s = new List<object>();
            try
            {

                if (this.Entidade.Codigo > 0)
                {
                    s.Add(Entidade.Codigo);
                }
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    s.Add(Descricao);
                }
                if (this.Valor > 0)
                {
                    s.Add(Valor);
                }

            }
            catch (Exception)
            {
            }
            return s;
        }

        /// <summary>
        /// A positive Codigo is taken to mean the row already exists, so the call becomes an
        /// update. Only a Codigo of 0 or below inserts, and the result is false when the connection
        /// throws.
        /// </summary>
        public bool Inserir()
        {
            bool s = false;
            if (Codigo > 0)
            {
                return this.Actualizar();
            }

            try
            {

                s = Motor.Conexao.Insert(Tabela, this.GetCampos(), this.GetValores());

            }
            catch (Exception)
            {
                return false;
            }


            return s;
        }

        public bool Actualizar()
        {
            bool s = false;
            try
            {
                s = Motor.Conexao.Update(Tabela, this.GetCampos(), this.GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return s;
        }

        public bool Eliminar()
        {
            bool s = false;
            try
            {
                // Removes the row matched by Codigo. With Codigo 0 the criterion still runs and
                // matches code 0.
                s = Motor.Conexao.Delete(Tabela, DespesasClienteCentral.Campos.Codigo + "=" + Codigo.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return s;
        }

        /// <summary>
        /// Returns all expense rows of one entity, or an empty table if the query fails.
        /// CodEntidade passes through Conversor.GetNumero before it is placed in the SQL text. The
        /// table name is written literally here, so it does not follow Tabela.
        /// </summary>
        public static DataTable BuscarDispesas(string CodEntidade)
        {
            DataTable dt = new DataTable();
            try
            {
                string Query = "select * from DespesasCliente where CodEntidade = " + Conversor.GetNumero(CodEntidade) + ";";

                dt = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {


            }
            return dt;
        }



        /// <summary>
        /// Runs before the first use of the class, so Tabela is set before any instance method
        /// queries it.
        /// </summary>
        static DespesasClienteCentral()
        {
            DespesasClienteCentral.Tabela = NPSolucoes.Constante.Tabela.DespesasCliente;

        }

        public class Campos
        {
            public static string Codigo;

            public static string CodEntidade;

            public static string Descricao;

            public static string Valor;

            /// <summary>
            /// Copies the shared Campo column names once, on first access to Campos, so each
            /// reference in this class resolves to the same strings.
            /// </summary>
            static Campos()
            {
                DespesasClienteCentral.Campos.Codigo = Campo.Codigo;
                DespesasClienteCentral.Campos.CodEntidade = Campo.CodEntidade;
                DespesasClienteCentral.Campos.Descricao = Campo.Descricao;
                DespesasClienteCentral.Campos.Valor = Campo.Valor;

            }

            public Campos()
            {
            }
        }
    }
}
