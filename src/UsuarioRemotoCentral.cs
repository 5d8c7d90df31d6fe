/*
 * Loads and saves user accounts in the remote Usuarios table through Motor.conexaoRemota. Get
 * finds a user by Codigo and GetByCodEntidade finds one by entity. Both copy the row into the
 * object and, when ciclos is positive, also load Perfil and Entidade. GetCampos and GetValores
 * build paired column and value lists from the set fields for Inserir, Actualizar and
 * ActualizarRemoto, and Inserir routes to Actualizar when Codigo is positive.
 */
using System;
using System.Data;

using NPSolucoes;
using System.Collections.Generic;

namespace SyneVo
{
    public class UsuarioRemotoCentral
    {
        public int Codigo{ get; set; }
        public string Utilizador{ get; set; }
        public string Nome{ get; set; }
        public string Senha{ get; set; }
        public int Status{ get; set; }

        public PerfilCentral Perfil = new PerfilCentral();
        public EntidadeCentral Entidade = new EntidadeCentral();

        public static string Tabela = Constante.Tabela.Usuarios;

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Utilizador = Constante.Campo.Utilizador;
            public static string Nome = Constante.Campo.Nome;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string Senha = Constante.Campo.Senha;
            public static string CodPerfil = Constante.Campo.CodPerfil;
            public static string Status = Constante.Campo.status;
        }

        public UsuarioRemotoCentral()
        {

        }

        public UsuarioRemotoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns a new empty object on a non-positive Codigo, a missing row or any exception.
        /// With ciclos 0 only the Perfil and Entidade codes are set, and with a positive ciclos
        /// both are loaded and ciclos is passed on to Entidade unchanged.
        /// </summary>
        public UsuarioRemotoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0) { return new UsuarioRemotoCentral(); }
                DataTable _tabela = Motor.BuscarTabela_com_CriterioRemoto(Constante.Tabela.Usuarios, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (_tabela.Rows.Count <= 0) { return new UsuarioRemotoCentral(); }

                Perfil.Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.CodPerfil]);
                Entidade.Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.CodEntidade]);
                Utilizador = _tabela.Rows[0][Campos.Utilizador].ToString();
                Nome = _tabela.Rows[0][Campos.Nome].ToString();
                Senha = _tabela.Rows[0][Campos.Senha].ToString();
                Status = Conversor.GetNumero(_tabela.Rows[0][Campos.Status]);

                if (ciclos <= 0) { return this; }

                Perfil.Get();
                Entidade.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                return new UsuarioRemotoCentral();
            }
        }

        /// <summary>
        /// Uses the first user whose CodEntidade matches, and, unlike Get, also sets Codigo from
        /// that row. On a miss or an error it returns a new empty object, leaving this unchanged
        /// only if no field was assigned yet.
        /// </summary>
        public UsuarioRemotoCentral GetByCodEntidade(int ciclos,int CodEntidade)
        {
            try
            {
                if (CodEntidade <= 0) { return new UsuarioRemotoCentral(); }
                DataTable _tabela = Motor.BuscarTabela_com_CriterioRemoto(Constante.Tabela.Usuarios, Constante.Campo.CodEntidade + " = " + CodEntidade.ToString());
                if (_tabela.Rows.Count <= 0) { return new UsuarioRemotoCentral(); }
                Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.Codigo]);
                Perfil.Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.CodPerfil]);
                Entidade.Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.CodEntidade]);
                Utilizador = _tabela.Rows[0][Campos.Utilizador].ToString();
                Nome = _tabela.Rows[0][Campos.Nome].ToString();
                Senha = _tabela.Rows[0][Campos.Senha].ToString();
                Status = Conversor.GetNumero(_tabela.Rows[0][Campos.Status]);

                if (ciclos <= 0) { return this; }

                Perfil.Get();
                Entidade.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                return new UsuarioRemotoCentral();
            }
        }
        /// <summary>
        /// Paired by index with GetValores. Empty strings are skipped, so an update cannot blank
        /// Nome, Utilizador or Senha. Status is sent whenever it is not negative, which includes 0.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> _Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Nome)) { _Campos.Add(Campos.Nome); }
                if (!string.IsNullOrEmpty(Utilizador)) { _Campos.Add(Campos.Utilizador); }
                if (!string.IsNullOrEmpty(Senha)) { _Campos.Add(Campos.Senha); }
                if (Entidade.Codigo > 0) { _Campos.Add(Campos.CodEntidade); }
                if (Perfil.Codigo > 0) { _Campos.Add(Campos.CodPerfil); }
                if (Status >= 0) { _Campos.Add(Campos.Status); }
            }
            catch (Exception) { }

            return _Campos;
        }

        private List<object> GetValores()
        {
            List<object> _Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Nome)) { _Valores.Add(Nome); }
                if (!string.IsNullOrEmpty(Utilizador)) { _Valores.Add(Utilizador); }
                if (!string.IsNullOrEmpty(Senha)) { _Valores.Add(Senha); }
                if (Entidade.Codigo > 0) { _Valores.Add(Entidade.Codigo); }
                if (Perfil.Codigo > 0) { _Valores.Add(Perfil.Codigo); }
                if (Status >= 0) { _Valores.Add(Status); }
            }
            catch (Exception) { }

            return _Valores;
        }

        /// <summary>
        /// A positive Codigo routes to Actualizar. Otherwise Status becomes 1 and the Insert
        /// result, converted to a number, is returned, with 0 on an exception.
        /// </summary>
        public int Inserir()
        {
            int _retorno = 0;

            if (Codigo > 0) { return Actualizar(); }
            Status = 1;

            try
            {
                _retorno = Conversor.GetNumero(Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return _retorno;
        }

        /// <summary>
        /// Unlike TecnicoRemotoCentral.Actualizar, this returns the converted Update result itself
        /// rather than Codigo.
        /// </summary>
        public int Actualizar()
        {
            int _retorno = 0;
            try
            {
                _retorno = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(),Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return _retorno;
        }

        /// <summary>
        /// Makes the same remote Update call as Actualizar and returns its result in the same way.
        /// </summary>
        public int ActualizarRemoto()
        {
            int _retorno = 0;
            try
            {
                _retorno = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(),Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return _retorno;
        }
    }
}
