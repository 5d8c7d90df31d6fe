/*
 * Stores the price (Valor) that one convenio pays for one procedure, as a row holding the keys of
 * both. Get loads that row. When ciclos is positive, it also loads the procedure with one fewer
 * cycle and the convenio. GetCampos and GetValores build aligned column and value lists for
 * Inserir and Actualizar, and Inserir hands over to Actualizar once Codigo is set. The static
 * methods look up all rows for a procedure, or the price for a procedure and convenio pair.
 */
using System;
using System.Collections.Generic;
using NPSolucoes;
using System.Data;
using System.Windows.Forms;

namespace SyneVo
{
    public class ProcedimentoConvenioCentral
    {
        public int Codigo { get; set; }
        public double Valor { get; set; }
        public static string Tabela = NPSolucoes.Constante.Tabela.ProcedimentoConvenio;
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodProcedimento = NPSolucoes.Constante.Campo.CodProcedimento;
            public static string CodConvenio = NPSolucoes.Constante.Campo.CodConvenio;
            public static string Valor = NPSolucoes.Constante.Campo.Valor;
        }
        /// <summary>
        /// Procedimento and Convenio are created up front. Get fills only their keys unless it runs
        /// with ciclos &gt; 0.
        /// </summary>
        public ProcedimentoCentral Procedimento = new ProcedimentoCentral();
        public ConvenioCentral Convenio = new ConvenioCentral();
        public ProcedimentoConvenioCentral() { }

        public ProcedimentoConvenioCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }
        /// <summary>
        /// ciclos is reduced before it is passed on. For example, Get(1) loads this row and then
        /// calls Procedimento.Get(0), which reads the procedure's columns but not its category;
        /// Get(2) would also load the category. Returns a new empty instance when Codigo is 0, no
        /// row matches, or an error occurs.
        /// </summary>
        public ProcedimentoConvenioCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) { return new ProcedimentoConvenioCentral(); }
                DataTable Tabela_ProcedimentoConvenio = Motor.BuscarTabela_com_Criterio(ProcedimentoConvenioCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (Tabela_ProcedimentoConvenio.Rows.Count > 0)
                {
                    Procedimento.Codigo = Conversor.GetNumero(Tabela_ProcedimentoConvenio.Rows[0][ProcedimentoConvenioCentral.Campos.CodProcedimento]);
                    Convenio.Codigo = Conversor.GetNumero(Tabela_ProcedimentoConvenio.Rows[0][ProcedimentoConvenioCentral.Campos.CodConvenio]);
                    Valor = Conversor.GetDouble(Tabela_ProcedimentoConvenio.Rows[0][ProcedimentoConvenioCentral.Campos.Valor]);
                    if (ciclos <= 0) { return this; }
                    if (ciclos > 0)
                    {
                        ciclos--;
                        Procedimento.Get(ciclos);
                        Convenio.Get();
                    }
                    return this;
                }
                return new ProcedimentoConvenioCentral();
            }
            catch (Exception ex)
            {
                return new ProcedimentoConvenioCentral();
            }
        }
        /// <summary>
        /// GetValores must test the same conditions in the same order so the columns and values
        /// line up. Keys of 0 are left out, but a Valor of 0 is written.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (Procedimento.Codigo > 0) { Campos.Add(ProcedimentoConvenioCentral.Campos.CodProcedimento); }
                if (Convenio.Codigo > 0) { Campos.Add(ProcedimentoConvenioCentral.Campos.CodConvenio); }
                if (Valor >= 0) { Campos.Add(ProcedimentoConvenioCentral.Campos.Valor); }
            }
            catch (Exception) { }
            return Campos;
        }
        /// <summary>
        /// Mirrors GetCampos entry for entry, writing the related objects as their keys.
        /// </summary>
        private List<Object> GetValores()
        {
            List<Object> Valores = new List<Object>();
            try
            {
                if (Procedimento.Codigo > 0) { Valores.Add(Procedimento.Codigo); }
                if (Convenio.Codigo > 0) { Valores.Add(Convenio.Codigo); }
                if (Valor >= 0) { Valores.Add(Valor); }
            }
            catch (Exception e) { }
            return Valores;
        }
        public int Inserir()
        {
            int Incluido = 0;
            if (Codigo > 0) { return this.Actualizar(); }
            try
            {
                Incluido = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(ProcedimentoConvenioCentral.Tabela, this.GetCampos(), this.GetValores()));
                this.Codigo = Incluido;

            }
            catch (Exception e)
            {
                // This is the only method here that shows an error to the user, in a WinForms
                // message box, before returning 0.
                MessageBox.Show("erro " + e.Message);
                return 0;
            }
            return Incluido;
        }
        public int Actualizar()
        {
            int Actualizado = 0;
            try
            {
                Actualizado = Conversor.GetNumero(Motor.Conexao.Update(ProcedimentoConvenioCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo));
                // Returns Codigo only when Update's result converts to a positive number.
                // Otherwise it returns 0, including when Update throws.
                if (Actualizado > 0) { Actualizado = this.Codigo; }
            }
            catch (Exception e)
            {
                return 0;
            }
            return Actualizado;
        }
        /// <summary>
        /// Returns every column of every price row for one procedure, or an empty table on error.
        /// </summary>
        public static DataTable BuscarPorProcedimento(int CodProcedimento)
        {
            DataTable Tabela = new DataTable();

            try
            {
                string sql = "select*from ProcedimentoConvenio where CodProcedimento=" + CodProcedimento.ToString();
                Tabela = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception ex)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Reads the first column of the first row for the procedure and convenio pair. Returns 0
        /// when no row exists or an error occurs, so a result of 0 does not tell a missing price
        /// from a price of zero.
        /// </summary>
        public static double BuscarValoProcedimentoConvenio(int CodProcedimento, int CodConvenio)
        {
            double valor = 0;
            try
            {
                string sql = "select Valor from ProcedimentoConvenio where CodProcedimento=" + CodProcedimento.ToString() + " and CodConvenio=" + CodConvenio.ToString();
                DataTable Tabela = (DataTable)Motor.Conexao.Select(sql);
                if (Tabela.Rows.Count > 0)
                {
                    valor = Conversor.GetDouble(Tabela.Rows[0][0]);
                }
            }
            catch (Exception ex)
            {
            }
            return valor;
        }
    }
}
