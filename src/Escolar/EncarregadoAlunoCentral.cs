/*
 * Stores the link between a guardian and a student as a row holding both codes in the table named
 * by Tabela. GetCampos and GetValores take the two codes from the nested Encarregado and Aluno
 * objects and include each one only when it is positive. Inserir uses them to insert and return
 * the new code, or to update through Actualizar when Codigo is set. Get reads the two codes back
 * and, when ciclos is positive, asks each nested object to load itself with the same ciclos value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo.Escolar
{
    public class EncarregadoAlunoCentral
    {

        public static string Tabela = Constante.Tabela.EncarregadoAluno;
        public int Codigo { get; set; }
        public EncarregadoCentral Encarregado = new EncarregadoCentral();
        public AlunoCentral Aluno = new AlunoCentral();


        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEncarregado = Constante.Campo.CodEncarregado;
            public static string CodAluno = Constante.Campo.CodAluno;
        }

        public EncarregadoAlunoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        public EncarregadoAlunoCentral()
        {

        }
         

        /// <summary>
        /// Column order, guardian then student, must match GetValores. A zero code omits that
        /// column, so an update leaves the stored code as it was.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {

                if (Encarregado.Codigo > 0)
                {
                    campos.Add(Campos.CodEncarregado);
                }
                if (Aluno.Codigo > 0)
                {
                    campos.Add(Campos.CodAluno);
                }


            }
            catch (Exception)
            {


            }
            return campos;
        }

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();

            try
            {

                if (Encarregado.Codigo > 0)
                {
                    valores.Add(Encarregado.Codigo);
                }
                if (Aluno.Codigo > 0)
                {
                    valores.Add(Aluno.Codigo);
                }
            }
            catch (Exception)
            {


            }
            return valores;
        }

        public int Inserir()
        {
            int ok = 0;

            if (this.Codigo > 0)
            {
                return Actualizar();
            }

            try
            {
                ok = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                // ok is still 0 here, so a failed insert reports 0.
                return ok;
            }

            return ok;
        }

        public int Actualizar()
        {

            try
            {

                // The converted Update result is discarded; Codigo is returned whenever Update
                // does not throw.
                Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));

            }
            catch (Exception)
            {
                return 0;
            }

            return Codigo;
        }

        public EncarregadoAlunoCentral Get(int ciclos)
        {
            try
            {
                // A non-positive Codigo, a missing row or an exception give a new empty link and
                // leave this untouched.
                if (this.Codigo <= 0)
                {
                    return new EncarregadoAlunoCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new EncarregadoAlunoCentral();
                }


                Encarregado.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEncarregado]);
                Aluno.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodAluno]);

                // With ciclos 0 only the two codes are set. With ciclos 1 or more, both nested
                // objects are also loaded from their own tables, each receiving the same ciclos.
                if (ciclos <= 0)
                {
                    return this;
                }

                Encarregado.Get(ciclos);
                Aluno.Get(ciclos);

                return this;

            }
            catch (Exception)
            {
                return new EncarregadoAlunoCentral();

            }




        }
    }

}
