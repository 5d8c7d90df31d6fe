/*
 * Loads a user row and checks login credentials. Get reads the user with code Codigo from the
 * users table, fills the login, name, password, profile and entity, and with ciclos above 0 also
 * loads the profile and the entity. EntrarnoSistema searches the same table by login and encrypted
 * password. On a match it stores the row code in Codigo, which a later Get can use to load the
 * rest.
 */
using NPSolucoes;
using System;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class DocumentoSaidaCentral
    {
     
        public static string Tabela = Constante.Tabela.DocumentoSaida;
        public static class Campos {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Utilizador = Constante.Campo.Utilizador;
            public static string Nome = Constante.Campo.Nome;

            public static string CodEntidade = Constante.Campo.CodEntidade;

            public static string Senha = Constante.Campo.Senha;
            public static string CodPerfil = Constante.Campo.CodPerfil;
            public static string Status = Constante.Campo.status;
    
        }


        public int Codigo { get; set; }
        public string Utilizador { get; set; }
        public String Nome { get; set; }
        public string Senha { get; set; }
        public int Status { get; set; }
        public int Pos { get; set; }
        public PerfilCentral Perfil = new PerfilCentral();
        public EntidadeCentral Entidade = new EntidadeCentral();


        public DocumentoSaidaCentral()
        {
            
        }
        public DocumentoSaidaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
       
        public DocumentoSaidaCentral Get(int ciclos) {
            try
            {
                // Codigo 0 or below, no matching row, or an exception each yield a fresh empty
                // object instead of this.
                if (Codigo <= 0)
                {
                    return new DocumentoSaidaCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.Usuarios, Constante.Campo.Codigo + " = " + Codigo.ToString());



                if (tabela.Rows.Count <= 0)
                {
                    return new DocumentoSaidaCentral();
                }
                this.Perfil.Codigo =Conversor.GetNumero(tabela.Rows[0][Campos.CodPerfil]);
                this.Entidade.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodEntidade]);
                this.Utilizador = tabela.Rows[0][Campos.Utilizador].ToString();
                this.Nome = tabela.Rows[0][Campos.Nome].ToString();
                this.Senha = tabela.Rows[0][Campos.Senha].ToString();
                // Status is read only when the result has that column. Without it, Status keeps
                // whatever value the object already had.
                if (NPSolucoes.Compara.ExisteCampo(tabela, Campos.Status))
                {
                    Status = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Status]);
                }
               
                if (ciclos <= 0)
                {
                    return this;
                }
                // Perfil.Get is called with no depth argument, while Entidade.Get receives the
                // same ciclos.
                Perfil.Get();
                Entidade.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                return new DocumentoSaidaCentral();
            }
        }
        public bool EntrarnoSistema(String login, String senha) {

            try
            {
                if (this==null)
                {
                    return false;
                }
                // Each single quote is doubled so it stays inside the quoted SQL literal, e.g. a'b
                // becomes a''b. The password is encrypted before the comparison, so a match needs
                // the Senha column to hold the encrypted form.
                String loginTexto = (login ?? String.Empty).Replace("'", "''");
                String senhaTexto = (NPSolucoes.Criptografia.criptografar(senha, true) ?? String.Empty).Replace("'", "''");
                String sql = Constante.Campo.Utilizador + " = '" + loginTexto + "' and " + Constante.Campo.Senha + " = '" + senhaTexto + "'";
                DataTable table = Motor.BuscarTabela_com_Criterio(Constante.Tabela.Usuarios,sql);
                if (table.Rows.Count > 0){
                    // Only Codigo is set on success; the other fields stay as they were until Get
                    // is called.
                    this.Codigo = Conversor.GetNumero(table.Rows[0][Campos.Codigo]);
                    return true;
                
                }
                return false;
            }
            catch (Exception)
            {
                return false;

            }
        }
    }
}
