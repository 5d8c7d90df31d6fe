/*
 * Keeps link rows between profiles and access rights, each holding a profile code and an access
 * code under its own Codigo. Get, GetByPerfilAcesso and Checked read the first matching row
 * through Motor. Check grants or revokes a right with its child rights by recursing over
 * AcessoCentral.GetByParente, and TemPerfilAcesso answers whether a profile, or the current user's
 * profile, holds a right. Inserir stores the generated key in Codigo, which Eliminar later uses as
 * the delete key. Each database method catches exceptions and returns an empty instance, false, 0
 * or, for Check, the requested state.
 */
using NPMultiSGBD;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class PerfilAcessoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.PerfilAcessos;
        public int Codigo { get; set; }
        public AcessoCentral Acesso = new AcessoCentral();
        public PerfilCentral Perfil = new PerfilCentral();
        public PerfilAcessoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }        
        public PerfilAcessoCentral()
        {           
        }
        /// <summary>
        /// Sets only the linked profile and access codes; Codigo stays 0 until Inserir stores the
        /// generated key.
        /// </summary>
        public PerfilAcessoCentral(object CodPerfil, object CodAcesso)
        {
            this.Perfil.Codigo = NPSolucoes.Conversor.GetNumero(CodPerfil);
            this.Acesso.Codigo = NPSolucoes.Conversor.GetNumero(CodAcesso);
        }

        /// <summary>
        /// Criterios is passed to the query as written and only the first matching row is read. No
        /// match or an exception yields an instance with Codigo 0, which Checked relies on.
        /// </summary>
        public static PerfilAcessoCentral Get(string Criterios)
        {
            try
            {
                DataTable Dados = Motor.BuscarTabela_com_Criterio(Tabela, Criterios);

                if (Dados.Rows.Count == 0)
                    return new PerfilAcessoCentral();

                return new PerfilAcessoCentral(Dados.Rows[0][PerfilAcessoCentral.Campos.Codigo])
                {
                    Perfil = { Codigo = NPSolucoes.Conversor.GetNumero(Dados.Rows[0][PerfilAcessoCentral.Campos.CodPerfil]) },
                    Acesso = { Codigo = NPSolucoes.Conversor.GetNumero(Dados.Rows[0][PerfilAcessoCentral.Campos.CodAcesso]) }
                };
            }
            catch (Exception)
            {

                return new PerfilAcessoCentral();
            }
        }
        /// <summary>
        /// Converts both codes to numbers before building the criterion. The first row is read
        /// without a count check, so when no row matches, the access to Rows[0] throws and the
        /// catch returns an instance with Codigo 0, the same result Get gives.
        /// </summary>
        public static PerfilAcessoCentral GetByPerfilAcesso(object CodPerfil, object CodAcesso)
        {
            try
            {
                string Criterios = "CodPerfil =" + Conversor.GetNumero(CodPerfil).ToString() + " and CodAcesso=" + Conversor.GetNumero(CodAcesso).ToString();
                DataTable Dados = Motor.BuscarTabela_com_Criterio(Tabela, Criterios);

                return new PerfilAcessoCentral(Dados.Rows[0][PerfilAcessoCentral.Campos.Codigo])
                {
                    Perfil = { Codigo = NPSolucoes.Conversor.GetNumero(Dados.Rows[0][PerfilAcessoCentral.Campos.CodPerfil]) },
                    Acesso = { Codigo = NPSolucoes.Conversor.GetNumero(Dados.Rows[0][PerfilAcessoCentral.Campos.CodAcesso]) }
                };
            }
            catch (Exception)
            {

                return new PerfilAcessoCentral();
            }
        }
        /// <summary>
        /// True only when a link row for the pair exists, judged by Get returning a positive
        /// Codigo.
        /// </summary>
        public static bool Checked(object CodPerfil,object CodAcesso)
        {
            try
            {
                return Get("CodAcesso = " + Conversor.GetNumero(CodAcesso).ToString() + " and Codperfil = " + Conversor.GetNumero(CodPerfil).ToString()).Codigo > 0;

            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Granting inserts a row for this pair and then walks every child right recursively, so a
        /// whole subtree is granted. Revoking deletes the pair's row and walks the children in the
        /// same way. Each child is handled even when no row was found for the parent, because
        /// Eliminar on an empty instance only targets Codigo 0. Failures are swallowed and the
        /// method returns the requested state, not whether it succeeded. Granting inserts only
        /// when the pair has no row yet.
        /// </summary>
        public static bool Check(object CodPerfil, object CodAcesso, bool check)
        {
            try
            {
                // Starts from the bare pair so that Inserir writes both codes when granting.
                PerfilAcessoCentral C = new PerfilAcessoCentral(CodPerfil, CodAcesso);
                if (check == true)
                {
                    // Checking first keeps a repeated grant from adding a second row for the same
                    // pair.
                    if (!Checked(CodPerfil, CodAcesso))
                        C.Inserir();
                    
                    foreach ( AcessoCentral A in AcessoCentral.GetByParente(NPSolucoes.Conversor.GetNumero(CodAcesso)))
                    {
                        Check(CodPerfil, A.Codigo, check);
                    }
                }
                else
                {
                    // The row is looked up again because Eliminar deletes by Codigo, which the
                    // bare pair does not carry.
                    C = PerfilAcessoCentral.GetByPerfilAcesso(CodPerfil, CodAcesso);
                    C.Eliminar();
                    foreach(AcessoCentral A in AcessoCentral.GetByParente(NPSolucoes.Conversor.GetNumero(CodAcesso)))
                    {
                        Check(CodPerfil, A.Codigo, check);
                    }
                }
                   

            }
            catch (Exception)
            {
            }
            return check;
        }
        /// <summary>
        /// Deletes by this instance's Codigo alone, so the instance must be loaded or inserted
        /// first.
        /// </summary>
        public bool Eliminar()
        {
            try
            {
                return Motor.Conexao.Delete(Tabela,  "Codigo=" + this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Removes every access link of one profile in a single delete.
        /// </summary>
        public bool EliminarPorPeril(int CodPerfil)
        {
            try
            {
                return Motor.Conexao.Delete(Tabela, "CodPerfil=" + CodPerfil.ToString());
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Column order here, access then profile, must match the value order in GetValores. A code
        /// of 0 drops both its column and its value.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {               
                if(Acesso.Codigo>0)
                    Campos.Add(PerfilAcessoCentral.Campos.CodAcesso );
                if (Perfil.Codigo > 0)
                    Campos.Add(PerfilAcessoCentral.Campos.CodPerfil );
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
                if (Acesso.Codigo > 0)
                    Valores.Add(Acesso.Codigo);
                if (Perfil.Codigo > 0)
                    Valores.Add(Perfil.Codigo);
            }
            catch (Exception)
            {
            }
            return Valores;
        }
        /// <summary>
        /// Returns the key generated for the new row and keeps it in Codigo. A failure returns 0
        /// and leaves Codigo unchanged.
        /// </summary>
        public int Inserir()
        {
            int resultado = 0;
            try
            {
                resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = resultado;
            }
            catch (Exception)
            {
                return 0;
            }
            return resultado;
        }
        /// <summary>
        /// Checks the right for the profile held in Motor.UtizadorCodPerfil. Profile 1 is granted
        /// everything without a query; otherwise any matching link row counts, and an exception
        /// answers false.
        /// </summary>
        public static bool TemPerfilAcesso(int CodAcesso)
        {
            try
            {
                if(Conversor.GetNumero(Motor.UtizadorCodPerfil)==1)
                    return true;

                string Criterio = Campos.CodPerfil + " = " + Motor.UtizadorCodPerfil + " and " + PerfilAcessoCentral.Campos.CodAcesso + " = " + CodAcesso.ToString();
                return Motor.BuscarTabela_com_Criterio(PerfilAcessoCentral.Tabela, Criterio).Rows.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Profile 1 holds every right without any lookup.
        /// </summary>
        public static bool TemPerfilAcesso(int CodAcesso, int codPerfil)
        {
            try
            {
                if (codPerfil == 1)
                    return true;

                // Any row for the pair grants the right, and an exception answers false.
                string Criterio = Campos.CodPerfil + " = " + codPerfil.ToString() + " and " + PerfilAcessoCentral.Campos.CodAcesso + " = " + CodAcesso.ToString();
                return Motor.BuscarTabela_com_Criterio(PerfilAcessoCentral.Tabela, Criterio).Rows.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Column names shared by the lookup criteria and the insert lists.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodAcesso = NPSolucoes.Constante.Campo.CodAcesso;
            public static string CodPerfil = NPSolucoes.Constante.Campo.CodPerfil;
        }
    }

}
