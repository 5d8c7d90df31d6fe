/*
 * Maps rows of the Resultados table to objects and offers static queries over the same table. An
 * instance loads one result by Codigo, and can also load its linked exam detail and consultation
 * exam. It writes back only the fields that are set, and on insert it captures the generated code
 * so later saves become updates. The static methods build SQL text, run it through
 * Motor.Conexao.Select and return a single value or a DataTable, falling back to an empty value
 * when the query fails.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace SyneVo.Hospitalar
{
    public class ResultadosCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Resultados;
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Resultado = NPSolucoes.Constante.Campo.Resultado;
            public static string Observacao = NPSolucoes.Constante.Campo.Observacao;
            public static string CodExameDetalhe = NPSolucoes.Constante.Campo.CodExameDetalhe;
            public static string CodConsultaExame = NPSolucoes.Constante.Campo.CodConsultaExame;
        }

        public int Codigo { get; set; }
        public string Resultado { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Owned sub-objects that carry only the foreign codes after a Get with ciclo 0; their
        /// other fields are filled only when Get runs with a non-zero ciclo.
        /// </summary>
        public ExameDetalheCentral ExameDetalhe = new ExameDetalheCentral();
        public ConsultaExameCentral Consulta = new ConsultaExameCentral();

        public ResultadosCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        public ResultadosCentral()
        {

        }
        /// <summary>
        /// ciclo controls depth: 0 reads this row only, and any other value also calls Get on
        /// ExameDetalhe and Consulta with the same ciclo. On Codigo 0, no row or an exception, a
        /// new empty object is returned, and after an exception this one may be left partly filled.
        /// </summary>
        public ResultadosCentral Get(int ciclo)
        {
            try
            {
                if (Codigo == 0)
                    return new ResultadosCentral();
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                    return new ResultadosCentral();

                Resultado = NPSolucoes.Conversor.GetString(tabela.Rows[0][Campos.Resultado].ToString());
                Observacao = NPSolucoes.Conversor.GetString(tabela.Rows[0][Campos.Observacao].ToString());
                ExameDetalhe.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodExameDetalhe].ToString());
                Consulta.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodConsultaExame].ToString());
                if (ciclo == 0)
                    return this;


                ExameDetalhe.Get(ciclo);
                Consulta.Get(ciclo);
                return this;
            }
            catch (Exception)
            {
                return new ResultadosCentral();
            }
        }

        /// <summary>
        /// Paired by position with GetValores, so both must test the same conditions in the same
        /// order. A foreign code of 0 means no link, and that column is omitted.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Resultado))
                    campos.Add(Campos.Resultado);
                if (!string.IsNullOrEmpty(Observacao))
                    campos.Add(Campos.Observacao);
                if (ExameDetalhe.Codigo > 0)
                    campos.Add(Campos.CodExameDetalhe);
                if (Consulta.Codigo > 0)
                    campos.Add(Campos.CodConsultaExame);
            }
            catch (Exception)
            {
            }
            return campos;
        }

        private List<Object> GetValores()
        {
            List<Object> valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Resultado))
                    valores.Add(Resultado);

                if (!string.IsNullOrEmpty(Observacao))
                    valores.Add(Observacao);

                if (ExameDetalhe.Codigo > 0)
                    valores.Add(ExameDetalhe.Codigo);
                if (Consulta.Codigo > 0)
                    valores.Add(Consulta.Codigo);
            }
            catch (Exception)
            {
            }
            return valores;
        }

        /// <summary>
        /// Returns the new code from InsertGetCodigo, converted with GetNumero, and stores it in
        /// Codigo so a second call goes to Actualizar; returns 0 on failure. When redirected, the
        /// result is Actualizar's 1 or 0, not the record's code.
        /// </summary>
        public int Inserir()
        {
            int resp = 0;
            if (Codigo > 0)
                return Actualizar();
            try
            {
                resp = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = resp;
            }
            catch (Exception)
            {
                return 0;
            }
            return resp;
        }

        /// <summary>
        /// Returns 1 when Update reports success and 0 otherwise, including when it throws.
        /// </summary>
        public int Actualizar()
        {
            int resp = 0;
            try
            {
                if (Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo))
                    resp = 1;
            }
            catch (Exception)
            {
                return 0;
            }
            return resp;
        }

        /// <summary>
        /// Reads the Resposta column of rows linked to a questionnaire-product code. The loop
        /// overwrites on each row, so the last row's answer wins, and "" comes back when nothing
        /// matches or the query fails.
        /// </summary>
        public static string BuscarResposta(int codigo)
        {

            DataTable tabela = new DataTable();
            string resposta = "";
            try
            {
                string sql = string.Format("select * from Resultados where CodQuestionarioProduto = {0};", codigo);

                tabela = (DataTable)Motor.Conexao.Select(sql);

                for (int i = 0; i < tabela.Rows.Count; i++)
                {

                    resposta = NPSolucoes.Conversor.GetString(tabela.Rows[i]["Resposta"]);
                }


            }
            catch
            {

            }
            return resposta;
        }
        /// <summary>
        /// Counts result rows for a consultation code; 0 covers both no rows and a failed query.
        /// </summary>
        public static int BuscarResultado(int codigo)
        {

            DataTable tabela = new DataTable();
            int resposta = 0;

            try
            {
                string sql = string.Format("select * from Resultados where CodConsulta = {0};", codigo);

                tabela = (DataTable)Motor.Conexao.Select(sql);
                resposta = tabela.Rows.Count;

            }
            catch
            {

            }
            return resposta;
        }
        /// <summary>
        /// Searches by partial client name, joining through the questionnaire product,
        /// questionnaire, consultation and entity. Single quotes in text are doubled for the SQL
        /// literal, and null text becomes an empty pattern, so like '%%' matches every row with a
        /// name.
        /// </summary>
        public static DataTable BuscarTriagem(string text)
        {

            DataTable tabela = new DataTable();
            try
            {
                string sql = @"select Resultados.Codigo, Resultados.Resposta, Questionario.Descricao, Entidades.Nome as Cliente  from Resultados 
                                join QuestionarioProduto on QuestionarioProduto.Codigo = Resultados.CodQuestionarioProduto
                                join Questionario on Questionario.Codigo = QuestionarioProduto.CodQuestionario
                                join Consulta on Consulta.Codigo = Resultados.CodConsulta
                                join Entidades on Entidades.Codigo = Consulta.CodEntidade
                                where Entidades.Nome like '%" + (text ?? "").Replace("'", "''") + @"%';";
                tabela = (DataTable)Motor.Conexao.Select(sql);

            }
            catch
            {

            }
            return tabela;
        }
        /// <summary>
        /// Lists the results of one consultation with the product description. The inner joins drop
        /// results whose questionnaire product or product is missing.
        /// </summary>
        public static DataTable GetExames(int CodConsulta)
        {
            DataTable tabela = new DataTable();
            try
            {
                string Sql = "select Resultados.Codigo, Produtos.Descricao, Resultados.Resposta, Resultados.Observacao from Resultados";
                Sql += " join QuestionarioProduto on QuestionarioProduto.Codigo=Resultados.CodQuestionarioProduto";
                Sql += " join Produtos on Produtos.Codigo=QuestionarioProduto.CodProduto where Resultados.CodConsulta=" + CodConsulta.ToString();

                tabela = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Same listing as GetExames, but it also joins the laboratory technician through
        /// Funcionarios to Entidades. It returns the technician's name as Titulo and Resposta
        /// renamed to nome. Results without a matching technician are left out by the inner joins.
        /// </summary>
        public static DataTable GetExames2(int CodConsulta)
        {
            DataTable tabela = new DataTable();
            try
            {
                string Sql = "select Resultados.Codigo, Produtos.Descricao, Resultados.Resposta as nome, Resultados.Observacao, Entidades.Nome as Titulo from Resultados";
                Sql += " join QuestionarioProduto on QuestionarioProduto.Codigo=Resultados.CodQuestionarioProduto ";
                Sql += " join Produtos on Produtos.Codigo=QuestionarioProduto.CodProduto " +
                            @"join TecnicoLaboratorio on TecnicoLaboratorio.Codigo = Resultados.CodTecnico
			                join Funcionarios on Funcionarios.Codigo = TecnicoLaboratorio.CodFuncionario
			                join Entidades on Entidades.Codigo = Funcionarios.CodEntidade " + " where Resultados.CodConsulta=" + CodConsulta.ToString();

                tabela = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Lists the results of one consultation exam with the detail description, exam name,
        /// method, unit and interval.
        /// </summary>
        public static DataTable GetResultadoConsulta(int CodConsultaExame)
        {
            DataTable tabela = new DataTable();
            try
            {
                string Sql = "select Resultados.Codigo, ExameDetalhes.Descricao, Exames.Descricao as Exame, Exames.Metodo, Resultados.Resultado, ExameDetalhes.Unidade, ExameDetalhes.Intervalo from Resultados";
                Sql += " join ExameDetalhes on ExameDetalhes.Codigo=Resultados.CodExameDetalhe";
                Sql += " join Exames on Exames.Codigo=ExameDetalhes.CodExame where CodConsultaExame=" + CodConsultaExame.ToString();

                tabela = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
    }
}
