/*
 * Maps one row of the entities table to an object and back, and offers static SQL lookups over
 * that table, mostly scoped to the current company in Motor. Get fills the instance from the row
 * matching Codigo. Inserir and Actualizar send the field and value lists built by GetCampos and
 * GetValores to Motor.Conexao. After each insert, InserirIdentificador fills in missing
 * identifiers through GerarIdentificador, which checks IdentiFicadoJaExiste until a free code is
 * found. Caller text embedded in SQL goes through TextoSql first, and the query and save methods
 * catch their exceptions and return a default.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SyneVo
{
    public class EntidadeCentral
    {
        /// <summary>
        /// Static and assignable, so changing it redirects Inserir and Actualizar but not Get,
        /// which reads Constante.Tabela.Entidades itself, nor the static queries, which name
        /// entidades literally.
        /// </summary>
        public static string Tabela = Constante.Tabela.Entidades;

        public int Codigo { get; set; }
        public string Contribuinte { get; set; }
        public string Telefone { get; set; }
        public string Identificador { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Set to 1 by Inserir, and the searches keep only status = 1; a negative value keeps the
        /// column out of the saved fields.
        /// </summary>
        public int status { get; set; }
        public TipoEntidadeCentral TipoEntidade = new TipoEntidadeCentral();
        /// <summary>
        /// Only its Codigo is written here, by Get from the row and by Inserir from Motor.Empresa;
        /// it is saved only when positive.
        /// </summary>
        private EmpresaCentral Empresa = new EmpresaCentral();
        /// <summary>
        /// BuscarEntidade keeps only rows with Cliente = 1; like status, a negative value leaves it
        /// out of saves.
        /// </summary>
        public int Cliente { get; set; }
        public Image Foto { get; set; }
        public DateTime DataRegisto { get; set; }
        /// <summary>
        /// Column names for the properties; GetCampos emits these in the same order in which
        /// GetValores emits the values.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Identificador = Constante.Campo.Identificador;
            public static string Nome = Constante.Campo.Nome;
            public static string Contribuinte = Constante.Campo.Contribuinte;
            public static string Telefone = Constante.Campo.Telefone;
            public static string CodTipoEntidade = Constante.Campo.CodTipoEntidade;
            public static string Foto = Constante.Campo.Foto;
            public static string status = Constante.Campo.status;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string Cliente = Constante.Campo.Cliente;
            public static string DataRegisto = Constante.Campo.DataRegisto;

        }

        public EntidadeCentral()
        {

        }

        /// <summary>
        /// Only sets the key through Conversor.GetNumero; call Get to load the rest of the row.
        /// </summary>
        public EntidadeCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads the row whose key is Codigo into this instance and returns it. With ciclos above
        /// zero it also calls Get on TipoEntidade and Empresa; at zero or below only their codes
        /// are set, and ciclos is not passed on. A non-positive key, no matching row or an
        /// exception returns a fresh empty instance instead of this, so callers must use the return
        /// value; after an exception this may already hold part of the row.
        /// </summary>
        public EntidadeCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                    return new EntidadeCentral();
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Constante.Tabela.Entidades, Constante.Campo.Codigo + " = " + this.Codigo);

                if (Dt.Rows.Count <= 0)
                    return new EntidadeCentral();
                this.TipoEntidade.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodTipoEntidade]);
                this.Empresa.Codigo = Conversor.GetNumero(Dt.Rows[0][EntidadeCentral.Campos.CodEmpresa]);
                this.Contribuinte = Dt.Rows[0][Campos.Contribuinte].ToString();
                this.Telefone = Dt.Rows[0][Campos.Telefone].ToString();
                this.Identificador = Dt.Rows[0][Campos.Identificador].ToString();
                this.Nome = Dt.Rows[0][Campos.Nome].ToString();
                this.Foto = Conversor.ImageFromBytes(Dt.Rows[0][Campos.Foto]);
                this.status = Conversor.GetNumero(Dt.Rows[0][Campos.status]);
                this.Cliente = Conversor.GetNumero(Dt.Rows[0][Campos.Cliente]);
                this.DataRegisto = Conversor.GetDateTime(Dt.Rows[0][Campos.DataRegisto]);
                if (ciclos <= 0)
                    return this;
                this.TipoEntidade.Get();
                this.Empresa.Get();

                return this;

            }
            catch (Exception)
            {
                return new EntidadeCentral();
            }

        }

        /// <summary>
        /// Returns true when another entity of the current company (any code other than
        /// CodEntidade) already has this taxpayer number. Pass the entity's own code when editing,
        /// or 0 for a new one. LIKE is used with no wildcards added, so % or _ inside Nif still act
        /// as patterns, and a null Nif becomes an empty pattern. Errors give false.
        /// </summary>
        public static bool VerificarNif(string Nif, int CodEntidade)
        {
            bool res = false;
            try
            {
                string SQL = "select*from entidades where contribuinte like '" + TextoSql(Nif) + "' and Codigo != " + CodEntidade + " and codempresa = " + Motor.Empresa.Codigo;
                if (Motor.Conexao.Select(SQL).Rows.Count > 0)
                    res = true;
            }
            catch
            {

            }

            return res;
        }
        /// <summary>
        /// Builds the column list for an insert or update. Both this method and GetValores must
        /// test the same conditions in the same order, or names and values pair up wrong.
        /// Identificador and Nome are sent only when non-empty, so an update cannot clear them.
        /// Contribuinte, Telefone and Foto are also sent whenever Codigo is positive, which lets an
        /// update set them to NULL; on an insert they are left out when empty.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (!String.IsNullOrEmpty(this.Identificador))
                    Campos.Add(EntidadeCentral.Campos.Identificador);
                if (!String.IsNullOrEmpty(this.Nome))
                    Campos.Add(EntidadeCentral.Campos.Nome);
                if (this.TipoEntidade.Codigo > 0)
                    Campos.Add(EntidadeCentral.Campos.CodTipoEntidade);
                if (this.Empresa.Codigo > 0)
                    Campos.Add(EntidadeCentral.Campos.CodEmpresa);
                if (this.Codigo > 0 || !String.IsNullOrEmpty(this.Contribuinte))
                    Campos.Add(EntidadeCentral.Campos.Contribuinte);
                if (this.Codigo > 0 || !String.IsNullOrEmpty(this.Telefone))
                    Campos.Add(EntidadeCentral.Campos.Telefone);
                if (this.Codigo > 0 || this.Foto != null)
                    Campos.Add(EntidadeCentral.Campos.Foto);
                // status and Cliente default to 0, so they are always sent unless set negative.
                if (this.status >= 0)
                    Campos.Add(EntidadeCentral.Campos.status);
                if (this.Cliente >= 0)
                    Campos.Add(EntidadeCentral.Campos.Cliente);
                // Sent only once set, for example by Inserir or Get; updating an instance that was
                // never loaded leaves the stored date as it is.
                if (this.DataRegisto != default(DateTime))
                    Campos.Add(EntidadeCentral.Campos.DataRegisto);
            }
            catch (Exception)
            {

            }

            return Campos;
        }
        /// <summary>
        /// Values that match GetCampos item by item. Example: Codigo 12, Nome "ANA", no taxpayer
        /// number, no phone, no photo, status 1 and Cliente 0 give the fields Nome, Contribuinte,
        /// Telefone, Foto, status and Cliente with the values "ANA", DBNull, DBNull, DBNull, 1 and
        /// 0.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(this.Identificador))
                    Valores.Add(this.Identificador);
                if (!String.IsNullOrEmpty(this.Nome))
                    Valores.Add(this.Nome);
                if (this.TipoEntidade.Codigo > 0)
                    Valores.Add(this.TipoEntidade.Codigo);
                if (this.Empresa.Codigo > 0)
                    Valores.Add(this.Empresa.Codigo);
                if (this.Codigo > 0 || !String.IsNullOrEmpty(this.Contribuinte))
                    Valores.Add(String.IsNullOrEmpty(this.Contribuinte) ? (object)DBNull.Value : this.Contribuinte);
                if (this.Codigo > 0 || !String.IsNullOrEmpty(this.Telefone))
                    Valores.Add(String.IsNullOrEmpty(this.Telefone) ? (object)DBNull.Value : this.Telefone);
                if (this.Codigo > 0 || this.Foto != null)
                    Valores.Add(this.Foto == null ? (object)DBNull.Value : Conversor.ImagemParaByte(this.Foto));
                if (this.status >= 0)
                    Valores.Add(this.status);
                if (this.Cliente >= 0)
                    Valores.Add(this.Cliente);
                if (this.DataRegisto != default(DateTime))
                    Valores.Add(this.DataRegisto);

            }
            catch (Exception)
            {

            }

            return Valores;
        }

        /// <summary>
        /// A positive Codigo turns this into Actualizar. Otherwise status 1, the current company
        /// and the current date are set before the lists are built, because GetCampos reads them.
        /// The new key is only returned; this.Codigo stays 0. After the insert,
        /// InserirIdentificador may write identifiers into every entity that lacks one, including
        /// the new row. Any failure returns 0.
        /// </summary>
        public int Inserir()
        {
            int Resultado = 0;
            if (this.Codigo > 0)
                return Actualizar();
            this.status = 1;
            this.Empresa.Codigo = Motor.Empresa.Codigo;
            this.DataRegisto = Motor.getDataActual();
            try
            {
                Resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                InserirIdentificador();
            }
            catch (Exception)
            {
                return 0;
            }
            return Resultado;
        }

        /// <summary>
        /// Updates the row keyed by Codigo. A positive result from the connection is replaced by
        /// this.Codigo, so callers get the key on success; exceptions give 0.
        /// </summary>
        public int Actualizar()
        {
            int Resultado = 0;
            try
            {
                Resultado = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (Resultado > 0)
                    Resultado = this.Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return Resultado;
        }

        /// <summary>
        /// Name and phone of each entity of the current company whose phone is not null. Updates
        /// that cleared a phone wrote NULL, so those entities drop out. Errors give an empty table.
        /// </summary>
        public static DataTable GetListaTelefonica()
        {
            DataTable Dt = new DataTable();
            try
            {
                string SQL = "SELECT Nome, Telefone from entidades where telefone is not null and codempresa=" + Motor.Empresa.Codigo;
                Dt = Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {

            }
            return Dt;
        }

        /// <summary>
        /// The same list, limited to names that contain text; a null text becomes '%%' and matches
        /// every name that has a phone.
        /// </summary>
        public static DataTable GetListaTelefonica(string text)
        {
            DataTable Dt = new DataTable();
            try
            {
                string SQL = string.Format("SELECT Nome,Telefone from entidades where telefone is not null and Nome like '%{0}%' and codempresa={1}", TextoSql(text), Motor.Empresa.Codigo);
                Dt = Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {

            }
            return Dt;
        }
        /// <summary>
        /// Active customers (status 1, Cliente 1) of the current company whose name contains the
        /// uppercased Descricao, sorted by name, as code, name and taxpayer number. Codes 3 and
        /// below are never returned, the same range that GerarIdentificador skips. A null Descricao
        /// throws on ToUpper and yields an empty table.
        /// </summary>
        public static DataTable BuscarEntidade(string Descricao)
        {
            DataTable Dt = new DataTable();
            try
            {

                string SQL = "select entidades.codigo, entidades.nome, entidades.contribuinte from entidades";
                SQL += " where entidades.codigo > 3 and entidades.codempresa=" + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.Cliente=1 and entidades.nome like '%" + TextoSql(Descricao.ToUpper()) + "%' order by entidades.nome asc";
                Dt = Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {
            }
            return Dt;
        }
        /// <summary>
        /// Same as BuscarEntidade without the Cliente filter, so all active entities of the company
        /// can match.
        /// </summary>
        public static DataTable BuscarEntidadeGeral(string Descricao)
        {
            DataTable Dt = new DataTable();
            try
            {

                string SQL = "select entidades.codigo, entidades.nome, entidades.contribuinte from entidades";
                SQL += " where entidades.codigo > 3 and entidades.codempresa=" + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.nome like '%" + TextoSql(Descricao.ToUpper()) + "%' order by entidades.nome asc";
                Dt = Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {
            }
            return Dt;
        }
        /// <summary>
        /// Returns the code of the active company entity whose Identificador matches (LIKE with no
        /// added wildcards), taking the first by name when several match; 0 when none match or on
        /// error.
        /// </summary>
        public static int BuscarCodigoEntidadePorIdentificador(string Identificador)
        {
            int Codigo = 0;

            DataTable Dt = new DataTable();
            try
            {
                string SQL = "select entidades.codigo, entidades.nome, entidades.contribuinte from entidades";
                SQL += " where entidades.codigo > 3 and entidades.codempresa=" + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.Identificador like '" + TextoSql(Identificador) + "' order by entidades.nome asc";
                Dt = Motor.Conexao.Select(SQL);
                if (Dt.Rows.Count > 0)
                    Codigo = Conversor.GetNumero(Dt.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return Codigo;
        }
        /// <summary>
        /// Same lookup keyed on the taxpayer number instead of the identifier.
        /// </summary>
        public static int BuscarCodigoEntidadePorContribuinte(string Contribuinte)
        {
            int Codigo = 0;

            DataTable Dt = new DataTable();
            try
            {

                string SQL = "select entidades.codigo, entidades.nome, entidades.contribuinte from entidades";
                SQL += " where entidades.codigo > 3 and entidades.codempresa=" + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.Contribuinte like '" + TextoSql(Contribuinte) + "' order by entidades.nome asc";
                Dt = Motor.Conexao.Select(SQL);
                if (Dt.Rows.Count > 0)
                    Codigo = Conversor.GetNumero(Dt.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return Codigo;
        }
        /// <summary>
        /// Finds a card whose Descricao or Barra matches and returns the EntidadeCartao key, not
        /// the entity code. There is no company or status filter, and the joins keep only links
        /// whose entity and card both exist. Returns 0 when nothing matches.
        /// </summary>
        public static int GetCartaoEntidade(string Descricao)
        {
            int Cod = 0;
            try
            {
                string SQL = "select EntidadeCartao.Codigo, CartaoCliente.Descricao, CartaoCliente.Saldo from EntidadeCartao";
                SQL = SQL + " join Entidades on Entidades.Codigo=EntidadeCartao.CodEntidade join CartaoCliente on CartaoCliente.Codigo=EntidadeCartao.CodCartao";
                SQL = SQL + " where CartaoCliente.Descricao like '" + TextoSql(Descricao) + "' or CartaoCliente.Barra like '" + TextoSql(Descricao) + "'";
                DataTable Dt = Motor.Conexao.Select(SQL);
                if (Dt.Rows.Count > 0)
                    Cod = Conversor.GetNumero(Dt.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return Cod;
        }
        /// <summary>
        /// Runs only when Motor.ConfiguracaoPostoVenda.Manual is 0. It loads every entity above
        /// code 3 with a null identifier, across all companies because the query has no company
        /// filter. It reloads each one, gives it the identifier from GerarIdentificador and saves
        /// it. An exception that escapes the loop stops it and leaves the later rows without an
        /// identifier.
        /// </summary>
        public static void InserirIdentificador()
        {
            try
            {
                if (Motor.ConfiguracaoPostoVenda.Manual == 0)
                {
                    string SQL = "select * from entidades where identificador is null and codigo > 3;";
                    DataTable Dt = Motor.Conexao.Select(SQL);
                    for (int i = 0; i < Dt.Rows.Count; i++)
                    {
                        // Get(2) fills every field so that Actualizar rewrites the whole row; if
                        // Get fails it returns an instance with Codigo 0.
                        EntidadeCentral Entidade = new EntidadeCentral(Dt.Rows[i]["Codigo"]).Get(2);
                        Entidade.Identificador = GerarIdentificador(Entidade.Codigo);
                        Entidade.Actualizar();
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Builds a six-digit, zero-padded identifier whose number is the entity code minus 3, then
        /// steps up by one until IdentiFicadoJaExiste finds no one else using it. For Codigo 10,
        /// Num is 6 and the first candidate is "000007". With Codigo 0 the highest code above 3 is
        /// used instead. Codes 1 to 3 and negative codes return an empty string, and an entity that
        /// already has an identifier gets it back unchanged.
        /// </summary>
        public static string GerarIdentificador(int Codigo = 0)
        {
            string Code = "000001";
            string Aux = "";
            int Num = 0;
            try
            {
                string SQL = "";
                if (Codigo == 0)
                {
                    SQL = "select (Max(Codigo)) as numero  from entidades where codigo > 3";
                    // Highest code minus 4: for a highest code of 25, Num is 21 and the first
                    // candidate is "000022".
                    Num = Conversor.GetNumero(Motor.Conexao.Select(SQL).Rows[0]["numero"]) - 4;
                }
                else if (Codigo > 3)
                {
                    SQL = string.Format("select identificador  from entidades where codigo = {0}", Codigo);
                    DataTable Dt = Motor.Conexao.Select(SQL);
                    // Rows[0] throws when the code does not exist, and the catch then returns
                    // "000001".
                    if (string.IsNullOrEmpty(Conversor.GetString(Dt.Rows[0]["identificador"])))
                    {
                        Num = Codigo - 4;
                    }
                    else
                    {
                        return Conversor.GetString(Dt.Rows[0]["identificador"]);
                    }
                }
                else
                    return "";
                do
                {
                    // Num 0 maps straight to "000001".
                    if (Num == 0)
                        Code = "000001";
                    else
                    {
                        try
                        {
                            // Keeps enough leading zeros from the previous Code to stay six
                            // characters: for Num 11, "12" has two digits, so four zeros are kept
                            // and Code becomes "000012". Once the number reaches seven digits the
                            // length is negative, Substring throws, and the number is used without
                            // padding.
                            Aux = Code.Substring(0, Code.Length - (Num + 1).ToString().Length);
                        }
                        catch (Exception)
                        {
                            Aux = "";
                        }
                        Code = Aux + (Num + 1).ToString();
                    }
                    // Advancing here makes a taken candidate lead to the next number on the
                    // following pass.
                    Num++;
                } while (IdentiFicadoJaExiste(Code, 0));
            }
            catch
            {

            }
            return Code;
        }
        /// <summary>
        /// True when an entity above code 3, other than codEntidade, already holds this identifier;
        /// the comparison uses = rather than LIKE. GerarIdentificador passes 0, so no entity is
        /// excluded. Errors give false, which ends the search loop in GerarIdentificador.
        /// </summary>
        public static bool IdentiFicadoJaExiste(string Ident, int codEntidade = 0)
        {
            bool Jaexiste = false;
            try
            {
                string SQL = string.Format("select * from entidades where codigo > 3 and Identificador = '{0}' and codigo != {1};", TextoSql(Ident), codEntidade);
                if (Motor.Conexao.Select(SQL).Rows.Count > 0)
                    Jaexiste = true;
            }
            catch
            {

            }
            return Jaexiste;
        }
        /// <summary>
        /// Escapes text for use inside single-quoted SQL literals. Single quotes are doubled for
        /// every database, and on MySQL backslashes are doubled too, because MySQL treats them as
        /// escapes. O'Neil becomes O''Neil; a null stays null and concatenates as an empty string.
        /// </summary>
        internal static string TextoSql(string Texto)
        {
            if (Texto == null)
                return null;
            if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                Texto = Texto.Replace("\\", "\\\\");
            return Texto.Replace("'", "''");
        }
    }
}
