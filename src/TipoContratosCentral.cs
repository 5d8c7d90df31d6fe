/*
 * Reads and saves contract types, each a numeric code and a description in the table named by
 * Tabela, and lists their clauses. Get copies the first matching row's description into this
 * instance. Inserir hands off to Actualizar whenever the code is above 0 and inserts otherwise,
 * and both use the paired lists from GetCampos and GetValores. GetClausulas returns the contract
 * type joined to its termos rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class TipoContratosCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoContratos;
        public class Campos
        {
            public static String Codigo = Campo.Codigo;
            public static string Clausula = Campo.Clausula;
            public static String Descricao = Campo.Descricao;
        }

        public int Codigo { get; set; }

        public String Descricao { get; set; }

        public TipoContratosCentral()
        {
        }

        public TipoContratosCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        public TipoContratosCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new TipoContratosCentral();
                }

                DataTable TabelaResultado = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo);

                // An unknown code returns a fresh object whose Codigo is 0, not this one.
                if (TabelaResultado.Rows.Count <= 0)
                {
                    return new TipoContratosCentral();
                }

                Descricao = TabelaResultado.Rows[0][Campos.Descricao].ToString();


                return this;
            }
            catch (Exception)
            {
                return new TipoContratosCentral();
            }
        }

        private List<string> GetCampos()
        {
            List<string> ListaCampos = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    ListaCampos.Add(TipoContratosCentral.Campos.Descricao);
                }

            }
            catch (Exception)
            {
            }
            return ListaCampos;
        }

        private List<Object> GetValores()
        {
            List<Object> Lista = new List<Object>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(Descricao == null ? "" : Descricao);
                }

            }
            catch (Exception)
            {
            }
            return Lista;
        }

        public Boolean Inserir()
        {
            Boolean Resultado = false;

            // Example: code 12 updates row 12; code 0 or a negative code inserts a new row with
            // only the description.
            if (Codigo > 0)
            {
                return this.Actualizar();
            }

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

        public Boolean Actualizar()
        {
            Boolean Resultado = false;
            try
            {
                // The code is passed separately as the row key, so only the description is
                // rewritten; with an empty description both lists are empty.
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        public DataTable GetClausulas()
        {
            DataTable Lista = new DataTable();
            try
            {
                // Each termos row whose CodTipoContrato matches gives one result row carrying the
                // columns of both tables; a type with no termos returns no rows.
                String proc = String.Format(@"select * from tipocontratos 
                                    join termos on termos.CodTipoContrato = tipocontratos.Codigo
                                    where tipocontratos.Codigo = {0};", this.Codigo);

                Lista = (DataTable)Motor.Conexao.Select(proc);
            }
            catch (Exception)
            { 
            }

            // An error leaves the new, empty DataTable as the result.
            return Lista;
        }

    }
}
