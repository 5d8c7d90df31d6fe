/*
 * Holds an end-of-contract row: seniority, amount, date, processing date, paid flag, the employee
 * contract and the termination reason. Get reads the row for Codigo and, with ciclos above 0, also
 * loads the termination reason and the contract. GetCampos and GetValores pair the set fields with
 * their columns for Inserir and Actualizar. Inserir stores the new code in Codigo, so a second
 * call on the same object updates instead of inserting. Errors in Get and Inserir are shown in a
 * message box, and other failures return 0.
 */
using NPSolucoes.Constante; using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SyneVo.Rh
{
    public class FimContratoCentral
    {
        public int Codigo { get; set; }
        public int Antiguidade { get; set; }
        public double Valor { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataProcessamento { get; set; }
        /// <summary>
        /// Pago is an integer column. GetCampos writes it whenever it is 0 or more, so its default
        /// of 0 is sent too.
        /// </summary>
        public int Pago { get; set; }
        public FuncionarioContratoCentral FuncionarioContrato = new FuncionarioContratoCentral();
        public TerminoTrabalhoCentral TerminoTrabalho = new TerminoTrabalhoCentral();
        public static string Tabela = Constante.Tabela.FimContrato;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Antiguidade = Constante.Campo.Antiguidade;
            public static string Valor = Constante.Campo.Valor;
            public static string Data = Constante.Campo.Data;
            public static string DataProcessamento = Constante.Campo.DataProcessamento;
            public static string Pago = Constante.Campo.Pago;
            public static string CodTermiTrabalho = Constante.Campo.CodTermiTrabalho;
            public static string CodFuncionarioContrato = Constante.Campo.CodFuncionarioContrato;
        }
        public FimContratoCentral() { }
        public FimContratoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Fills this object from the row for Codigo, keeping Codigo as given rather than rereading
        /// it. A zero Codigo, a missing row or an exception gives a new empty instance; an
        /// exception also shows a message box first.
        /// </summary>
        public FimContratoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new FimContratoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new FimContratoCentral();
                }
                // Each column is turned into text before conversion, so a DBNull becomes an empty
                // string before GetNumero, GetDouble or GetDate receives it.
                this.Antiguidade = NPSolucoes.Conversor.GetNumero(dt.Rows[0][FimContratoCentral.Campos.Antiguidade].ToString());
                this.Valor = NPSolucoes.Conversor.GetDouble(dt.Rows[0][FimContratoCentral.Campos.Valor].ToString());
                this.Data = NPSolucoes.Conversor.GetDate(dt.Rows[0][FimContratoCentral.Campos.Data].ToString());
                this.DataProcessamento = NPSolucoes.Conversor.GetDate(dt.Rows[0][FimContratoCentral.Campos.DataProcessamento].ToString());
                this.Pago = NPSolucoes.Conversor.GetNumero(dt.Rows[0][FimContratoCentral.Campos.Pago].ToString());
                this.TerminoTrabalho.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][FimContratoCentral.Campos.CodTermiTrabalho].ToString());
                this.FuncionarioContrato.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][FimContratoCentral.Campos.CodFuncionarioContrato].ToString());

                if (ciclos <= 0)
                {
                    return this;
                }

                // Both related objects receive the same ciclos value.
                this.TerminoTrabalho.Get(ciclos);
                this.FuncionarioContrato.Get(ciclos);

                return this;
            }
            catch (Exception e) { MessageBox.Show("erro ao carregar funcionario " + e); return new FimContratoCentral(); }
        }
        /// <summary>
        /// A value is included only when it is set: Antiguidade above 0, Valor and Pago at 0 or
        /// more, dates not at the DateTime default, and codes above 0. Because Valor and Pago start
        /// at 0, they are written on every insert and update. The order must match GetValores.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Antiguidade > 0)
                    campos.Add(FimContratoCentral.Campos.Antiguidade);
                if (this.Valor >= 0)
                    campos.Add(FimContratoCentral.Campos.Valor);
                if (this.Pago >= 0)
                    campos.Add(FimContratoCentral.Campos.Pago);
                if (this.Data != new DateTime())
                    campos.Add(FimContratoCentral.Campos.Data);
                if (this.DataProcessamento != new DateTime())
                    campos.Add(FimContratoCentral.Campos.DataProcessamento);
                if (this.TerminoTrabalho.Codigo > 0)
                    campos.Add(FimContratoCentral.Campos.CodTermiTrabalho);
                if (this.FuncionarioContrato.Codigo > 0)
                    campos.Add(FimContratoCentral.Campos.CodFuncionarioContrato);
            }
            catch (Exception) { }
            return campos;
        }
        /// <summary>
        /// Values pair with the names from GetCampos by position, under the same conditions in the
        /// same order.
        /// </summary>
        List<object> GetValores()
        {
            List<object> valors = new List<object>();
            try
            {
                if (this.Antiguidade > 0)
                    valors.Add(this.Antiguidade);
                if (this.Valor >= 0)
                    valors.Add(this.Valor);
                if (this.Pago >= 0)
                    valors.Add(this.Pago);
                if (this.Data != new DateTime())
                    valors.Add(this.Data);
                if (this.DataProcessamento != new DateTime())
                    valors.Add(this.DataProcessamento);
                if (this.TerminoTrabalho.Codigo > 0)
                    valors.Add(this.TerminoTrabalho.Codigo);
                if (this.FuncionarioContrato.Codigo > 0)
                    valors.Add(this.FuncionarioContrato.Codigo);

            }
            catch (Exception) { }

            return valors;
        }
        /// <summary>
        /// Converts the Update result to a number. When it is positive, Codigo is returned instead;
        /// a result of 0 or an exception returns 0.
        /// </summary>
        public int Actualizar()
        {
            int actualizar = 0;
            try
            {
                actualizar = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (actualizar > 0)
                    actualizar = Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return actualizar;
        }
        /// <summary>
        /// A positive Codigo means update. Otherwise the code returned by InsertGetCodigo is stored
        /// in Codigo and returned. For example, a new row with code 42 leaves Codigo at 42, so the
        /// next Inserir updates row 42. Failures show the message and return 0.
        /// </summary>
        public int Inserir()
        {
            int inserir = 0;
            if (this.Codigo > 0)
                return Actualizar();
            try
            {
                inserir = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                Codigo = inserir;
            }
            catch (Exception e) { MessageBox.Show("erro " + e.Message); return 0; }
            return inserir;
        }
    }
}
