/*
 * Maps one room-booking row to an object and back, and queries bookings. Get fills the instance
 * from a row and, with a positive ciclos, passes that same depth to the document, tariff and room
 * objects. Inserir and Actualizar persist through GetCampos and GetValores, two parallel lists
 * that must stay in step. The static methods list bookings by document, state or date range. Two
 * checks decide whether a room is taken at a check-in or check-out time: each finds the newest
 * matching booking in SQL, reloads it with Get(0) and compares its dates in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class ReservaQuartoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ReservaQuarto;

        public class Campos
        {

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string CodEstado = NPSolucoes.Constante.Campo.CodEstado;
            public static string CodTarifa = NPSolucoes.Constante.Campo.CodTarifaProduto;
            public static string CodQuarto = NPSolucoes.Constante.Campo.CodQuarto;
            public static string Tarifa = NPSolucoes.Constante.Campo.Tarifa;
            public static string Quarto = NPSolucoes.Constante.Campo.Quarto;
            public static string Preco = NPSolucoes.Constante.Campo.Preco;
            public static string Qtdade = NPSolucoes.Constante.Campo.Qtdade;
            public static string Total = NPSolucoes.Constante.Campo.Total;
            public static string Taxa = NPSolucoes.Constante.Campo.Taxa;
            public static string Entrada = NPSolucoes.Constante.Campo.Entrada;
            public static string Saida = NPSolucoes.Constante.Campo.Saida;
            public static string DataInicio= NPSolucoes.Constante.Campo.DataInicio;
            public static string Data = NPSolucoes.Constante.Campo.Data;
        }

        /// <summary>
        /// Only the codes of these objects are set by Get. Documento, Tarifa and Quarto are loaded
        /// further only when ciclos is positive, and Estado never is.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public TarifaProdutosCentral Tarifa = new TarifaProdutosCentral();
        public QuartoCentral Quarto = new QuartoCentral();
        public EstadoReservaCentral Estado=new EstadoReservaCentral();

        public int Codigo { get; set; }
        public string QuartoDescricao { get; set; }
        public string TarifaDescricao { get; set; }
        /// <summary>
        /// Preco, Qtdade, Total and Taxa are stored as read or set; nothing in this class derives
        /// Total from the others.
        /// </summary>
        public double Preco { get; set; }
        public double Qtdade { get; set; }
        public double Total { get; set; }
        public double Taxa { get; set; }
        /// <summary>
        /// A default DateTime marks a date as unset, and GetCampos then leaves it out of writes.
        /// </summary>
        public DateTime Entrada { get; set; }
        public DateTime Saida { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataInicio { get; set; }

        public ReservaQuartoCentral()
        { }

        public ReservaQuartoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);  
        }

        /// <summary>
        /// Follows the same pattern as QuartoCentral.Get: it returns this when filled, and a new
        /// empty instance when Codigo is 0, no row matches or anything throws.
        /// </summary>
        public ReservaQuartoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new ReservaQuartoCentral();
                }

                DataTable _Dados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (_Dados.Rows.Count <= 0)
                {
                    return new ReservaQuartoCentral();
                }

                this.Documento.Codigo = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.CodDocumento]);
                this.Estado.Codigo = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.CodEstado]);
                this.Tarifa.Codigo = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.CodTarifa]);
                this.Quarto.Codigo = NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][Campos.CodQuarto]);
                this.TarifaDescricao = _Dados.Rows[0][Campos.Tarifa].ToString();
                this.QuartoDescricao = _Dados.Rows[0][Campos.Quarto].ToString();
                this.Preco = NPSolucoes.Conversor.GetDouble(_Dados.Rows[0][Campos.Preco]);
                this.Qtdade = NPSolucoes.Conversor.GetDouble(_Dados.Rows[0][Campos.Qtdade]);
                this.Total = NPSolucoes.Conversor.GetDouble(_Dados.Rows[0][Campos.Total]);
                this.Taxa = NPSolucoes.Conversor.GetDouble(_Dados.Rows[0][Campos.Taxa]);

                this.Entrada = NPSolucoes.Conversor.GetDateTime(_Dados.Rows[0][Campos.Entrada]);
                this.Saida = NPSolucoes.Conversor.GetDateTime(_Dados.Rows[0][Campos.Saida]);
                this.Data = NPSolucoes.Conversor.GetDateTime(_Dados.Rows[0][Campos.Data]);
                this.DataInicio = NPSolucoes.Conversor.GetDateTime(_Dados.Rows[0][Campos.DataInicio]);
                if (ciclos <= 0)
                {
                    return this;
                }
                // The same ciclos value is passed on, so a positive depth also makes Quarto load
                // its own type, company and state. Estado is not loaded.
                this.Documento.Get(ciclos);
                this.Tarifa.Get(ciclos);
                this.Quarto.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                return new ReservaQuartoCentral();
            }
        }

        /// <summary>
        /// Codes are included above 0, text when non-empty, numbers at 0 or more so that a zero
        /// price is written, and dates when not default. Example: document 5, room 3, Preco 0,
        /// other numbers 0, only Entrada set gives CodDocumento, CodQuarto, Preco, Qtdade, Total,
        /// Taxa, Entrada.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> _Campos = new List<string>();

            try
            {
                if (this.Documento.Codigo > 0)
                    _Campos.Add(Campos.CodDocumento);
                if (this.Estado.Codigo > 0)
                    _Campos.Add(Campos.CodEstado);
                if (this.Tarifa.Codigo > 0)
                    _Campos.Add(Campos.CodTarifa);
                if (this.Quarto.Codigo > 0)
                    _Campos.Add(Campos.CodQuarto);
                if (!string.IsNullOrEmpty(this.TarifaDescricao))
                    _Campos.Add(Campos.Tarifa);
                if (!string.IsNullOrEmpty(this.QuartoDescricao))
                    _Campos.Add(Campos.Quarto);
                if (this.Preco >= 0)
                    _Campos.Add(Campos.Preco);
                if (this.Qtdade >= 0)
                    _Campos.Add(Campos.Qtdade);
                if (this.Total >= 0)
                    _Campos.Add(Campos.Total);
                if (this.Taxa >= 0)
                    _Campos.Add(Campos.Taxa);
                if (Entrada != new DateTime())
                    _Campos.Add(Campos.Entrada);
                if (Saida != new DateTime())
                    _Campos.Add(Campos.Saida);
                if (Data!= new DateTime())
                    _Campos.Add(Campos.Data);
                if (DataInicio != new DateTime())
                    _Campos.Add(Campos.DataInicio);
            }
            catch (Exception)
            {

            }

            return _Campos;
        }

        /// <summary>
        /// Must match GetCampos test for test and in order; the example there yields 5, 3, 0, 0, 0,
        /// 0 and the Entrada value.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> _Valores = new List<object>();

            try
            {
                if (this.Documento.Codigo > 0)
                    _Valores.Add(Documento.Codigo);
                if (this.Estado.Codigo > 0)
                    _Valores.Add(Estado.Codigo);
                if (this.Tarifa.Codigo > 0)
                    _Valores.Add(Tarifa.Codigo);
                if (this.Quarto.Codigo > 0)
                    _Valores.Add(Quarto.Codigo);
                if (!string.IsNullOrEmpty(this.TarifaDescricao))
                    _Valores.Add(TarifaDescricao);
                if (!string.IsNullOrEmpty(this.QuartoDescricao))
                    _Valores.Add(QuartoDescricao);
                if (this.Preco >= 0)
                    _Valores.Add(Preco);
                if (this.Qtdade >= 0)
                    _Valores.Add(Qtdade);
                if (this.Total >= 0)
                    _Valores.Add(Total);
                if (this.Taxa >= 0)
                    _Valores.Add(Taxa);
                if (Entrada != new DateTime())
                    _Valores.Add(Entrada);
                if(Saida != new DateTime())
                    _Valores.Add(Saida);
                if (Data != new DateTime())
                    _Valores.Add(Data);
                if (DataInicio != new DateTime())
                    _Valores.Add(DataInicio);
            }
            catch (Exception)
            {

            }

            return _Valores;
        }
    /// <summary>
    /// A positive Codigo sends the call to Actualizar. Otherwise it returns Insert's bool, or false
    /// if anything throws. No new code comes back, so this.Codigo stays 0 after an insert.
    /// </summary>
    public bool Inserir()
    {
        bool retorno = false;
        if (Codigo > 0)
            return Actualizar();
        try
        {

            retorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
        }
        catch (Exception)
        { return false; }

        return retorno;
    }

    /// <summary>
    /// Updates the row keyed by this.Codigo with the fields that pass the GetCampos tests; the rest
    /// keep their stored values. Returns false on any exception.
    /// </summary>
    public bool Actualizar()
        {
            bool retorno = false;

            try
            {
                retorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);

            }
            catch (Exception)
            { return false; }

            return retorno;
        }

        /// <summary>
        /// Lists every booking of the document, in any state, with the columns a caller needs to
        /// show and total its rooms.
        /// </summary>
        public static DataTable GetByDocumento(int CodDocumento)
        {
            DataTable _Dados = new DataTable();

            try
            {
                string SQLQuery = "select Codigo, Quarto, entrada, saida, Tarifa, preco, Total from ReservaQuarto where coddocumento=" + CodDocumento.ToString();
                _Dados = Motor.Conexao.Select(SQLQuery);
            }
            catch (Exception)
            { }

            return _Dados;
        }
        /// <summary>
        /// One row per distinct document, number, entity name and room among bookings in the given
        /// state whose DataInicio equals today's date as formatted by Motor. Bookings whose
        /// document or entity is missing are dropped by the inner joins.
        /// </summary>
        public static DataTable GetReservaEstado(int CodEstado)
        {
            DataTable _Dados = new DataTable();

            try
            {
                string SQLQuery = "select distinct ReservaQuarto.CodDocumento, Documentos.NumDocumento, Entidades.Nome, Quarto from ReservaQuarto";
                SQLQuery += " join Documentos on Documentos.Codigo=ReservaQuarto.CodDocumento join Entidades on Entidades.Codigo=Documentos.CodEntidade ";
                SQLQuery += "where ReservaQuarto.CodEstado=" + CodEstado.ToString();
                SQLQuery += " and DataInicio='"+Motor.GetDataMysql(Motor.getDataActual())+"'";

                _Dados = Motor.Conexao.Select(SQLQuery);
            }
            catch (Exception)
            { }

            return _Dados;
        }

        /// <summary>
        /// Bookings in the given state whose stay overlaps the range.
        /// Placeholder 1 receives only the date of inicio, while 2 receives fim with its
        /// time. For example, inicio 10th 15:00 starts at the 10th, and fim 12th 11:00 stops at
        /// 11:00 on the 12th.
        /// </summary>
        public static DataTable GetReservas(DateTime inicio, DateTime fim, int CodEstado)
        {
            DataTable _Dados = new DataTable();

            try
            {
                string SQLQuery = @"Select reservaquarto.Codigo, EstadoReserva.Descricao as Estado,
                                Documentos.Nome ,Quarto, entrada, saida, Tarifa, reservaquarto.Total from reservaquarto
                                join Documentos on Documentos.Codigo = reservaquarto.CodDocumento
                                join EstadoReserva on EstadoReserva.Codigo = reservaquarto.Codestado
                                where estadoreserva.Codigo = {0}  and (reservaquarto.Entrada <= '{2}'
                                and reservaquarto.Saida >= '{1}')";
                // Placeholder 0 is the state code. A booking overlaps when it enters no later than
                // fim and leaves no earlier than inicio; both tests are inclusive, so a booking
                // entering exactly at fim is still listed.
                SQLQuery = string.Format(SQLQuery, CodEstado, Motor.GetDataMysql(inicio), Motor.GetDataTimeMysql(fim));
                _Dados = Motor.Conexao.Select(SQLQuery);
            }
            catch (Exception)
            { }

            return _Dados;
        }
        /// <summary>
        /// Looks at the newest non-cancelled booking of the room whose saida falls on or after the
        /// check-in date. The cancelled code is looked up by its description on each call.
        /// </summary>
        public static bool QuartoReservado(int codQuarto, DateTime checkin)
        {
            bool Reservado = false;

            try
            {
                string SQLQuery = "select * from reservaquarto where codestado<>" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, NPSolucoes.Constante.Reserva.Cancelada).ToString();
                SQLQuery +=" and saida>= '" + Motor.GetDataMysql(checkin.ToString()) + "' and codquarto=" + codQuarto.ToString();
                SQLQuery += " order by codigo desc limit 1";

                // SQL Server takes TOP(1) in place of LIMIT 1; the filter and order are unchanged.
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    SQLQuery = "select top(1) * from reservaquarto where codestado<>" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, NPSolucoes.Constante.Reserva.Cancelada).ToString();
                    SQLQuery += " and saida>= '" + Motor.GetDataMysql(checkin.ToString()) + "' and codquarto=" + codQuarto.ToString();
                    SQLQuery += " order by codigo desc";
                }

                DataTable _Dados = Motor.Conexao.Select(SQLQuery);

                // The first column of the row is taken as the booking code and reloaded with
                // Get(0). The SQL compares dates only, but this compares full times, so with
                // check-in on the 10th at 14:00 a booking leaving the 10th at 12:00 passes the
                // query yet leaves the room free. A failed Get returns a default Saida, which
                // gives false.
                if ((_Dados.Rows.Count > 0) && (new ReservaQuartoCentral(NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][0])).Get(0).Saida > checkin))
                {
                    Reservado = true;
                }
            }
            catch (Exception)
            { }

            return Reservado;
        }

        /// <summary>
        /// Looks at the newest confirmed booking of the room whose Data falls on the check-out
        /// date. The room counts as reserved when that booking enters at or after the check-out
        /// time: with check-out on the 12th at 11:00, an Entrada of 14:00 that day gives true and
        /// one of 10:00 gives false.
        /// </summary>
        public static bool QuartoReservadoCheckin(int codQuarto, DateTime checkout)
        {
            bool Reservado = false;

            try
            {
                string SQLQuery = "select * from reservaquarto where codestado=" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, NPSolucoes.Constante.Reserva.Confirmada).ToString();
                SQLQuery += " and Data= '" + Motor.GetDataMysql(checkout.ToString()) + "' and codquarto=" + codQuarto.ToString();
                SQLQuery += " order by codigo desc limit 1";

                // SQL Server variant using TOP(1), with the same filter and order as above.
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.SQlServer)
                {
                    SQLQuery = "select top(1) * from reservaquarto where codestado=" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, NPSolucoes.Constante.Reserva.Confirmada).ToString();
                    SQLQuery += " and Data= '" + Motor.GetDataMysql(checkout.ToString()) + "' and codquarto=" + codQuarto.ToString();
                    SQLQuery += " order by codigo desc";
                }

                DataTable _Dados = Motor.Conexao.Select(SQLQuery);

                if ((_Dados.Rows.Count > 0) && (new ReservaQuartoCentral(NPSolucoes.Conversor.GetNumero(_Dados.Rows[0][0])).Get(0).Entrada >= checkout))
                {
                    Reservado = true;
                }
            }
            catch (Exception)
            { }

            return Reservado;
        }
    }
}
