/*
 * Reads and writes workshop-area rows, which hold only a code and a description. Get loads the
 * description for Codigo into this instance. Inserir inserts a new row, or updates the existing
 * one through Actualizar when Codigo is set. The column and value lists are built in step, so the
 * description is written only when it is not empty, and failures are swallowed into an empty
 * object or false.
 */
namespace SyneVo.Oficina
{
    using SyneVo;
    using NPSolucoes;
    using NPSolucoes.Constante;
    using System;
    using System.Collections.Generic;

    public class AreaOficinaCentral
    {
        public static string Tabela;

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public AreaOficinaCentral()
        {
        }

        public AreaOficinaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this instance with Descricao filled, or a new empty object when Codigo is 0, the
        /// row is missing or the query throws. The cell is read with ToString, so a database null
        /// becomes an empty string.
        /// </summary>
        public AreaOficinaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new AreaOficinaCentral();

                var Query = Motor.BuscarTabela_com_Criterio(AreaOficinaCentral.Tabela, Campo.Codigo + " =" + Codigo.ToString());
                if (Query.Rows.Count <= 0)
                    return new AreaOficinaCentral();

                Descricao = Query.Rows[0][AreaOficinaCentral.Campos.Descricao].ToString();

                return this;

            }
            catch (Exception)
            {

                return new AreaOficinaCentral();
            }
        }
        /// <summary>
        /// Holds at most one column. With an empty Descricao, both this list and GetValores come
        /// back empty, so an update cannot blank the description.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> s = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    s.Add(AreaOficinaCentral.Campos.Descricao);
                }
                return s;
            }
            catch (Exception)
            {
            }
            return s;
        }

        private List<object> GetValores()
        {
            List<object> s = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    s.Add(Descricao);
                }
            }
            catch (Exception)
            {
            }
            return s;
        }

        /// <summary>
        /// A positive Codigo redirects to Actualizar, so only an object with Codigo 0 or below
        /// creates a row.
        /// </summary>
        public bool Inserir()
        {
            bool exec = false;
            if (Codigo > 0)
            {
                return this.Actualizar();
            }

            try
            {
                exec = Motor.Conexao.Insert(Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return exec;
        }

        public bool Actualizar()
        {
            bool exec = false;
            try
            {
                exec = Motor.Conexao.Update(Tabela, this.GetCampos(), this.GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return exec;
        }

        /// <summary>
        /// Sets the table name before first use, and all instances share it.
        /// </summary>
        static AreaOficinaCentral()
        {
            AreaOficinaCentral.Tabela = NPSolucoes.Constante.Tabela.Area_Oficina;
        }

        public class Campos
        {
            public static string Codigo;

            public static string Descricao;

            static Campos()
            {
                AreaOficinaCentral.Campos.Codigo = Campo.Codigo;
                AreaOficinaCentral.Campos.Descricao = Campo.Descricao;
            }

            public Campos()
            {
            }
        }
    }
}
