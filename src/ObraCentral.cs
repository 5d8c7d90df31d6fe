/*
 * Loads, saves and reports on obra rows, each tied to a document and a state. Get fills an
 * instance from its row by Codigo and, depending on ciclos, also loads the linked document and
 * state. Inserir and Actualizar write through Motor.Conexao using the index-aligned lists from
 * GetCampos and GetValores, and Inserir switches to an update when Codigo is already set. The
 * static methods run fixed SQL joins keyed by a document code or the current company and return
 * DataTables, and GetAcessorioObra reshapes accessory rows through TransformData into one row with
 * a cell per accessory type. Errors are caught and give an empty object, 0, false, or an empty or
 * partly filled table.
 */
namespace SyneVo
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using NPSolucoes;
    using NPSolucoes.Constante;

    public class ObraCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Observacao { get; set; }          
        public DateTime DataInicio { get; set; }
        public DateTime DataPrevia { get; set; }
        public DateTime DataTermino { get; set; }
        /// <summary>
        /// Estado and Documento are always created so Get and GetCampos can read and set their
        /// Codigo; the obra row stores only their codes.
        /// </summary>
        public EstadoObraCentral Estado = new EstadoObraCentral();
        public DocumentoCentral Documento = new DocumentoCentral();
        public static string Tabela = Constante.Tabela.Obras;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodEstado = Constante.Campo.CodEstado;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Observacao = Constante.Campo.Observacao;
            public static string DataInicio = Constante.Campo.DataInicio;
            public static string DataPrevia = Constante.Campo.DataPrevista;
            public static string DataTermino = Constante.Campo.DataTermino;
        }

        public ObraCentral()
        {
        }

        public ObraCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Reads the row whose code is this.Codigo into this instance and returns it. A Codigo of
        /// 0, no row or an error returns a new empty ObraCentral instead, so callers must use the
        /// returned object. ciclos sets how deep links are followed: 0 loads only the obra, while
        /// Get(2) loads the obra, calls Documento.Get(1) and then Estado.Get().
        /// </summary>
        public ObraCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                    return new ObraCentral();

                DataTable Tabela = Motor.BuscarTabela_com_Criterio(ObraCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());
                if (Tabela.Rows.Count <= 0)
                    return new ObraCentral();

                this.Documento.Codigo = Conversor.GetNumero(Tabela.Rows[0][ObraCentral.Campos.CodDocumento]);
                this.Estado.Codigo = Conversor.GetNumero(Tabela.Rows[0][ObraCentral.Campos.CodEstado]);
                this.Descricao = Tabela.Rows[0][ObraCentral.Campos.Descricao].ToString();
                this.Observacao = Tabela.Rows[0][ObraCentral.Campos.Observacao].ToString();

                this.DataInicio = Conversor.GetDate(Tabela.Rows[0][ObraCentral.Campos.DataInicio]);
                this.DataPrevia = Conversor.GetDate(Tabela.Rows[0][ObraCentral.Campos.DataPrevia]);
                this.DataTermino = Conversor.GetDate(Tabela.Rows[0][ObraCentral.Campos.DataTermino]);

                // Stops here when no linked objects are wanted, leaving Documento and Estado
                // holding only their codes.
                if (ciclos <= 0)
                    return this;

                if (ciclos > 0)
                {
                    ciclos--;
                    this.Documento.Get(ciclos);
                    this.Estado.Get();
                }

                return this;
            }
            catch (Exception e)
            {
                return new ObraCentral();
            }
        }

        /// <summary>
        /// Must list columns in the same order and under the same conditions as GetValores. A date
        /// equal to default(DateTime) counts as unset and is not written, and neither are codes of
        /// 0 or less or empty strings, so Actualizar leaves those columns unchanged.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> elementos = new List<string>();
            try
            {
                if (this.Documento.Codigo > 0)
                    elementos.Add(ObraCentral.Campos.CodDocumento);
                if (this.Estado.Codigo > 0)
                    elementos.Add(ObraCentral.Campos.CodEstado);
                if (!string.IsNullOrEmpty(this.Descricao))
                    elementos.Add(ObraCentral.Campos.Descricao);
                if (!string.IsNullOrEmpty(this.Observacao))
                    elementos.Add(ObraCentral.Campos.Observacao);
                if (this.DataInicio != new DateTime())
                    elementos.Add(ObraCentral.Campos.DataInicio);
                if (this.DataPrevia != new DateTime())
                    elementos.Add(ObraCentral.Campos.DataPrevia);
                if (this.DataTermino != new DateTime())
                    elementos.Add(ObraCentral.Campos.DataTermino);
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
                if (this.Documento.Codigo > 0)
                    elementos.Add(this.Documento.Codigo);
                if (this.Estado.Codigo > 0)
                    elementos.Add(this.Estado.Codigo);
                if (!string.IsNullOrEmpty(this.Descricao))
                    elementos.Add(this.Descricao);
                if (!string.IsNullOrEmpty(this.Observacao))
                    elementos.Add(this.Observacao);
                if (this.DataInicio != new DateTime())
                    elementos.Add(this.DataInicio);
                if (this.DataPrevia != new DateTime())
                    elementos.Add(this.DataPrevia);
                if (this.DataTermino != new DateTime())
                    elementos.Add(this.DataTermino);
            }
            catch (Exception e)
            {
            }
            return elementos;
        }

        /// <summary>
        /// When Codigo is already positive, this updates instead and returns Actualizar's bool
        /// passed through Conversor.GetNumero, not the row code. Otherwise it stores the code from
        /// InsertGetCodigo in Codigo and returns it, or returns 0 on error.
        /// </summary>
        public int Inserir()
        {
            if (this.Codigo > 0)
                return NPSolucoes.Conversor.GetNumero(this.Actualizar());

            try
            {
                string cod = Motor.Conexao.InsertGetCodigo(ObraCentral.Tabela, this.GetCampos(), this.GetValores());
                this.Codigo = NPSolucoes.Conversor.GetNumero(cod);
            }
            catch (Exception e)
            {
                return 0;
            }

            return this.Codigo;
        }

        /// <summary>
        /// Updates the row whose code is Codigo with only the columns GetCampos selects, and
        /// returns false on error.
        /// </summary>
        public bool Actualizar()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Update(ObraCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception e)
            {

                return false;
            }
            return result;
        }

        /// <summary>
        /// Returns one row per vehicle linked to an obra of the given document. Aliases rename
        /// mileage to Actual, the planned date to Data and the chassis to Criterio. Inner joins
        /// drop vehicles whose model or make row is not found, and an error returns an empty table.
        /// </summary>
        public static DataTable GetDadosObra(int CodDocumento)
        {
            DataTable Obra = new DataTable();
            try
            {
                string sql = "select Marcas.Descricao as Marca, Modelos.Descricao as Modelo, obraviatura.Matricula, Viaturas.ano, obraviatura.kilometragem as Actual, obras.Descricao, obras.Observacao, obras.Dataprevista as Data, Viaturas.Chassi as Criterio, Viaturas.Foto  from obraviatura";
                sql += " join Viaturas on Viaturas.codigo=obraviatura.codviatura join Modelos on modelos.codigo=viaturas.codmodelo join marcas on marcas.codigo=modelos.codmarca";
                sql += " join obras on obras.codigo= obraviatura.codobra where obras.coddocumento=" + CodDocumento.ToString();

                Obra = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return Obra;
        }
        /// <summary>
        /// The left joins keep obras that have no accessories, with null accessory columns.
        /// Otherwise there is one row per obra and accessory pair, along with the document number
        /// and the start, due and end dates.
        /// </summary>
        public static DataTable GetDadosObraLavandaria(int CodDocumento)
        {
            DataTable Obra = new DataTable();
            try
            {
                string sql = $@"select obras.codigo, obras.Descricao, obras.Observacao, 
                                acessorios.descricao as acessorio, documentos.numdocumento, obraacessorio.Qtdade,
                                obras.DataInicio as Data, obras.DataPrevista as DataVencimento, obras.DataTermino
                                from obras 
                                left join obraacessorio on obraacessorio.CodObra = obras.Codigo
                                left join acessorios on acessorios.Codigo = obraacessorio.CodAcessorio
                                join documentos on documentos.Codigo = obras.CodDocumento
                                where documentos.Codigo = {CodDocumento};";

                Obra = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return Obra;
        }
        /// <summary>
        /// Returns a one-row table with the columns ACESSORIOS, INTERIOR, EXTERIOR and DIVERSOS
        /// whenever the column setup and seed row succeed. The cells start as empty strings, so a
        /// document with no accessories or a failed query still gives one blank row.
        /// </summary>
        public static DataTable GetAcessorioObra(int CodDocumento)
        {
            DataTable Tabela = new DataTable();
            DataTable dt = new DataTable();
            string[] colunas = { "ACESSORIOS", "INTERIOR", "EXTERIOR", "DIVERSOS" };

            foreach (string column in colunas)
            {
                dt.Columns.Add(column);
            }

            dt.Rows.Add("", "", "", "");

            try
            {
                string sql = "select Acessorios.Descricao, TipoAcessorios.Descricao as Tipo from obraviatura join Obraviaturaacessorio on obraviatura.codigo = Obraviaturaacessorio.codobraviatura";
                sql += " join Acessorios on Acessorios.Codigo = Obraviaturaacessorio.codAcessorio join TipoAcessorios on TipoAcessorios.Codigo=Acessorios.CodTipo join obras on obras.codigo = obraviatura.codobra where obras.coddocumento=" + CodDocumento.ToString();
                // Types are ordered by TipoAcessorios.Codigo, and each cell is filled from the
                // TransformData row of the type whose name matches that column header. A type
                // with no matching header is dropped.
                sql += " order by TipoAcessorios.Codigo";

                Tabela = TransformData(Motor.Conexao.Select(sql));

                // Example: query rows arriving as (Radio, ACESSORIOS), (Tapete, INTERIOR) and
                // (Antena, ACESSORIOS) become a TransformData row "Radio, Antena" with its
                // ACESSORIOS cell set and a row "Tapete" with its INTERIOR cell set. These loops
                // copy column 0 of each into dt's ACESSORIOS and INTERIOR cells, while EXTERIOR
                // and DIVERSOS stay empty.
                for (var i = 0; i < Tabela.Rows.Count; i++)
                {
                    // Column 0 is Descricao, so type columns start at 1. In each row only its own
                    // type's cell is non-empty, which picks the target column.
                    for (var c = 1; c < Tabela.Columns.Count; c++)
                    {
                        string tipo = Tabela.Columns[c].ColumnName;
                        if (Tabela.Rows[i][c].ToString() != string.Empty && dt.Columns.Contains(tipo))
                        {
                            dt.Rows[0][tipo] = Tabela.Rows[i][0].ToString();
                        }
                    }
                }

            }
            catch (Exception)
            {
            }

            return dt;
        }
        /// <summary>
        /// Pivots (Descricao, Tipo) rows into one row per distinct Tipo. The Descricao column holds
        /// that type's descriptions joined with ", ", followed by one column per type in which only
        /// the row's own type carries the same joined text. Empty input gives a table with just the
        /// Descricao column and no rows, and input lacking a Descricao or Tipo column ends in the
        /// catch and returns what was built so far.
        /// </summary>
        private static DataTable TransformData(DataTable originalTable)
        {
            DataTable transformedTable = new DataTable();
            try
            {
                // The HashSet keeps each type once, so repeated types add a single column.
                HashSet<string> distinctTypes = new HashSet<string>();

                foreach (DataRow row in originalTable.Rows)
                {
                    distinctTypes.Add(row["Tipo"].ToString());
                }

                transformedTable.Columns.Add("Descricao", typeof(string));

                foreach (string type in distinctTypes)
                {
                    transformedTable.Columns.Add(type, typeof(string));
                }

                Dictionary<string, List<string>> typeToDescriptions = new Dictionary<string, List<string>>();

                foreach (DataRow row in originalTable.Rows)
                {
                    string descricao = row["Descricao"].ToString();
                    string tipo = row["Tipo"].ToString();

                    if (!typeToDescriptions.ContainsKey(tipo))
                    {
                        typeToDescriptions[tipo] = new List<string>();
                    }

                    typeToDescriptions[tipo].Add(descricao);
                }

                foreach (string tipo in typeToDescriptions.Keys)
                {
                    DataRow newRow = transformedTable.NewRow();
                    newRow["Descricao"] = string.Join(", ", typeToDescriptions[tipo]);

                    foreach (string type in distinctTypes)
                    {
                        if (type == tipo)
                        {
                            newRow[type] = string.Join(", ", typeToDescriptions[type]);
                        }
                        else
                        {
                            newRow[type] = string.Empty;
                        }
                    }

                    transformedTable.Rows.Add(newRow);
                }
            }
            catch (Exception)
            {

            }

            return transformedTable;
        }
        /// <summary>
        /// Returns one row per accessory linked to an obra of the document, with its quantity, so
        /// one obra may contribute several rows.
        /// </summary>
        public static DataTable GetAcessorioObraLavandaria(int CodDocumento)
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = $@"select acessorios.Descricao, obraacessorio.qtdade from obraacessorio 
                                join acessorios on acessorios.Codigo = obraacessorio.CodAcessorio
                                join obras on obras.Codigo = obraacessorio.CodObra
                                where obras.CodDocumento = {CodDocumento};";

                Tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return Tabela;
        }

        /// <summary>
        /// Lists obras of the company in Motor.Empresa whose document estado is like 'FECHADO',
        /// ordered by obra code. The inner joins through obraviatura, viaturas, estadoobra and
        /// entidades keep only obras with a linked vehicle, a found state and a found entity for
        /// that vehicle. An obra linked to two vehicles appears twice.
        /// </summary>
        public static DataTable BuscarObra()
        {
            DataTable Tabela = new DataTable();
            try
            {
                string sql = "SELECT obras.Codigo, obras.Descricao, Documentos.NumDocumento FROM obraviatura  ";
                sql += " join obras on obras.Codigo= obraviatura.CodObra Join viaturas on viaturas.Codigo=obraviatura.CodViatura ";
                sql += " join documentos on documentos.codigo=obras.coddocumento Join estadoobra on estadoobra.Codigo= obras.CodEstado ";
                sql += "  join empresas on empresas.Codigo=documentos.CodEmpresa";
                sql += "  join entidades on entidades.Codigo=viaturas.CodEntidade";
                sql += "  where obras.CodEstado=estadoobra.Codigo  and documentos.estado like 'FECHADO' and empresas.Codigo=" + Motor.Empresa.Codigo.ToString() + "  order by obras.Codigo";

                Tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return Tabela;
        }
    }
}
