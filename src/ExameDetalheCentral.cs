/*
 * Loads and saves one detail line of an exam: a description, a unit, an interval and the code of
 * the owning exam, held in a nested ExameCentral. Get fills these from the row that matches Codigo
 * and loads the exam itself only when ciclos is above zero. GetCampos and GetValores pair column
 * names with values, skipping empty strings and a zero exam code. Inserir and Actualizar pass both
 * lists to Motor.Conexao, and Inserir keeps the new row's code in Codigo. BuscarExameDetalhes
 * lists every detail of one exam as a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class ExameDetalheCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ExameDetalhes;

        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Unidade = NPSolucoes.Constante.Campo.Unidade;
            public static string Intervalo = NPSolucoes.Constante.Campo.Intervalo;
            public static string CodExame = NPSolucoes.Constante.Campo.CodExame;
        }
            

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Unidade { get; set; }
        public string Intervalo { get; set; }
        public ExameCentral Exame = new ExameCentral();

        public ExameDetalheCentral() { }

        public ExameDetalheCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclos is passed to Exame.Get without being lowered, so the exam loads at the same
        /// depth. A zero Codigo, a missing row or any exception yields a new empty instance.
        /// </summary>
        public ExameDetalheCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                { return new ExameDetalheCentral(); }
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(ExameDetalheCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Tabela.Rows.Count <= 0)
                { return new ExameDetalheCentral(); }

                // ToString on a database null gives an empty string, so absent text columns end up
                // empty rather than null.
                Descricao = Tabela.Rows[0][ExameDetalheCentral.Campos.Descricao].ToString();
                Unidade = Tabela.Rows[0][ExameDetalheCentral.Campos.Unidade].ToString();
                Intervalo = Tabela.Rows[0][ExameDetalheCentral.Campos.Intervalo].ToString();
                Exame.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][ExameDetalheCentral.Campos.CodExame]);
                if (ciclos <= 0){ return this; }
                Exame.Get(ciclos);
                return this;
            }
            catch (Exception) { return new ExameDetalheCentral(); }
        }

        /// <summary>
        /// The order must match GetValores: Descricao, CodExame, Intervalo, Unidade. An empty
        /// property is dropped, so an update leaves that column as stored.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                { campos.Add(Campos.Descricao); }
                if (Exame.Codigo > 0)
                { campos.Add(Campos.CodExame); }
                if (!string.IsNullOrEmpty(Intervalo))
                { campos.Add(Campos.Intervalo); }
                if (!string.IsNullOrEmpty(Unidade))
                { campos.Add(Campos.Unidade); }
            }
            catch (Exception) { }
            return campos;
        }

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                { valores.Add(Descricao); }
                if (Exame.Codigo > 0)
                { valores.Add(Exame.Codigo); }
                if (!string.IsNullOrEmpty(Intervalo))
                { valores.Add(Intervalo); }
                if (!string.IsNullOrEmpty(Unidade))
                { valores.Add(Unidade);  }

            }
            catch (Exception) { }
            return valores;
        }

        /// <summary>
        /// Returns the new code from InsertGetCodigo, converted to int and stored in Codigo so that
        /// a later call updates instead of inserting again; 0 means the insert did not happen. When
        /// Codigo is already set, it returns Actualizar's result instead.
        /// </summary>
        public int Inserir()
        {
            int executado = 0;
            if (this.Codigo > 0) { return Actualizar(); }
            try
            {
                executado = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores())); this.Codigo = executado;
            }
            catch (Exception) { return 0; }

            return executado;
        }
        /// <summary>
        /// Update's result is passed through GetNumero to fit the int return type, and an exception
        /// gives 0.
        /// </summary>
        public int Actualizar()
        {
            int executado = 0;
            try
            {
                executado = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception) { return 0; }

            return executado;
        }


        /// <summary>
        /// Selects Codigo, Descricao, Unidade and Intervalo for each detail whose CodExame matches.
        /// On an error, the empty DataTable created first is returned.
        /// </summary>
        public static DataTable BuscarExameDetalhes(int CodExame)
        {
            DataTable dt = new DataTable();
            try
            {
                String Sql = "SELECT Codigo, Descricao, Unidade, Intervalo from ExameDetalhes where CodExame=" + CodExame.ToString();
                dt = Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            { }
            return dt;
        }
    }
}
