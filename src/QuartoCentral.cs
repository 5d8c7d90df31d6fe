/*
 * Maps one room row to an object and back, and runs room lookups limited to the current company.
 * Get fills the instance from a row found by Codigo and, when ciclos is positive, has the linked
 * type, company and state objects load themselves. Inserir and Actualizar send the current fields
 * as a column list from GetCampos and a value list from GetValores, so both builders must test the
 * same conditions in the same order for each column to line up with its value. The static search
 * and MostraSaida methods build SQL text and, on any exception, return an empty table or a default
 * DateTime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;



namespace SyneVo
{
    public class QuartoCentral
    {
        /// <summary>
        /// Table name used by Get, Inserir and Actualizar; the static queries write the table names
        /// directly in their SQL instead.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Quartos;

        /// <summary>
        /// Column names that GetCampos emits and Get reads; each one must pair with the field
        /// tested at the same position in GetValores.
        /// </summary>
        public class Campos
        {

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Nome = NPSolucoes.Constante.Campo.Nome;
            public static string CodTipo = NPSolucoes.Constante.Campo.CodTipoQuarto;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string CodEstado = NPSolucoes.Constante.Campo.CodEstado;
            public static string Documento = NPSolucoes.Constante.Campo.Documento;
            public static string Reserva = NPSolucoes.Constante.Campo.Reserva;
            public static string status = NPSolucoes.Constante.Campo.status;
        }

        /// <summary>
        /// These linked objects start with only a Codigo; their other data is loaded only by Get
        /// with a positive ciclos, while GetCampos reads just their Codigo.
        /// </summary>
        public TipoQuartoCentral Tipo = new TipoQuartoCentral();
        public EstadoQuartoCentral EstadoQuarto = new EstadoQuartoCentral();
        public EmpresaCentral Empresa = new EmpresaCentral();

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// The free-room queries treat a Documento of 0 or null as a free room, and Inserir starts
        /// new rooms at 0.
        /// </summary>
        public int Documento { get; set; }
        public int Reserva { get; set; }

        /// <summary>
        /// Inserir sets this to 1, and every search here returns only rows with status=1.
        /// </summary>
        public int status { get; set; }
        public QuartoCentral()
        { }

        /// <summary>
        /// Keeps only the converted code; nothing is read until Get is called.
        /// </summary>
        public QuartoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);  
        }

        /// <summary>
        /// Returns this filled from the row, or a new empty instance when Codigo is 0, no row
        /// matches or anything throws, so callers should use the returned object rather than the
        /// instance, which can be left partly filled after a failure.
        /// </summary>
        public QuartoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new QuartoCentral();
                }

                // For Codigo 7 the criterion is the Codigo column name followed by " =7"; only the
                // first returned row is read.
                DataTable _Dados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (_Dados.Rows.Count <= 0)
                {
                    return new QuartoCentral();
                }

                this.Descricao = _Dados.Rows[0][Campos.Descricao].ToString();
                this.Nome = _Dados.Rows[0][Campos.Nome].ToString();
                this.Tipo.Codigo = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.CodTipo]);
                this.Empresa.Codigo = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.CodEmpresa]);
                this.EstadoQuarto.Codigo = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.CodEstado]);

                this.Documento = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.Documento]);
                this.Reserva = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.Reserva]);

                this.status = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.status]);

                // With ciclos 0 or less only the linked codes are set; otherwise each linked
                // object runs its own Get once, which takes no depth argument.
                if (ciclos <= 0)
                {
                    return this;
                }
                this.Tipo.Get();
                this.Empresa.Get();
                this.EstadoQuarto.Get();

                return this;
            }
            catch (Exception)
            {
                return new QuartoCentral();
            }
        }

        /// <summary>
        /// Text is included only when non-empty, linked codes only when above 0, and the three
        /// numbers when 0 or more, so their default 0 is still written. Example: Descricao "101",
        /// empty Nome, type 2, company and state 0, and the rest 0 give the columns Descricao,
        /// CodTipo, Documento, Reserva, status.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> _Campos = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    _Campos.Add(Campos.Descricao);

                if (!string.IsNullOrEmpty(Nome))
                    _Campos.Add(Campos.Nome);

                if (Tipo.Codigo > 0)
                    _Campos.Add(Campos.CodTipo);

                if (Empresa.Codigo > 0)
                    _Campos.Add(Campos.CodEmpresa);

                if (EstadoQuarto.Codigo > 0)
                    _Campos.Add(Campos.CodEstado);

                if (Documento >= 0)
                    _Campos.Add(Campos.Documento);

                if (Reserva >= 0)
                    _Campos.Add(Campos.Reserva);

                if (status >= 0)
                    _Campos.Add(Campos.status);
            }
            catch (Exception)
            {

            }

            return _Campos;
        }

        /// <summary>
        /// Must mirror GetCampos condition by condition; the example there yields the values "101",
        /// 2, 0, 0, 0.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> _Valores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    _Valores.Add(Descricao);

                if (!string.IsNullOrEmpty(Nome))
                    _Valores.Add(Nome);

                if (Tipo.Codigo > 0)
                    _Valores.Add(Tipo.Codigo);

                if (Empresa.Codigo > 0)
                    _Valores.Add(Empresa.Codigo);

                if (EstadoQuarto.Codigo > 0)
                    _Valores.Add(EstadoQuarto.Codigo);

                if (Documento >= 0)
                    _Valores.Add(Documento);

                if (Reserva >= 0)
                    _Valores.Add(Reserva);
                if (status >= 0)
                    _Valores.Add(status);
            }
            catch (Exception)
            {

            }

            return _Valores;
        }
        /// <summary>
        /// A positive Codigo sends the call to Actualizar. Otherwise it returns the converted
        /// result of InsertGetCodigo, or 0 if anything throws; the result is not stored in
        /// this.Codigo.
        /// </summary>
        public int Inserir()
        {
            int retorno = 0;
            if (Codigo > 0)
                return Actualizar();

            // These defaults overwrite any values the caller set, and they run before GetCampos so
            // that the columns are included: state and status 1, no document or booking, and the
            // current company.
            Documento = 0;
            status = 1;
            Reserva = 0;
            EstadoQuarto.Codigo = 1;
            Empresa.Codigo=Motor.Empresa.Codigo;

            try
            {
                retorno = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            { return 0; }

            return retorno;
        }

        /// <summary>
        /// Updates the row whose key is this.Codigo. Fields that fail the GetCampos tests, such as
        /// empty text or a zero linked code, are left out, so those columns keep their stored
        /// values. Returns the converted result, or 0 on any exception.
        /// </summary>
        public int Actualizar()
        {
            int retorno = 0;

            try
            {
                retorno = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));

            }
            catch (Exception)
            { return 0; }

            return retorno;
        }







        public static bool VerificarQuartoEmpresa(int CodProduto)
        {
            return false;
        }

        /// <summary>
        /// Lists active rooms of the current company with their type description aliased as tipo,
        /// ordered by room description; the inner join drops rooms whose type code has no
        /// tipoquarto row.
        /// </summary>
        public static DataTable BuscarQuartos()
        {
            DataTable _Dados = new DataTable();

            try
            {
                string SQLQuery = "select quartos.codigo, quartos.descricao, tipoquarto.descricao as tipo from quartos join tipoquarto on tipoquarto.codigo=quartos.codtipoquarto where codempresa=" + Motor.Empresa.Codigo.ToString()+" and status=1";
                SQLQuery += " order by quartos.descricao";
                _Dados = Motor.Conexao.Select(SQLQuery);
            }
            catch (Exception)
            { }

            return _Dados;
        }

        public static DataTable BuscarQuartos(string texto)
        {
            DataTable _Dados = new DataTable();

            try
            {
                // Doubling single quotes keeps the term inside the SQL literal, so a'b becomes
                // a''b; null becomes an empty term.
                string textoSeguro = (texto ?? string.Empty).Replace("'", "''");
                // Matches the term anywhere in either the room or the type description; an empty
                // term gives '%%', which matches any non-null description.
                string SQLQuery = "select quartos.codigo, quartos.descricao, tipoquarto.descricao as tipo from quartos join tipoquarto on tipoquarto.codigo=quartos.codtipoquarto where (quartos.descricao like '%" + textoSeguro + "%' or tipoquarto.descricao like '%" + textoSeguro + "%') and codempresa=" + Motor.Empresa.Codigo.ToString() + " and status=1";
                SQLQuery += " order by quartos.descricao";
                _Dados = Motor.Conexao.Select(SQLQuery);
            }
            catch (Exception)
            { }

            return _Dados;
        }

        public static DataTable BuscarQuartosLivre(string texto)
        {
            DataTable _Dados = new DataTable();

            try
            {
                string textoSeguro = (texto ?? string.Empty).Replace("'", "''");
                // Same search as BuscarQuartos(texto), but only rooms whose Documento is 0 or
                // null.
                string SQLQuery = "select quartos.codigo, quartos.descricao, tipoquarto.descricao as tipo from quartos join tipoquarto on tipoquarto.codigo=quartos.codtipoquarto where (quartos.descricao like '%" + textoSeguro + "%' or tipoquarto.descricao like '%" + textoSeguro + "%') and codempresa=" + Motor.Empresa.Codigo.ToString() + " and (quartos.Documento = 0 or quartos.Documento is null) and status=1";
                SQLQuery += " order by quartos.descricao";
                _Dados = Motor.Conexao.Select(SQLQuery);
            }
            catch (Exception)
            { }

            return _Dados;
        }
        /// <summary>
        /// Rooms of the current company with the given type code that have no document, for a
        /// caller that picks a replacement room of the same type.
        /// </summary>
        public static DataTable BuscarQuartosLivreMudar(int CodTipoQuarto)
        {
            DataTable _Dados = new DataTable();

            try
            {
                string SQLQuery = "select quartos.codigo, quartos.descricao, tipoquarto.descricao as tipo from quartos join tipoquarto on tipoquarto.codigo=quartos.codtipoquarto where codempresa=" + Motor.Empresa.Codigo.ToString() + " and codtipoquarto=" + CodTipoQuarto.ToString() + " and (quartos.Documento = 0 or quartos.Documento is null) and status=1";
                SQLQuery += " order by quartos.descricao";
                _Dados = Motor.Conexao.Select(SQLQuery);
            }
            catch (Exception)
            { }

            return _Dados;
        }

        /// <summary>
        /// Reads the newest atendimentoquarto row, the one with the highest codigo, for the
        /// document and room. Returns its Saida, or new DateTime() when no row exists or anything
        /// throws.
        /// </summary>
        public static DateTime MostraSaida(int codDocumento, int CodQuarto)
        {
            DateTime Saida = new DateTime();
            try
            {
                string SQLQuery = "SELECT *from atendimentoquarto where coddocumento="+codDocumento.ToString()+" and codquarto="+CodQuarto.ToString()+" order by codigo desc limit 1";
                DataTable _Dados = Motor.Conexao.Select(SQLQuery);
                if (_Dados.Rows.Count > 0)
                    Saida = NPSolucoes.Conversor.GetDateTime(_Dados.Rows[0]["Saida"]);

            }
            catch (Exception)
            { }
            return Saida;
        }

        /// <summary>
        /// Same as MostraSaida but over atendimentoarea, where CodQuarto is matched against
        /// codarea.
        /// </summary>
        public static DateTime MostraSaidaArea(int codDocumento, int CodQuarto)
        {
            DateTime Saida = new DateTime();
            try
            {
                string SQLQuery = "SELECT *from atendimentoarea where coddocumento=" + codDocumento.ToString() + " and codarea=" + CodQuarto.ToString() + " order by codigo desc limit 1";
                DataTable _Dados = Motor.Conexao.Select(SQLQuery);
                if (_Dados.Rows.Count > 0)
                    Saida = NPSolucoes.Conversor.GetDateTime(_Dados.Rows[0]["Saida"]);

            }
            catch (Exception)
            { }
            return Saida;
        }
    }
}
