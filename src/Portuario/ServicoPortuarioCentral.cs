/*
 * Reads and writes port-service rows that carry only a description, and both write paths return
 * int codes. Inserir sends a positive Codigo to Actualizar, which returns that same code.
 * Otherwise Inserir returns the new code from InsertGetCodigo. The column and value lists hold at
 * most the description, Eliminar removes the row by code, and exceptions give 0 or false.
 */
namespace SyneVo.Portuario
{
    using SyneVo;


    using NPSolucoes;
    using NPSolucoes.Constante;
    using System;
    using System.Collections.Generic;

    public class ServicoPortuarioCentral
    {
        /// <summary>
        /// Set by a static field initializer, which runs before the first use of the class.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Servicoportuario;

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public ServicoPortuarioCentral()
        {
        }

        public ServicoPortuarioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// With an empty Descricao, this list and GetValores are both empty, so no column is
        /// written.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> s = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    s.Add(ServicoPortuarioCentral.Campos.Descricao);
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
            }
            catch (Exception)
            {
            }
            return s;
        }

        /// <summary>
        /// Example: Codigo 0 inserts and returns the generated code, Codigo 3 updates row 3 and
        /// returns 3, and a thrown exception returns 0.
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

                s = NPSolucoes.Conversor.GetNumero(SyneVo.Motor.Conexao.InsertGetCodigo(Tabela, this.GetCampos(), this.GetValores()));


            }
            catch (Exception)
            {
                return 0;
            }
            return s;
        }

        /// <summary>
        /// Returns this.Codigo unless Update throws, in which case it returns 0.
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

        /// <summary>
        /// Deletes by Codigo. A caught exception leaves the result false.
        /// </summary>
        public bool Eliminar()
        {
            bool s = false;
            try
            {
                s = SyneVo.Motor.Conexao.Delete(Tabela, ServicoPortuarioCentral.Campos.Codigo + "=" + Codigo.ToString());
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

            /// <summary>
            /// Copies the shared column names on first access to Campos.
            /// </summary>
            static Campos()
            {
                ServicoPortuarioCentral.Campos.Codigo = Campo.Codigo;
                ServicoPortuarioCentral.Campos.Descricao = Campo.Descricao;
            }

            public Campos()
            {
            }
        }
    }
}
