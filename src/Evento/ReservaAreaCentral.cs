/*
 * Maps rows of the ReservaArea table (an area booking with tariff, price, quantity, discount,
 * total, tax and entry and exit times) to an object and back, and answers whether an area is
 * already booked for given dates. Get fills the scalar fields and the codes of the linked
 * Documento, Estado, Tarifa and Area objects, and loads those objects as well when ciclos is
 * positive. Inserir and Atualizar write only fields that differ from their defaults, using the
 * parallel lists from GetCampos and GetValores. The availability checks switch between LIMIT 1 and
 * SQL Server's TOP(1), exclude cancelled bookings by looking up that status code by description,
 * and reload the matching row through Get before deciding.
 */
using NPSolucoes;
using NPSolucoesSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SyneVo.Evento
{
    public class ReservaAreaCentral
    {
        public int Codigo { get; set; }
        public string AreaDescricao { get; set; }
        public string TarifaDescricao { get; set; }
        public double Preco { get; set; }
        public double Qtdade { get; set; }
        public double Desconto { get; set; }
        public double Total { get; set; }
        public double Taxa { get; set; }
        public DateTime Entrada { get; set; }
        public DateTime Saida { get; set; }
        public DateTime Data { get; set; }

        /// <summary>
        /// Linked objects are created empty so Get can set their Codigo directly. A Codigo of 0
        /// means no link, and GetCampos then leaves that column out.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public TarifaEventoCentral Tarifa = new TarifaEventoCentral();
        public AreaCentral Area = new AreaCentral();
        public EstadoReservaCentral Estado = new EstadoReservaCentral();


        public static String Tabela = Constante.Tabela.ReservaArea;

        public class Campos
        {
            public Campos() { }
            public static String Codigo = Constante.Campo.Codigo;
            public static String CodDocumento = Constante.Campo.CodDocumento;
            public static String CodEstado = Constante.Campo.CodEstado;
            public static String CodTarifa = Constante.Campo.CodTarifa;
            public static String CodArea = Constante.Campo.CodArea;

            public static String Tarifa = Constante.Campo.Tarifa;
            public static String Area = Constante.Campo.Area;
            public static String Preco = Constante.Campo.Preco;
            public static String Qtdade = Constante.Campo.Qtdade;
            public static String Desconto = Constante.Campo.Desconto;
            public static String Total = Constante.Campo.Total;
            public static String Taxa = Constante.Campo.Taxa;
            public static String Entrada = Constante.Campo.Entrada;
            public static String Saida = Constante.Campo.Saida;
            public static String Data = Constante.Campo.Data;
        }

        public ReservaAreaCentral() { }
        public ReservaAreaCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }

        /// <summary>
        /// Loads the row for Codigo. A ciclos of 0 or less stops after this row's own columns and
        /// link codes. A positive value also calls Documento.Get and Tarifa.Get with the same
        /// ciclos, plus Area.Get; Estado only ever receives its code. Codigo 0, no row or any
        /// exception returns a new empty instance whose Codigo is 0.
        /// </summary>
        public ReservaAreaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) return new ReservaAreaCentral();
                DataTable quartosReserva = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (quartosReserva.Rows.Count <= 0) return new ReservaAreaCentral();

                Documento.Codigo = Conversor.GetNumero(quartosReserva.Rows[0][Campos.CodDocumento]);
                Estado.Codigo = Conversor.GetNumero(quartosReserva.Rows[0][Campos.CodEstado]);
                Tarifa.Codigo = Conversor.GetNumero(quartosReserva.Rows[0][Campos.CodTarifa]);
                Area.Codigo = Conversor.GetNumero(quartosReserva.Rows[0][Campos.CodArea]);

                // The descriptions use ToString on the cell, so a database NULL arrives as an
                // empty string and is then skipped by GetCampos.
                TarifaDescricao = quartosReserva.Rows[0][Campos.Tarifa].ToString();
                AreaDescricao = quartosReserva.Rows[0][Campos.Area].ToString();
                Preco = Conversor.GetDouble(quartosReserva.Rows[0][Campos.Preco]);
                Qtdade = Conversor.GetDouble(quartosReserva.Rows[0][Campos.Qtdade]);
                Desconto = Conversor.GetDouble(quartosReserva.Rows[0][Campos.Desconto]);
                Total = Conversor.GetDouble(quartosReserva.Rows[0][Campos.Total]);
                Taxa = Conversor.GetDouble(quartosReserva.Rows[0][Campos.Taxa]);
                Entrada = Conversor.GetDateTime(quartosReserva.Rows[0][Campos.Entrada]);
                Saida = Conversor.GetDateTime(quartosReserva.Rows[0][Campos.Saida]);
                Data = Conversor.GetDateTime(quartosReserva.Rows[0][Campos.Data]);
                if (ciclos <= 0) return this;
                Documento.Get(ciclos);
                Tarifa.Get(ciclos);
                Area.Get();
                return this;
            }
            catch (Exception ex)
            {
                return new ReservaAreaCentral();
            }
        }

        /// <summary>
        /// Builds the column list for insert and update. Link codes go in only when positive, texts
        /// only when non-empty, numbers when 0 or more, and dates when not DateTime.MinValue. A
        /// default instance therefore still writes zeros for Preco, Qtdade, Desconto, Total and
        /// Taxa. GetValores must apply the same tests in the same order.
        /// </summary>
        List<String> GetCampos()
        {
            List<String> campos = new List<String>();
            try
            {
                if (Documento.Codigo > 0) campos.Add(Campos.CodDocumento);
                if (Estado.Codigo > 0) campos.Add(Campos.CodEstado);
                if (Tarifa.Codigo > 0) campos.Add(Campos.CodTarifa);
                if (Area.Codigo > 0) campos.Add(Campos.CodArea);

                if (!String.IsNullOrEmpty(TarifaDescricao)) campos.Add(Campos.Tarifa);
                if (!String.IsNullOrEmpty(AreaDescricao)) campos.Add(Campos.Area);
                if (Preco >= 0) campos.Add(Campos.Preco);
                if (Qtdade >= 0) campos.Add(Campos.Qtdade);
                if (Desconto >= 0) campos.Add(Campos.Desconto);
                if (Total >= 0) campos.Add(Campos.Total);
                if (Taxa >= 0) campos.Add(Campos.Taxa);
                if (Entrada != DateTime.MinValue) campos.Add(Campos.Entrada);
                if (Saida != DateTime.MinValue) campos.Add(Campos.Saida);
                if (Data != DateTime.MinValue) campos.Add(Campos.Data);

            }
            catch (Exception ex) { }
            return campos;
        }

        /// <summary>
        /// Parallel to GetCampos, so index i in both lists refers to the same column. Example: with
        /// only Area.Codigo 5 and Preco 100 set, the columns are CodArea, Preco, Qtdade, Desconto,
        /// Total, Taxa and the values are 5, 100, 0, 0, 0, 0.
        /// </summary>
        List<Object> GetValores()
        {
            List<Object> valores = new List<Object>();
            try
            {
                if (Documento.Codigo > 0) valores.Add(Documento.Codigo);
                if (Estado.Codigo > 0) valores.Add(Estado.Codigo);
                if (Tarifa.Codigo > 0) valores.Add(Tarifa.Codigo);
                if (Area.Codigo > 0) valores.Add(Area.Codigo);

                if (!String.IsNullOrEmpty(TarifaDescricao)) valores.Add(TarifaDescricao);
                if (!String.IsNullOrEmpty(AreaDescricao)) valores.Add(AreaDescricao);
                if (Preco >= 0) valores.Add(Preco);
                if (Qtdade >= 0) valores.Add(Qtdade);
                if (Desconto >= 0) valores.Add(Desconto);
                if (Total >= 0) valores.Add(Total);
                if (Taxa >= 0) valores.Add(Taxa);
                if (Entrada != DateTime.MinValue) valores.Add(Entrada);
                if (Saida != DateTime.MinValue) valores.Add(Saida);
                if (Data != DateTime.MinValue) valores.Add(Data);
            }
            catch (Exception ex) { }
            return valores;
        }

        /// <summary>
        /// A positive Codigo delegates to Atualizar. Otherwise the new key is returned, or 0 on an
        /// exception; Codigo itself keeps its previous value.
        /// </summary>
        public int Inserir()
        {
            int _codigo = 0;
            if (Codigo > 0) return Atualizar();
            try
            {
                _codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception ex) { return 0; }
            return _codigo;
        }

        /// <summary>
        /// Booking lines of one document, joined to the document name and the linked entity's
        /// phone. Grouping on every listed column plus Area merges identical lines into a single
        /// row. Returns an empty table on error.
        /// </summary>
        public static DataTable GetByDocumento(int CodDocumento)
        {
            DataTable dados = new DataTable();
            try
            {
                String sql = string.Format(@"select Documentos.Nome, Entidades.Telefone, Desconto, entrada, saida, Tarifa, preco, ReservaArea.Total 
									from ReservaArea
									join Documentos on Documentos.Codigo = ReservaArea.CodDocumento
									join entidades on Entidades.Codigo = Documentos.CodEntidade
									 where coddocumento={0}
                                group by Area,tarifa, qtdade, preco, ReservaArea.Total, Desconto, entrada, saida, Documentos.Nome, Entidades.Telefone", CodDocumento);
                dados = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception ex) { }
            return dados;
        }
        /// <summary>
        /// Takes the non-cancelled booking of the area with the highest codigo whose saida is on or
        /// after checkin. It reports true only when that booking's Saida is strictly later than
        /// checkin, so a booking ending exactly at checkin leaves the area free. Example: saida
        /// 12:00 and checkin 12:00 find the row, but 12:00 &gt; 12:00 is false, so the result is
        /// false.
        /// </summary>
        public static bool AreaReservado(int codArea, DateTime checkin)
        {
            bool result = false;
            try
            {
                String sql = "select * from ReservaArea where codestado<>" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Cancelada) + " and saida>= '" + Motor.GetDataMysql(checkin.ToString()) + "' and CodArea=" + codArea + " order by codigo desc limit 1";
                if (Definicoes.SGBD == Constante.SGBD.SQlServer)
                    sql = "select top(1) * from ReservaArea where codestado<>" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Cancelada) + " and saida>= '" + Motor.GetDataMysql(checkin.ToString()) + "' and CodArea=" + codArea + " order by codigo desc";
                DataTable dadosReservaQuarto = (DataTable)Motor.Conexao.Select(sql);
                if (dadosReservaQuarto.Rows.Count > 0)
                {
                    // Reloads the row through Get(0) to get typed dates without loading the linked
                    // objects.
                    ReservaAreaCentral areaReservado = new ReservaAreaCentral(Conversor.GetNumero(dadosReservaQuarto.Rows[0][0])).Get(0);
                    if (areaReservado.Saida > checkin) result = true;
                }
            }
            catch (Exception ex) { }
            return result;
        }
        /// <summary>
        /// Takes the newest non-cancelled booking whose Data equals the given checkout and whose
        /// CodArea equals codQuarto. It reports true when that booking's Entrada is at or after
        /// checkout. Errors leave the result false.
        /// </summary>
        public static bool AreaReservadaCheckin(int codQuarto, DateTime checkout)
        {
            bool result = false;
            try
            {
                String sql = "select * from ReservaArea where codestado<>" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Cancelada) + " and Data= '" + Motor.GetDataMysql(checkout.ToString()) + "' and CodArea=" + codQuarto + " order by codigo desc limit 1";
                if (Definicoes.SGBD == Constante.SGBD.SQlServer)
                    sql = "select top(1) * from ReservaArea where codestado<>" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Cancelada) + " and Data= '" + Motor.GetDataMysql(checkout.ToString()) + "' and CodArea=" + codQuarto + " order by codigo desc";
                DataTable dadosReservaQuarto = (DataTable)Motor.Conexao.Select(sql);
                if (dadosReservaQuarto.Rows.Count > 0)
                {
                    ReservaAreaCentral quartoReserva = new ReservaAreaCentral(Conversor.GetNumero(dadosReservaQuarto.Rows[0][0])).Get(0);
                    if (quartoReserva.Entrada >= checkout) result = true;
                }
            }
            catch (Exception ex) { }
            return result;
        }
        /// <summary>
        /// True when a reservation of the area that is neither checked out nor cancelled overlaps
        /// checkin..checkout, bounds included.
        /// </summary>
        public static bool AreaReservada(Object CodArea, DateTime checkin, DateTime checkout)
        {
            bool result = false;
            try
            {
                // Overlap test: a booking counts when its entrada is on or before checkout and its
                // Saida is on or after checkin. Note that placeholder {3} holds checkout and {2}
                // holds checkin. Example: checkin 10:00, checkout 14:00 and a booking from 13:00
                // to 18:00 give 13:00 <= 14:00 and 18:00 >= 10:00, so it counts. The Checkout and
                // Cancelada codes are looked up by description on every call.
                string query = string.Format(@"select * from ReservaArea 
                            where codestado<>{0} and 
                            codestado<>{1}
                            and entrada <= '{3}' and Saida >= '{2}'
                            and CodArea={4} order by codigo desc limit 1",
                    Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Checkout),
                    Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Cancelada),
                    Motor.GetDataTimeMysql(checkin.ToString()),
                    Motor.GetDataTimeMysql(checkout.ToString()),
                    CodArea);
                // SQL Server variant: the same filter with TOP(1) in place of LIMIT 1.
                if (Definicoes.SGBD == Constante.SGBD.SQlServer)
                {
                    query = string.Format(@"select top(1) * from ReservaArea 
                            where codestado<>{0} and 
                            codestado<>{1}
                            and entrada <= '{3}' and Saida >= '{2}'
							and CodArea={4} order by codigo desc",
                    Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Checkout),
                    Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Cancelada),
                    Motor.GetDataTimeMysql(checkin.ToString()),
                    Motor.GetDataTimeMysql(checkout.ToString()),
                    CodArea);
                }
                DataTable dadosReservaQuarto = (DataTable)Motor.Conexao.Select(query);
                // Any matching row means the area is taken; the booking's dates are not re-checked
                // here.
                if (dadosReservaQuarto.Rows.Count > 0)
                {
                    ReservaAreaCentral quartoReserva = new ReservaAreaCentral(Conversor.GetNumero(dadosReservaQuarto.Rows[0][0])).Get(2);
                    result = true;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            // After an exception, which is shown to the user in a message box, false is returned.
            return result;
        }

        /// <summary>
        /// Returns Codigo only when Update reports success, and 0 otherwise or on an exception.
        /// </summary>
        public int Atualizar()
        {
            int codigo = 0;
            try
            {
                if (Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo))
                    codigo = this.Codigo;
            }
            catch (Exception ex) { return 0; }
            return codigo;
        }

        /// <summary>
        /// Performs the same check as AreaReservadaCheckin under internal access: the newest
        /// non-cancelled booking of the area whose Data equals checkout, true when its Entrada is
        /// at or after checkout.
        /// </summary>
        internal static bool AreaReservadoCheckin(int codarea, DateTime checkout)
        {
            bool result = false;
            try
            {
                String sql = "select * from ReservaArea where codestado<>" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Cancelada) + " and Data= '" + Motor.GetDataMysql(checkout.ToString()) + "' and codarea=" + codarea + " order by codigo desc limit 1";
                if (Definicoes.SGBD == Constante.SGBD.SQlServer)
                    sql = "select top(1) * from ReservaArea where codestado<>" + Motor.BuscarCodigoPelaDescricao(EstadoReservaCentral.Tabela, Constante.Reserva.Cancelada) + " and Data= '" + Motor.GetDataMysql(checkout.ToString()) + "' and codarea=" + codarea + " order by codigo desc";
                DataTable dadosReservaQuarto = (DataTable)Motor.Conexao.Select(sql);
                if (dadosReservaQuarto.Rows.Count > 0)
                {
                    ReservaAreaCentral quartoReserva = new ReservaAreaCentral(Conversor.GetNumero(dadosReservaQuarto.Rows[0][0])).Get(0);
                    if (quartoReserva.Entrada >= checkout) result = true;
                }
            }
            catch (Exception ex) { }
            return result;
        }
    }
}
