/*
 * Maps one row of the monthly charge table to an object with amounts, a due date, a month and
 * year, a status, and links to a contract and a document. Get reads the row by Codigo and fills
 * only the linked keys, loading the document, and never the contract, when ciclos is above zero.
 * Inserir and Actualizar send positionally matched column and value lists built by GetCampos and
 * GetValores. The static queries list charges with status 0 for a contract, with a
 * dialect-dependent row limit, list charges with status 1 for a document, and sum Total over the
 * whole table.
 */
using NPSolucoes;
using NPSolucoesSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class MensalidadeCentral
    {
        public int Codigo { get; set; }
        public DateTime dataVencimento { get; set; }
        public string Descricao { get; set; }
        public double Valor { get; set; }
        public double Multa { get; set; }
        public double Desconto { get; set; }
        public double Total { get; set; }
        public double Taxa { get; set; }
        public int Mes { get; set; }
        public int Ano { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Get sets only Contrato.Codigo; the contract's other fields are never loaded here.
        /// </summary>
        public Contratos_Central Contrato = new Contratos_Central();
        public DocumentoCentral Documento = new DocumentoCentral();
        public static string Tabela = Constante.Tabela.Mensalidade;
        public static class Campos
        {
           

            public static string Codigo = Constante.Campo.Codigo;
            public static string CodContrato = Constante.Campo.CodContrato;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string Datavencimento = Constante.Campo.DataVencimento;
            public static string Status = Constante.Campo.status;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Valor = Constante.Campo.Valor;
            public static string Multa = Constante.Campo.Multa;
            public static string Taxa = Constante.Campo.Taxa;
            public static string Mes = Constante.Campo.Mes;
            public static string Ano = Constante.Campo.Ano;
            public static string Total = Constante.Campo.Total;
            public static string Desconto = Constante.Campo.Desconto;

        }
        public MensalidadeCentral()
        {
        }
        public MensalidadeCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        /// <summary>
        /// A Codigo of 0, no matching row or any exception returns a new blank object instead of
        /// this. Unlike the contract class, Codigo is kept as given and not reread from the row.
        /// </summary>
        public MensalidadeCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0) return new MensalidadeCentral();
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(MensalidadeCentral.Tabela, Constante.Campo.Codigo + " =" + this.Codigo);
                if (Tabela.Rows.Count <= 0) return new MensalidadeCentral();
                Contrato.Codigo = Tabela.Rows[0][Campos.CodContrato].ToString().GetNumero();
                Documento.Codigo = Tabela.Rows[0][Campos.CodDocumento].ToString().GetNumero();
                this.dataVencimento = Tabela.Rows[0][Campos.Datavencimento].GetDateTime();
                this.Status = Tabela.Rows[0][Campos.Status].GetNumero();
                Descricao = Tabela.Rows[0][Campos.Descricao].ToString();
                Valor = Tabela.Rows[0][Campos.Valor].GetDouble();
                Multa =Tabela.Rows[0][Campos.Multa].GetDouble();
                Taxa = Tabela.Rows[0][Campos.Taxa].GetDouble();
                Mes =Tabela.Rows[0][Campos.Mes].GetNumero();
                Ano = Tabela.Rows[0][Campos.Ano].GetNumero();
                Total = Tabela.Rows[0][Campos.Total].GetDouble();
                Desconto = Tabela.Rows[0][Campos.Desconto].GetDouble();
                // Only the document is loaded in depth, and ciclos is passed to it unchanged.
                if(ciclos> 0)
                {
                    Documento.Get(ciclos);
                    return this;
                }
                return this;
            }
            catch (Exception)
            {
                return new MensalidadeCentral();
            }

        }
        /// <summary>
        /// Keys, Ano and Mes must be above 0 to be written, amounts only need to be &gt;= 0 (so 0.0
        /// is written), and a blank Descricao is skipped. For example, with Ano 0 and Mes 3, Mes is
        /// sent and Ano is not. The order must match GetValores.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Contrato.Codigo > 0) campos.Add(Campos.CodContrato);
                if (this.Documento.Codigo > 0) campos.Add(Campos.CodDocumento);
                if (this.Ano>0) campos.Add(Campos.Ano);
                if (this.Mes >0) campos.Add(Campos.Mes);
                if (this.Taxa>=0) campos.Add(Campos.Taxa);
                if (this.Multa >=0) campos.Add(Campos.Multa);
                if (this.Desconto>=0) campos.Add(Campos.Desconto);                
                if (this.Total >=0) campos.Add(Campos.Total);
                if (this.Valor>=0) campos.Add(Campos.Valor);
                if (dataVencimento != new DateTime()) campos.Add(Campos.Datavencimento);
                if (!string.IsNullOrWhiteSpace(Descricao)) campos.Add(Campos.Descricao);
                if (this.Status >=0) campos.Add(Campos.Status);

            }
            catch (Exception)
            {
            }
            return campos;
        }
        /// <summary>
        /// Mirrors GetCampos entry for entry, so each value lands under its column.
        /// </summary>
        List<Object> GetValores()
        {
            List<Object> dados = new List<Object>();
            try
            {
                if (this.Contrato.Codigo >0) dados.Add(this.Contrato.Codigo);
                if (this.Documento.Codigo > 0) dados.Add(this.Documento.Codigo);
                if (this.Ano >0) dados.Add(this.Ano);
                if (this.Mes > 0 ) dados.Add(this.Mes);
                if (this.Taxa >= 0) dados.Add(this.Taxa);
                if (this.Multa >= 0) dados.Add(this.Multa);
                if (this.Desconto >= 0) dados.Add(this.Desconto);
                if (this.Total >= 0) dados.Add(this.Total);
                if (this.Valor >=0) dados.Add(this.Valor);
                if (this.dataVencimento != new DateTime()) dados.Add(this.dataVencimento);
                if (!string.IsNullOrWhiteSpace(this.Descricao)) dados.Add(this.Descricao);
                if (this.Status>=0) dados.Add(this.Status);
            }
            catch (Exception)
            {
            }
            return dados;
        }
        /// <summary>
        /// Returns the connection's bool rather than a new key, and Codigo is not set from the
        /// insert, so it stays 0 afterwards.
        /// </summary>
        public bool Inserir()
        {
            bool valor = false;
            if (this.Codigo > 0) return this.Actualizar();
            try
            {
                valor = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return valor;
            }
            return valor;
        }
        public bool Actualizar()
        {
            bool valor = false;
            try
            {
                valor = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return valor;

        }
        /// <summary>
        /// Returns at most limite charges with status 0 for the contract. With limite 3, the
        /// default text ends in "limit 3"; on SQL Server it starts with "select top(3)".
        /// </summary>
        public static DataTable BuscarMensalidade(int CodContrato, int limite)
        {
            DataTable listMensalidade = new DataTable();
            try
            {

                string quary = "select codigo, descricao, Valor, Multa, Desconto, Total from mensalidade where status=0 and CodContrato="+CodContrato + " limit " + limite;
                // Both dialects read the mensalidade table and return the same columns.
                if (Definicoes.SGBD == Constante.SGBD.SQlServer) quary = "select top("+limite+ ") codigo, descricao, Valor, Multa, Desconto, Total from mensalidade where status=0 and CodContrato=" + CodContrato;

                listMensalidade = (DataTable)(Motor.Conexao.Select(quary));
            }
            catch (Exception)
            {

            }
            return listMensalidade;
        }
        /// <summary>
        /// Charges with status 1 that are tied to the given document.
        /// </summary>
        public static DataTable BuscarMes(int CodDocumento)
        {
            DataTable listMensalidade = new DataTable();
            try
            {

                string quary = "select codigo, descricao, Valor, Multa, Desconto, Total from mensalidade where status=1 and CodDocumento=" + CodDocumento;
                listMensalidade = (DataTable)(Motor.Conexao.Select(quary));
            }
            catch (Exception)
            {

            }
            return listMensalidade;
        }

        /// <summary>
        /// Total over every row of Mensalidade, with no filter on status, contract or company.
        /// </summary>
        public static double GetTotalFacturado()
        {
            double valor = 0;
            try
            {
                string quary = @"select sum(Total) as Total from Mensalidade";
                DataTable lista = (DataTable)Motor.Conexao.Select(quary);
                if (lista.Rows.Count > 0)
                {
                    valor = lista.Rows[0][0].GetDouble();
                }
            }
            catch (Exception)
            {
            }
            return valor;
        }

    }
}
