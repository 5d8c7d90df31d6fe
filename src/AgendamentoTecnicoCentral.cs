/*
 * Reads and writes one assignment of a technician to a scheduling on the remote connection. Get
 * loads a row by Codigo, and Inserir or Actualizar save the current fields through the GetCampos
 * and GetValores lists, which are paired by position. The linked Tecnico and Agendamento carry
 * only their codes unless Get is given a positive ciclos. Each method catches its exceptions and
 * returns an empty object, 0 or an empty table. Static helpers run fixed SELECTs for a phone list
 * and for the technicians of one scheduling.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class AgendamentoTecnicoCentral
    {
        public int Codigo { get; set; }
        public string Inicio { get; set; }
        public string Fim { get; set; }
        public string Observacao { get; set; }

        public TecnicoRemotoCentral Tecnico = new TecnicoRemotoCentral();
        public AgendamentoRemotoCentral Agendamento = new AgendamentoRemotoCentral();

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodTecnico = Constante.Campo.CodTecnico;
            public static string CodAgendamento = Constante.Campo.CodAgendamento;
            public static string Inicio = Constante.Campo.Inicio;
            public static string Fim = Constante.Campo.Fim;
            public static string Observacao = Constante.Campo.Observacao;

        }

        public AgendamentoTecnicoCentral()
        {

        }

        public AgendamentoTecnicoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// A ciclos of 0 or less fills only this row, while a positive value also calls Get on
        /// Agendamento and Tecnico with the same ciclos. On Codigo 0 or less, a missing row or any
        /// exception, a new empty object is returned instead of this one, so callers must use the
        /// return value.
        /// </summary>
        public AgendamentoTecnicoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0) { return new AgendamentoTecnicoCentral(); }
                DataTable tabela = Motor.BuscarTabela_com_CriterioRemoto(Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo);
                if (tabela.Rows.Count <= 0) { return new AgendamentoTecnicoCentral(); }
                Agendamento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodAgendamento]);
                Tecnico.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodTecnico]);
                Inicio = tabela.Rows[0][Campos.Inicio].ToString();
                Fim = tabela.Rows[0][Campos.Fim].ToString();
                Observacao = tabela.Rows[0][Campos.Observacao].ToString();
                if (ciclos <= 0) { return this; }
                Agendamento.Get(ciclos);
                Tecnico.Get(ciclos);
                return this;
            }
            catch (Exception ex) { return new AgendamentoTecnicoCentral(); }
        }

        /// <summary>
        /// Lists only the members that are set (codes above 0, non-empty strings), so unset members
        /// are neither inserted nor overwritten on update. The order and the tests must match
        /// GetValores, because the two lists pair by position: with only Tecnico 5 and Fim set,
        /// both lists hold two entries, in the same order.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (Tecnico.Codigo > 0) { Campos.Add(AgendamentoTecnicoCentral.Campos.CodTecnico); }
                if (Agendamento.Codigo > 0) { Campos.Add(AgendamentoTecnicoCentral.Campos.CodAgendamento); }
                if (!string.IsNullOrEmpty(Inicio)) { Campos.Add(AgendamentoTecnicoCentral.Campos.Inicio); }
                if (!string.IsNullOrEmpty(Fim)) { Campos.Add(AgendamentoTecnicoCentral.Campos.Fim); }
                if (!string.IsNullOrEmpty(Observacao)) { Campos.Add(AgendamentoTecnicoCentral.Campos.Observacao); }

            }
            catch (Exception ex) { }
            return Campos;
        }

        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (Tecnico.Codigo > 0) { Valores.Add(Tecnico.Codigo); }
                if (Agendamento.Codigo > 0) { Valores.Add(Agendamento.Codigo); }
                if (!string.IsNullOrEmpty(Inicio)) { Valores.Add(Inicio); }
                if (!string.IsNullOrEmpty(Fim)) { Valores.Add(Fim); }
                if (!string.IsNullOrEmpty(Observacao)) { Valores.Add(Observacao); }

            }
            catch (Exception ex) { }
            return Valores;
        }

        /// <summary>
        /// A positive Codigo turns this call into an update. Otherwise it returns the new code from
        /// InsertGetCodigo, or 0 on failure.
        /// </summary>
        public int Inserir()
        {
            int resultado = 0;
            if (Codigo > 0) { return Actualizar(); }
            try
            {
                resultado = Conversor.GetNumero(Motor.conexaoRemota.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception ex) { return 0; }
            return resultado;
        }

        public int Actualizar()
        {
            int resultado = 0;
            try
            {
                resultado = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo));
                // A positive Update result is replaced by Codigo, so both save paths hand the
                // record's code back to the caller.
                if (resultado > 0) { resultado = Codigo; }
            }
            catch (Exception ex) { return 0; }
            return resultado;
        }

        public static DataTable GetListaTelefonica()
        {
            DataTable dt = new DataTable();
            try
            {
                string script = "SELECT Nome, Telefone from entidades where telefone is not null and codempresa=" + Motor.Empresa.Codigo.ToString();
                dt = Motor.conexaoRemota.Select(script);

            }
            catch (Exception ex) { }
            return dt;
        }

        public static DataTable GetListaTelefonica(string text)
        {
            DataTable dt = new DataTable();
            try
            {
                // Null text becomes empty, which matches every name. Single quotes are doubled so
                // an apostrophe in the text stays inside the SQL literal.
                string script = string.Format("SELECT Nome,Telefone from entidades where telefone is not null and Nome like '%{0}%' and codempresa={1}", (text ?? "").Replace("'", "''"), Motor.Empresa.Codigo);
                dt = Motor.conexaoRemota.Select(script);

            }
            catch (Exception ex) { }
            return dt;
        }
        public static DataTable ListarAgendamentoTecnicos(int CodAgendamento)
        {
            DataTable dt = new DataTable();
            try
            {
                // Only assignments of the given scheduling are returned. The inner join drops any
                // assignment whose technician row is missing.
                string script = "SELECT AgendamentoTecnico.Codigo,AgendamentoTecnico.Inicio, AgendamentoTecnico.Fim , AgendamentoTecnico.Data, Tecnicos.Nome FROM AgendamentoTecnico join Tecnicos on Tecnicos.Codigo=AgendamentoTecnico.CodTecnico WHERE AgendamentoTecnico.CodAgendamento=" + CodAgendamento.ToString();
                dt = Motor.conexaoRemota.Select(script);

            }
            catch (Exception ex) { }
            return dt;
        }
        public static string Tabela = NPSolucoes.Constante.Tabela.AgendamentoTecnico;
    }
}
