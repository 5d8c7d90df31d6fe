/*
 * Reads and writes ship rows that hold a description and a registration. Inserir and Actualizar
 * both return an int code, so a caller gets the row's code whether the call inserted or updated.
 * Get loads both text fields for Codigo into this instance, and Eliminar removes the row by code.
 * The column and value lists are built in the same order, with empty fields left out. Exceptions
 * give 0, false or a new empty object.
 */
namespace SyneVo.Portuario
{
    using SyneVo;


    using NPSolucoes;
    using NPSolucoes.Constante;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;

    public class NavioPortuarioCentral
    {
        /// <summary>
        /// Set by a static field initializer, which runs before the first use of the class.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Navio;

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public string Matricula { get; set; }

        public NavioPortuarioCentral()
        {
        }

        public NavioPortuarioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }



        /// <summary>
        /// Description comes first, then registration, each only when not empty. GetValores keeps
        /// this order so the two lists line up. An empty field cannot blank a stored value through
        /// Actualizar.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> s = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    s.Add(NavioPortuarioCentral.Campos.Descricao);
                }
                if (!string.IsNullOrEmpty(this.Matricula))
                {
                    s.Add(NavioPortuarioCentral.Campos.Matricula);
                }
                return s;
            }
            catch (Exception)
            {
            }
            return s;
        }

        private List<object> GetValores()
        {
            List<object> s = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    s.Add(Descricao);
                }
                if (!string.IsNullOrEmpty(this.Matricula))
                {
                    s.Add(Matricula);
                }
            }
            catch (Exception)
            {
            }
            return s;
        }

        /// <summary>
        /// A positive Codigo turns an insert into an update. The result is the new row's code from
        /// InsertGetCodigo, or 0 on failure.
        /// </summary>
        public int Inserir()
        {
            int s = 0;
            if (this.Codigo > 0)
            {
                return this.Actualizar();
            }

            try
            {
                s = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, this.GetCampos(), this.GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return s;
        }

        /// <summary>
        /// Returns Codigo when Update does not throw and 0 when it does, matching the int result of
        /// Inserir. Example: Codigo 7 routes Inserir here, and without an exception both return 7.
        /// </summary>
        public int Actualizar()
        {
            try
            {
                NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, this.GetCampos(), this.GetValores(), this.Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return this.Codigo;
        }

        public NavioPortuarioCentral Get()
        {
            try
            {
                // Codigo 0 or below, no row and any exception yield a new empty object. Otherwise
                // this instance is returned after the try block.
                if (Codigo <= 0)
                    return new NavioPortuarioCentral();

                var Query = Motor.BuscarTabela_com_Criterio(NavioPortuarioCentral.Tabela, Campo.Codigo + " = " + Codigo.ToString());
                if (Query.Rows.Count <= 0)
                    return new NavioPortuarioCentral();

                Descricao = Conversor.GetString(Query.Rows[0][NavioPortuarioCentral.Campos.Descricao]);
                Matricula = Conversor.GetString(Query.Rows[0][NavioPortuarioCentral.Campos.Matricula]);




            }
            catch (Exception)
            {
                return new NavioPortuarioCentral();
            }
            return this;
        }

        /// <summary>
        /// Deletes by Codigo. A thrown exception is caught and leaves the result false.
        /// </summary>
        public bool Eliminar()
        {
            bool s = false;
            try
            {
                s = Motor.Conexao.Delete(Tabela, NavioPortuarioCentral.Campos.Codigo + "=" + Codigo.ToString());
            }
            catch (Exception)
            {
            }
            return s;
        }
        public class Campos
        {
            public static string Codigo;

            public static string Descricao;

            public static string Matricula;
            static Campos()
            {
                NavioPortuarioCentral.Campos.Codigo = Campo.Codigo;
                NavioPortuarioCentral.Campos.Descricao = Campo.Descricao;
                NavioPortuarioCentral.Campos.Matricula = Campo.Matricula;
            }

            public Campos()
            {
            }
        }
    }
}
