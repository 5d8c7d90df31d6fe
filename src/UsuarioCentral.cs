

/*
 * Maps one row of the users table to an object and handles sign-in on two connections: the local
 * one through Motor.Conexao and BuscarTabela_com_Criterio, and the remote one through the
 * ...Remoto calls and Motor.conexaoRemota. Get, GetByCodEntidade and GetRemoto fill the instance
 * from the first matching row. When ciclos is positive they also load the linked profile and
 * entity. The login and loginNP entry points encrypt the typed password, match it against the
 * stored value, then copy the user's details into static session fields on Motor. Inserts and
 * updates send only the fields that are set, using the paired lists built by GetCampos and
 * GetValores, and several static helpers read session state on Motor.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
namespace SyneVo
{
    public class UsuarioCentral
    {
        /// <summary>
        /// Table name used by the inserts, updates and most criteria below; some hand-written
        /// queries name Usuarios directly instead.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Usuarios;
        /// <summary>
        /// Column names used to index rows and to build the insert and update lists; the literal
        /// SQL strings further down spell some columns directly and do not go through these.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Utilizador = NPSolucoes.Constante.Campo.Utilizador;
            public static string Nome = NPSolucoes.Constante.Campo.Nome;
            public static string CodEntidade = NPSolucoes.Constante.Campo.CodEntidade;
            public static string Senha = NPSolucoes.Constante.Campo.Senha;
            public static string CodPerfil = NPSolucoes.Constante.Campo.CodPerfil;
            public static string Email = NPSolucoes.Constante.Campo.Email;
            public static string Secreto = NPSolucoes.Constante.Campo.Secreto;
            public static string Status = NPSolucoes.Constante.Campo.status;
        };



        public int Codigo { get; set; }

        public string Utilizador { get; set; }

        public string Nome { get; set; }

        public string Senha { get; set; }

        /// <summary>
        /// The linked objects start non-null so Get and GetCampos can read and set their Codigo
        /// without checks; only Codigo is filled until a Get with a positive ciclos loads the rest.
        /// </summary>
        public PerfilCentral Perfil = new PerfilCentral();
        public EntidadeCentral Entidade = new EntidadeCentral();
        /// <summary>
        /// Used only by GetRemoto, which copies the entity code here and loads this object instead
        /// of Entidade.
        /// </summary>
        public EntidadeRemotaCentral entidadeRemota = new EntidadeRemotaCentral();
        

        public int Status { get; set; }

        public string Secreto { get; set; }

        public string Email { get; set; }



        public UsuarioCentral()
        {
        }

        /// <summary>
        /// Converts the given object with Conversor.GetNumero and stores it as Codigo, ready for
        /// Get to load that row.
        /// </summary>
        public UsuarioCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal. On MySQL each backslash is doubled
        /// first, then every single quote is doubled, so O'Neil becomes O''Neil. Null is returned
        /// unchanged, and in the concatenations below it becomes an empty string.
        /// </summary>
        private static string Escapar(string valor)
        {
            if (valor != null && NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL) valor = valor.Replace("\\", "\\\\");
            return valor == null ? valor : valor.Replace("'", "''");
        }

        /// <summary>
        /// Loads the row whose code equals this.Codigo into this instance and returns it. A code of
        /// zero or less, no row, or any exception returns a new empty instance instead, so callers
        /// must use the returned object. With ciclos 0 only the profile and entity codes are
        /// filled. With a positive value Perfil.Get and Entidade.Get(ciclos) also run, and ciclos
        /// is passed on unchanged.
        /// </summary>
        public UsuarioCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new UsuarioCentral();
                }

                DataTable retorno = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.Usuarios, NPSolucoes.Constante.Campo.Codigo + " = " + this.Codigo);

                if (retorno.Rows.Count <= 0)
                {
                    return new UsuarioCentral();
                }
                this.Perfil.Codigo = Conversor.GetNumero(retorno.Rows[0][Campos.CodPerfil]);
                this.Entidade.Codigo = Conversor.GetNumero(retorno.Rows[0][Campos.CodEntidade]);
                this.Utilizador = retorno.Rows[0][Campos.Utilizador].ToString();
                this.Nome = retorno.Rows[0][Campos.Nome].ToString();
                this.Senha = retorno.Rows[0][Campos.Senha].ToString();
                this.Status = Conversor.GetNumero(retorno.Rows[0][Campos.Status]);
                this.Secreto = retorno.Rows[0][Campos.Secreto].ToString();
                this.Email = retorno.Rows[0][Campos.Email].ToString();

                if (ciclos <= 0)
                {
                    return this;
                }
                this.Perfil.Get();
                this.Entidade.Get(ciclos);
                return this;
            }
            catch (Exception ex)
            {
                // The exception is discarded, so a failed query looks to the caller the same as a
                // missing user: an empty instance.
                ex.Message.ToString();
                return new UsuarioCentral();
            }
        }
        /// <summary>
        /// Works like Get, but finds the user by entity code and also takes Codigo from the row;
        /// when several users share the entity, the first row returned is used.
        /// </summary>
        public UsuarioCentral GetByCodEntidade(int ciclos, int CodEntidade)
        {
            try
            {
                if (CodEntidade <= 0)
                {
                    return new UsuarioCentral();
                }

                DataTable retorno = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.Usuarios, NPSolucoes.Constante.Campo.CodEntidade + " = " + CodEntidade);

                if (retorno.Rows.Count <= 0)
                {
                    return new UsuarioCentral();
                }
                this.Codigo = Conversor.GetNumero(retorno.Rows[0][Campos.Codigo]);
                this.Perfil.Codigo = Conversor.GetNumero(retorno.Rows[0][Campos.CodPerfil]);
                this.Entidade.Codigo = Conversor.GetNumero(retorno.Rows[0][Campos.CodEntidade]);
                this.Utilizador = retorno.Rows[0][Campos.Utilizador].ToString();
                this.Nome = retorno.Rows[0][Campos.Nome].ToString();
                this.Senha = retorno.Rows[0][Campos.Senha].ToString();
                this.Status = Conversor.GetNumero(retorno.Rows[0][Campos.Status]);
                this.Secreto = retorno.Rows[0][Campos.Secreto].ToString();
                this.Email = retorno.Rows[0][Campos.Email].ToString();

                if (ciclos <= 0)
                {
                    return this;
                }
                this.Perfil.Get();
                this.Entidade.Get(ciclos);
                return this;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return new UsuarioCentral();
            }
        }

        /// <summary>
        /// Loads from the remote connection. Unlike Get, it leaves Secreto and Email untouched and
        /// copies the entity code into entidadeRemota. With a positive ciclos it calls
        /// Perfil.GetRemoto and entidadeRemota.Get instead of Entidade.Get, so Entidade keeps only
        /// its code.
        /// </summary>
        public UsuarioCentral GetRemoto(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                {
                    return new UsuarioCentral();
                }

                DataTable retorno = Motor.BuscarTabela_com_CriterioRemoto(NPSolucoes.Constante.Tabela.Usuarios, NPSolucoes.Constante.Campo.Codigo + " = " + this.Codigo);

                if (retorno.Rows.Count <= 0)
                {
                    return new UsuarioCentral();
                }
                this.Perfil.Codigo = Conversor.GetNumero(retorno.Rows[0][Campos.CodPerfil]);

                this.Utilizador = retorno.Rows[0][Campos.Utilizador].ToString();
                this.Nome = retorno.Rows[0][Campos.Nome].ToString();

                this.Senha = retorno.Rows[0][Campos.Senha].ToString();
                this.Entidade.Codigo = Conversor.GetNumero(retorno.Rows[0][Campos.CodEntidade]);
                this.entidadeRemota.Codigo = this.Entidade.Codigo;
                this.Status = Conversor.GetNumero(retorno.Rows[0][Campos.Status]);

                if (ciclos <= 0)
                {
                    return this;
                }
                this.Perfil.GetRemoto();
                this.entidadeRemota.Get(ciclos);
                return this;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return new UsuarioCentral();
            }
        }

        /// <summary>
        /// Lists active users (status 1) whose name contains Nome, with code, name and profile
        /// description. For example, Nome "Ana" gives like '%Ana%'. An empty or null Nome gives
        /// '%%', which lists every active user that has a matching profile row through the inner
        /// join. On failure an empty table with no columns is returned.
        /// </summary>
        public static DataTable BuscarListaUtilizadores(string Nome)
        {
            DataTable Itens = new DataTable();
            try
            {
                string strQuery = "select Usuarios.codigo, Usuarios.nome, perfil.descricao from Usuarios join perfil on perfil.codigo = Usuarios.codperfil";
                strQuery += " where Usuarios.status=1 and Usuarios.nome like '%" + Escapar(Nome) + "%'";
                Itens = Motor.Conexao.Select(strQuery); ;
            }
            catch (Exception ex)
            {
                _ = ex.Message.ToString();
            }
            return Itens;
        }

        /// <summary>
        /// Checks credentials on the remote connection and requires status 1. The typed password
        /// goes through criptografar(senha, true) and is compared with the stored column, so Senha
        /// is kept in that encrypted form. On a match it sets Codigo and replaces
        /// Motor.UtilizadorRemoto with the result of GetRemoto(1), which is this instance when the
        /// reload succeeds.
        /// </summary>
        private bool EntrarnoSistemaNP(string login, string senha)
        {
            try
            {
                if (this == null)
                {
                    return false;
                }
                string con = NPSolucoes.Constante.Campo.Utilizador + " = '" + Escapar(login) + "' and " + NPSolucoes.Constante.Campo.Senha + " = '" + Escapar(NPSolucoes.Criptografia.criptografar(senha, true)) + "' and status=1";
                DataTable dtResult = Motor.BuscarTabela_com_CriterioRemoto(Tabela, con);
                if (dtResult.Rows.Count > 0)
                {
                    this.Codigo = Conversor.GetNumero(dtResult.Rows[0][Campos.Codigo]);
                    // loginNP reads the user back from Motor.UtilizadorRemoto, not from the
                    // instance it called, so this assignment is what hands the loaded data to it.
                    Motor.UtilizadorRemoto = this.GetRemoto(1);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return false;
            }
        }

        /// <summary>
        /// Local version of the credential check; it has no status filter and sets only Codigo,
        /// leaving login to load the rest with Get(1).
        /// </summary>
        private bool EntrarnoSistema(string login, string senha)
        {
            try
            {
                if (this == null)
                {
                    return false;
                }
                string con = NPSolucoes.Constante.Campo.Utilizador + " = '" + Escapar(login) + "' and " + NPSolucoes.Constante.Campo.Senha + " = '" + Escapar(NPSolucoes.Criptografia.criptografar(senha, true)) + "'";
                DataTable dtResult = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.Usuarios, con);
                if (dtResult.Rows.Count > 0)
                {
                    this.Codigo = Conversor.GetNumero(dtResult.Rows[0][Campos.Codigo]);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return false;
            }
        }

        /// <summary>
        /// Checks the typed credentials locally. On a match it asks AcessoCentral.TemAcesso whether
        /// that user's profile may use the item named by _Parente and Descricao. False is returned
        /// for no match or any exception.
        /// </summary>
        public static bool VerificarAcesso(string Nome, string senha, string _Parente, string Descricao)
        {
            bool bl = false;
            try
            {
                string con = NPSolucoes.Constante.Campo.Utilizador + " = '" + Escapar(Nome) + "' and " + NPSolucoes.Constante.Campo.Senha + " = '" + Escapar(NPSolucoes.Criptografia.criptografar(senha, true)) + "'";
                DataTable dtCons = Motor.BuscarTabela_com_Criterio(Tabela, con);
                if (dtCons.Rows.Count > 0)
                {
                    // The user code is taken from the first column by position, so this relies on
                    // the table's column order putting the code first.
                    var user = new UsuarioCentral(Conversor.GetNumero(dtCons.Rows[0][0])).Get(1);
                    bl = AcessoCentral.TemAcesso(_Parente, Descricao, user.Perfil.Codigo);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return bl;
        }

        /// <summary>
        /// Returns a delegate instead of running the login. Each call of the delegate signs in
        /// locally and yields a boxed KeyValuePair&lt;bool, string&gt; holding the outcome and a
        /// message.
        /// </summary>
        public static Func<string, string, object> login()
        {
            Func<string, string, object> Start = (nome, senha) =>
            {
                // Motor.Utilizador is reset before the check, so a failed attempt leaves it as an
                // empty user.
                Motor.Utilizador = new UsuarioCentral();
                if (Motor.Utilizador.EntrarnoSistema(nome, senha))
                {
                    // The session fields below are filled before the exact-match test that
                    // follows, so they stay set even when that test denies access.
                    Motor.Utilizador = Motor.Utilizador.Get(1);
                    Motor.UtilizadorSenha = NPSolucoes.Criptografia.decriptografar(Motor.Utilizador.Senha, true);
                    Motor.UtilizadorLogin = Motor.Utilizador.Utilizador;
                    Motor.UtilizadorNome = Motor.Utilizador.Nome;
                    Motor.UtilizadorPerfil = Motor.Utilizador.Perfil.Descricao;
                    Motor.UtizadorCodPerfil = Motor.Utilizador.Perfil.Codigo.ToString();
                    SaftMotor.UtilizadorCodigo = Motor.Utilizador.Codigo.ToString();
                    Motor.UtilizadorCodigo = Motor.Utilizador.Codigo;
                    Motor.UtilizadorCodEntidade = Motor.Utilizador.Entidade.Codigo;
                    Motor.UtilizadorPOS = Motor.Utilizador.Perfil.Pos;
                    // string.Equals is ordinal and case-sensitive, while the database criterion
                    // follows its own collation; typing admin for a stored Admin may pass the
                    // query but is denied here.
                    if (!nome.Equals(Motor.Utilizador.Utilizador) || !senha.Equals(NPSolucoes.Criptografia.decriptografar(Motor.Utilizador.Senha, true)))
                    {
                        KeyValuePair<bool, string> ret = new KeyValuePair<bool, string>(false, "Acesso Negado. Verifique os dados inseridos");
                        return ret;
                    }

                    // Only a fully matched login reaches Motor.CarregarTurno and sets
                    // Motor.Carrega.Alterou.
                    Motor.CarregarTurno();
                    Motor.Carrega.Alterou = true;
                    return new KeyValuePair<bool, string>(true, "sucesso");
                }
                return new KeyValuePair<bool, string>(false, "Erro ao efectuar. Verifique os dados inseridos");

            };
            return Start;
        }

        /// <summary>
        /// Remote counterpart of login. It signs in through EntrarnoSistemaNP, copies the user into
        /// the ...Remoto fields on Motor, and returns true only when name and password also match
        /// exactly; any exception yields false.
        /// </summary>
        public static bool loginNP(string nome, string senha)
        {
            bool bl = false;
            try
            {
                // Set before the call because EntrarnoSistemaNP runs on this instance and then
                // replaces Motor.UtilizadorRemoto itself on success.
                Motor.UtilizadorRemoto = new UsuarioCentral();
                if (Motor.UtilizadorRemoto.EntrarnoSistemaNP(nome, senha))
                {
                    Motor.UtilizadorSenhaRemoto = NPSolucoes.Criptografia.decriptografar(Motor.UtilizadorRemoto.Senha, true);
                    Motor.UtilizadorLoginRemoto = Motor.UtilizadorRemoto.Utilizador;
                    Motor.UtilizadorNomeRemoto = Motor.UtilizadorRemoto.Nome;
                    Motor.UtilizadorCodEntidadeRemoto = Motor.UtilizadorRemoto.Entidade.Codigo;
                    Motor.UtilizadorPerfilRemoto = Motor.UtilizadorRemoto.Perfil.Descricao;
                    Motor.UtilizadorCodigoRemoto = Motor.UtilizadorRemoto.Codigo;
                    Motor.UtizadorCodPerfilRemoto = Motor.UtilizadorRemoto.Perfil.Codigo;

                    if (!nome.Equals(Motor.UtilizadorRemoto.Utilizador) || !senha.Equals(NPSolucoes.Criptografia.decriptografar(Motor.UtilizadorRemoto.Senha, true)))
                    {
                        return false;
                    }

                    Motor.Carrega.Alterou = true;
                    bl = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return bl;
        }

        /// <summary>
        /// Returns true when the signed-in user, found by Motor.UtilizadorCodigo, has a null email.
        /// It returns false when an email is set, the row is missing or the query fails.
        /// </summary>
        public static bool RepositorSenha()
        {
            bool bl = false;
            try
            {
                string strQuery = "SELECT* FROM " + Tabela + " WHERE codigo = '" + Motor.UtilizadorCodigo.ToString() + "' and email is null";
                DataTable dtResult = Motor.Conexao.Select(strQuery);

                if (dtResult.Rows.Count > 0)
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return bl;
        }

        /// <summary>
        /// Reads LogUsuario for the signed-in user. It returns true when there are no entries at
        /// all, or when an entry with Status 1 has DataExpiracao at or before the database's
        /// current time; otherwise it returns false. Query failures also give false.
        /// </summary>
        public static bool VerificarSenha()
        {
            bool bl = false;
            try
            {
                string strQuery = "SELECT* FROM LogUsuario WHERE CodUsuario = '" + Motor.UtilizadorCodigo.ToString() + "'";
                DataTable dtResult = Motor.Conexao.Select(strQuery);

                if (dtResult.Rows.Count == 0)
                {
                    return true;
                }

                // NOW() is evaluated by the database, so expiry follows the server clock rather
                // than this machine's.
                DataTable dtVerificar = Motor.Conexao.Select("SELECT*FROM LogUsuario WHERE CodUsuario='" + Motor.UtilizadorCodigo.ToString() + "' and DataExpiracao<=NOW() and Status=1;");

                if (dtVerificar.Rows.Count == 0)
                {
                    DataTable dt = Motor.Conexao.Select("SELECT * FROM LogUsuario WHERE CodUsuario = '" + Motor.UtilizadorCodigo.ToString() + "'");
                    if (dt.Rows.Count == 0)
                    {
                        // Inserts a LogUsuario entry whose Data is 30 days after the local current
                        // time.
                        LogUsuarioCentral log = new LogUsuarioCentral
                        {
                            Senha = NPSolucoes.Criptografia.criptografar(NPSolucoes.Criptografia.decriptografar(Motor.UtilizadorSenha, true), true),
                            Data = DateTime.Now.AddDays(30)
                        };

                        log.Inserir();
                    }
                    bl = false;
                }
                else
                {
                    bl = true;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return bl;
        }

        /// <summary>
        /// Builds the column list for Inserir and the update methods. GetValores must test the same
        /// conditions in the same order, because the two lists are paired by position. Empty
        /// strings and codes of zero or less are left out, so an update cannot clear them. Codigo
        /// is never sent; Update uses it to pick the row.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Nome))
                {
                    Campos.Add(UsuarioCentral.Campos.Nome);
                }

                if (!String.IsNullOrEmpty(Utilizador))
                {
                    Campos.Add(UsuarioCentral.Campos.Utilizador);
                }

                if (!String.IsNullOrEmpty(Senha))
                {
                    Campos.Add(UsuarioCentral.Campos.Senha);

                }

                if (this.Entidade.Codigo > 0)
                {
                    Campos.Add(UsuarioCentral.Campos.CodEntidade);
                }

                if (this.Perfil.Codigo > 0)
                {
                    Campos.Add(UsuarioCentral.Campos.CodPerfil);
                }

                if (!String.IsNullOrEmpty(this.Secreto))
                {
                    Campos.Add(UsuarioCentral.Campos.Secreto);
                }

                if (!String.IsNullOrEmpty(this.Email))
                {
                    Campos.Add(UsuarioCentral.Campos.Email);
                }

                // Status is sent whenever it is zero or more; a new instance has Status 0, so an
                // update from it writes 0 unless Status was set.
                if (Status >= 0)
                {
                    Campos.Add(UsuarioCentral.Campos.Status);
                }



            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return Campos;
        }

        /// <summary>
        /// Values paired with GetCampos by position. For example, Nome Ana, empty Utilizador, Senha
        /// set, Entidade 0, Perfil code 2 and Status 1 give columns Nome, Senha, CodPerfil, Status
        /// with values Ana, the Senha text, 2, 1.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Campos = new List<object>();

            try
            {
                if (!String.IsNullOrEmpty(this.Nome))
                {
                    Campos.Add(this.Nome);
                }

                if (!String.IsNullOrEmpty(this.Utilizador))
                {
                    Campos.Add(this.Utilizador);
                }

                if (!String.IsNullOrEmpty(this.Senha))
                {
                    // Senha is written as held, so it must already be in the form
                    // criptografar(..., true) produces for the login checks to match it.
                    Campos.Add(this.Senha);
                }

                if (this.Entidade.Codigo > 0)
                {
                    Campos.Add(this.Entidade.Codigo);
                }

                if (this.Perfil.Codigo > 0)
                {
                    Campos.Add(this.Perfil.Codigo);
                }

                if (!String.IsNullOrEmpty(this.Secreto))
                {
                    Campos.Add(this.Secreto);
                }

                if (!String.IsNullOrEmpty(this.Email))
                {
                    Campos.Add(this.Email);
                }

                if (Status >= 0)
                {
                    Campos.Add(Status);
                }


            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return Campos;
        }

        /// <summary>
        /// Updates instead when Codigo is positive. Otherwise Status is forced to 1 so the new user
        /// is active, and the code from InsertGetCodigo is returned. That code is not copied into
        /// Codigo. Failure returns 0.
        /// </summary>
        public int Inserir()
        {
            int codigo = 0;
            if (Codigo > 0)
            {
                return this.Actualizar();
            }
            Status = 1;
            try
            {
                codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return 0;
            }
            return codigo;
        }

        /// <summary>
        /// Writes the set fields to the row with this.Codigo on the local connection and returns
        /// what Update reports, converted with Conversor.GetNumero; an exception returns 0.
        /// </summary>
        public int Actualizar()
        {
            int codigo = 0;
            try
            {
                codigo = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return 0;
            }
            return codigo;
        }

        /// <summary>
        /// Same update, sent through Motor.conexaoRemota.
        /// </summary>
        public int ActualizarRemoto()
        {
            int codigo = 0;
            try
            {
                codigo = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return 0;
            }
            return codigo;
        }

        /// <summary>
        /// True when the company in Motor.Empresa has a pending document recorded for the given
        /// user. Inner joins mean a document whose type, entity or user row is missing is not
        /// counted. The query is built before the try, so an error reading Motor.Empresa reaches
        /// the caller instead of returning false.
        /// </summary>
        public static bool TemDocumentoPendente(int CodUtilizador)
        {
            bool bl = false;
            string strQuery = "select documentos.codigo, documentos.Hora, tipodocumento.descricao as documento, tipodocumento.financeiro, entidades.nome, documentos.total from documentos";
            strQuery += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento join entidades on entidades.codigo = documentos.codentidade join usuarios on usuarios.codigo = documentos.codusuario";
            strQuery += " where documentos.Pendente = 1 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and Documentos.CodUsuario=" + CodUtilizador.ToString();
            try
            {
                DataTable retorno = Motor.Conexao.Select(strQuery);
                if (retorno.Rows.Count > 0)
                {
                    bl = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return bl;
        }

        /// <summary>
        /// Returns the same pending documents as TemDocumentoPendente, with their code, time, type
        /// description as documento, financeiro flag, entity name and total; a failed query gives
        /// an empty table.
        /// </summary>
        public static DataTable BuscarDocumentoPendenteSemproduto(int CodUtilizador)
        {
            DataTable Itens = new DataTable();
            string strQuery = "select documentos.codigo, documentos.Hora, tipodocumento.descricao as documento, tipodocumento.financeiro, entidades.nome, documentos.total from documentos";
            strQuery += " join tipodocumento on tipodocumento.codigo = documentos.codtipodocumento join entidades on entidades.codigo = documentos.codentidade join usuarios on usuarios.codigo = documentos.codusuario";
            strQuery = strQuery + " where documentos.Pendente = 1 and documentos.codempresa=" + Motor.Empresa.Codigo.ToString() + " and Documentos.CodUsuario=" + CodUtilizador.ToString();
            try
            {
                Itens = Motor.Conexao.Select(strQuery);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return Itens;
        }
        /// <summary>
        /// True when another user already has this login name. Rows with the given code are
        /// excluded so a user being edited does not clash with itself, and codigo 0 compares
        /// against every user whose code is not 0.
        /// </summary>
        public static bool VerificarNome(string text, int codigo)
        {
            bool bl = false;
            try
            {
                string strQuery = string.Format(" select * from Usuarios where Usuarios.Utilizador='{0}' and Usuarios.Codigo<>{1}", Escapar(text), codigo);
                DataTable dtResult = Motor.Conexao.Select(strQuery);

                if (dtResult.Rows.Count > 0)
                {
                    bl = true;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return bl;
        }

        /// <summary>
        /// True when any user has the given profile code, so the result tells whether the profile
        /// is still assigned to users.
        /// </summary>
        public static bool VerificarPerfil(int CodPerfil)
        {
            bool bl = false;
            try
            {
                string strQuery = string.Format("SELECT * FROM {0} where {1} = {2}", Tabela,Campos.CodPerfil, CodPerfil);
                DataTable dtResult = Motor.Conexao.Select(strQuery);

                if (dtResult.Rows.Count > 0)
                {
                    bl = true;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return bl;
        }
    }
}
