/*
 * Maps one row of the Questionario table, holding a description, an answer type and a status. It
 * also provides static searches over questions, triage answers and procedure-linked questions. Get
 * loads the row for Codigo. Inserir either inserts, storing the new code, or updates when Codigo
 * is already set, always pairing GetCampos columns with GetValores values in the same order.
 * Eliminar removes the row by Codigo. Each database call catches its own exceptions and reports
 * failure as 0, false, an empty instance or an empty DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;

using NPSolucoes;

namespace SyneVo.Hospitalar
{
    public class QuestionarioCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Questionario;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string TipoResposta = NPSolucoes.Constante.Campo.TipoResposta;
            /// <summary>
            /// Status is persisted in the column named by Constante.Campo.Estado.
            /// </summary>
            public static string Status = NPSolucoes.Constante.Campo.Estado;
        }

        public QuestionarioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        public QuestionarioCentral() { }

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public string TipoResposta { get; set; }
        public int Status { get; set; }


        /// <summary>
        /// Any Codigo other than 0, negative included, is looked up. The ciclo argument is never
        /// used here. When no row comes back or an exception occurs, a new empty
        /// QuestionarioCentral is returned and this object is not.
        /// </summary>
        public QuestionarioCentral Get(int ciclo)
        {
            try
            {
                if (this.Codigo == 0)
                    return new QuestionarioCentral();

                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo); ;

                if (tabela.Rows.Count <= 0)
                    return new QuestionarioCentral();

                // ToString runs before conversion, so a DBNull cell arrives as an empty string.
                this.Descricao = Conversor.GetString(tabela.Rows[0][Campos.Descricao].ToString());
                this.TipoResposta = Conversor.GetString(tabela.Rows[0][Campos.TipoResposta].ToString());
                Status = Conversor.GetNumero(tabela.Rows[0][Campos.Status].ToString());
                return this;
            }
            catch (Exception)
            {
                return new QuestionarioCentral();
            }
        }

        /// <summary>
        /// Status is always included, while each text column is included only when non-empty.
        /// GetValores uses identical tests in identical order to keep positions matched. Example:
        /// Descricao empty, TipoResposta "Sim/Nao" and Status 0 give columns [Campos.TipoResposta,
        /// Campos.Status] and values ["Sim/Nao", 0]. An empty text therefore never overwrites a
        /// stored one.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    Campos.Add(QuestionarioCentral.Campos.Descricao);
                if (!string.IsNullOrEmpty(this.TipoResposta))
                    Campos.Add(QuestionarioCentral.Campos.TipoResposta);
                Campos.Add(QuestionarioCentral.Campos.Status);

            }
            catch (Exception) { }

            return Campos;
        }

        List<object> GetValores()
        {
            List<object> Campos = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    Campos.Add(this.Descricao);

                if (!string.IsNullOrEmpty(this.TipoResposta))
                    Campos.Add(this.TipoResposta);

                Campos.Add(this.Status);

            }
            catch (Exception) { }

            return Campos;
        }

        /// <summary>
        /// When Codigo is positive this delegates to Actualizar, whose success value is 1.
        /// Otherwise it returns the newly inserted code, so callers should read the result only as
        /// zero for failure and positive for success.
        /// </summary>
        public int Inserir()
        {
            int retorno = 0;

            if (this.Codigo > 0)
                return Actualizar();

            try
            {
                // Storing the inserted code in Codigo lets a following Actualizar or Eliminar act
                // on this same row.
                retorno = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = retorno;
            }
            catch (Exception)
            {

                return 0;
            }

            return retorno;
        }

        public int Actualizar()
        {
            int retorno = 0;

            try
            {
                // The result is 1 only when Update returns true; a false result or an exception
                // gives 0.
                if (Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo) == true)
                    retorno = 1;
            }
            catch (Exception)
            {

                return 0;
            }

            return retorno;
        }

        /// <summary>
        /// Finds questions whose description contains text. Quotes are doubled and null becomes
        /// empty, so a null search returns every question. The GROUP BY lists all selected columns,
        /// so repeated rows are merged.
        /// </summary>
        public static DataTable BuscarQuestionatio(string text)
        {
            DataTable dt = new DataTable();
            try
            {
                string SQL = "select Questionario.Codigo, Questionario.Descricao, Questionario.TipoResposta\r\n" +
                                "from Questionario\r\n" +
                                "where Questionario.Descricao like '%" + (text ?? "").Replace("'", "''") + "%' \r\n" +
                                "group by TipoResposta,Questionario.Codigo, Questionario.Descricao;";


                dt = (DataTable)Motor.Conexao.Select(SQL);

            }
            catch
            {

            }

            return dt;
        }

        /// <summary>
        /// Lists the triage answers, question descriptions and client name for entity Cod. It joins
        /// Triagem to its question through QuestionarioProcedimento and to the entity through the
        /// triage's consultation.
        /// </summary>
        public static DataTable BuscarQuestionatioTriagem(int Cod)
        {

            DataTable dt = new DataTable();
            try
            {
                string SQL = string.Format("select Questionario.Codigo, Triagem.Resposta, Questionario.Descricao, Entidades.Nome as Cliente  from Triagem \r\n" +
                                "join QuestionarioProcedimento on QuestionarioProcedimento.Codigo = Triagem.CodQuestionarioProcedimento\r\n" +
                                "join Questionario on Questionario.Codigo = QuestionarioProcedimento.CodQuestionario\r\n" +
                                "join Consulta on Consulta.Codigo = Triagem.CodConsulta\r\n" +
                                "join Entidades on Entidades.Codigo = Consulta.CodEntidade\r\n\r\n" +
                                "where Entidades.Codigo={0}", Cod);


                dt = (DataTable)Motor.Conexao.Select(SQL);



            }
            catch
            {

            }

            return dt;
        }


        /// <summary>
        /// Lists the questions attached to procedure CodProcedimento. The Codigo column holds the
        /// link row's code from QuestionarioProcedimento rather than the question's own code.
        /// </summary>
        public static DataTable BuscarQuestionatioProcedimentos(int CodProcedimento)
        {
            DataTable dt = new DataTable();
            try
            {
                string SQL = string.Format("select QuestionarioProcedimento.Codigo, Questionario.Descricao, Questionario.TipoResposta, Questionario.Estado\r\n" +
                                "from Questionario\r\n" +
                                "join QuestionarioProcedimento on QuestionarioProcedimento.CodQuestionario = Questionario.Codigo\r\n" +
                                "where QuestionarioProcedimento.CodProcedimento ={0}\r\n" +
                                "group by TipoResposta,QuestionarioProcedimento.Codigo, Questionario.Descricao, Questionario.Estado;", CodProcedimento);


                dt = (DataTable)Motor.Conexao.Select(SQL);

            }
            catch
            {

            }

            return dt;
        }
        /// <summary>
        /// Deletes by Codigo; an exception returns false.
        /// </summary>
        public bool Eliminar()
        {
            bool resultado = false;

            try
            {
                resultado = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + Codigo.ToString());
            }
            catch (Exception)
            {
                return false;
            }


            return resultado;
        }
    }
}
