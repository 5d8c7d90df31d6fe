/*
 * Maps one row of the AtendimentoArea table, which ties a document to a tariff and an area and
 * stores price, quantity, percentage rates and entry and exit times. Get reads a row by Codigo
 * and, when ciclos is positive, also loads the linked document, tariff and area. Inserir inserts a
 * row or, for a positive Codigo, hands off to Actualizar; both writes use the paired GetCampos and
 * GetValores lists. Two static queries work per document: one returns a grouped summary with
 * discount, tax and withholding totals, and the other returns a single value from the first
 * matching row.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Evento
{
    public class AtendimentoAreaCentral
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Descriptions of the tariff and area stored in this row's own columns, kept apart from
        /// the Tarifa and Area objects below.
        /// </summary>
        public string AreaDescricao { get; set; }
        public string TarifaDescricao { get; set; }
        public double Preco { get; set; }
        public double Qtdade { get; set; }
        public double Total { get; set; }
        public double Taxa { get; set; }
        public double Desconto { get; set; }
        public double Retencao { get; set; }
        public DateTime Entrada { get; set; }
        public DateTime Saida { get; set; }
        public double TaxaSelo { get; set; }
        public int Reserva { get; set; }
        /// <summary>
        /// Linked objects. Only their Codigo values are stored here, as CodDocumento, CodTarifa and
        /// CodArea, and Get loads them in full only when ciclos is positive.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public TarifaEventoCentral Tarifa = new TarifaEventoCentral();
        public AreaCentral Area = new AreaCentral();
        public AtendimentoAreaCentral() { }
        public AtendimentoAreaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        public static string Tabela = NPSolucoes.Constante.Tabela.AtendimentoArea;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string CodTarifa = NPSolucoes.Constante.Campo.CodTarifa;
            public static string CodArea = NPSolucoes.Constante.Campo.CodArea;
            public static string Tarifa = NPSolucoes.Constante.Campo.Tarifa;
            public static string Area = NPSolucoes.Constante.Campo.Area;
            public static string Preco = NPSolucoes.Constante.Campo.Preco;
            public static string Qtdade = NPSolucoes.Constante.Campo.Qtdade;
            public static string Total = NPSolucoes.Constante.Campo.Total;
            public static string Taxa = NPSolucoes.Constante.Campo.Taxa;
            public static string Desconto = NPSolucoes.Constante.Campo.Desconto;
            public static string Retencao = NPSolucoes.Constante.Campo.Retencao;
            public static string Entrada = NPSolucoes.Constante.Campo.Entrada;
            public static string Saida = NPSolucoes.Constante.Campo.Saida;
            public static string TaxaSelo = NPSolucoes.Constante.Campo.TaxaSelo;
            public static string Reserva = NPSolucoes.Constante.Campo.Reserva;
        }
        /// <summary>
        /// ciclos controls how deep the load goes. A value of 0 or less fills only this row's
        /// columns and the linked codes, while a positive value also calls Get on the document and
        /// tariff, passing the same ciclos, and on the area. The filled instance is returned, but a
        /// new empty one comes back for Codigo 0, no match, or any exception, so callers must use
        /// the return value.
        /// </summary>
        public AtendimentoAreaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new AtendimentoAreaCentral();
                }
                // Codigo is an int, so a key of 12 yields the code column name followed by " =12".
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo);
                if (dt.Rows.Count > 0)
                {
                    Documento.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodDocumento]);
                    Tarifa.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodTarifa]);
                    Area.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodArea]);
                    TarifaDescricao = dt.Rows[0][Campos.Tarifa].ToString();
                    AreaDescricao = dt.Rows[0][Campos.Area].ToString();
                    Preco = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Preco]);
                    Qtdade = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Qtdade]);
                    Total = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Total]);
                    Taxa = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Taxa]);
                    Desconto = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Desconto]);
                    Retencao = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Retencao]);
                    Entrada = NPSolucoes.Conversor.GetDateTime(dt.Rows[0][Campos.Entrada]);
                    Saida = NPSolucoes.Conversor.GetDateTime(dt.Rows[0][Campos.Saida]);
                    TaxaSelo = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.TaxaSelo]);
                    Reserva = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Reserva]);
                    // The linked lookups run only after every column has been read, so their keys
                    // are already set; their return values are ignored.
                    if (ciclos > 0)
                    {
                        Documento.Get(ciclos);
                        Tarifa.Get(ciclos);
                        Area.Get();
                    }
                    return this;
                }
                else
                {
                    return new AtendimentoAreaCentral();
                }
            }
            catch (Exception)
            {
                return new AtendimentoAreaCentral();
            }
        }
        /// <summary>
        /// Linked codes are written only when positive, descriptions only when non-empty, amounts
        /// when not negative, dates when not default, and Reserva only when positive. Because
        /// amounts default to 0, a new object writes 0 for each of them unless a caller sets a
        /// negative value to skip the column. The order must match GetValores item for item.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();
            try
            {
                if (Documento.Codigo > 0) { Lista.Add(Campos.CodDocumento); }
                if (Tarifa.Codigo > 0) { Lista.Add(Campos.CodTarifa); }
                if (Area.Codigo > 0) { Lista.Add(Campos.CodArea); }
                if (!string.IsNullOrEmpty(TarifaDescricao)) { Lista.Add(Campos.Tarifa); }
                if (!string.IsNullOrEmpty(AreaDescricao)) { Lista.Add(Campos.Area); }
                if (Preco >= 0) { Lista.Add(Campos.Preco); }
                if (Qtdade >= 0) { Lista.Add(Campos.Qtdade); }
                if (Total >= 0) { Lista.Add(Campos.Total); }
                if (Taxa >= 0) { Lista.Add(Campos.Taxa); }
                if (Desconto >= 0) { Lista.Add(Campos.Desconto); }
                if (Retencao >= 0) { Lista.Add(Campos.Retencao); }
                // An unset DateTime equals DateTime.MinValue, which keeps the column out of the
                // write.
                if (Entrada != default(DateTime)) { Lista.Add(Campos.Entrada); }
                if (Saida != default(DateTime)) { Lista.Add(Campos.Saida); }
                if (TaxaSelo >= 0) { Lista.Add(Campos.TaxaSelo); }
                // Unlike the amounts, a Reserva of 0 is left out just as a negative one is.
                if (Reserva > 0) { Lista.Add(Campos.Reserva); }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        /// <summary>
        /// Mirrors GetCampos in order and conditions; each check here must match its counterpart
        /// there, or values will line up against the wrong columns.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Lista = new List<object>();
            try
            {
                if (Documento.Codigo > 0) { Lista.Add(Documento.Codigo); }
                if (Tarifa.Codigo > 0) { Lista.Add(Tarifa.Codigo); }
                if (Area.Codigo > 0) { Lista.Add(Area.Codigo); }
                if (!string.IsNullOrEmpty(TarifaDescricao)) { Lista.Add(TarifaDescricao); }
                if (!string.IsNullOrEmpty(AreaDescricao)) { Lista.Add(AreaDescricao); }
                if (Preco >= 0) { Lista.Add(Preco); }
                if (Qtdade >= 0) { Lista.Add(Qtdade); }
                if (Total >= 0) { Lista.Add(Total); }
                if (Taxa >= 0) { Lista.Add(Taxa); }
                if (Desconto >= 0) { Lista.Add(Desconto); }
                if (Retencao >= 0) { Lista.Add(Retencao); }
                if (Entrada != default(DateTime)) { Lista.Add(Entrada); }
                if (Saida != default(DateTime)) { Lista.Add(Saida); }
                if (TaxaSelo >= 0) { Lista.Add(TaxaSelo); }
                if (Reserva > 0) { Lista.Add(Reserva); }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        /// <summary>
        /// Unlike AreaCentral.Inserir, no defaults are applied: a new row is written with exactly
        /// the fields already on the object. A positive Codigo sends the call to Actualizar
        /// instead.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        /// <summary>
        /// Updates the row keyed by Codigo with the selected columns only; any exception becomes
        /// false.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        /// <summary>
        /// Returns one line for each distinct combination of area, tariff, quantity, price, tax,
        /// discount, total, entry and exit for the document, with area shown as Quarto. Discount,
        /// tax and withholding are percentages of price. For example, preco 100, desconto 10, taxa
        /// 14 and Retencao 5 give descontoTotal 10, ImpostoTotal (100 - 10) * 14 / 100 = 12.6 and
        /// Retencao (100 - 10) * 5 / 100 = 4.5. Identical rows within one group add their amounts,
        /// and an exception yields an empty table.
        /// </summary>
        public static DataTable GetByDocumentoEvento(int CodDocumento)
        {
            DataTable result = new DataTable();
            try
            {
                var Sql = "select area as Quarto,entrada, saida, Tarifa, preco, Total, sum(preco*desconto/100) as descontoTotal, sum((preco - (preco * desconto / 100)) * 1 * Taxa / 100) as ImpostoTotal, taxa," +
                                " sum((preco - (preco * 1 * desconto / 100)) * 1 * Retencao / 100) as Retencao from AtendimentoArea where coddocumento=" + CodDocumento.ToString() + " group by area,tarifa, qtdade, preco, taxa,desconto, Total,entrada, saida";

                result = Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {
            }
            return result;
        }
        /// <summary>
        /// Returns the first column of the first row for the document, or the integer 0 when there
        /// is no row or the query throws. The result is typed as object, so callers must convert
        /// it.
        /// </summary>
        public static object GetByDocumento(int CodDocumento)
        {
            object result = 0;
            DataTable Dt_atendimento = new DataTable();
            try
            {
                var sql = "select * from AtendimentoArea where coddocumento=" + CodDocumento;
                Dt_atendimento = Motor.Conexao.Select(sql);
                if (Dt_atendimento.Rows.Count > 0)
                {
                    result = Dt_atendimento.Rows[0][0];
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
