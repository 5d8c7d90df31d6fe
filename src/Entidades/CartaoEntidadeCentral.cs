/*
 * Maps one row of the EntidadeCartao table to an object holding the row code, a status and nested
 * EntidadeCentral and CartaoClienteCentral objects that carry only their codes until loaded. Get
 * fills the object from the row with the current Codigo and, when ciclos is positive, asks both
 * nested objects to load themselves. Inserir and Actualizar write back through GetCampos and
 * GetValores, which must stay in step. The static helpers run their own SQL to search linked
 * entities, find cards with no link, and look up links by entity or card code.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using NPSolucoes.Constante;

namespace SyneVo.Entidades
{
    public class CartaoEntidadeCentral
    {
        public int Codigo { get; set; }
        public int Status { get; set; }
        public EntidadeCentral Entidade = new EntidadeCentral();
        public CartaoClienteCentral CartaoCliente = new CartaoClienteCentral();
        public static string Tabela = NPSolucoes.Constante.Tabela.EntidadeCartao;
        public static class Campos
        {

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodEntidade = NPSolucoes.Constante.Campo.CodEntidade;
            public static string CodCartao = NPSolucoes.Constante.Campo.CodCartao;
            public static string Status = NPSolucoes.Constante.Campo.status;

        }

        public CartaoEntidadeCentral()
        {

        }
        public CartaoEntidadeCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// On success returns this, filled from the first matching row. On a non-positive Codigo,
        /// no row or any exception it returns a fresh empty object instead, so callers must use the
        /// return value rather than assume this was filled.
        /// </summary>
        public CartaoEntidadeCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new CartaoEntidadeCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela,Campo.Codigo + " = " + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new CartaoEntidadeCentral();
                }
                this.Entidade.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodEntidade]);
                this.CartaoCliente.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodCartao]);
                this.Status = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Status]);
                // With ciclos zero or less only the linked codes are set. Otherwise the same
                // ciclos value is handed to Entidade.Get, while CartaoCliente.Get takes no depth.
                if (ciclos <= 0)
                {
                    return this;
                }
                this.Entidade.Get(ciclos);
                this.CartaoCliente.Get();
                return this;
            }
            catch (Exception)
            {
                return new CartaoEntidadeCentral();

            }
        }
        /// <summary>
        /// Codigo and the two linked codes are listed only when positive. Status is listed whenever
        /// it is zero or more, which includes the default 0.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Codigo > 0)
                {
                    campos.Add(Campos.Codigo);
                }
                if (this.Entidade.Codigo > 0)
                {
                    campos.Add(Campos.CodEntidade);
                }
                if (this.CartaoCliente.Codigo>0)
                {
                    campos.Add(Campos.CodCartao);
                }
                if (this.Status >= 0)
                {
                    campos.Add(Campos.Status);
                }
            }
            catch (Exception)
            {
            }
            return campos;
        }
        /// <summary>
        /// Must mirror GetCampos test for test so values pair with columns by position; e.g. Codigo
        /// 0, entity 4, card 9 and Status 1 yield [4, 9, 1] against [CodEntidade, CodCartao,
        /// Status].
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (this.Codigo > 0)
                {
                    valores.Add(this.Codigo);
                }
                if (this.Entidade.Codigo > 0)
                {
                    valores.Add(this.Entidade.Codigo);
                }
                if (this.CartaoCliente.Codigo > 0)
                {
                    valores.Add(this.CartaoCliente.Codigo);
                }
                if (this.Status >= 0)
                {
                    valores.Add(this.Status);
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
            // Set before the lists are built, so every inserted link carries status 1.
            this.Status = 1;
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
                // The row is matched by Codigo, and because GetCampos lists the code column when
                // Codigo is positive, the update also writes that column with its own value.
                sucesso = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return sucesso;
        }

        public static DataTable BuscarEntidade(string Descricao)
        {
            DataTable dt = new DataTable ();
            try
            {
                string sql = "select EntidadeCartao.CodEntidade as Codigo, entidades.nome, entidades.contribuinte, tipoentidades.descricao as tipo  from EntidadeCartao";
                sql += " join entidades on entidades.codigo = EntidadeCartao.codentidade ";
                // Keeps only the current company (Motor.Empresa), active entities (status 1) and
                // entity codes above 3. The search text is upper-cased and its single quotes are
                // doubled so it stays inside the LIKE literal; a null Descricao throws inside the
                // try and the empty table is returned.
                sql +=  " join tipoentidades on  tipoentidades.codigo = entidades.CodTipoEntidade "+
                        " where entidades.codigo > 3 and entidades.codempresa= " + Motor.Empresa.Codigo.ToString()
                        + " and entidades.status = 1 and entidades.nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";
                dt = Motor.Conexao.Select(sql);

            }
            catch(Exception)
            {

            }
            return dt;
        }
            
        public static DataTable BuscarCartaoLivre(string Descricao)
        {
            DataTable Lista = new DataTable();
            try
            {
                // The left join with the IS NULL test keeps only cards that no link row points to.
                // A null Descricao interpolates as nothing, so the pattern becomes '%%' and every
                // unlinked card with a description is returned.
                string sql = $@"select CartaoCliente.Codigo, CartaoCliente.Descricao as Nome  from CartaoCliente
                                left join EntidadeCartao on CartaoCliente.codigo=EntidadeCartao.CodCartao
				                where EntidadeCartao.Codigo is null and CartaoCliente.Descricao like '%{Descricao?.Replace("'", "''")}%';";
                Lista = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return Lista;
        }

        public static bool Verificar(int Codigo)
        {
            DataTable resultado = new DataTable();
            try
            {
                // True as soon as one link row exists for the entity code; false when there is
                // none or the query throws.
                string sql = $"select * from EntidadeCartao where EntidadeCartao.CodEntidade={Codigo};";
                resultado = Motor.Conexao.Select(sql);
                if(resultado.Rows.Count >0)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static int BuscarCodigoPelaEntidade(int Codigo)
        {
            DataTable dt = new DataTable();
            try
            {
                // When an entity has several links, the code of whichever row the database returns
                // first is used. 0 means no link or an error.
                string sql = $"select EntidadeCartao.Codigo from EntidadeCartao where EntidadeCartao.CodEntidade={Codigo};";
                dt = Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    return Conversor.GetNumero(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        public static string BuscarDescricaoEntidadePorCartao(int Codigo)
        {
            DataTable dt = new DataTable();
            try
            {
                // Follows the card code to its link row and on to the entity's name. An empty
                // string stands for no match or an error.
                string sql = $@"select Entidades.Nome from EntidadeCartao
                                join Entidades on Entidades.Codigo = EntidadeCartao.CodEntidade 
                                where EntidadeCartao.CodCartao={Codigo};";
                dt = Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    return Conversor.GetString(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
