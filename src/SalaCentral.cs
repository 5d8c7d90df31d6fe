/*
 * Maps a row of the table in Tabela to an object holding a description and a company link. Get
 * fills the instance from the row keyed by Codigo. Inserir and Actualizar write only what
 * GetCampos and GetValores select, paired by position, and SalaExistente checks whether another
 * row has the same description.
 */
using System;
using System.Collections.Generic;
using System.Data;

using NPSolucoes;

namespace SyneVo
{
    public class SalaCentral
    {
        public static class Campos
        {
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
        }

        public int Codigo { get; set; }
        public EmpresaCentral Empresa = new EmpresaCentral();
        public string Descricao { get; set; }
        public static string Tabela = NPSolucoes.Constante.Tabela.Sala;

        public SalaCentral()
        {
        }

        /// <summary>
        /// Loads only the company code and description; there is no ciclos, so Empresa itself is
        /// not loaded. A zero key, no row or an error returns a new empty instance.
        /// </summary>
        public SalaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new SalaCentral();

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Tab.Rows.Count <= 0)
                    return new SalaCentral();

                Empresa.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][Campos.CodEmpresa]);
                Descricao = NPSolucoes.Conversor.GetString(Tab.Rows[0][Campos.Descricao]);

                return this;
            }
            catch (Exception e)
            {
                return new SalaCentral();
            }
        }

        /// <summary>
        /// The company is sent when its code is positive and Descricao when it is not null or
        /// empty; the order must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (Empresa.Codigo > 0)
                    Campos.Add(SalaCentral.Campos.CodEmpresa);
                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(SalaCentral.Campos.Descricao);
            }
            catch (Exception e) { }
            return Campos;
        }

        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (Empresa.Codigo > 0)
                    Valores.Add(Empresa.Codigo);
                if (!string.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);
            }
            catch (Exception e) { }
            return Valores;
        }

        /// <summary>
        /// Returns the new key, or 0 on error. An instance that already has a key is updated
        /// instead.
        /// </summary>
        public int Inserir()
        {
            int Resultado = 0;
            if (Codigo > 0)
                return Actualizar();

            // Set before inserting, so a new row always gets the current Motor.Empresa code,
            // whatever Empresa held.
            Empresa.Codigo = Motor.Empresa.Codigo;
            try
            {
                Resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception e)
            {
                return 0;
            }
            return Resultado;
        }

        /// <summary>
        /// Returns the converted Update result as it is, not the row key as
        /// CursoClasseCentral.Actualizar does; an exception returns 0.
        /// </summary>
        public int Actualizar()
        {
            int Resultado = 0;
            try
            {
                Resultado = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception e)
            {
                return 0;
            }
            return Resultado;
        }

        /// <summary>
        /// Returns true when another row already uses this description. The text is upper-cased
        /// with quotes doubled, and rows with this instance's Codigo are excluded so an edited
        /// entry does not match itself. A new instance has Codigo 0, so it is checked against every
        /// row with a non-zero key. Any error gives false.
        /// </summary>
        public bool SalaExistente(string descricao)
        {
            DataTable Tab = new DataTable();
            bool Resultado = false;
            try
            {
                string Sql = string.Format(" select count(*) as total from {0}  where  {1} = '{2}'  and                      {3} != {4} ;", Tabela, Campos.Descricao, descricao.ToUpper().Replace("'", "''"), Campos.Codigo, Codigo);
                if (Conversor.GetNumero(((DataTable)Motor.Conexao.Select(Sql)).Rows[0]["total"]) > 0)
                    Resultado = true;
            }
            catch (Exception e) { }
            return Resultado;
        }
    }
}
