/*
 * Maps one link row between a procedure and a question, together with an Estado flag, and saves,
 * loads or removes that link. Get reads the two linked codes and Estado, then loads the linked
 * ProcedimentoCentral and QuestionarioCentral when ciclos is positive. Inserir forces Estado to 1
 * and inserts, or updates when Codigo is set; GetCampos and GetValores must add entries in the
 * same order. EliminarPorQuestionario removes rows by the procedure–question pair rather than by
 * Codigo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using NPSolucoes;

namespace SyneVo.Hospitalar
{
    public class QuestionarioProcedimentoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.QuestionarioProcedimento;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodProcedimento = NPSolucoes.Constante.Campo.CodProcedimento;
            public static string CodQuestionario = NPSolucoes.Constante.Campo.CodQuestionario;
            public static string Estado = NPSolucoes.Constante.Campo.Estado;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// Only the Codigo of each linked object is stored in this table; their other fields are
        /// filled by Get when ciclos is positive.
        /// </summary>
        public ProcedimentoCentral Procedimento = new ProcedimentoCentral();
        public QuestionarioCentral Questionario = new QuestionarioCentral();
        /// <summary>
        /// 1= activo, 0=desabilitado
        /// </summary>
        public int Estado { get; set; }

        public QuestionarioProcedimentoCentral() { }


        public QuestionarioProcedimentoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Codigo 0, a missing row or any exception, including one thrown by the linked Gets,
        /// yields a new empty instance rather than this.
        /// </summary>
        public QuestionarioProcedimentoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                    return new QuestionarioProcedimentoCentral();

                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (tabela.Rows.Count <= 0)
                    return new QuestionarioProcedimentoCentral();

                Procedimento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodProcedimento]);
                Questionario.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodQuestionario]);
                this.Estado = Conversor.GetNumero(tabela.Rows[0][Campos.Estado]);



                if (ciclos <= 0)
                    return this;

                // ciclos is passed unchanged to both linked loaders.
                if (ciclos > 0)
                {
                    Procedimento.Get(ciclos);
                    Questionario.Get(ciclos);
                }
                return this;
            }
            catch (Exception)
            {
                return new QuestionarioProcedimentoCentral();
            }
        }
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (this.Procedimento.Codigo > 0)
                    Campos.Add(QuestionarioProcedimentoCentral.Campos.CodProcedimento);
                if (this.Questionario.Codigo > 0)
                    Campos.Add(QuestionarioProcedimentoCentral.Campos.CodQuestionario);
                // Estado defaults to 0, so it is written unless negative; on insert it has already
                // been set to 1.
                if (this.Estado >= 0)
                    Campos.Add(QuestionarioProcedimentoCentral.Campos.Estado);


            }
            catch (Exception) { }

            return Campos;
        }

        List<object> GetValores()
        {
            List<object> Campos = new List<object>();

            try
            {
                if (Procedimento.Codigo > 0)
                    Campos.Add(this.Procedimento.Codigo);
                if (this.Questionario.Codigo > 0)
                    Campos.Add(this.Questionario.Codigo);
                if (this.Estado >= 0)
                    Campos.Add(this.Estado);
            }
            catch (Exception) { }

            return Campos;
        }

        public int Inserir()
        {
            int retorno = 0;

            if (this.Codigo > 0)
                return Actualizar();
            // Every new link starts active (1), whatever Estado the caller set.
            this.Estado = 1;
            try
            {
                retorno = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = retorno;
            }
            catch (Exception ex)
            {
                // An insert failure is shown to the user with the exception message, and 0 is
                // returned.
                MessageBox.Show("erro " + ex.Message);
                return 0;
            }

            return retorno;
        }

        public int Actualizar()
        {
            int retorno = 0;

            try
            {
                // The Update result is converted to a number, and any positive result is replaced
                // by this record's Codigo. A non-positive converted value is returned as is, and
                // an exception gives 0.
                retorno = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (retorno > 0)
                    retorno = this.Codigo;
            }
            catch (Exception)
            {

                return 0;
            }

            return retorno;
        }

        /// <summary>
        /// Deletes every row that links this question to this procedure, whatever their Codigo.
        /// Example: Questionario.Codigo 5 and Procedimento.Codigo 2 build the criterion
        /// CodQuestionario=5 and CodProcedimento=2, with column names taken from Campos. An
        /// exception returns false.
        /// </summary>
        public bool EliminarPorQuestionario()
        {
            bool resultado = false;

            try
            {
                resultado = Motor.Conexao.Delete(Tabela, Campos.CodQuestionario + "=" + this.Questionario.Codigo.ToString() + " and " + Campos.CodProcedimento + "=" + this.Procedimento.Codigo.ToString());
            }
            catch (Exception)
            {
                return false;
            }


            return resultado;
        }
    }

}
