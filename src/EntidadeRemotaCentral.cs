/*
 * Maps rows of the entities table on the remote connection to and from an object, and runs queries
 * for contribuinte checks, phone lists and listings. Get loads an entity by Codigo and, when
 * ciclos is positive, also loads its province through the embedded ProvinciaCentral. Inserir and
 * Actualizar send a column list and a value list built in step by GetCampos and GetValores.
 * Inserir fills fixed defaults before writing, and the static queries are scoped to
 * Motor.Empresa.Codigo. Exceptions are caught and turned into blank objects, false, 0 or empty
 * tables.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace SyneVo
{
    public class EntidadeRemotaCentral
    {
        /// <summary>
        /// Column names shared by row reading and by the insert and update lists.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Oficial = NPSolucoes.Constante.Campo.Oficial;
            public static string Nome = NPSolucoes.Constante.Campo.Nome;
            public static string Contribuinte = NPSolucoes.Constante.Campo.Contribuinte;
            public static string Telefone1 = NPSolucoes.Constante.Campo.Telefone1;
            public static string Telefone2 = NPSolucoes.Constante.Campo.Telefone2;
            public static string Bloqueado = NPSolucoes.Constante.Campo.Bloqueado;
            public static string Foto = NPSolucoes.Constante.Campo.Foto;
            public static string status = NPSolucoes.Constante.Campo.status;
            public static string Pacote = NPSolucoes.Constante.Campo.Pacote;
            public static string Mensal = NPSolucoes.Constante.Campo.Mensal;
            public static string Representante = NPSolucoes.Constante.Campo.Representante;
            public static string Parceiro = NPSolucoes.Constante.Campo.Parceiro;
            public static string CodProvincia = NPSolucoes.Constante.Campo.CodProvincia;
            public static string Email = NPSolucoes.Constante.Campo.Email;
            public static string Morada = NPSolucoes.Constante.Campo.Morada;
        }

        public static string Tabela = NPSolucoes.Constante.Tabela.Entidades;

        public int Codigo { get; set; }
        public string Contribuinte { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public int Oficial { get; set; }
        public string Nome { get; set; }
        public int status { get; set; }
        public int Bloqueado { get; set; }
        public int Pacote { get; set; }
        public int Mensal { get; set; }
        public int Representante { get; set; }
        public int Parceiro { get; set; }
        public Image Foto { get; set; }
        /// <summary>
        /// Created together with the instance, so Get and GetCampos can use Provincia.Codigo
        /// directly.
        /// </summary>
        public ProvinciaCentral Provincia = new ProvinciaCentral();

        public string Email { get; set; }
        public string Morada { get; set; }
        public EntidadeRemotaCentral()
        {

        }
        
        /// <summary>
        /// Sets only the key; Get loads the rest.
        /// </summary>
        public EntidadeRemotaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this instance filled from the remote row. It returns a new blank instance
        /// instead when Codigo is not positive, when no row exists or when anything throws. ciclos
        /// decides whether the province is loaded as well.
        /// </summary>
        public EntidadeRemotaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new EntidadeRemotaCentral();

                DataTable dt = Motor.BuscarTabela_com_CriterioRemoto(NPSolucoes.Constante.Tabela.Entidades, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                    return new EntidadeRemotaCentral();

                // The province key is copied even when ciclos is 0, so GetCampos can write it back
                // without a full province load.
                Provincia.Codigo = Conversor.GetNumero(dt.Rows[0][EntidadeRemotaCentral.Campos.CodProvincia]);

                Contribuinte = dt.Rows[0][Campos.Contribuinte].ToString();

                Morada = dt.Rows[0][Campos.Morada].ToString();

                Email = dt.Rows[0][Campos.Email].ToString();

                Telefone1 = dt.Rows[0][Campos.Telefone1].ToString();

                Telefone2 = dt.Rows[0][Campos.Telefone2].ToString();

                Nome = dt.Rows[0][Campos.Nome].ToString();

                status = Conversor.GetNumero(dt.Rows[0][Campos.status]);

                Bloqueado = Conversor.GetNumero(dt.Rows[0][Campos.Bloqueado]);

                Oficial = Conversor.GetNumero(dt.Rows[0][Campos.Oficial]);

                Pacote = Conversor.GetNumero(dt.Rows[0][Campos.Pacote]);

                Parceiro = Conversor.GetNumero(dt.Rows[0][Campos.Parceiro]);

                Mensal = Conversor.GetNumero(dt.Rows[0][Campos.Mensal]);

                Representante = Conversor.GetNumero(dt.Rows[0][Campos.Representante]);

                // With ciclos at 0 or below the method stops here, and Provincia holds only its
                // Codigo.
                if (ciclos <= 0)
                    return this;
                
                // The same ciclos value is passed on to the province's own Get.
                Provincia.Get(ciclos); 
                
                return this;
            }
            catch (Exception)
            {
                 return new EntidadeRemotaCentral();
            }
        }
        /// <summary>
        /// Reports whether another entity of the current company already uses this contribuinte.
        /// Excluding CodEntidade lets an entity being edited keep its own number; pass 0 for a new
        /// entity. Quotes are doubled, LIKE without wildcards works as equality, and any failure
        /// returns false.
        /// </summary>
        public static bool VerificarNif(string Nif, int CodEntidade)
        {
            bool Existe = false;
            try
            {
                string csql = "select*from entidades where contribuinte like '" + (Nif ?? string.Empty).Replace("'", "''") + "' and Codigo != " + CodEntidade.ToString() + " and codempresa = " + Motor.Empresa.Codigo.ToString();
                var Dados = (DataTable)Motor.conexaoRemota.Select(csql);
                if (Dados.Rows.Count > 0)
                    Existe = true;
            }
            catch (Exception)
            {
            }
            return Existe;
        }
        /// <summary>
        /// Column list for insert and update, paired by position with GetValores, so both must keep
        /// the same tests in the same order. Strings are sent only when not empty, and the province
        /// only when its code is positive. The integer flags are sent whenever they are not
        /// negative, so a default 0 is written too, and setting a flag to -1 leaves its column out.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            { 
                if (!string.IsNullOrEmpty(Nome))
                    Campos.Add(EntidadeRemotaCentral.Campos.Nome);

                // Example: a fresh instance with only Nome "Ana" set and a province code of 0
                // yields [Nome, Pacote, status, Bloqueado, Oficial, Mensal, Representante,
                // Parceiro], with each flag carrying 0.
                if (Pacote >= 0)
                    Campos.Add(EntidadeRemotaCentral.Campos.Pacote);

                if (!string.IsNullOrEmpty(Contribuinte))
                    Campos.Add(EntidadeRemotaCentral.Campos.Contribuinte);

                if (!string.IsNullOrEmpty(Telefone1))
                    Campos.Add(EntidadeRemotaCentral.Campos.Telefone1);

                if (!string.IsNullOrEmpty(Telefone2))
                    Campos.Add(EntidadeRemotaCentral.Campos.Telefone2);

                if (!string.IsNullOrEmpty(Morada))
                    Campos.Add(EntidadeRemotaCentral.Campos.Morada);

                if (!string.IsNullOrEmpty(Email))
                    Campos.Add(EntidadeRemotaCentral.Campos.Email);

                // The image is sent as bytes through Conversor.ImagemParaByte in GetValores; Get
                // does not read it back.
                if (Foto != null)
                    Campos.Add(EntidadeRemotaCentral.Campos.Foto);

                if (status >= 0)
                    Campos.Add(EntidadeRemotaCentral.Campos.status);

                if (Bloqueado >= 0)
                    Campos.Add(EntidadeRemotaCentral.Campos.Bloqueado);

                if (Oficial >= 0)
                    Campos.Add(EntidadeRemotaCentral.Campos.Oficial);

                if (Mensal >= 0)
                    Campos.Add(EntidadeRemotaCentral.Campos.Mensal);

                if (Representante >= 0)
                    Campos.Add(EntidadeRemotaCentral.Campos.Representante);

                if (Parceiro >= 0)
                    Campos.Add(EntidadeRemotaCentral.Campos.Parceiro);

                if (Provincia.Codigo > 0)
                    Campos.Add(EntidadeRemotaCentral.Campos.CodProvincia);
            }
            catch (Exception)
            {
            }
            return Campos;
        }
        /// <summary>
        /// Mirror of GetCampos: each value added here must line up with the column added under the
        /// same test there.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Nome))
                    Valores.Add(Nome);
                
                if (Pacote >= 0)
                    Valores.Add(Pacote);

                if (!string.IsNullOrEmpty(Contribuinte))
                    Valores.Add(Contribuinte);

                if (!string.IsNullOrEmpty(Telefone1))
                    Valores.Add(Telefone1);

                if (!string.IsNullOrEmpty(Telefone2))
                    Valores.Add(Telefone2);

                if (!string.IsNullOrEmpty(Morada))
                    Valores.Add(Morada);

                if (!string.IsNullOrEmpty(Email))
                    Valores.Add(Email);

                if (Foto != null)
                    Valores.Add(Conversor.ImagemParaByte(Foto));

                if (status >= 0)
                    Valores.Add(status);

                if (Bloqueado >= 0)
                    Valores.Add(Bloqueado);

                if (Oficial >= 0)
                    Valores.Add(Oficial);

                if (Mensal >= 0)
                    Valores.Add(Mensal);

                if (Representante >= 0)
                    Valores.Add(Representante);

                if (Parceiro >= 0)
                    Valores.Add(Parceiro);

                if (Provincia.Codigo > 0)
                    Valores.Add(Provincia.Codigo);

            }
            catch (Exception)
            {
            }
            return Valores;
        }

        /// <summary>
        /// Saves the entity: a positive Codigo means update, otherwise the entity is inserted with
        /// defaults.
        /// </summary>
        public int Inserir()
        {
            int CodInserido = 0;

            
            if (Codigo > 0)
                return Actualizar();

            // These assignments overwrite whatever the caller set, so a newly inserted entity is
            // stored with status 1 and Pacote, Oficial, Bloqueado and Mensal at 0.
            status = 1;
            Pacote = 0;
            Oficial = 0;
            Bloqueado=0;
            Mensal = 0;
            // Taken from Motor at insert time, replacing any value set earlier.
            Representante = Motor.UtilizadorCodEntidadeRemoto;
            try
            {
                // Returns the key reported by InsertGetCodigo, or 0 if the insert throws. Callers
                // that want this instance to update that row later must copy the returned key into
                // Codigo.
                CodInserido = Conversor.GetNumero(Motor.conexaoRemota.InsertGetCodigo(Tabela, GetCampos(), GetValores()));

            }
            catch (Exception)
            {
                return 0;
            }

            return CodInserido;
        }
        /// <summary>
        /// Writes through GetCampos and GetValores to the row with this Codigo. A positive Update
        /// result is replaced by Codigo, a non-positive result is passed through, and an exception
        /// gives 0.
        /// </summary>
        public int Actualizar()
        {
            int CodActual = 0;
            try
            {
                CodActual = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (CodActual > 0)
                    CodActual = Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return CodActual;

        }

        /// <summary>
        /// Names and phones of the current company's entities whose phone is not null. Returns an
        /// empty table on failure.
        /// </summary>
        public static DataTable GetListaTelefonica()
        {
            DataTable Dados = new DataTable();
            try
            {
                string sqlC = "SELECT Nome, Telefone from entidades where telefone is not null and codempresa=" + Motor.Empresa.Codigo.ToString();
                Dados = (DataTable)Motor.conexaoRemota.Select(sqlC);
            }
            catch (Exception)
            {
              
            }
            return Dados;
        }
        /// <summary>
        /// Filters the same list by a substring of Nome. Null becomes empty and matches every name,
        /// and quotes are doubled.
        /// </summary>
        public static DataTable GetListaTelefonica(string text)
        {
            DataTable Dados = new DataTable();
            try
            {
                string sqlC = string.Format("SELECT Nome,Telefone from entidades where telefone is not null and Nome like '%{0}%' and codempresa={1}", (text ?? string.Empty).Replace("'", "''"), Motor.Empresa.Codigo);
                Dados = (DataTable)Motor.conexaoRemota.Select(sqlC);
            }
            catch (Exception)
            {
                
            }
            return Dados;
        }

        /// <summary>
        /// Lists entities with status 1 together with their province name. Criterio is placed after
        /// "status=1 and", so it must be a complete, non-empty condition. The inner join drops
        /// entities that have no matching province. Results are sorted by Nome, and an empty table
        /// is returned on failure.
        /// </summary>
        public static DataTable ListarParceiro(string Criterio)
        {
            DataTable Dados = new DataTable();
            try
            {
                string sqlC = "SELECT Entidades.Codigo, Nome, Contribuinte, Provincia.Descricao, Telefone1, Morada, Bloqueado, Pacote, Mensal FROM Entidades" +
                              " JOIN Provincia on Provincia.Codigo=Entidades.CodProvincia where status=1 and ";

                sqlC = sqlC + Criterio + " order by Nome";
                Dados = (DataTable) Motor.conexaoRemota.Select(sqlC);
            }
            catch (Exception)
            {
            }
            return Dados;
        }
    }
}
