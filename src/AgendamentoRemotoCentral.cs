/*
 * Reads and writes booking rows on the remote connection and lists them for display. Get loads one
 * row by Codigo and, when ciclos is positive, also the linked company, entity, state, service and
 * form. Inserir and Actualizar send the set fields through the parallel GetCampos and GetValores
 * lists. The static methods run SQL on the same remote connection: a phone list of entities for
 * the current company, and booking lists joined to their lookup tables, filtered by a caller's
 * criterion, by state 1 and today's date, or by state 2.
 */
using SyneVo.Entidades;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class AgendamentoRemotoCentral
    {
        /// <summary>
        /// Table read by Get through BuscarTabela_com_CriterioRemoto and written by Inserir and
        /// Actualizar.
        /// </summary>
        public static string Tabela = Constante.Tabela.Agendamento;

        public int Codigo { get; set; }
        public string Local { get; set; }

        public int Contacto { get; set; }

        public string Descricao { get; set; }

        public string Hora { get; set; }

        public DateTime Data { get; set; }


        /// <summary>
        /// Linked records. Get sets only their Codigo unless ciclos is positive, and GetCampos
        /// writes a link only when its Codigo is positive.
        /// </summary>
        public EmpresaRemotoCentral Empresa = new EmpresaRemotoCentral();
        public ServicoRemotoCentral Servico = new ServicoRemotoCentral();
        public FormaRemotaCentral Forma = new FormaRemotaCentral();
        public EstadoRemotoCentral Estado = new EstadoRemotoCentral();
        public EntidadeRemotaCentral Entidade = new EntidadeRemotaCentral();

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Local = Constante.Campo.Local;
            public static string Contacto = Constante.Campo.Contacto;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string CodServico = Constante.Campo.CodServico;
            public static string CodForma = Constante.Campo.CodForma;
            public static string CodEstado = Constante.Campo.CodEstado;
            public static string Data = Constante.Campo.Data;
            public static string Hora = Constante.Campo.Hora;
        }


        public AgendamentoRemotoCentral()
        {

        }

        public AgendamentoRemotoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }


        /// <summary>
        /// Returns this filled from the remote row, or a new empty object when Codigo is not
        /// positive, no row matches or anything throws. Text columns go through ToString, so a
        /// DBNull value becomes an empty string, and a later save then leaves that column out.
        /// </summary>
        public AgendamentoRemotoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                    return new AgendamentoRemotoCentral();
                else
                {
                    DataTable dados = Motor.BuscarTabela_com_CriterioRemoto(Constante.Tabela.Agendamento, Constante.Campo.Codigo + " = " + this.Codigo.ToString());
                    if (dados.Rows.Count > 0)
                    {

                        this.Empresa.Codigo = Conversor.GetNumero(dados.Rows[0][AgendamentoRemotoCentral.Campos.CodEmpresa]);

                        this.Entidade.Codigo = Conversor.GetNumero(dados.Rows[0][AgendamentoRemotoCentral.Campos.CodEntidade]);

                        this.Forma.Codigo = Conversor.GetNumero(dados.Rows[0][AgendamentoRemotoCentral.Campos.CodForma]);

                        this.Estado.Codigo = Conversor.GetNumero(dados.Rows[0][AgendamentoRemotoCentral.Campos.CodEstado]);

                        this.Servico.Codigo = Conversor.GetNumero(dados.Rows[0][AgendamentoRemotoCentral.Campos.CodServico]);

                        this.Local = dados.Rows[0][AgendamentoRemotoCentral.Campos.Local].ToString();

                        this.Contacto = Conversor.GetNumero(dados.Rows[0][AgendamentoRemotoCentral.Campos.Contacto]);

                        this.Hora = dados.Rows[0][AgendamentoRemotoCentral.Campos.Hora].ToString();

                        this.Descricao = dados.Rows[0][AgendamentoRemotoCentral.Campos.Descricao].ToString();

                        this.Data = Conversor.GetDate(dados.Rows[0][AgendamentoRemotoCentral.Campos.Data]);

                        // A ciclos of 0 or less stops here with only the linked Codigo values set.
                        // Otherwise Empresa and Entidade receive ciclos unchanged, while Estado,
                        // Servico and Forma load through their parameterless Get.
                        if (ciclos <= 0)
                            return this;

                        this.Empresa.Get(ciclos);
                        this.Entidade.Get(ciclos);
                        this.Estado.Get();
                        this.Servico.Get();
                        this.Forma.Get();

                        return this;
                    }
                    else
                        return new AgendamentoRemotoCentral();
                }
            }
            catch
            {
                return new AgendamentoRemotoCentral();
            }
        }


        /// <summary>
        /// Includes a field only when it is set: a link with a positive Codigo, a non-empty string,
        /// a positive Contacto, or a Data other than DateTime.MinValue. GetValores applies the same
        /// checks in the same order so that both lists stay aligned by position. For example, with
        /// only Empresa 5 and Hora set, the columns are CodEmpresa and Hora and the values are 5
        /// and the Hora text.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Entidade.Codigo > 0)
                    campos.Add(AgendamentoRemotoCentral.Campos.CodEntidade);

                if (this.Empresa.Codigo > 0)
                    campos.Add(AgendamentoRemotoCentral.Campos.CodEmpresa);

                if (this.Servico.Codigo > 0)
                    campos.Add(AgendamentoRemotoCentral.Campos.CodServico);

                if (this.Forma.Codigo > 0)
                    campos.Add(AgendamentoRemotoCentral.Campos.CodForma);

                if (this.Estado.Codigo > 0)
                    campos.Add(AgendamentoRemotoCentral.Campos.CodEstado);

                if (!string.IsNullOrEmpty(this.Descricao))
                    campos.Add(AgendamentoRemotoCentral.Campos.Descricao);

                if (!string.IsNullOrEmpty(this.Local))
                    campos.Add(AgendamentoRemotoCentral.Campos.Local);

                if (!string.IsNullOrEmpty(this.Hora))
                    campos.Add(AgendamentoRemotoCentral.Campos.Hora);

                if (this.Contacto > 0)
                    campos.Add(AgendamentoRemotoCentral.Campos.Contacto);

                if (this.Data != DateTime.MinValue)
                    campos.Add(AgendamentoRemotoCentral.Campos.Data);

 
            }
            catch
            {

            }

            return campos;
        }

        /// <summary>
        /// Must keep exactly the conditions and order of GetCampos; adding a field to one list
        /// without the other shifts every later value onto the wrong column.
        /// </summary>
        private List<object> GetValores()
        {
            List<Object> valores = new List<object>();
            try
            {
                if (this.Entidade.Codigo > 0)
                    valores.Add(this.Entidade.Codigo);

                if (this.Empresa.Codigo > 0)
                    valores.Add(this.Empresa.Codigo);

                if (this.Servico.Codigo > 0)
                    valores.Add(this.Servico.Codigo);

                if (this.Forma.Codigo > 0)
                    valores.Add(this.Forma.Codigo);

                if (this.Estado.Codigo > 0)
                    valores.Add(this.Estado.Codigo);

                if (!string.IsNullOrEmpty(this.Descricao))
                    valores.Add(this.Descricao);

                if (!string.IsNullOrEmpty(this.Local))
                    valores.Add(this.Local);

                if (!string.IsNullOrEmpty(this.Hora))
                    valores.Add(this.Hora);

                if (this.Contacto > 0)
                    valores.Add(this.Contacto);


                if (this.Data != DateTime.MinValue)
                    valores.Add(this.Data);

            }
            catch
            {

            }
            return valores;
        }

        /// <summary>
        /// A positive Codigo turns this into an update. A new booking always gets Estado 1 and the
        /// current remote user's entity, replacing anything the caller set, before the lists are
        /// built. The new key is returned but not written back to Codigo, and 0 is returned if the
        /// insert throws.
        /// </summary>
        public int Inserir()
        {
            int codigo = 0;

            if (this.Codigo > 0)
                return this.Actualizar();

            this.Estado.Codigo = 1;
            this.Entidade.Codigo = Motor.UtilizadorCodEntidadeRemoto;

            try
            {
                codigo = Conversor.GetNumero(Motor.conexaoRemota.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch
            {
                return 0;
            }

            return codigo ;
        }

        /// <summary>
        /// When Update's converted result is positive, Codigo is returned in its place. A result of
        /// 0 or less is returned unchanged, and an exception returns 0.
        /// </summary>
        public int Actualizar()
        {
            int codigo =0;

            try
            {
                codigo = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (codigo > 0)
                    codigo = this.Codigo;
            }
            catch 
            {
                return 0;
            }

            return codigo;
        }
 
        /// <summary>
        /// Returns the name and phone of every entity that has a phone, limited to the current
        /// company in Motor.Empresa. Returns an empty table on failure.
        /// </summary>
        public static DataTable GetListaTelefonica()
        {
            DataTable Dados = new DataTable();

            try
            {
                string SQL = "SELECT Nome, Telefone from entidades where telefone is not null and codempresa=" + Motor.Empresa.Codigo.ToString();
                Dados = (DataTable)Motor.conexaoRemota.Select(SQL);
            }
            catch
            { 
            }
            return Dados;
        }

        /// <summary>
        /// Returns the same list narrowed to names containing text. Single quotes are doubled
        /// before the text goes inside the LIKE literal, so a'b becomes a''b. A null text is
        /// treated as empty, which gives LIKE '%%' and matches every non-null name with a phone.
        /// </summary>
        public static DataTable GetListaTelefonica(string text)
        {
            DataTable Dados = new DataTable();

            try
            {
                string SQL = string.Format("SELECT Nome,Telefone from entidades where telefone is not null and Nome like '%{0}%' and codempresa={1}", (text ?? string.Empty).Replace("'", "''"), Motor.Empresa.Codigo);
                Dados = (DataTable)Motor.conexaoRemota.Select(SQL);
            }
            catch
            {
            }
            return Dados;
        }


        /// <summary>
        /// Criterio is appended directly after the last join with no separator, so it must start
        /// with a space, as in " where ..."; an empty string lists every booking. The inner joins
        /// drop any booking whose company, service, form, state or entity row is missing.
        /// </summary>
        public static DataTable ListarAgendamento(string Criterio)
        {
            DataTable dados = new DataTable();
            try
            {
                string SQL = "SELECT Agendamento.Codigo, Empresas.Descricao as Empresa, Empresas.Nif, Agendamento.DataAgendamento as Registo, Servicos.Descricao as Servico, FORMA.Descricao as Forma, Estado.Descricao as Estado, Agendamento.Data, Agendamento.Hora, Agendamento.Contacto, Entidades.Nome FROM Agendamento join Empresas on Empresas.Codigo=Agendamento.CodEmpresa join Servicos on Servicos.Codigo=Agendamento.CodServico join FORMA on FORMA.Codigo=Agendamento.CodForma JOIN Estado on Estado.Codigo=Agendamento.CodEstado join Entidades on Entidades.Codigo=Agendamento.CodEntidade";

                SQL += Criterio;

                dados =(DataTable) Motor.conexaoRemota.Select(SQL);
            }
            catch
            {

            }
            return dados;
        }

        /// <summary>
        /// Lists bookings in state 1 dated today, which is the state Inserir gives new bookings.
        /// The base query ends with a space so the where clause can follow it directly.
        /// </summary>
        public static DataTable ListarAgendamentoAgendados()
        {
            DataTable dados = new DataTable();
            try
            {
                string SQL = "SELECT Agendamento.Codigo, Empresas.Descricao as Empresa, Empresas.Nif, Agendamento.DataAgendamento as Registo, Servicos.Descricao as Servico, FORMA.Descricao as Forma, Estado.Descricao as Estado, Agendamento.Data, Agendamento.Hora, Agendamento.Contacto, Entidades.Nome FROM Agendamento join Empresas on Empresas.Codigo=Agendamento.CodEmpresa join Servicos on Servicos.Codigo=Agendamento.CodServico join FORMA on FORMA.Codigo=Agendamento.CodForma JOIN Estado on Estado.Codigo=Agendamento.CodEstado join Entidades on Entidades.Codigo=Agendamento.CodEntidade ";

                // Today's date passes through ToShortDateString and then Motor.GetDataMysql before
                // it is compared with Agendamento.Data.
                SQL += "where Estado.Codigo=1 and Agendamento.Data='" + Motor.GetDataMysql(DateTime.Now.ToShortDateString()) + "'";

                // A profile code above 1 limits the list to the current remote user's entity; a
                // profile of 1 or less sees every entity.
                if (Motor.UtizadorCodPerfilRemoto > 1)
                    SQL += " and Entidades.Codigo=" + Motor.UtilizadorCodEntidadeRemoto.ToString();

                dados = (DataTable)Motor.conexaoRemota.Select(SQL);
            }
            catch
            {

            }
            return dados;
        }

        /// <summary>
        /// Lists bookings in state 2 with no date filter, narrowed by profile in the same way as
        /// ListarAgendamentoAgendados.
        /// </summary>
        public static DataTable ListarAgendamentoProcesso()
        {
            DataTable dados = new DataTable();
            try
            {
                string SQL = "SELECT Agendamento.Codigo, Empresas.Descricao as Empresa, Empresas.Nif, Agendamento.DataAgendamento as Registo, Servicos.Descricao as Servico, FORMA.Descricao as Forma, Estado.Descricao as Estado, Agendamento.Data, Agendamento.Hora, Agendamento.Contacto, Entidades.Nome FROM Agendamento join Empresas on Empresas.Codigo=Agendamento.CodEmpresa join Servicos on Servicos.Codigo=Agendamento.CodServico join FORMA on FORMA.Codigo=Agendamento.CodForma JOIN Estado on Estado.Codigo=Agendamento.CodEstado join Entidades on Entidades.Codigo=Agendamento.CodEntidade where Estado.Codigo=2";

                if (Motor.UtizadorCodPerfilRemoto > 1)
                    SQL += " and Entidades.Codigo=" + Motor.UtilizadorCodEntidadeRemoto.ToString();

                dados = (DataTable)Motor.conexaoRemota.Select(SQL);
            }
            catch
            {

            }
            return dados;
        }
    }
}
