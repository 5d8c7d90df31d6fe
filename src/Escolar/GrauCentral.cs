/*
 * Reads and saves grade records, each a code with a description, in the table named by Tabela,
 * against either the local connection or a remote one. Get and GetRemoto are the same lookup
 * routed through BuscarTabela_com_Criterio or BuscarTabela_com_CriterioRemoto. Each fills this
 * instance or returns a new empty one. Inserir chooses between Motor.Conexao and
 * Motor.conexaoRemota and between insert and update, using the single-column lists from GetCampos
 * and GetValores.
 */
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;

namespace SyneVo.Escolar
{
    public class GrauCentral
    {
        public static string Tabela = Constante.Tabela.Grau;

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;

        }

        public GrauCentral()
        {
        }

        public GrauCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Only Codigo == 0 skips the query, so negative codes are still searched. No row or an
        /// exception returns a new empty instance and leaves this as it was.
        /// </summary>
        public GrauCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new GrauCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new GrauCentral();
                }

                Descricao = dt.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new GrauCentral();
            }
        }

        /// <summary>
        /// Same steps as Get, but the row comes from BuscarTabela_com_CriterioRemoto.
        /// </summary>
        public GrauCentral GetRemoto()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new GrauCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new GrauCentral();
                }

                Descricao = dt.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new GrauCentral();
            }
        }
        /// <summary>
        /// An empty or null Descricao yields no columns, which matches the empty list from
        /// GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {

                if (!string.IsNullOrEmpty(Descricao))
                {
                    campos.Add(Campos.Descricao);
                }

            }
            catch (Exception)
            {


            }
            return campos;
        }

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    valores.Add(Descricao);
                }
            }
            catch (Exception)
            {


            }
            return valores;
        }


        /// <summary>
        /// Remoto picks the database; a positive Codigo updates that database's row.
        /// </summary>
        public bool Inserir(bool Remoto)
        {
            bool ok = false;

            // Only the local path delegates to Actualizar, which is bound to Motor.Conexao; the
            // remote update is done inline below. A Codigo of zero or less always inserts, locally
            // or remotely.
            if (this.Codigo > 0 && !Remoto)
            {
                return Actualizar();
            }

            try
            {
                if (!Remoto)
                {
                    ok = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
                }
                else if (this.Codigo > 0)
                {
                    ok = Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
                }
                else
                {
                    ok = Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores());
                }
            }
            catch (Exception)
            {
                return false;
            }

            return ok;
        }

        /// <summary>
        /// Always updates through the local connection, never the remote one.
        /// </summary>
        public bool Actualizar()
        {
            bool ok = false;

            try
            {
                ok = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);

            }
            catch (Exception)
            {
                return false;
            }

            return ok;
        }

    }
}
