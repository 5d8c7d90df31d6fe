/*
 * Reads and writes rows of the entry-lot table, each linking a stock entry to an expiry date and a
 * day count, and runs two joined queries that list stock entries whose lots have expired or will
 * soon expire. Get and GetByEntrada fill the current instance from the first matching row. When
 * there is no row or an exception occurs, they return a fresh empty object instead, so callers
 * must use the return value. Inserir builds its column list and value list from the same field
 * checks and passes them to the connection. If a Codigo is already set, Inserir calls Actualizar
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class StockEntradaLoteCentral
    {
        public static string Tabela = Constante.Tabela.EntradaLote;
        /// <summary>
        /// Column names used both to read DataRow values and to build the insert and update column
        /// lists; Dias maps to the lot-day column that BuscarProdutosExpiradosNotificar uses as the
        /// warning window.
        /// </summary>
        public class Campos
        {
            public static string
                Codigo = Constante.Campo.Codigo,
                Descricao = Constante.Campo.Descricao,
                CodEntrada = Constante.Campo.CodEntrada,
                Dias= Constante.Campo.DiaLote,
                Expiracao = Constante.Campo.DataVencimento;
        }
        //LOCAIS
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Dias { get; set; }
        public DateTime DataExpiracao { get; set; }
        /// <summary>
        /// The loaders set only Entrada.Codigo; the rest of the entry is loaded by Get when ciclo
        /// is above zero.
        /// </summary>
        public StockEntradaCentral Entrada = new StockEntradaCentral();


        #region IMETODOS

        public StockEntradaLoteCentral() { }
        /// <summary>
        /// Accepts any object and converts it with Conversor.GetNumero, so a value read straight
        /// from a DataRow can be passed in.
        /// </summary>
        public StockEntradaLoteCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// ciclo sets the load depth: at zero or below only this row is read, and above zero the
        /// linked entry is also loaded through Entrada.Get with the same ciclo. A Codigo of zero,
        /// no matching row or any exception all yield a new empty object rather than this.
        /// </summary>
        public StockEntradaLoteCentral Get(int ciclo)
        {
            try
            {
                if (Codigo == 0) return new StockEntradaLoteCentral();
                // The key is appended as text to the criterion, and only the first returned row is
                // used.
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count <= 0) return new StockEntradaLoteCentral();
                Descricao = dt.Rows[0][Campos.Descricao].ToString();
                Entrada.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEntrada].ToString());
                Dias = Conversor.GetNumero(dt.Rows[0][Campos.Dias]);
                DataExpiracao = Conversor.GetDateTime(dt.Rows[0][Campos.Expiracao]);
                if (ciclo <= 0) return this;
                Entrada.Get(ciclo);
                return this;
            }
            catch (Exception)
            {
                return new StockEntradaLoteCentral();
            }
        }
        /// <summary>
        /// Takes the first lot row of the entry, Codigo included, so a later Inserir updates it.
        /// </summary>
        public StockEntradaLoteCentral GetByEntrada(int CodEntrada)
        {
            try
            {
                // Unlike Get, this takes no ciclo, so the linked entry is never loaded beyond its
                // code; a CodEntrada of zero still runs the query.
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.CodEntrada + " =" + CodEntrada.ToString());
                if (dt.Rows.Count <= 0) return new StockEntradaLoteCentral();
                Codigo = Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                Descricao = dt.Rows[0][Campos.Descricao].ToString();
                Entrada.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEntrada].ToString());
                Dias = Conversor.GetNumero(dt.Rows[0][Campos.Dias]);
                DataExpiracao = Conversor.GetDateTime(dt.Rows[0][Campos.Expiracao]);
                return this;
            }
            catch (Exception)
            {
                return new StockEntradaLoteCentral();
            }
        }
        /// <summary>
        /// Columns are added only for fields that hold a value: a non-empty Descricao, a positive
        /// entry code, a positive Dias and a non-default date. GetValores applies the same tests in
        /// the same order, so the two lists line up index by index; changing one without the other
        /// pairs values with the wrong columns.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) campos.Add(Campos.Descricao);
                if (Entrada.Codigo > 0) campos.Add(Campos.CodEntrada);
                if (Dias > 0) campos.Add(Campos.Dias);
                if (DataExpiracao != default(DateTime)) campos.Add(Campos.Expiracao);
            }
            catch (Exception) { }
            return campos;
        }
        /// <summary>
        /// Mirrors GetCampos; for example Descricao "A", Dias 0 and entry 7 give columns
        /// [Descricao, CodEntrada] and values ["A", 7].
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) valores.Add(Descricao);
                if (Entrada.Codigo > 0) valores.Add(Entrada.Codigo);
                if (Dias > 0) valores.Add(Dias);
                if (DataExpiracao != default(DateTime)) valores.Add(DataExpiracao);
            }
            catch (Exception) { }
            return valores;
        }
        /// <summary>
        /// A positive Codigo goes to Actualizar, so an object loaded by Get or GetByEntrada is
        /// updated rather than inserted again; any exception returns false.
        /// </summary>
        public bool Inserir()
        {
            bool valor = false;
            if (Codigo > 0) return Actualizar();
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
        /// <summary>
        /// Updates the row identified by Codigo using only the filled fields, so fields left unset
        /// keep their stored values.
        /// </summary>
        public bool Actualizar()
        {
            bool valor = false;
            try
            {
                valor = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return valor;
        }
        /// <summary>
        /// Lists entries with stock above zero whose lot expiry date is on or before today, and
        /// returns an empty table on failure. An entry with several matching lots appears once per
        /// lot because of the join.
        /// </summary>
        public static DataTable BuscarProdutosExpirados() {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select StockEntrada.Codigo, StockEntrada.Descricao, StockEntrada.Actual as Qtdade, StockEntrada.Abreviatura, EntradaLote.DataVencimento from EntradaLote";
                // Motor.GetDataMysql turns today's short date into a quoted literal, which is then
                // compared with DataVencimento.
                sql += " join StockEntrada on StockEntrada.Codigo=EntradaLote.CodEntrada where EntradaLote.DataVencimento<='" + Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()) + "' and StockEntrada.Actual>0";
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }
        /// <summary>
        /// Lists entries with stock whose lot is inside its warning window, meaning today falls
        /// between DataVencimento minus DiaLote days and DataVencimento, both ends included. For
        /// example, an expiry on the 20th with DiaLote 5 matches from the 15th through the 20th.
        /// </summary>
        public static DataTable BuscarProdutosExpiradosNotificar()
        {
            DataTable dt = new DataTable();
            try
            {
                string sql =""; 
                // The date arithmetic depends on the database engine: MySQL uses DATE_ADD with a
                // negative INTERVAL and other engines use DATEADD(day, ...), and both subtract
                // DiaLote days from the expiry date.
                if (NPSolucoesSGBD.Definicoes.SGBD == SGBD.MySQL) 
                {
                    sql= "select StockEntrada.Codigo, StockEntrada.Descricao, StockEntrada.Actual as Qtdade, StockEntrada.Abreviatura, EntradaLote.DataVencimento from EntradaLote ";
                    sql += " join StockEntrada on StockEntrada.Codigo=EntradaLote.CodEntrada where '" + Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()) + "' between DATE_ADD(entradalote.DataVencimento, INTERVAL entradalote.DiaLote*(-1) DAY) and entradalote.DataVencimento and StockEntrada.Actual>0 ";
                }
                else
                {
                    sql = "select StockEntrada.Codigo, StockEntrada.Descricao, StockEntrada.Actual as Qtdade, StockEntrada.Abreviatura, EntradaLote.DataVencimento from EntradaLote ";
                    sql += " join StockEntrada on StockEntrada.Codigo=EntradaLote.CodEntrada where '" + Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()) + "' between DATEADD(day, entradalote.DiaLote*(-1), entradalote.DataVencimento) and entradalote.DataVencimento and StockEntrada.Actual>0 ";
                }
                
                // Any exception leaves the empty table created above as the result.
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        #endregion IMETODOS
    }
}
