/*
 * Manages technician rows and the phone and technician lists, all through the remote connection
 * Motor.conexaoRemota. Get reads one row by Codigo, and GetCampos and GetValores build the paired
 * column and value lists that Inserir and Actualizar send. Both save methods return an int code
 * instead of a bool, with 0 meaning failure. The static methods run SQL against entidades, or
 * against Tecnicos joined to Entidades, for the current company or the current remote user's
 * entity.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class TecnicoRemotoCentral
    {
        public int Codigo { get; set; }

        public string Morada { get; set; }

        public string Telefone { get; set; }
        public string Nome { get; set; }
        public int Livre{ get; set; }
        public int status{ get; set; }

        /// <summary>
        /// Private, and never filled in by Get, so its code is set only by Inserir from the current
        /// user's remote entity.
        /// </summary>
        private EntidadeRemotaCentral Entidade = new EntidadeRemotaCentral();

        public static string Tabela = Constante.Tabela.Tecnicos;

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Nome = Constante.Campo.Nome;
            public static string Morada = Constante.Campo.Morada;
            public static string Telefone = Constante.Campo.Telefone;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string Livre = Constante.Campo.Livre;
            public static string status = Constante.Campo.status;

        }
        public TecnicoRemotoCentral()
        {
        }

        public TecnicoRemotoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclos is not used. Returns a new empty object on a non-positive Codigo, a missing row
        /// or any exception. CodEntidade is not read, so after a Get an update leaves out the
        /// entity column.
        /// </summary>
        public TecnicoRemotoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0) { return new TecnicoRemotoCentral(); }
                DataTable _tabela = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (_tabela.Rows.Count <= 0) { return new TecnicoRemotoCentral(); }

                Morada = _tabela.Rows[0][Campos.Morada].ToString();
                Nome = _tabela.Rows[0][Campos.Nome].ToString();
                Telefone = _tabela.Rows[0][Campos.Telefone].ToString();
                status = Conversor.GetNumero(_tabela.Rows[0][Campos.status]);
                Livre = Conversor.GetNumero(_tabela.Rows[0][Campos.Livre]);
                return this;
            }
            catch (Exception)
            {
                return new TecnicoRemotoCentral();
            }
        }

        /// <summary>
        /// Paired by index with GetValores. Null or empty strings are left out. Livre and status
        /// are sent whenever they are not negative, which includes 0.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> _Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Nome)) { _Campos.Add(Campos.Nome); }
                if (Entidade.Codigo > 0) { _Campos.Add(Campos.CodEntidade); }
                if (!string.IsNullOrEmpty(Morada)) { _Campos.Add(Campos.Morada); }
                if (!string.IsNullOrEmpty(Telefone)) { _Campos.Add(Campos.Telefone); }
                if (Livre >= 0) { _Campos.Add(Campos.Livre); }
                if (status >= 0) { _Campos.Add(Campos.status); }
            }
            catch (Exception) { }

            return _Campos;
        }

        private List<object> GetValores()
        {
            List<object> _Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Nome)) { _Valores.Add(Nome); }
                if (Entidade.Codigo > 0) { _Valores.Add(Entidade.Codigo); }
                if (!string.IsNullOrEmpty(Morada)) { _Valores.Add(Morada); }
                if (!string.IsNullOrEmpty(Telefone)) { _Valores.Add(Telefone); }
                if (Livre >= 0) { _Valores.Add(Livre); }
                if (status >= 0) { _Valores.Add(status); }

            }
            catch (Exception) { }

            return _Valores;
        }

        /// <summary>
        /// With a positive Codigo this returns Actualizar's result. Otherwise status becomes 1, the
        /// entity becomes the current remote user's, and the result of InsertGetCodigo is returned
        /// as a number. That result is not copied back into Codigo.
        /// </summary>
        public int Inserir()
        {
            int _retorno = 0;

            if (Codigo > 0) { return Actualizar(); }
            status = 1;
            Entidade.Codigo = Motor.UtilizadorCodEntidadeRemoto;
            try
            {
                _retorno = Conversor.GetNumero(Motor.conexaoRemota.InsertGetCodigo(Tabela, GetCampos(), GetValores()));

            }
            catch (Exception)
            {
                return 0;
            }
            return _retorno;
        }

        /// <summary>
        /// Example: Codigo 12 and an Update result of 1 returns 12. A non-positive result is
        /// returned as it is, and an exception returns 0.
        /// </summary>
        public int Actualizar()
        {
            int _retorno = 0;
            try
            {
                _retorno = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (_retorno > 0) { _retorno = Codigo; }
            }
            catch (Exception)
            {
                return 0;
            }
            return _retorno;
        }

        /// <summary>
        /// Lists name and phone of entidades in the current company that have a phone, not of
        /// technicians.
        /// </summary>
        public static DataTable GetListaTelefonica()
        {
            DataTable _tabela = new DataTable();

            try
            {
                string sql = "SELECT Nome, Telefone from entidades where telefone is not null and codempresa=" + Motor.Empresa.Codigo;
                _tabela = (DataTable)Motor.conexaoRemota.Select(sql);
            }
            catch (Exception)
            {

            }
            return _tabela;
        }

        /// <summary>
        /// Doubles single quotes so the text stays inside the LIKE literal, so a'b is sent as a''b.
        /// A null text becomes empty, which gives '%%' and matches every name that is not null.
        /// </summary>
        public static DataTable GetListaTelefonica(string text)
        {
            DataTable _tabela = new DataTable();

            try
            {
                string _texto = (text ?? string.Empty).Replace("'", "''");
                string sql = string.Format("SELECT Nome,Telefone from entidades where telefone is not null and Nome like '%{0}%' and codempresa={1}", _texto,Motor.Empresa.Codigo);
                _tabela = (DataTable)Motor.conexaoRemota.Select(sql);
            }
            catch (Exception)
            {

            }
            return _tabela;
        }

        /// <summary>
        /// Criterio is appended word for word after Entidades.status=1, so it must start with its
        /// own connector, such as " and Tecnicos.Livre=0". An empty string lists all technicians of
        /// active entities, ordered by name.
        /// </summary>
        public static DataTable ListarTecnicos(string Criterio)
        {
            DataTable _tabela = new DataTable();

            try
            {
                string sql = "SELECT Tecnicos.Codigo, Entidades.Nome as Parceiro, Tecnicos.Nome, Tecnicos.Telefone, Tecnicos.Morada FROM Tecnicos join Entidades on Entidades.Codigo=Tecnicos.CodEntidade WHERE Entidades.status=1 " + Criterio;
                sql += " order by Tecnicos.Nome";
                _tabela = (DataTable)Motor.conexaoRemota.Select(sql);
            }
            catch (Exception)
            {

            }
            return _tabela;
        }

        /// <summary>
        /// Limited to technicians with Livre 0 whose entity is the current user's remote entity,
        /// ordered by name.
        /// </summary>
        public static DataTable ListarTecnicosLivres()
        {
            DataTable _tabela = new DataTable();

            try
            {
                string sql = "SELECT Tecnicos.Codigo, Entidades.Nome as Parceiro, Tecnicos.Nome, Tecnicos.Telefone, Tecnicos.Morada FROM Tecnicos join Entidades on Entidades.Codigo=Tecnicos.CodEntidade WHERE Entidades.status=1 and Tecnicos.Livre=0 and Entidades.Codigo=" + Motor.UtilizadorCodEntidadeRemoto.ToString();
                sql += " order by Tecnicos.Nome";
                _tabela = (DataTable)Motor.conexaoRemota.Select(sql);
            }
            catch (Exception)
            {

            }
            return _tabela;
        }
    }
}
