/*
 * Maps rows of the Triagem table, each an answer to one questionnaire item within a consultation,
 * and provides static searches over them. An instance loads by Codigo and can also load its
 * questionnaire item and consultation. It saves only the fields that are set and keeps the
 * generated code after insert. The static queries build SQL text, run it through
 * Motor.Conexao.Select and return an empty string or an empty table when they fail.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Hospitalar
{
    public class TriagemCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Triagem;
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Resposta = NPSolucoes.Constante.Campo.Resposta;
            public static string CodQuestionarioProcedimento = NPSolucoes.Constante.Campo.CodQuestionarioProcedimento;
            public static string CodConsulta = NPSolucoes.Constante.Campo.CodConsulta;
        }

        public int Codigo { get; set; }
        public string Resposta { get; set; }
        /// <summary>
        /// Linked objects hold just the foreign codes unless Get runs with a non-zero ciclo.
        /// </summary>
        public QuestionarioProcedimentoCentral QuestionarioProcedimento = new QuestionarioProcedimentoCentral();
        public ConsultaCentral consulta = new ConsultaCentral();

        public TriagemCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        public TriagemCentral()
        {

        }
        /// <summary>
        /// ciclo 0 stops after copying this row's fields; any other value also loads
        /// QuestionarioProcedimento and consulta, passing ciclo on unchanged. Codigo 0, a missing
        /// row or an exception yields a new empty object rather than this.
        /// </summary>
        public TriagemCentral Get(int ciclo)
        {
            try
            {
                if (Codigo == 0)
                    return new TriagemCentral();
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                    return new TriagemCentral();

                Resposta = NPSolucoes.Conversor.GetString(tabela.Rows[0][Campos.Resposta].ToString());
                QuestionarioProcedimento.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodQuestionarioProcedimento].ToString());
                consulta.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodConsulta].ToString());
                if (ciclo == 0)
                    return this;


                QuestionarioProcedimento.Get(ciclo);
                consulta.Get(ciclo);
                return this;
            }
            catch (Exception)
            {
                return new TriagemCentral();
            }
        }
        /// <summary>
        /// The field list and the value list from GetValores are matched by position, so the
        /// conditions and their order must stay identical in both. Codes of 0 and an empty Resposta
        /// are left out.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Resposta))
                    campos.Add(Campos.Resposta);
                if (QuestionarioProcedimento.Codigo > 0)
                    campos.Add(Campos.CodQuestionarioProcedimento);
                if (consulta.Codigo > 0)
                    campos.Add(Campos.CodConsulta);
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
                if (!string.IsNullOrEmpty(Resposta))
                    valores.Add(Resposta);
                if (QuestionarioProcedimento.Codigo > 0)
                    valores.Add(QuestionarioProcedimento.Codigo);
                if (consulta.Codigo > 0)
                    valores.Add(consulta.Codigo);
            }
            catch (Exception)
            {
            }
            return valores;
        }

        /// <summary>
        /// If Codigo is positive, this goes to Actualizar and yields its 1 or 0. Otherwise the
        /// generated code is stored in Codigo and returned, or 0 if the insert throws.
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
        /// Returns 1 when Update reports success, and 0 when it reports failure or throws.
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
        /// Answer to one questionnaire item in one consultation. If several rows match, the last
        /// one's Resposta is returned, and "" if none match.
        /// </summary>
        public static string BuscarResposta(int codigo, int codEntidade)
        {

            DataTable tabela = new DataTable();
            string resposta = "";
            try
            {
                // The second argument is compared with CodConsulta.
                string sql = string.Format("select * from Triagem where CodQuestionarioProcedimento = {0} and CodConsulta = {1};", codigo, codEntidade);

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
        /// Matches part of the client name, with single quotes doubled. Null text gives an empty
        /// pattern that matches every named client.
        /// </summary>
        public static DataTable BuscarTriagem(string text)
        {

            DataTable tabela = new DataTable();
            try
            {
                string sql = @"select Triagem.Codigo, Triagem.Resposta, Questionario.Descricao, Entidades.Nome as Cliente  from Triagem 
                                join QuestionarioProcedimento on QuestionarioProcedimento.Codigo = Triagem.CodQuestionarioProcedimento
                                join Questionario on Questionario.Codigo = QuestionarioProcedimento.CodQuestionario
                                join Consulta on Consulta.Codigo = Triagem.CodConsulta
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
        /// Returns the answers for one consultation with the question text, sorted by questionnaire
        /// description. The inner joins drop rows that lack a questionnaire item or questionnaire.
        /// </summary>
        public static DataTable BuscarResultadoTriagem(int CodConsulta)
        {
            DataTable tabela = new DataTable();
            try
            {
                string Sql = "select Triagem.Codigo, Questionario.Descricao, Triagem.Resposta from Triagem";
                Sql += " join QuestionarioProcedimento on QuestionarioProcedimento.Codigo=Triagem.CodQuestionarioProcedimento";
                Sql += " join Questionario on Questionario.Codigo=QuestionarioProcedimento.CodQuestionario where CodConsulta=" + CodConsulta.ToString() + " order by Questionario.Descricao";

                tabela = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
    }
}
