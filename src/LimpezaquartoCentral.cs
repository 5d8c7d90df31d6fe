/*
 * Records a room cleaning: the document, user and room codes, an observation and a date. Get reads
 * the row into the code fields of the three related objects and, when ciclos is positive, has each
 * of them load itself. GetCampos and GetValores list, in the same order, only the fields that are
 * set: positive codes, non-empty text and a non-default date. Inserir stamps the current date and
 * user before writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using NPSolucoes.Constante;
using NPSolucoes;
using NPSolucoesSGBD;

namespace SyneVo
{
   public class LimpezaquartoCentral
    {
        /// <summary>
        /// These column names index the fetched row in Get and fill the column list in GetCampos.
        /// </summary>
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodUsuario = Constante.Campo.CodUsuario;
            public static string CodQuarto = Constante.Campo.CodQuarto;
            public static string Observacao = Constante.Campo.Observacao;
            public static string Data = Constante.Campo.Data;
        }
        public static string Tabela = Constante.Tabela.LimpezaQuarto;

        public int Codigo { get; set; }
        /// <summary>
        /// The three related objects exist from construction, so their codes can be set and read
        /// directly. A zero code means that column is omitted from writes.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral ();
        public UsuarioCentral Usuario = new UsuarioCentral ();
        public QuartoCentral Quarto = new QuartoCentral ();
        public string Observacao { get; set; }
        public DateTime Data { get; set; }
        public LimpezaquartoCentral()
        {
        }

        public LimpezaquartoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Get returns a new empty object on a zero Codigo, a missing row or an exception. A ciclos
        /// of zero or less stops after the codes and plain fields are copied.
        /// </summary>
        public LimpezaquartoCentral Get(int ciclos)
        {
            try
            {                
                if (this.Codigo == 0)
                {
                    return new  LimpezaquartoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo+" =" + Codigo);
                if(dt.Rows.Count <=0)
                {
                    return new LimpezaquartoCentral();
                }
                this.Documento.Codigo = Conversor.GetNumero(dt.Rows[0][LimpezaquartoCentral.Campos.CodDocumento]);  
                this.Usuario.Codigo = Conversor.GetNumero(dt.Rows[0][LimpezaquartoCentral.Campos.CodUsuario]);
                this.Quarto.Codigo = Conversor.GetNumero(dt.Rows[0][LimpezaquartoCentral.Campos.CodQuarto]);
                // ToString on a database null gives an empty string, which GetCampos then treats
                // as no observation.
                this.Observacao = dt.Rows[0][LimpezaquartoCentral.Campos.Observacao].ToString();                
                this.Data = Conversor.GetDateTime(dt.Rows[0][LimpezaquartoCentral.Campos.Data]);
                if (ciclos <= 0)
                {
                    return this;
                }
                // ciclos is passed on unchanged. The Get results are discarded, so only what each
                // call writes into its own instance is kept.
                Documento.Get(ciclos);
                Usuario.Get(ciclos);
                Quarto.Get(ciclos);
                return this;
            }
            catch (Exception )
            {
                return new LimpezaquartoCentral();
            }
        }        
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();
            try
            {
                if (this.Documento.Codigo >0)
                {
                    Lista.Add(LimpezaquartoCentral.Campos.CodDocumento);
                }
                if (this.Usuario.Codigo >0)
                {
                    Lista.Add(LimpezaquartoCentral.Campos.CodUsuario);
                }
                if (this.Quarto.Codigo >0)
                {
                    Lista.Add(LimpezaquartoCentral.Campos.CodQuarto);
                }
                if (!String.IsNullOrEmpty(Observacao))
                {
                    Lista.Add(LimpezaquartoCentral.Campos.Observacao);
                }
                // default(DateTime) marks an unset date, and such a value is left out rather than
                // written. GetValores applies the same test so the positions match.
                if (Data != default(DateTime))
                {
                    Lista.Add(LimpezaquartoCentral.Campos.Data);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        private List<Object> GetValores()
        {
            List<Object> Lista = new List<Object>();
            try
            {                
                if (this.Documento.Codigo >0)
                {
                    Lista.Add(Documento.Codigo);
                }
                if (this.Usuario.Codigo >0)
                {
                    Lista.Add(Usuario.Codigo);
                }
                if (this.Quarto.Codigo >0)
                {
                    Lista.Add(Quarto.Codigo);
                }
                if (!String.IsNullOrEmpty(Observacao))
                {
                    Lista.Add(Observacao);
                }
                if (Data != default(DateTime))
                {
                    Lista.Add(Data);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        /// <summary>
        /// A positive Codigo is routed to Actualizar before the date and user are stamped.
        /// </summary>
        public bool Inserir()
        {
            bool inseriu = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            // Both values are set only on the insert path, overwriting any date or user the caller
            // assigned. Actualizar keeps whatever the fields hold.
            Data = Motor.getDataActual();
            this.Usuario.Codigo = Motor.UtilizadorCodigo;
            try
            {
                inseriu = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception )
            {
                return false;
            }
            return inseriu;
        }
        public bool Actualizar()
        {
            bool Actualizou = false;
            try
            {
                // Fields that are empty or zero are not in the lists, so an update leaves those
                // columns as they are rather than clearing them.
                Actualizou = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception )
            {
                return false;
            }
            return Actualizou;
        }
    }
}
