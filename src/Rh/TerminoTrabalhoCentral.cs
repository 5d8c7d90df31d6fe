/*
 * Reads and writes a row that holds only a description, identified by Codigo. Get fills Descricao
 * from the row. Inserir updates when Codigo is positive and otherwise inserts and keeps the new
 * code, and Actualizar returns Codigo on success. Errors in Get and Inserir are shown in a message
 * box.
 */
using NPSolucoes.Constante; using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SyneVo.Rh
{
    public class TerminoTrabalhoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public static string Tabela = Constante.Tabela.TerminoTrabalho;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }
        public TerminoTrabalhoCentral() { }
        public TerminoTrabalhoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this object filled from the row for Codigo, or a new empty instance on a zero
        /// Codigo, a missing row or an exception; an exception also shows a message box.
        /// </summary>
        public TerminoTrabalhoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new TerminoTrabalhoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new TerminoTrabalhoCentral();
                }
                // The column is read with ToString, so a DBNull value gives an empty string.
                this.Descricao = dt.Rows[0][TerminoTrabalhoCentral.Campos.Descricao].ToString();
                return this;
            }
            catch (Exception e) { MessageBox.Show("erro ao carregar funcionario " + e); return new TerminoTrabalhoCentral(); }
        }
        /// <summary>
        /// Only a non-empty description is listed. Whitespace-only text still counts, unlike the
        /// IsNullOrWhiteSpace checks in the other classes. An empty description gives empty lists.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    campos.Add(TerminoTrabalhoCentral.Campos.Descricao);
            }
            catch (Exception) { }
            return campos;
        }
        List<object> GetValores()
        {
            List<object> valors = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    valors.Add(this.Descricao);
            }
            catch (Exception) { }

            return valors;
        }
        /// <summary>
        /// Stores the code returned by InsertGetCodigo in Codigo, so a repeated call updates the
        /// same row. An exception is shown and 0 is returned.
        /// </summary>
        public int Inserir()
        {
            int inserir = 0;
            if (this.Codigo > 0)
                return Actualizar();
            try
            {
                inserir = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = inserir;
            }
            catch (Exception e) { MessageBox.Show("erro " + e.Message); return 0; }
            return inserir;
        }
        /// <summary>
        /// Returns Codigo when the converted Update result is positive; otherwise, or on an
        /// exception, it returns 0.
        /// </summary>
        public int Actualizar()
        {
            int actualizar = 0;
            try
            {
                actualizar = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (actualizar > 0)
                    actualizar = this.Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return actualizar;
        }
    }
}
