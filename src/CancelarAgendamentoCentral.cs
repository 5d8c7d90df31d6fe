/*
 * Records cancellations of schedulings on the remote connection, each with a reason, a date, a
 * scheduling code and an entity code. Get loads a row by Codigo and, when ciclos is positive, also
 * loads the linked Agendamento and Entidade. Inserir and Actualizar save the fields that are set,
 * through the position-paired GetCampos and GetValores lists. Failures produce an empty object, 0
 * or an empty table. Static queries return a phone list and a list of technicians whose partner
 * entity has status 1.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class CancelarAgendamentoCentral
    {
        public int Codigo { get; set; }
        public string Motivo { get; set; }
        public DateTime Data { get; set; }

        public EntidadeRemotaCentral Entidade = new EntidadeRemotaCentral();
        public AgendamentoRemotoCentral Agendamento = new AgendamentoRemotoCentral();

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Motivo = Constante.Campo.Motivo;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string CodAgendamento = Constante.Campo.CodAgendamento;
            public static string Data = Constante.Campo.Data;


        }

        public CancelarAgendamentoCentral()
        {

        }

        public CancelarAgendamentoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Codigo 0 or less, a missing row or an exception each return a new empty object rather
        /// than this one. A ciclos above 0 also loads Agendamento and Entidade with the same
        /// ciclos.
        /// </summary>
        public CancelarAgendamentoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0) { return new CancelarAgendamentoCentral(); }
                DataTable tabela = Motor.BuscarTabela_com_CriterioRemoto(Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo);
                if (tabela.Rows.Count <= 0) { return new CancelarAgendamentoCentral(); }
                Agendamento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodAgendamento]);
                Entidade.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodEntidade]);
                Motivo = tabela.Rows[0][Campos.Motivo].ToString();
                // GetCampos writes Data only when it is later than DateTime.MinValue, so an unset
                // date is never saved.
                Data = Conversor.GetDate(tabela.Rows[0][Campos.Data]);
                if (ciclos <= 0) { return this; }
                Agendamento.Get(ciclos);
                Entidade.Get(ciclos);
                return this;
            }
            catch (Exception ex) { return new CancelarAgendamentoCentral(); }
        }

        /// <summary>
        /// Collects columns for set members only. The order and the tests must match GetValores,
        /// because the lists pair by position; for example, Motivo plus a date yields two columns
        /// and two values in the same order.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Motivo)) { Campos.Add(CancelarAgendamentoCentral.Campos.Motivo); }
                if (Entidade.Codigo > 0) { Campos.Add(CancelarAgendamentoCentral.Campos.CodEntidade); }
                if (Agendamento.Codigo > 0) { Campos.Add(CancelarAgendamentoCentral.Campos.CodAgendamento); }
                if (Data > DateTime.MinValue) { Campos.Add(CancelarAgendamentoCentral.Campos.Data); }

            }
            catch (Exception ex) { }
            return Campos;
        }

        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Motivo)) { Valores.Add(Motivo); }
                if (Entidade.Codigo > 0) { Valores.Add(Entidade.Codigo); }
                if (Agendamento.Codigo > 0) { Valores.Add(Agendamento.Codigo); }
                if (Data > DateTime.MinValue) { Valores.Add(Data); }

            }
            catch (Exception ex) { }
            return Valores;
        }

        public int Inserir()
        {
            int resultado = 0;
            if (Codigo > 0) { return Actualizar(); }
            // On a new record the entity code is overwritten with
            // Motor.UtilizadorCodEntidadeRemoto before saving, so any value the caller set is
            // replaced. Updates through Actualizar keep the caller's value.
            Entidade.Codigo = Motor.UtilizadorCodEntidadeRemoto;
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
                // A positive Update result is replaced by Codigo, so callers get the record's code
                // on success and 0 otherwise.
                resultado = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo));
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
                // Null text becomes empty and matches every name. Single quotes are doubled so the
                // text stays inside the SQL literal.
                string script = string.Format("SELECT Nome,Telefone from entidades where telefone is not null and Nome like '%{0}%' and codempresa={1}", (text ?? "").Replace("'", "''"), Motor.Empresa.Codigo);
                dt = Motor.conexaoRemota.Select(script);

            }
            catch (Exception ex) { }
            return dt;
        }
        public static DataTable ListarTecnicos(string Criterio)
        {
            DataTable dt = new DataTable();
            try
            {
                // Criterio is appended right after Entidades.status=1, so it must be empty or
                // begin with a connector such as and. The ordering clause is added after it.
                string script = "SELECT Tecnicos.Codigo, Entidades.Nome as Parceiro, Tecnicos.Nome, Tecnicos.Telefone, Tecnicos.Morada FROM Tecnicos join Entidades on Entidades.Codigo=Tecnicos.CodEntidade WHERE Entidades.status=1 " + Criterio;
                script += " order by Tecnicos.Nome";
                dt = Motor.conexaoRemota.Select(script);

            }
            catch (Exception ex) { }
            return dt;
        }
        public static string Tabela = NPSolucoes.Constante.Tabela.CancelarAgendamento;
    }
}
