/*
 * Link between a user and a warehouse, with a status, stored in the user-warehouse table. Get
 * loads the link by Codigo and, when asked for one or more cycles, also loads the linked user and
 * warehouse. GetCampos and GetValores produce aligned column and value lists, which Inserir and
 * Actualizar pass to Motor.Conexao. Inserir also stores the new key in Codigo.
 */
using System;
using System.Collections.Generic;
using static SyneVo.ArmazemCentral;

namespace SyneVo
{
    public class ArmazemUsuarioCentral
    {
        public int Codigo { get; set; }
        public UsuarioCentral usuario = new UsuarioCentral();
        public ArmazemCentral Armazem = new ArmazemCentral();
        /// <summary>
        /// Written on every save that has a status of 0 or more. MostrarArmazemEmpresa and
        /// NumeroAcesso count only links with status 1.
        /// </summary>
        public int status { get; set; }
        

        public ArmazemUsuarioCentral() { }
        public ArmazemUsuarioCentral(Object Codigo) { this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo); }

        public static String Tabela = NPSolucoes.Constante.Tabela.UsuarioArmazem;

        public static class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String CodArmazem = NPSolucoes.Constante.Campo.CodArmazem;
            public static String CodUsuario = NPSolucoes.Constante.Campo.CodUsuario;
            public static String status = NPSolucoes.Constante.Campo.status;
       }

        /// <summary>
        /// ciclos limits how much related data is loaded. A value of 0 or less stops after this
        /// row's codes, and a higher value passes ciclos unchanged to usuario.Get and then loads
        /// the warehouse. A missing Codigo, a missing row or any error returns a new empty instance
        /// instead of this.
        /// </summary>
        public ArmazemUsuarioCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0) { return new ArmazemUsuarioCentral(); }
                System.Data.DataTable Ds = Motor.BuscarTabela_com_Criterio(ArmazemUsuarioCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo);
                if (Ds.Rows.Count <= 0) { return new ArmazemUsuarioCentral(); }

                Armazem.Codigo = NPSolucoes.Conversor.GetNumero(Ds.Rows[0][Campos.CodArmazem]);
                usuario.Codigo = NPSolucoes.Conversor.GetNumero(Ds.Rows[0][Campos.CodUsuario]);
                this.status = NPSolucoes.Conversor.GetNumero(Ds.Rows[0][Campos.status]);

                if (ciclos <= 0) { return this; }
                this.usuario.Get(ciclos);
                // The result is not assigned, so if the warehouse load fails, Armazem still holds
                // its code.
                this.Armazem.Get();
               

                return this;
            }
            catch (Exception)
            {

                return new ArmazemUsuarioCentral();
            }
        }

        /// <summary>
        /// Order is CodUsuario, CodArmazem, status, matching GetValores. A zero code is left out of
        /// both lists.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (usuario.Codigo > 0) { Campos.Add(ArmazemUsuarioCentral.Campos.CodUsuario); }
                if (Armazem.Codigo > 0) { Campos.Add(ArmazemUsuarioCentral.Campos.CodArmazem); }
                if (this.status >= 0) { Campos.Add(ArmazemUsuarioCentral.Campos.status); }
              
             }
            catch (Exception)
            {


            }
            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<Object>();
            try
            {

                if (usuario.Codigo > 0) { Valores.Add(usuario.Codigo); }
                if (Armazem.Codigo > 0) { Valores.Add(Armazem.Codigo); }
                if (this.status >= 0) { Valores.Add(status); }
             }
            catch (Exception)
            {


            }
            return Valores;
        }

        /// <summary>
        /// A positive Codigo redirects the call to Actualizar. Otherwise the insert returns the new
        /// key as text, which is parsed into Codigo, and the insert counts as successful only when
        /// that key is above 0.
        /// </summary>
        public Boolean Inserir()
        {
            Boolean InserirDados = false;
            try
            {
                if (Codigo > 0)
                {
                    return Actualizar();
                }
                String Id = Motor.Conexao.InsertGetCodigo(ArmazemUsuarioCentral.Tabela, GetCampos(), GetValores());

                Codigo = NPSolucoes.Conversor.GetNumero(Id);
                if (Codigo > 0) { InserirDados = true; }
                
            }
            catch (Exception)
            {
                return false;
            }
            return InserirDados;
        }
        /// <summary>
        /// Updates the row keyed by Codigo with the fields from GetCampos. Exceptions become false.
        /// </summary>
        public Boolean Actualizar()
        {
            Boolean InserirDados = false;
            try
            {
                InserirDados = Motor.Conexao.Update(ArmazemUsuarioCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return InserirDados;
        }
      
    }

}
