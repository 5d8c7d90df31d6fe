/*
 * Maps a user-log row that holds a user code, an expiry date, a password value and a status. Get
 * loads the row for Codigo and, with ciclos above zero, the user through UsuarioCentral.Get.
 * Inserir ties the row to the logged-in user from Motor, marks it active and keeps the new key,
 * while Actualizar rewrites the row by Codigo. Both use GetCampos and GetValores, which must list
 * the same fields in the same order.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class LogUsuarioCentral
    {
        public static string Tabela = Constante.Tabela.LogUsuario;
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            /// <summary>
            /// The Data property is stored in the expiry-date column.
            /// </summary>
            public static string Data = Constante.Campo.DataExpiracao;
            public static string Senha = Constante.Campo.Senha;
            public static string CodUsuario = Constante.Campo.CodUsuario;
            public static string Status = Constante.Campo.status;
        }

        public int Codigo { get; set; }
        public UsuarioCentral usuario = new UsuarioCentral();
        public DateTime Data { get; set; }
        public string Senha { get; set; }
        public int status { get; set; }

        public LogUsuarioCentral()
        {

        }

        public LogUsuarioCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Any failure, including no row for Codigo, returns a new empty instance; ciclos is passed
        /// unchanged to UsuarioCentral.Get.
        /// </summary>
        public LogUsuarioCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                    return new LogUsuarioCentral();
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Constante.Tabela.LogUsuario, Constante.Campo.Codigo + " = " + this.Codigo);

                if (Dt.Rows.Count <= 0)
                    return new LogUsuarioCentral();
                this.usuario.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodUsuario]);
                this.Data = Conversor.GetDateTime(Dt.Rows[0][Campos.Data]);
                this.Senha = Dt.Rows[0][Campos.Senha].ToString();
                this.status = Conversor.GetNumero(Dt.Rows[0][Campos.Status]);
                if (ciclos <= 0)
                    return this;
                this.usuario.Get(ciclos);

                return this;

            }
            catch (Exception)
            {
                return new LogUsuarioCentral();
            }

        }

        /// <summary>
        /// status is sent whenever it is 0 or more, so the default 0 is written unless it is set
        /// negative; Data, Senha and the user code are sent only when set.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (this.Data != default(DateTime))
                    Campos.Add(LogUsuarioCentral.Campos.Data);
                if (!String.IsNullOrEmpty(this.Senha))
                    Campos.Add(LogUsuarioCentral.Campos.Senha);
                if (this.usuario.Codigo > 0)
                    Campos.Add(LogUsuarioCentral.Campos.CodUsuario);
                if (this.status >= 0)
                    Campos.Add(LogUsuarioCentral.Campos.Status);
            }
            catch (Exception)
            {

            }

            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (this.Data != default(DateTime))
                    Valores.Add(this.Data);
                if (!String.IsNullOrEmpty(this.Senha))
                    Valores.Add(this.Senha);
                if (this.usuario.Codigo > 0)
                    Valores.Add(this.usuario.Codigo);
                if (this.status >= 0)
                    Valores.Add(this.status);

            }
            catch (Exception)
            {

            }

            return Valores;
        }

        /// <summary>
        /// A positive Codigo routes to Actualizar. Otherwise usuario.Codigo is replaced by
        /// Motor.UtilizadorCodigo and status is forced to 1 before the lists are built. Returns
        /// true only when a positive key comes back, and keeps that key in Codigo.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            try
            {
                if (this.Codigo > 0)
                    return Actualizar();
                usuario.Codigo = Conversor.GetNumero(Motor.UtilizadorCodigo);
                this.status = 1;
                string Id = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                this.Codigo = Conversor.GetNumero(Id);
                if (this.Codigo > 0)
                    Resultado = true;
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        /// <summary>
        /// Returns the connection's result for the row keyed by Codigo; exceptions give false.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
    }
}
