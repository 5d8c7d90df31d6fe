/*
 * Maps rows of the access table to AcessoCentral objects and back, and answers whether the current
 * user or a given profile may use a named access. Each access belongs to a module and may sit
 * under a parent access, and GetListaPrincipais treats Parente 0 as a top-level entry. Reads go
 * through Motor.BuscarTabela_com_Criterio with a hand-built criterion. Writes go through
 * Motor.Conexao, using the index-aligned column and value lists from GetCampos and GetValores.
 * Criteria built from a description pass the text through Escapar first, and the query and write
 * methods catch all exceptions and return an empty object, an empty array, 0 or false.
 */
namespace SyneVo
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using NPSolucoes;
    using NPSolucoes.Constante;

    public class AcessoCentral
    {       
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Parente { get; set; }
        /// <summary>
        /// Created with every instance so the constructors and Get's nested initializer can set
        /// Modulo.Codigo without a null check; only its Codigo is read or written here.
        /// </summary>
        public ModuloCentral Modulo = new ModuloCentral();
        public static string Tabela = Constante.Tabela.Acessos;

        /// <summary>
        /// These column names serve both to read DataRow cells and as the column list for inserts
        /// and updates.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string CodModulo = Constante.Campo.CodModulo;
            public static string Parente = Constante.Campo.Parente;
        }

        public AcessoCentral()
        {
        }
        
        /// <summary>
        /// Takes a raw cell value, such as a DataRow item, and turns it into the numeric code
        /// through Conversor.GetNumero.
        /// </summary>
        public AcessoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        
        /// <summary>
        /// Holds the three values Gravar searches and inserts by; Codigo stays 0 until Inserir sets
        /// it.
        /// </summary>
        public AcessoCentral(int CodModulo, int Parente, string Descricao)
        {
            this.Modulo.Codigo = CodModulo;
            this.Parente = Parente;
            this.Descricao = Descricao;
        }

        /// <summary>
        /// Doubles single quotes, and backslashes on MySQL, so the text can sit inside a '...' literal in a criterion. Null
        /// stays null and is then concatenated as empty text.
        /// </summary>
        private static string Escapar(string valor)
        {
            if (valor != null && NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL) valor = valor.Replace("\\", "\\\\");
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Criterio is passed on as it stands, so callers build and escape it. Only the first
        /// matching row is used, and no match or an error yields a new AcessoCentral whose Codigo
        /// is 0.
        /// </summary>
        public static AcessoCentral Get(string Criterio)
        {
            try
            {
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(AcessoCentral.Tabela, Criterio);
                if (Tabela.Rows.Count == 0)
                    return new AcessoCentral();

                return new AcessoCentral(NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][AcessoCentral.Campos.Codigo]))
                {
                    Descricao = Tabela.Rows[0][AcessoCentral.Campos.Descricao].ToString(),
                    Modulo = { Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][AcessoCentral.Campos.CodModulo]) },
                    Parente = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][AcessoCentral.Campos.Parente])
                };
            }
            catch (Exception e)
            {
                return new AcessoCentral();
            }
        }

        /// <summary>
        /// Lists one module's accesses with Parente 0, sorted by description, with the order by
        /// carried inside the criterion text. An error yields an empty array, not null.
        /// </summary>
        public static AcessoCentral[] GetListaPrincipais(int CodModulo)
        {
            try
            {
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(AcessoCentral.Tabela,"Parente=0 and CodModulo = " + CodModulo.ToString() + " order by Descricao asc");
                AcessoCentral[] ListaAcessos = new AcessoCentral[Tabela.Rows.Count];
                for (int i = 0; i < ListaAcessos.Length; i++)
                {
                    ListaAcessos[i] = new AcessoCentral(Tabela.Rows[i][AcessoCentral.Campos.Codigo]);
                    ListaAcessos[i].Descricao = Tabela.Rows[i][AcessoCentral.Campos.Descricao].ToString();
                    ListaAcessos[i].Modulo.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[i][AcessoCentral.Campos.CodModulo]);
                    ListaAcessos[i].Parente = NPSolucoes.Conversor.GetNumero(Tabela.Rows[i][AcessoCentral.Campos.Parente]);
                }
                return ListaAcessos;
            }
            catch (Exception e)
            {
                return new AcessoCentral[0];
            }
        }

        /// <summary>
        /// Returns the children of one parent in every module, because no CodModulo condition is
        /// added.
        /// </summary>
        public static AcessoCentral[] GetByParente(int Parente)
        {
            try
            {
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(AcessoCentral.Tabela,"Parente =" + Parente.ToString() + " order by Descricao asc");
                AcessoCentral[] ListaAcessos = new AcessoCentral[Tabela.Rows.Count];
                for (int i = 0; i < ListaAcessos.Length; i++)
                {
                    ListaAcessos[i] = new AcessoCentral(Tabela.Rows[i][AcessoCentral.Campos.Codigo]);
                    ListaAcessos[i].Descricao = Tabela.Rows[i][AcessoCentral.Campos.Descricao].ToString();
                    ListaAcessos[i].Modulo.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[i][AcessoCentral.Campos.CodModulo]);
                    ListaAcessos[i].Parente = NPSolucoes.Conversor.GetNumero(Tabela.Rows[i][AcessoCentral.Campos.Parente]);
                }
                return ListaAcessos;
            }
            catch (Exception e)
            {
                return new AcessoCentral[0];
            }
        }

        /// <summary>
        /// The column list must stay index-aligned with GetValores, since both test the same three
        /// conditions in the same order and a change to one needs the same change in the other. An
        /// empty Descricao and a module code of 0 or less are left out, so Actualizar cannot clear
        /// them; Parente is left out only when negative, so 0 is written.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> elementos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    elementos.Add(AcessoCentral.Campos.Descricao);
                if (this.Modulo.Codigo > 0)
                    elementos.Add(AcessoCentral.Campos.CodModulo);
                if (this.Parente >= 0)
                    elementos.Add(AcessoCentral.Campos.Parente);
            }
            catch (Exception e)
            {
            }
            return elementos;
        }

        private List<object> GetValores()
        {
            List<object> elementos = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    elementos.Add(this.Descricao);
                if (this.Modulo.Codigo > 0)
                    elementos.Add(this.Modulo.Codigo);
                if (this.Parente >= 0)
                    elementos.Add(this.Parente);
            }
            catch (Exception e)
            {
            }
            return elementos;
        }

        /// <summary>
        /// Stores the code returned by InsertGetCodigo in Codigo, so a later Actualizar targets the
        /// new row. On error it returns 0 and leaves Codigo as it was.
        /// </summary>
        public int Inserir()
        {
            int codao = 0;
            try
            {
                codao = NPSolucoes.Conversor.GetNumero((object)(Motor.Conexao.InsertGetCodigo(AcessoCentral.Tabela, this.GetCampos(), this.GetValores())));
                this.Codigo = codao;
            }
            catch (Exception e)
            {
                return 0;
            }


            return codao; ;
        }

        /// <summary>
        /// Rewrites only the columns GetCampos selects, on the row whose code is Codigo, and
        /// returns false on error.
        /// </summary>
        public bool Actualizar()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Update(AcessoCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception e)
            {

                return false;
            }
            return result;
        }
        
        public static AcessoCentral Gravar(int CodModulo, int Parente, string Descricao)
        {
            try
            {
                // Find-or-insert. Example: Gravar(3, 0, "Vendas") looks for Parente = 0, Descricao
                // like 'Vendas' and CodModulo = 3. With no row it inserts and returns the new
                // object carrying its code; otherwise it reloads the first match through Get. If
                // the insert returns 0, the same Get runs and gives an empty object when nothing
                // matches.
                string Criterio = "Parente = " + Parente.ToString() + " and Descricao like '" + Escapar(Descricao) + "' and CodModulo = " + CodModulo.ToString();
                AcessoCentral Acesso = new AcessoCentral(CodModulo, Parente, Descricao);

                if (Motor.BuscarTabela_com_Criterio(AcessoCentral.Tabela, Criterio).Rows.Count == 0 && Acesso.Inserir() > 0)
                    return Acesso;

                return AcessoCentral.Get(Criterio);

            }
            catch (Exception e)
            {
                return new AcessoCentral();
            }
        }

        /// <summary>
        /// Resolves a description to the first column of the first matching row within the current
        /// Motor.Modulo. It returns 0 when nothing matches or on error, and TemAcesso then searches
        /// under parent 0.
        /// </summary>
        public static int GetParente(string Descricao)
        {
            int R = 0;
            try
            {                
                DataTable tab = Motor.BuscarTabela_com_Criterio(AcessoCentral.Tabela, AcessoCentral.Campos.Descricao + " like '" + Escapar(Descricao) + "' and codModulo=" + Motor.Modulo.ToString());
                if (tab.Rows.Count > 0)
                {                    
                    R = NPSolucoes.Conversor.GetNumero(tab.Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            
            return R;
        }

        /// <summary>
        /// Checks in this order. A user code of 0 or less gives false, and profile 1 gives true
        /// without any query. Otherwise it looks up the access named Descricao under the parent
        /// named _Parente in the current module and hands that row's first column to
        /// PerfilAcessoCentral.TemPerfilAcesso. An access that is not found gives false.
        /// </summary>
        public static bool TemAcesso(string _Parente, string Descricao)
        {
            try
            {
                if (Motor.UtilizadorCodigo <= 0)
                    return false;

                if (Conversor.GetNumero(Motor.UtizadorCodPerfil) == 1)
                    return true;
                
                // Example: if _Parente resolves to 7 and Motor.Modulo is 2, the criterion matches
                // the description by like, CodModulo against 2 and Parente against 7.
                string Crit = AcessoCentral.Campos.Descricao + " like '" + Escapar(Descricao) + "' and " + AcessoCentral.Campos.CodModulo + " = " + Motor.Modulo.ToString() + " and " + AcessoCentral.Campos.Parente + " = " + AcessoCentral.GetParente(_Parente).ToString();
                System.Data.DataTable Tabela = Motor.BuscarTabela_com_Criterio(AcessoCentral.Tabela, Crit);

                if (Tabela.Rows.Count > 0)
                    return PerfilAcessoCentral.TemPerfilAcesso(NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][0]));
            }
            catch (Exception e)
            {
            }

            return false;
        }

        /// <summary>
        /// Runs the same lookup for an explicit profile. It skips the logged-in user check, treats
        /// codPerfil 1 as full access and passes codPerfil on to TemPerfilAcesso.
        /// </summary>
        public static bool TemAcesso(string _Parente, string Descricao, int codPerfil)
        {
            try
            {
                if (codPerfil == 1)
                    return true;

                string Crit = AcessoCentral.Campos.Descricao + " like '" + Escapar(Descricao) + "' and " + AcessoCentral.Campos.CodModulo + " = " + Motor.Modulo.ToString() + " and " + AcessoCentral.Campos.Parente + " = " + AcessoCentral.GetParente(_Parente).ToString();
                System.Data.DataTable Tabela = Motor.BuscarTabela_com_Criterio(AcessoCentral.Tabela, Crit);

                if (Tabela.Rows.Count > 0)
                    return PerfilAcessoCentral.TemPerfilAcesso(NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][0]), codPerfil);
            }
            catch (Exception e)
            {
            }

            return false;
        }
    }
}
