/*
 * Maps a contract tariff row to an object with a description, three amounts and links to a tax and
 * a contract type. Get reads the row by Codigo and, when ciclos is above zero, loads the tax with
 * the same depth and the contract type. Inserir returns a new key from InsertGetCodigo or updates
 * when Codigo is positive. Both paths use the positionally matched lists from GetCampos and
 * GetValores. BuscarTarifaEmpresa searches tariffs by description and joins their type name.
 */
using NPSolucoes;
using NPSolucoesSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class TarifaContratoCentral
    {
    
        public int Codigo { get; set; }

        public static string Tabela = Constante.Tabela.TarifaContrato;
        public string Descricao { get; set; }
        public double ValorMatricula { get; set; }
        public double ValorMensalidade { get; set; }
        public double PrecoVenda { get; set; }
        /// <summary>
        /// Created eagerly so Get can assign their Codigo before deciding whether to load them.
        /// </summary>
        public TipoContratosCentral TipoContratos = new TipoContratosCentral();
        public TaxaImpostoCentral Taxa = new TaxaImpostoCentral();
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string PrecoVenda = Constante.Campo.PrecoVenda;
            public static string CodTaxa = Constante.Campo.CodTaxa;
            public static string CodTipo = Constante.Campo.CodTipoContrato;
            /// <summary>
            /// Holds the same column name as PrecoVenda; Get reads through this field, while
            /// GetCampos writes through PrecoVenda.
            /// </summary>
            public static string Precovenda = Constante.Campo.PrecoVenda;
            public static string ValorMatricula = Constante.Campo.ValorMatricula;
            public static string ValorMensalidade = Constante.Campo.ValorMensalidade;

        }
        public TarifaContratoCentral()
        {
        }
        public TarifaContratoCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        /// <summary>
        /// A Codigo of 0, no row or any exception returns a new blank tariff; Codigo itself is not
        /// reread from the row.
        /// </summary>
        public TarifaContratoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0) return new TarifaContratoCentral();
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(TarifaContratoCentral.Tabela, Constante.Campo.Codigo + " =" + this.Codigo);
                if (Tabela.Rows.Count <= 0) return new TarifaContratoCentral();               
                Descricao = Tabela.Rows[0][Campos.Descricao].ToString();
                Taxa.Codigo = Tabela.Rows[0][Campos.CodTaxa].GetNumero();
                TipoContratos.Codigo = Tabela.Rows[0][Campos.CodTipo].GetNumero();
                this.ValorMatricula = Tabela.Rows[0][Campos.ValorMatricula].GetDouble();
                this.ValorMensalidade=Tabela.Rows[0][Campos.ValorMensalidade].GetDouble();
                this.PrecoVenda = Tabela.Rows[0][Campos.Precovenda].GetDouble();
                // With ciclos of 0 or less the linked tax and type hold only their keys.
                if (ciclos <=0) return this;                
                Taxa.Get(ciclos);                
                TipoContratos.Get();
                return this;
            }
            catch (Exception)
            {
                return new TarifaContratoCentral();
            }

        }
        /// <summary>
        /// The description is sent when non-empty, the keys when above 0, and the amounts when
        /// &gt;= 0, so a zero price is written. The order must match GetValores.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                
                if (!string.IsNullOrEmpty(this.Descricao)) campos.Add(TarifaContratoCentral.Campos.Descricao);
                if (this.Taxa.Codigo > 0) campos.Add(TarifaContratoCentral.Campos.CodTaxa);
                if (this.TipoContratos.Codigo > 0) campos.Add(TarifaContratoCentral.Campos.CodTipo);
                 if (this.ValorMatricula >= 0) campos.Add(TarifaContratoCentral.Campos.ValorMatricula);
                if (this.ValorMensalidade >= 0) campos.Add(TarifaContratoCentral.Campos.ValorMensalidade);
                if (this.PrecoVenda >= 0) campos.Add(TarifaContratoCentral.Campos.PrecoVenda);
             }
            catch (Exception)
            {
            }
            return campos;
        }
        List<Object> GetValores()
        {
            List<Object> dados = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) dados.Add(Descricao);                
                if (this.Taxa.Codigo > 0) dados.Add(this.Taxa.Codigo);
                if (this.TipoContratos.Codigo > 0) dados.Add(this.TipoContratos.Codigo);
                if (this.ValorMatricula >= 0) dados.Add(this.ValorMatricula);
                if (this.ValorMensalidade >= 0) dados.Add(this.ValorMensalidade);
                if (this.PrecoVenda >= 0) dados.Add(this.PrecoVenda);
               
            }
            catch (Exception)
            {
            }
            return dados;
        }
        /// <summary>
        /// Returns the new key but does not store it in Codigo, so the caller must keep it to
        /// update later.
        /// </summary>
        public Int32 Inserir()
        {
            Int32 valor = 0;
            if (this.Codigo > 0) return this.Actualizar();
            try
            {
                valor = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()).GetNumero();

            }
            catch (Exception)
            {
                return 0;
            }
            return valor;
        }

        public Int32 Actualizar()
        {
            Int32 valor = 0;
            try
            {
                // The connection's result is converted to int through GetNumero, and an exception
                // gives 0.
                valor = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo).GetNumero();
            }
            catch (Exception)
            {
                return 0;
            }
            return valor;

        }
        /// <summary>
        /// Partial match on the tariff description across all tariffs, with no company filter. Null
        /// becomes "", which matches everything, and single quotes are doubled, so "D'Ouro" is
        /// searched as '%D''Ouro%'.
        /// </summary>
        public static DataTable BuscarTarifaEmpresa(string Descricao)
        {
            DataTable listTarifa = new DataTable();
            try
            {
                string quary = "select TarifaContrato.Codigo, TarifaContrato.Descricao, TipoContratos.Descricao as Tipo, TarifaContrato.ValorMatricula, TarifaContrato.PrecoVenda from TarifaContrato";
                quary = quary + " join TipoContratos on TipoContratos.Codigo = TarifaContrato.CodTipoContrato where TarifaContrato.Descricao like '%"+(Descricao ?? "").Replace("'", "''")+"%'";
                listTarifa = (DataTable)(Motor.Conexao.Select(quary));
            }
            catch (Exception ex)
            {
            }
            return listTarifa;
        }



    }
}
