/*
 * Keeps one holiday (description, day number and month) in step with its table row. Get reads the
 * row for Codigo and, when ciclos is positive, loads the month through MesCentral.Get. GetCampos
 * and GetValores pair column names with the fields that are set, and Inserir or Actualizar send
 * them to Motor.Conexao. Verificar checks whether another holiday already uses the same day and
 * month name, and BuscarFeriado lists all holidays with their month names.
 */
using NPSolucoes.Constante; using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SyneVo.Rh
{
    public class FeriadosCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Dia { get; set; }

        /// <summary>
        /// The month is held as a MesCentral whose Codigo is the row's month code. Its other fields
        /// are filled only when Get runs with ciclos above 0.
        /// </summary>
        public MesCentral Mes = new MesCentral();
        public static string Tabela = Constante.Tabela.Feriados;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Dia = Constante.Campo.Dia;
            public static string CodMes = Constante.Campo.CodMes;
        }
        public FeriadosCentral() { }
        public FeriadosCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this object filled from the row for Codigo. It returns a new empty instance when
        /// Codigo is 0, when no row is found or when any step throws. Codigo itself is not reread
        /// from the row.
        /// </summary>
        public FeriadosCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new FeriadosCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new FeriadosCentral();
                }
                this.Descricao = NPSolucoes.Conversor.GetString(dt.Rows[0][FeriadosCentral.Campos.Descricao]);
                this.Dia = NPSolucoes.Conversor.GetNumero(dt.Rows[0][FeriadosCentral.Campos.Dia]);
                Mes.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][FeriadosCentral.Campos.CodMes]);


                if (ciclos > 0)
                {
                    this.Mes.Get(ciclos);
                }
                return this;
            }
            catch (Exception) { return new FeriadosCentral(); }
        }
        /// <summary>
        /// Only fields with a value are listed. A blank description, a Dia of 0 or less and a month
        /// code of 0 or less are all left out. The order must match GetValores, which supplies the
        /// values by position.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {

                if (!string.IsNullOrWhiteSpace(this.Descricao))
                    campos.Add(FeriadosCentral.Campos.Descricao);
                if (this.Dia > 0)
                    campos.Add(FeriadosCentral.Campos.Dia);
                if (this.Mes.Codigo > 0)
                    campos.Add(FeriadosCentral.Campos.CodMes);

            }
            catch (Exception) { }
            return campos;
        }
        List<object> GetValores()
        {
            List<object> valors = new List<object>();
            try
            {
                // The description is written in upper case.
                if (!string.IsNullOrWhiteSpace(this.Descricao))
                    valors.Add(Descricao.ToUpper());
                if (this.Dia > 0)
                    valors.Add(this.Dia);
                if (this.Mes.Codigo > 0)
                    valors.Add(this.Mes.Codigo);
            }
            catch (Exception) { }

            return valors;
        }

        /// <summary>
        /// Returns the bool from Update, or false if the call throws.
        /// </summary>
        public bool Actualizar()
        {
            bool actualizar = false;
            try
            {
                actualizar = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return actualizar;
        }
        /// <summary>
        /// A positive Codigo means the row exists, so the call becomes an update. Otherwise a new
        /// row is inserted, but Codigo is not set from the insert. Any exception is shown in a
        /// message box and false is returned.
        /// </summary>
        public bool Inserir()
        {
            bool inserir = false;
            if (this.Codigo > 0)
                return Actualizar();
            try
            {
                inserir = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return inserir;
        }
        /// <summary>
        /// Returns true when another holiday (code different from codFeriado) has Dia equal to
        /// value and a month whose Descricao equals text. Quotes in text are doubled before the
        /// text goes into the SQL, so O'X becomes O''X. Any exception returns false.
        /// </summary>
        public static bool Verificar(int codFeriado, string text, decimal value)
        {
            bool nada = false;
            try
            {
                string sql = string.Format(@" select * from feriados 
                                 join Mes on Mes.Codigo = Feriados.CodMes
                                 where feriados.Codigo!={0} and feriados.Dia = {1} and Mes.Descricao = '{2}';", codFeriado, value, (text ?? string.Empty).Replace("'", "''"));
                DataTable data = (DataTable)Motor.Conexao.Select(sql);
                if (data.Rows.Count > 0)
                {
                    nada = true;
                }
            }
            catch (Exception e)
            {

            }
            return nada;
        }
        /// <summary>
        /// Lists each holiday's code, description, day and month description. Holidays whose month
        /// code has no Mes row are left out by the inner join. Returns an empty table on failure.
        /// </summary>
        public static DataTable BuscarFeriado()
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = @"select Feriados.Codigo, Feriados.Descricao, Feriados.Dia, Mes.Descricao as Mes from Feriados
                                    join Mes on Mes.Codigo = Feriados.CodMes";
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception e)
            {

            }
            return dt;
        }
    }
}
