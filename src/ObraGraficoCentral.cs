/*
 * Reads, inserts and updates rows of a works-status table and a graphic-works table through the
 * Motor data layer, and runs read-only report queries keyed by a document code. Each entity's Get
 * looks up one row by Codigo and copies its columns onto itself, returning a fresh blank instance
 * when the code is zero, no row matches, or anything throws. Writes pass Motor.Conexao a
 * column-name list from GetCampos and a value list from GetValores, built from only the fields
 * that are set. The two lists are paired by position. ObraGraficoCentral.Get takes a ciclos depth
 * that decides whether its linked document and status objects are loaded too. The static query
 * methods return an empty DataTable when the query throws.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    /// <summary>
    /// Status lookup record: a numeric code and its description.
    /// </summary>
    public class EstadoObraCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public EstadoObraCentral() { }
        public EstadoObraCentral(object Codigo)
        {
            // The code arrives as a plain object, such as a data cell, and is turned into an int
            // by Conversor.GetNumero.
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Table and column names come from Constante and are shared by Get and by the insert
        /// column list.
        /// </summary>
        public static string Tabela = Constante.Tabela.EstadoObra;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }

        /// <summary>
        /// A Codigo of 0 means no record, so no query is run. On a match it fills and returns this
        /// same instance. On a miss or an error it returns a new blank object, which the caller can
        /// recognise by its Codigo of 0.
        /// </summary>
        public EstadoObraCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new EstadoObraCentral();
                }

                // The criterion is the code column plus " =" plus the number, so Codigo 7 gives
                // "<column> =7". Only the first returned row is read.
                DataTable Dados = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Dados.Rows.Count <= 0)
                {
                    return new EstadoObraCentral();
                }
                Descricao = Dados.Rows[0][Campos.Descricao].ToString();
                return this;
            }
            catch (Exception ex)
            {
                return new EstadoObraCentral();
            }
        }

        /// <summary>
        /// Yields the column list paired with GetValores. When Descricao is null or empty, both
        /// lists are empty and Inserir sends no columns.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    campos.Add(Campos.Descricao);
                }
            }
            catch (Exception ex)
            {

            }
            return campos;
        }

        List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }
            }
            catch (Exception ex)
            {

            }
            return Valores;
        }

        /// <summary>
        /// Returns whatever Insert reports, or false if it throws. Codigo is not updated with any
        /// new key.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception ex)
            {
                return false;
            }
            return Resultado;
        }
    }

    /// <summary>
    /// A graphic work row that holds links to a document and a status by their codes.
    /// </summary>
    public class ObraGraficoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Observacao { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataPrevia { get; set; }
        public DateTime DataTermino { get; set; }

        /// <summary>
        /// Both linked objects are created up front, so they are never null. Get sets only their
        /// Codigo unless ciclos is above zero.
        /// </summary>
        public EstadoObraCentral Estado = new EstadoObraCentral();
        public DocumentoCentral Documento = new DocumentoCentral();
        public ObraGraficoCentral() { }
        public ObraGraficoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        public static string Tabela = Constante.Tabela.ObrasGrafica;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodEstado = Constante.Campo.CodEstado;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Observacao = Constante.Campo.Observacao;
            public static string DataInicio = Constante.Campo.DataInicio;
            public static string DataPrevia = Constante.Campo.DataPrevista;
            public static string DataTermino = Constante.Campo.DataTermino;
        }

        /// <summary>
        /// ciclos limits how deep linked objects are loaded. Get(0) fills only this row. Get(1)
        /// also calls Documento.Get(0) and Estado.Get(). Each level passes ciclos minus one, so the
        /// nesting ends.
        /// </summary>
        public ObraGraficoCentral Get(int ciclos)
        {
            try
            {

                if (Codigo == 0)
                {
                    return new ObraGraficoCentral();
                }

                DataTable Dados = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Dados.Rows.Count <= 0)
                {
                    return new ObraGraficoCentral();
                }

                // Every column is read from the first row only, with dates and numbers converted
                // through Conversor.
                Documento.Codigo = Conversor.GetNumero(Dados.Rows[0][Campos.CodDocumento]);
                Estado.Codigo = Conversor.GetNumero(Dados.Rows[0][Campos.CodEstado]);
                Descricao = Dados.Rows[0][Campos.Descricao].ToString();
                Observacao = Dados.Rows[0][Campos.Observacao].ToString();
                DataInicio = Conversor.GetDate(Dados.Rows[0][Campos.DataInicio]);
                DataPrevia = Conversor.GetDate(Dados.Rows[0][Campos.DataPrevia]);
                DataTermino = Conversor.GetDate(Dados.Rows[0][Campos.DataTermino]);


                if (ciclos <= 0)
                {
                    return this;
                }
                if (ciclos > 0)
                {
                    // The decrement comes before Documento.Get, so the document loads one level
                    // shallower than this object.
                    ciclos--;
                    Documento.Get(ciclos);
                    Estado.Get();
                }

                return this;
            }
            catch (Exception ex)
            {
                return new ObraGraficoCentral();
            }
        }

        /// <summary>
        /// A code is included only when above zero, a string only when non-empty, and a date only
        /// when it differs from default(DateTime). So clearing a field to empty or default leaves
        /// the stored column untouched on Actualizar rather than blanking it.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Documento.Codigo > 0)
                {
                    campos.Add(Campos.CodDocumento);
                }

                if (Estado.Codigo > 0)
                {
                    campos.Add(Campos.CodEstado);
                }

                if (!string.IsNullOrEmpty(Descricao))
                {
                    campos.Add(Campos.Descricao);
                }


                if (!string.IsNullOrEmpty(Observacao))
                {
                    campos.Add(Campos.Observacao);
                }

                if (DataInicio != default(DateTime))
                {
                    campos.Add(Campos.DataInicio);
                }

                if (DataPrevia != default(DateTime))
                {
                    campos.Add(Campos.DataPrevia);
                }

                if (DataTermino != default(DateTime))
                {
                    campos.Add(Campos.DataTermino);
                }
            }
            catch (Exception ex)
            {

            }
            return campos;
        }

        /// <summary>
        /// Must test the same conditions in the same order as GetCampos. If one changes without the
        /// other, values are written to the wrong columns.
        /// </summary>
        List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (Documento.Codigo > 0)
                {
                    Valores.Add(Documento.Codigo);
                }

                if (Estado.Codigo > 0)
                {
                    Valores.Add(Estado.Codigo);
                }

                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }


                if (!string.IsNullOrEmpty(Observacao))
                {
                    Valores.Add(Observacao);
                }

                if (DataInicio != default(DateTime))
                {
                    Valores.Add(DataInicio);
                }

                if (DataPrevia != default(DateTime))
                {
                    Valores.Add(DataPrevia);
                }

                if (DataTermino != default(DateTime))
                {
                    Valores.Add(DataTermino);
                }
            }
            catch (Exception ex)
            {

            }
            return Valores;
        }

        /// <summary>
        /// A positive Codigo is treated as an existing row and updated. In that case the bool from
        /// Actualizar is passed through Conversor.GetNumero and that number is returned, not
        /// Codigo.
        /// </summary>
        public int Inserir()
        {
            if (Codigo > 0)
            {
                return Conversor.GetNumero(Actualizar());
            }
            try
            {
                // InsertGetCodigo returns the new key as a string. Storing it in Codigo makes a
                // later Inserir call update this row instead of inserting again. If the insert
                // throws, 0 is returned and Codigo keeps its old value.
                string resultado = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                Codigo = Conversor.GetNumero(resultado);
            }
            catch (Exception ex)
            {
                return 0;
            }
            return Codigo;
        }

        /// <summary>
        /// Updates the row whose key is Codigo, writing only the columns GetCampos selects.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception ex)
            {
                return false;
            }
            return Resultado;
        }

        /// <summary>
        /// Returns description, observation and expected date (aliased as Data) for every graphic
        /// work of the given document.
        /// </summary>
        public static DataTable GetDadosObra(int CodDocumento)
        {
            DataTable Dados = new DataTable();
            try
            {
                String S = "select ObrasGrafica.Descricao, ObrasGrafica.Observacao, ObrasGrafica.Dataprevista as Data from ObrasGrafica where ObrasGrafica.coddocumento=" + CodDocumento.ToString();

                Dados = (DataTable)Motor.Conexao.Select(S);

            }
            catch (Exception ex)
            {

            }
            return Dados;
        }

        /// <summary>
        /// The left joins keep a work that has no accessories, with null accessory columns. A work
        /// with several accessories yields one row per accessory. The inner join on documentos
        /// drops works whose document row is missing.
        /// </summary>
        public static DataTable GetDadosObraLavandaria(int CodDocumento)
        {
            DataTable Dados = new DataTable();
            try
            {
                string S = $@"select obras.codigo, obras.Descricao, obras.Observacao, 
                                acessorios.descricao as acessorio, documentos.numdocumento, obraacessorio.Qtdade,
                                obras.DataInicio as Data, obras.DataPrevista as DataVencimento, obras.DataTermino
                                from obras 
                                left join obraacessorio on obraacessorio.CodObra = obras.Codigo
                                left join acessorios on acessorios.Codigo = obraacessorio.CodAcessorio
                                join documentos on documentos.Codigo = obras.CodDocumento
                                where documentos.Codigo = {CodDocumento};";

                Dados = (DataTable)Motor.Conexao.Select(S);

            }
            catch (Exception ex)
            {

            }
            return Dados;
        }

        /// <summary>
        /// Accessories are reached through the work-vehicle link, so only works tied to a vehicle
        /// that has accessories produce rows.
        /// </summary>
        public static DataTable GetAcessorioObra(int CodDocumento)
        {
            DataTable Dados = new DataTable();
            try
            {
                string S = "select Acessorios.Descricao from obraviatura join Obraviaturaacessorio on obraviatura.codigo = Obraviaturaacessorio.codobraviatura";
                S += " join Acessorios on Acessorios.Codigo = Obraviaturaacessorio.codAcessorio join obras on obras.codigo = obraviatura.codobra where obras.coddocumento=" + CodDocumento.ToString();
                Dados = (DataTable)Motor.Conexao.Select(S);
            }
            catch (Exception ex)
            {

            }
            return Dados;
        }

        /// <summary>
        /// The inner joins return only works that have at least one accessory, one row per
        /// accessory with its quantity.
        /// </summary>
        public static DataTable GetAcessorioObraLavandaria(int CodDocumento)
        {
            DataTable Dados = new DataTable();
            try
            {
                string S = $@"select acessorios.Descricao, obraacessorio.qtdade from obraacessorio 
                                join acessorios on acessorios.Codigo = obraacessorio.CodAcessorio
                                join obras on obras.Codigo = obraacessorio.CodObra
                                where obras.CodDocumento = {CodDocumento};";
                Dados = (DataTable)Motor.Conexao.Select(S);
            }
            catch (Exception ex)
            {

            }
            return Dados;
        }

        /// <summary>
        /// Lists works of documents in state FECHADO for the current Motor.Empresa, ordered by work
        /// code. The inner joins drop works lacking a vehicle, status, company or vehicle entity. A
        /// work linked to several vehicles appears once per vehicle.
        /// </summary>
        public static DataTable BuscarObra()
        {
            DataTable Dados = new DataTable();
            try
            {
                string S = "SELECT obras.Codigo, obras.Descricao, Documentos.NumDocumento FROM obraviatura  ";
                S += " join obras on obras.Codigo= obraviatura.CodObra Join viaturas on viaturas.Codigo=obraviatura.CodViatura ";
                S += " join documentos on documentos.codigo=obras.coddocumento Join estadoobra on estadoobra.Codigo= obras.CodEstado ";
                S += "  join empresas on empresas.Codigo=documentos.CodEmpresa";
                S += "  join entidades on entidades.Codigo=viaturas.CodEntidade";
                S += "  where obras.CodEstado=estadoobra.Codigo  and documentos.estado like 'FECHADO' and empresas.Codigo=" + Motor.Empresa.Codigo.ToString() + "  order by obras.Codigo";
                Dados = (DataTable)Motor.Conexao.Select(S);

            }
            catch (Exception ex)
            {

            }
            return Dados;
        }
    }
}
