/*
 * Maps one port document row (linked service, ship and document codes, voyage, manifest and date)
 * between the database and this object. Get fills the object from the row whose code matches
 * Codigo. GetCampos and GetValores build paired lists of column names and values from the fields
 * that are set, and Inserir or Actualizar pass those lists to Motor.Conexao. Inserir hands over to
 * Actualizar when Codigo is already positive. BuscarNavioDocumento is a separate static query that
 * lists the ships and services recorded against a given document code.
 */
using NPSolucoes.Constante; using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace SyneVo.Portuario
{
    public class DocumentoPortuarioCentral
    {
        public int Codigo { get; set; }
        public string Viagem { get; set; }
        public string Manifesto { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// The related objects are created up front so Get and GetCampos can read and set their
        /// Codigo without null checks. Only their codes are stored in this table.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public ServicoPortuarioCentral servico = new ServicoPortuarioCentral();
        public NavioPortuarioCentral navio = new NavioPortuarioCentral();
        public static string Tabela = Constante.Tabela.DocumentoPortuario;

        /// <summary>
        /// Column names come from the shared constants, so Get reads and GetCampos writes the same
        /// names.
        /// </summary>
        public class Campos
        {

            public static string Codigo = Constante.Campo.Codigo;
            public static string codservico = Constante.Campo.CodServico;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodNavio = Constante.Campo.CodNavio;
            public static string  Viagem= Constante.Campo.Viagem;
            public static string Manifesto = Constante.Campo.Manifesto;
            public static string Data = Constante.Campo.Data;
        }
        public DocumentoPortuarioCentral() { }
        public DocumentoPortuarioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Loads the row for Codigo and returns this object filled. When ciclos is above 0 it also
        /// loads the linked document with the same ciclos, while the service and ship keep only
        /// their codes. A zero Codigo, a missing row or any exception yields a new empty instance,
        /// so callers should use the return value and test its Codigo.
        /// </summary>
        public DocumentoPortuarioCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new DocumentoPortuarioCentral();
                }
                // The criterion is built as text. For example, Codigo 15 gives the code field name
                // followed by " =15".
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new DocumentoPortuarioCentral();
                }
                this.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][DocumentoPortuarioCentral.Campos.Codigo]);
                Documento.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][DocumentoPortuarioCentral.Campos.CodDocumento].ToString());
                servico.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][DocumentoPortuarioCentral.Campos.codservico].ToString());
                navio.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][DocumentoPortuarioCentral.Campos.CodNavio].ToString());
                this.Viagem = NPSolucoes.Conversor.GetString(dt.Rows[0][DocumentoPortuarioCentral.Campos.Viagem]);
                this.Manifesto = NPSolucoes.Conversor.GetString(dt.Rows[0][DocumentoPortuarioCentral.Campos.Manifesto]);
                this.Data = NPSolucoes.Conversor.GetDate(dt.Rows[0][DocumentoPortuarioCentral.Campos.Data]);
                // With ciclos of 0 or less, only the foreign codes are set and no further queries
                // run.
                if (ciclos <= 0)
                {
                    return this;
                }
                Documento.Get(ciclos);
                return this;
            }
            catch (Exception) { return new DocumentoPortuarioCentral (); }
        }
        /// <summary>
        /// Builds the column list for insert and update. It must test the same conditions in the
        /// same order as GetValores, since the two lists are paired by position. Foreign codes are
        /// included when they are 0 or above, so a default code of 0 is written as 0 rather than
        /// left out.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.servico.Codigo >=0)
                    campos.Add(DocumentoPortuarioCentral.Campos.codservico);
                if (this.navio.Codigo >=0)
                    campos.Add(DocumentoPortuarioCentral.Campos.CodNavio);
                if (this.Documento.Codigo >=0)
                    campos.Add(DocumentoPortuarioCentral.Campos.CodDocumento);
                if (!string.IsNullOrEmpty(this.Viagem))
                    campos.Add(DocumentoPortuarioCentral.Campos.Viagem);
                if (!string.IsNullOrEmpty(this.Manifesto))
                    campos.Add(DocumentoPortuarioCentral.Campos.Manifesto);
                // A DateTime still at its default value leaves the Data column out.
                if (this.Data != new DateTime())
                    campos.Add(DocumentoPortuarioCentral.Campos.Data);
            }
            catch (Exception) { }
            return campos;
        }
        /// <summary>
        /// Values here pair with the names from GetCampos by position, so changing one method
        /// without the other misaligns names and values.
        /// </summary>
        List<object> GetValores()
        {
            List<object> valors = new List<object>();
            try
            {
                if (this.servico.Codigo >=0)
                    valors.Add(this.servico.Codigo);
                if (this.navio.Codigo >=0)
                    valors.Add(this.navio.Codigo);
                if (this.Documento.Codigo >=0)
                    valors.Add(this.Documento.Codigo);
                if (!string.IsNullOrEmpty(this.Viagem))
                    valors.Add(this.Viagem);
                if (!string.IsNullOrEmpty(this.Manifesto))
                    valors.Add(this.Manifesto);
                if (this.Data != new DateTime())
                    valors.Add(this.Data);
            }
            catch (Exception) { }

            return valors;
        }
        /// <summary>
        /// Updates when Codigo is already positive. Otherwise it inserts and returns the code from
        /// InsertGetCodigo, or 0 if the call throws. this.Codigo is not set here, so the caller
        /// must keep the returned code if a later call should update instead of insert.
        /// </summary>
        public int Inserir()
        {
            int inserir=0;
            if (this.Codigo > 0)
                return Actualizar();
            try
            {
                inserir =NPSolucoes.Conversor.GetNumero( Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception) { return 0; }
            return inserir;
        }
        /// <summary>
        /// Returns Codigo when Update completes without throwing, and 0 when it throws.
        /// </summary>
        public int Actualizar()
        {
            try
            {
                NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Lists ship description, service description, voyage, manifest and date for each port
        /// document row with the given document code. The inner joins drop rows whose ship or
        /// service code has no matching row. On any failure an empty DataTable is returned.
        /// </summary>
        public static DataTable BuscarNavioDocumento(int coddocumento)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select Navio.Descricao, Servicosportuarios.Descricao as Servico, Viagem, Manifesto, Data from DocumentoPortuario join Navio on Navio.Codigo=DocumentoPortuario.CodNavio join "
                    +"Servicosportuarios on Servicosportuarios.Codigo=DocumentoPortuario.CodServico where CodDocumento="+coddocumento.ToString();
                dt =(DataTable) Motor.Conexao.Select(sql);
            }
            catch (Exception) { }
            return dt;
        }
    }
}
