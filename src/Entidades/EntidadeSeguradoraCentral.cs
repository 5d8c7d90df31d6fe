/*
 * Maps one row of the entity–insurer table, linking an EntidadeCentral to a SeguradoraCentral with
 * a Percentual. Get fills the codes and percentage from the row with the current Codigo and, for a
 * positive ciclos, loads both nested objects with that same depth. Inserir turns into Actualizar
 * when the object already has a code, so it acts as a save. The static queries list an insurer's
 * insured entities and, given an entity code, report whether it is insured, its link code and its
 * insurer code.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes.Constante;
namespace SyneVo.Entidades
{
    public class EntidadeSeguradoraCentral
    {
        public int Codigo { get; set; }
        public EntidadeCentral Entidade = new EntidadeCentral();
        public SeguradoraCentral Seguradora = new SeguradoraCentral();

        public double Percentual { get; set; }
        public static string Tabela = Constante.Tabela.EntidadeSeguradora;
        public class Campos
        {
            public Campos()
            {

            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string CodSeguradora = Constante.Campo.CodSeguradora;
            public static string Percentual = Constante.Campo.Percentual;
        }

        public EntidadeSeguradoraCentral()
        {

        }
        public EntidadeSeguradoraCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        public EntidadeSeguradoraCentral Get(int ciclos)
        {
            try
            {
                // Only an exact zero returns early. A negative code still goes to the query and
                // gets the empty object when no row matches.
                if (this.Codigo == 0)
                {
                    return new EntidadeSeguradoraCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if(dt.Rows.Count <= 0)
                {
                    return new EntidadeSeguradoraCentral();
                }
                this.Entidade.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodEntidade]);
                this.Seguradora.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodSeguradora]);
                this.Percentual = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Percentual]);

                if (ciclos <= 0)
                {
                    return this;
                }
                this.Entidade.Get(ciclos);
                this.Seguradora.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new EntidadeSeguradoraCentral();
            }
        }
        /// <summary>
        /// The row code is never listed, so Insert never supplies it and Update never changes it.
        /// Percentual is listed whenever it is zero or more, so an unset 0.0 is written as 0.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Entidade.Codigo > 0)
                {
                    campos.Add(Campos.CodEntidade);
                }
                if(this.Seguradora.Codigo > 0)
                {
                    campos.Add(Campos.CodSeguradora);
                }
                if (this.Percentual >= 0)
                {
                    campos.Add(Campos.Percentual);
                }
            }
            catch (Exception)
            {
            }
            return campos;
        }
        /// <summary>
        /// Uses the same tests in the same order as GetCampos; e.g. entity 12, insurer 3 and
        /// Percentual 80 give [12, 3, 80.0].
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (this.Entidade.Codigo > 0)
                {
                    valores.Add(this.Entidade.Codigo);
                }
                if (this.Seguradora.Codigo > 0)
                {
                    valores.Add(this.Seguradora.Codigo);
                }
                if (this.Percentual >= 0)
                {
                    valores.Add(this.Percentual);
                }
            }
            catch (Exception)
            {
            }
            return valores;
        }
        public bool Inserir()
        {
            bool sucesso = false;
            // A positive Codigo means the row already exists, so the call is routed to Actualizar
            // and its result is returned.
            if (this.Codigo > 0)
            {
                return this.Actualizar();
            }
            try
            {
                sucesso = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return sucesso;
        }
        public bool Actualizar()
        {
            bool sucesso = false;
            try
            {
                // Matches the row by Codigo. An exception gives false; otherwise the connection's
                // result is returned.
                sucesso = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return sucesso;
        }

        public static DataTable GetAssegurados(int CodSeguradora)
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns the link code, entity name and percentage for every entity linked to the
                // given insurer, or an empty table on error.
                string sql = "select entidadeseguradora.Codigo, entidades.Nome, entidadeseguradora.Percentual from entidadeseguradora join entidades on entidades.Codigo=entidadeseguradora.CodEntidade where CodSeguradora=" + CodSeguradora.ToString();
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        public static bool Assegurado(int  CodEntidade)
        {
            bool sucesso = false;
            try
            {
                // Any matching link row makes the entity count as insured; errors leave the result
                // false.
                string sql = "select entidadeseguradora.Codigo, entidades.Nome, entidadeseguradora.Percentual from entidadeseguradora join entidades on entidades.Codigo=entidadeseguradora.CodEntidade where CodEntidade=" + CodEntidade.ToString();
                if (Motor.Conexao.Select(sql).Rows.Count > 0)
                {
                    sucesso = true;
                }
            }
            catch (Exception)
            {
            }
            return sucesso;
        }

        public static int CodAssegurado(int CodEntidade)
        {
            int cod = 0;
            try
            {
                // Same query as Assegurado. The answer is the Codigo column of the first row
                // returned, or 0 when there is none.
                string sql = "select entidadeseguradora.Codigo, entidades.Nome, entidadeseguradora.Percentual from entidadeseguradora join entidades on entidades.Codigo=entidadeseguradora.CodEntidade where CodEntidade=" + CodEntidade.ToString();
                DataTable dt = Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    cod = Conversor.GetNumero(dt.Rows[0]["Codigo"]);
                }
            }
            catch (Exception)
            {
            }
            return cod;
        }
        public static int BuscarSeguradoraCliente(int CodCliente)
        {
            int CodSeguradora = 0;
            try
            {
                // Adds CodSeguradora to the select list so the insurer code of the first link row
                // can be read. Returns 0 when the entity has no link or the query throws.
                string sql = "select entidadeseguradora.Codigo, entidades.Nome, entidadeseguradora.Percentual, entidadeseguradora.CodSeguradora from entidadeseguradora join entidades on entidades.Codigo=entidadeseguradora.CodEntidade where CodEntidade=" + CodCliente.ToString();
                DataTable dt = Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    CodSeguradora = Conversor.GetNumero(dt.Rows[0]["CodSeguradora"]);
                }
            }
            catch (Exception)
            {

            }
            return CodSeguradora;
        }
    }
}
