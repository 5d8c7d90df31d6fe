/*
 * Holds outgoing mail settings (host, account, password, port, SSL flag, status) and moves them to
 * and from the email configuration table. Get reads one row back into the current instance.
 * Inserir either creates a row and receives the new key, or delegates to Actualizar when a key is
 * already set. Both write paths take their columns and values from GetCampos and GetValores, which
 * apply identical tests in identical order so the two lists stay aligned.
 */
using NPMultiSGBD;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    /// <summary>
    /// Descrição resumida de EmailConfigCentral
    /// </summary>
    public class EmailConfigCentral
    {
        /// <summary>
        /// Unlike Tabela in the other classes, this one is an instance field, so it is read per
        /// object.
        /// </summary>
        public string Tabela = NPSolucoes.Constante.Tabela.EmailConfig;
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Hostname = NPSolucoes.Constante.Campo.Hostname;
            public static string Email = NPSolucoes.Constante.Campo.Email;
            public static string Senha = NPSolucoes.Constante.Campo.Senha;
            public static string UseSSl = NPSolucoes.Constante.Campo.Usessl;
            public static string Porta = NPSolucoes.Constante.Campo.Porta;
            public static string status = NPSolucoes.Constante.Campo.status;
        }

        #region Atributos

        public int Codigo { get; set; }
        public string Hostname { get; set; }
        public string Email { get; set; }
        public string Senha { get; set; }
        public int Status { get; set; }
        public int UseSSL { get; set; }
        public int Porta { get; set; }
        #endregion

        public EmailConfigCentral()
        {
        }

        public EmailConfigCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);

        }

        /// <summary>
        /// A nonzero Codigo only gates the query. The SQL does not filter on it: it groups by
        /// codigo and only the first returned row is read, so the loaded settings need not belong
        /// to the requested code. A miss or any exception yields a new instance with default
        /// values.
        /// </summary>
        public EmailConfigCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new EmailConfigCentral();
                }
                DataTable Resultado = (DataTable)Motor.Conexao.Select("SELECT max(codigo) as Codigo, Hostname, Email, Porta, senha, UseSSl, status FROM emailconfig group by Codigo");
                if (Resultado.Rows.Count > 0)
                {
                    this.Hostname = Resultado.Rows[0][Campos.Hostname].ToString();
                    // Numeric columns go through GetNumero, so Porta, Status and UseSSL end up as
                    // integers whatever type the driver returns.
                    this.Porta = NPSolucoes.Conversor.GetNumero(Resultado.Rows[0][Campos.Porta].ToString());
                    this.Status = NPSolucoes.Conversor.GetNumero(Resultado.Rows[0][Campos.status].ToString());
                    this.Email = Resultado.Rows[0][Campos.Email].ToString();
                    this.Senha = Resultado.Rows[0][Campos.Senha].ToString();
                    this.UseSSL = NPSolucoes.Conversor.GetNumero(Resultado.Rows[0][Campos.UseSSl]);
                    return this;
                }
                else
                {
                    return new EmailConfigCentral();
                }

            }
            catch (Exception)
            {
                return new EmailConfigCentral();
            }
        }

        /// <summary>
        /// Text columns are included only when non-empty, but the three integer columns are
        /// included whenever they are zero or more. A fresh object with defaults therefore still
        /// sends Porta, UseSSL and Status as 0, while a negative value leaves that column out.
        /// GetValores must apply the same rule.
        /// </summary>
        private List<string> GetCampos()
        {
            List<String> lista = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Hostname))
                {
                    lista.Add(Campos.Hostname);
                }
                if (!string.IsNullOrEmpty(this.Email))
                {
                    lista.Add(Campos.Email);

                }
                if (!string.IsNullOrEmpty(this.Senha))
                {
                    lista.Add(Campos.Senha);
                }
                if (this.Porta >= 0)
                {
                    lista.Add(Campos.Porta);
                }
                if (this.UseSSL >= 0)
                {
                    lista.Add(Campos.UseSSl);
                }
                if (this.Status >= 0)
                {
                    lista.Add(Campos.status);
                }
                return lista;
            }
            catch (Exception)
            {
            }
            return lista;
        }

        private List<object> GetValores()
        {

            List<object> lista = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Hostname))
                {
                    lista.Add(this.Hostname);
                }
                if (!string.IsNullOrEmpty(this.Email))
                {
                    lista.Add(this.Email);

                }
                if (!string.IsNullOrEmpty(this.Senha))
                {
                    lista.Add(this.Senha);
                }
                if (this.Porta >= 0)
                {
                    lista.Add(this.Porta);
                }
                if (this.UseSSL >= 0)
                {
                    lista.Add(this.UseSSL);
                }
                if (this.Status >= 0)
                {
                    lista.Add(this.Status);
                }
                return lista;
            }
            catch (Exception)
            {
            }
            return lista;
        }

        /// <summary>
        /// With a positive Codigo the call becomes an update, and the boolean from Actualizar is
        /// passed through GetNumero as the return value. Otherwise Status is forced to 1 before the
        /// lists are built, so it is written on insert. The key comes back as text, is parsed into
        /// Codigo and returned, and any exception returns 0 while leaving Codigo unchanged.
        /// </summary>
        public int Inserir()
        {
            if (this.Codigo > 0)
            {
                return NPSolucoes.Conversor.GetNumero(this.Actualizar());
            }
            this.Status = 1;
            try
            {
                string Respota = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                this.Codigo = NPSolucoes.Conversor.GetNumero(Respota);

            }
            catch (Exception ex)
            {
                return 0;
            }

            return this.Codigo;
        }

        /// <summary>
        /// Updates the row identified by Codigo with whichever columns GetCampos includes; omitted
        /// columns keep their stored values. Exceptions become false.
        /// </summary>
        public bool Actualizar()
        {
            bool Editado = false;
            try
            {
                Editado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return Editado;
        }
    }
}
