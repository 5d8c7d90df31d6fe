/*
 * Maps a contract term row, holding a description and a clause text, linked to a contract type.
 * Get reads the row and always loads the type. Inserir either updates or inserts through the
 * positionally matched lists from GetCampos and GetValores. EliminarPorTipoContrato removes terms
 * in bulk by type.
 */
using NPSolucoes;
using NPSolucoesSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class TermosCentral
    {
        public int Codigo { get; set; }
        public static string Tabela = Constante.Tabela.Termos;
        public string Descricao { get; set; }
        public string Clausula { get; set; }
        public TipoContratosCentral TipoContratos = new TipoContratosCentral();
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodTipoContrato = Constante.Campo.CodTipoContrato;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Clausula = Constante.Campo.Clausula;
        }
        public TermosCentral()
        {
        }
        public TermosCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        /// <summary>
        /// Rejects zero and negative keys up front; no row or any exception returns a new blank
        /// term instead of this.
        /// </summary>
        public TermosCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0) return new TermosCentral();
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(Constante.Tabela.Termos, Constante.Campo.Codigo + " = " + this.Codigo);
                if (Tabela.Rows.Count <= 0) return new TermosCentral();
                Codigo = Tabela.Rows[0][Campos.Codigo].GetNumero();
                this.TipoContratos.Codigo = Tabela.Rows[0][Campos.CodTipoContrato].GetNumero();
                this.Descricao = Tabela.Rows[0][Campos.Descricao].ToString();
                this.Clausula = Tabela.Rows[0][Campos.Clausula].ToString();
                // The type is loaded on each successful read, with no depth check.
                TipoContratos.Get();
                return this;
            }
            catch (Exception)
            {
                return new TermosCentral();
            }
        }
        /// <summary>
        /// Each text is sent only when non-empty, and the type key only when above 0. The order of
        /// Descricao, Clausula and CodTipoContrato must match GetValores.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao)) campos.Add(Campos.Descricao);
                if (!string.IsNullOrEmpty(this.Clausula)) campos.Add(Campos.Clausula);
                if (this.TipoContratos.Codigo > 0) campos.Add(Campos.CodTipoContrato);
            }
            catch (Exception)
            {
            }
            return campos;
        }
        List<Object> GetValores()
        {
            List<Object> dados = new List<Object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao)) dados.Add(this.Descricao);
                if (!string.IsNullOrEmpty(this.Clausula)) dados.Add(this.Clausula);
                if (this.TipoContratos.Codigo > 0) dados.Add(this.TipoContratos.Codigo);
            }
            catch (Exception)
            {
            }
            return dados;
        }
        public bool Inserir()
        {            
            // A positive Codigo updates the existing row; otherwise a new row is inserted and
            // Codigo stays as it was.
            if (this.Codigo > 0) return this.Actualizar();
            bool valor = false;
            try
            {
                valor = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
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
        /// Deletes every term whose CodTipoContrato equals this object's type key, not only this
        /// term. It returns false when the delete throws.
        /// </summary>
        public bool EliminarPorTipoContrato()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Delete(Tabela, Campos.CodTipoContrato + "=" + TipoContratos.Codigo);
            }
            catch { }
            return resultado;
        }
    }
}
