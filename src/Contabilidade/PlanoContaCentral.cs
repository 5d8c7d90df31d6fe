/*
 * Reads and writes chart-of-accounts entries, each with a description, an account string and a
 * parent code; a parent of 0 marks a top-level entry. Static lookups return one entry by a
 * criterion, the top-level entries, or the children of a parent, ordered by Conta. Gravar combines
 * a lookup with Inserir, so a call whose values already match a row returns that row instead of
 * adding another. GetCodPlanoconta and GetParente are standalone queries that return a code or 0.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Contabilidade
{
    public class PlanoContaCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Conta { get; set; }
        public int Parente { get; set; }
        public static string Tabela = NPSolucoes.Constante.Tabela.PlanoConta;

        public class Campos
        {
            public static string Codigo = Campo.Codigo;
            public static string Descricao = Campo.Descricao;
            public static string Conta = Campo.Conta;
            public static string Parente = Campo.Parente;
        }

        public PlanoContaCentral() { }

        public PlanoContaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Leaves Codigo at 0; Gravar builds a new entry with this constructor before inserting it.
        /// </summary>
        public PlanoContaCentral(int Parente, string Conta, string Descricao)
        {
            this.Conta = Conta;
            this.Parente = Parente;
            this.Descricao = Descricao;
        }

        /// <summary>
        /// Criterio is used as the query's condition text, so callers must quote any values they
        /// embed. Only the first matching row is used; no match or an exception gives an empty
        /// entry with Codigo 0.
        /// </summary>
        public static PlanoContaCentral Get(string Criterio)
        {
            try
            {
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PlanoContaCentral.Tabela, Criterio);
                if (Tabela.Rows.Count == 0) { return new PlanoContaCentral(); }
                return new PlanoContaCentral(Conversor.GetNumero(Tabela.Rows[0][PlanoContaCentral.Campos.Codigo])) { Descricao = Tabela.Rows[0][PlanoContaCentral.Campos.Descricao].ToString(), Conta = Tabela.Rows[0][PlanoContaCentral.Campos.Conta].ToString(), Parente = Conversor.GetNumero(Tabela.Rows[0][PlanoContaCentral.Campos.Parente]) };
            }
            catch (Exception) { return new PlanoContaCentral(); }
        }

        /// <summary>
        /// Top-level entries are those with Parente 0. The array has one element per row, and an
        /// error yields an empty array rather than null.
        /// </summary>
        public static PlanoContaCentral[] GetListaPrincipais()
        {

            try
            {
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PlanoContaCentral.Tabela, "Parente=0 order by Conta asc");
                PlanoContaCentral[] Plano_Contas = new PlanoContaCentral[Tabela.Rows.Count];
                for (int I = 0; I < Plano_Contas.Length; I++)
                {
                    Plano_Contas[I] = new PlanoContaCentral(Tabela.Rows[I][PlanoContaCentral.Campos.Codigo]);
                    Plano_Contas[I].Descricao = Tabela.Rows[I][PlanoContaCentral.Campos.Descricao].ToString();
                    Plano_Contas[I].Conta = Tabela.Rows[I][PlanoContaCentral.Campos.Conta].ToString();
                    Plano_Contas[I].Parente = Conversor.GetNumero(Tabela.Rows[I][PlanoContaCentral.Campos.Parente]);
                }
                return Plano_Contas;
            }
            catch (Exception) { return new PlanoContaCentral[0]; }
        }

        public static PlanoContaCentral[] GetByParente(int Parente)
        {
            try
            {
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PlanoContaCentral.Tabela, "Parente =" + Parente + " order by Conta asc");
                PlanoContaCentral[] Plano_Contas = new PlanoContaCentral[Tabela.Rows.Count];
                for (int I = 0; I < Plano_Contas.Length; I++)
                {
                    Plano_Contas[I] = new PlanoContaCentral(Tabela.Rows[I][PlanoContaCentral.Campos.Codigo]);
                    Plano_Contas[I].Descricao = Tabela.Rows[I][PlanoContaCentral.Campos.Descricao].ToString();
                    Plano_Contas[I].Conta = Tabela.Rows[I][PlanoContaCentral.Campos.Conta].ToString();
                    Plano_Contas[I].Parente = Conversor.GetNumero(Tabela.Rows[I][PlanoContaCentral.Campos.Parente]);
                }
                return Plano_Contas;
            }
            catch (Exception) { return new PlanoContaCentral[0]; }
        }
        /// <summary>
        /// Parente is included whenever it is 0 or more, so a top-level entry writes 0 explicitly,
        /// while a negative Parente leaves the column out. The conditions here and in GetValores
        /// must stay in step so that names and values line up.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { Campos.Add(PlanoContaCentral.Campos.Descricao); }
                if (!string.IsNullOrEmpty(Conta)) { Campos.Add(PlanoContaCentral.Campos.Conta); }
                if (Parente >= 0) { Campos.Add(PlanoContaCentral.Campos.Parente); }

            }
            catch (Exception) { }
            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                // Descricao is stored in upper case, while Conta is stored as given.
                if (!string.IsNullOrEmpty(Descricao)) { Valores.Add(Descricao.ToUpper()); }
                if (!string.IsNullOrEmpty(Conta)) { Valores.Add(Conta); }
                if (Parente >= 0) { Valores.Add(Parente); }
            }
            catch (Exception) { }
            return Valores;
        }
        /// <summary>
        /// Returns the code produced by InsertGetCodigo and copies it into Codigo; 0 means the
        /// insert failed or threw.
        /// </summary>
        public int Inserir()
        {
            int Cod = 0;
            try
            {
                Cod = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(PlanoContaCentral.Tabela, GetCampos(), GetValores()));
                this.Codigo = Cod;
            }
            catch (Exception) { return 0; }
            return Cod;
        }
        public bool Actualizar()
        {
            bool r = false;
            try { r = Motor.Conexao.Update(PlanoContaCentral.Tabela, GetCampos(), GetValores(), this.Codigo); }
            catch (Exception) { return false; }
            return r;
        }

        /// <summary>
        /// Looks for an entry with the same parent, description and account, doubling single
        /// quotes. Because the criterion uses like, % or _ in the arguments act as wildcards. If no
        /// row matches, it inserts and returns the new entry with its Codigo. If a row matches, or
        /// the insert returns 0, it returns the first row found by Get with the same criterion.
        /// </summary>
        public static PlanoContaCentral Gravar(string Conta, int Parente, string Descricao)
        {
            try
            {
                string Criterio = "Parente = " + Parente + " and Descricao like '" + (Descricao ?? "").Replace("'", "''") + "' and Conta like '" + (Conta ?? "").Replace("'", "''") + "'";
                PlanoContaCentral plano = new PlanoContaCentral(Parente, Conta, Descricao);
                if (Motor.BuscarTabela_com_Criterio(PlanoContaCentral.Tabela, Criterio).Rows.Count == 0)
                {
                    if (plano.Inserir() > 0) { return plano; }
                } return PlanoContaCentral.Get(Criterio);
            }
            catch (Exception) { return new PlanoContaCentral(); }
        }

        /// <summary>
        /// Gives a code only when the operation's document type description equals
        /// TipoDocumentos.Factura_Recibo; otherwise it returns 0 without querying PlanoContas. When
        /// the company regime differs from Regime.RegimeGeral, the account "61.3" is used, or
        /// "62.1" if servico is positive. The result is the first column of the first matching
        /// PlanoContas row, or 0 when nothing matches or an error occurs.
        /// </summary>
        public static int GetCodPlanoconta(int CodOperacao, int servico)
        {
            int Cod = 0;
            string conta = "";
            try
            {
                if (new TipoDocumentoCentral(CodOperacao).Get().Descricao == TipoDocumentos.Factura_Recibo)
                {
                    if (!Motor.Empresa.Regime.Equals(Regime.RegimeGeral))
                    {
                        conta = "61.3";
                        if (servico > 0)
                        {
                            conta = "62.1";
                        }
                    }
                    string sql = "select*from PlanoContas where Conta like'" + conta + "'";
                    DataTable Tabela = (DataTable)Motor.Conexao.Select(sql);
                    if (Tabela.Rows.Count > 0)
                    {
                        return Conversor.GetNumero(Tabela.Rows[0][0]);
                    }
                }
            }
            catch (Exception) { }
            return Cod;
        }

        /// <summary>
        /// Matches the description, with quotes doubled, together with Conta against Motor.Modulo.
        /// Returns the first column of the first match, or 0.
        /// </summary>
        public static int GetParente(string Descricao)
        {
            int Cod = 0;
            try
            {
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PlanoContaCentral.Tabela, PlanoContaCentral.Campos.Descricao + " like '" + (Descricao ?? "").Replace("'", "''") + "' and Conta like '" + Motor.Modulo + "'");
                if (Tabela.Rows.Count > 0)
                {
                    Cod = Conversor.GetNumero(Tabela.Rows[0][0]);
                }
            }
            catch (Exception) { }
            return Cod;
        }
    }

}
