/*
 * Maps one prescription row, a description tied to a consultation, and lists the prescriptions of
 * a consultation. Get reads the row for Codigo and loads the linked ConsultaCentral when ciclos is
 * positive. Inserir inserts, or updates when Codigo is already set, sending the columns from
 * GetCampos paired in order with the values from GetValores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NPSolucoes.Constante;
using NPSolucoes;

namespace SyneVo.Hospitalar
{
    public class ReceitasCentral
    {
        public static string Tabela = Constante.Tabela.Receitas;

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string CodConsulta = Constante.Campo.CodConsulta;
        }

        public ReceitasCentral() { }

        public ReceitasCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public ConsultaCentral Consulta = new ConsultaCentral();


        /// <summary>
        /// A non-positive Codigo, a missing row or any exception returns a new empty instance
        /// rather than this.
        /// </summary>
        public ReceitasCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                    return new ReceitasCentral();

                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (tabela.Rows.Count <= 0)
                    return new ReceitasCentral();

                this.Consulta.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodConsulta]);
                this.Descricao = Conversor.GetString(tabela.Rows[0][Campos.Descricao]);

                // A ciclos of zero or less stops after this row; otherwise ciclos is passed
                // unchanged to the consultation.
                if (ciclos <= 0)
                    return this;

                this.Consulta.Get(ciclos);

                return this;
            }
            catch (Exception)
            {

                return new ReceitasCentral();
            }
        }
        /// <summary>
        /// The consultation's code is included only when positive, and Descricao only when
        /// non-empty; GetValores makes the same choices in the same order. Example: Consulta.Codigo
        /// 12 with an empty Descricao gives one column, CodConsulta, and one value, 12.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (this.Consulta.Codigo > 0)
                    Campos.Add(ReceitasCentral.Campos.CodConsulta);

                if (!string.IsNullOrEmpty(this.Descricao))
                    Campos.Add(ReceitasCentral.Campos.Descricao);

            }
            catch (Exception) { }

            return Campos;
        }

        List<object> GetValores()
        {
            List<object> Campos = new List<object>();

            try
            {
                if (this.Consulta.Codigo > 0)
                    Campos.Add(this.Consulta.Codigo);

                if (!string.IsNullOrEmpty(this.Descricao))
                    Campos.Add(this.Descricao);
            }
            catch (Exception) { }

            return Campos;
        }
        public int Inserir()
        {
            // A record that already has a code is updated instead, so this method serves both new
            // and existing prescriptions.
            if (this.Codigo > 0)
                return Actualizar();

            try
            {
                this.Codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {

                return 0;
            }

            return this.Codigo;
        }
        public int Actualizar()
        {
            try
            {
        
                // The result of Update is not checked, so Codigo is returned whenever no exception
                // occurs.
                Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {

                return 0;
            }

            return this.Codigo;
        }
 

        /// <summary>
        /// Returns the code and description of the prescriptions whose CodConsulta equals Codigo.
        /// Here Codigo is a consultation code, not a prescription code. An empty table is returned
        /// on failure.
        /// </summary>
        public static DataTable BuscaMedicamento(int Codigo)
        {
            DataTable dt = new DataTable();

            try
            {
                string SQL = string.Format("select Receitas.Codigo, Receitas.Descricao from Receitas where CodConsulta = {0}", Codigo); ;
                dt = (DataTable)Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {
            }

            return dt;
        }
    }
}
