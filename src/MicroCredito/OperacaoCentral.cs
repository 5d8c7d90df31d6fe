/*
 * Holds one credit operation row and offers static queries and bulk updates over the Operacao
 * table. Instances follow a load, edit, save cycle: Get fills the fields and four linked objects
 * from the row matching Codigo. Inserir or Actualizar then write back through GetCampos and
 * GetValores, which must select columns in the same order. The static methods build SQL text,
 * often joining Documentos, Situacao and formareembolso, and return DataTables or totals.
 * UpdateSituacaoByDocumento and SetVencidas change situations by loading each operation with Get,
 * setting Situacao.Codigo and calling Actualizar.
 */
using NPMultiSGBD;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.MicroCredito
{
     public class OperacaoCentral
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Free text stored in its own column beside the FormaReembolso link; a null or empty value
        /// is never written.
        /// </summary>
        public string forma { get; set; }
        public string Finalidade { get; set; }
        public double Total { get; set; }
        public double PorPagar { get; set; }
        public double Taxa { get; set; }
        public double Periodo { get; set; }
        /// <summary>
        /// Written whenever it is zero or more; GetTotalAplicado and GetTotalJuros split totals on
        /// the values 0 and 1 of this column.
        /// </summary>
        public int Juros { get; set; }

        /// <summary>
        /// DataInicio and DataReembolso count as unset at the DateTime default and are then left
        /// out of writes; SetVencidas compares DataReembolso with today.
        /// </summary>
        public DateTime DataInicio;
        public DateTime DataReembolso;

        /// <summary>
        /// Linked records start empty with code 0, and a code of 0 keeps the link column out of
        /// writes.
        /// </summary>
        public PedidoCreditoCentral PedidoCredito = new PedidoCreditoCentral();
        public SituacaoCentral Situacao = new SituacaoCentral();
        public DocumentoCentral Documento = new DocumentoCentral();
        public FormaReembolsoCentral FormaReembolso = new FormaReembolsoCentral();

        public OperacaoCentral() { }

        public OperacaoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this on success, or a fresh empty instance when Codigo is 0, no row matches or
        /// an exception occurs, so use the return value. With Ciclos above 0, PedidoCredito and
        /// Documento get the same Ciclos, while Situacao and FormaReembolso are loaded through
        /// their parameterless Get.
        /// </summary>
        public OperacaoCentral Get(int Ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new OperacaoCentral();

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count > 0)
                {
                    PedidoCredito.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodPedidoCredito]);
                    Situacao.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodSituacao]);
                    Documento.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodDocumento]);
                    FormaReembolso.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodFormaReembolso]);

                    forma = Conversor.GetString(dt.Rows[0][Campos.Forma]);
                    Finalidade = Conversor.GetString(dt.Rows[0][Campos.Finalidade]);

                    Total = Conversor.GetDouble(dt.Rows[0][Campos.Total]);

                    PorPagar = Conversor.GetDouble(dt.Rows[0][Campos.PorPagar]);
                    Taxa = Conversor.GetDouble(dt.Rows[0][Campos.Taxa]);
                    Periodo = Conversor.GetDouble(dt.Rows[0][Campos.Periodo]);
                    DataInicio = Conversor.GetDateTime(dt.Rows[0][Campos.DataInicio]);
                    DataReembolso = Conversor.GetDateTime(dt.Rows[0][Campos.DataReembolso]);
                    Juros = Conversor.GetNumero(dt.Rows[0][Campos.Juros]);

                    if (Ciclos > 0)
                    {
                        PedidoCredito.Get(Ciclos);
                        Documento.Get(Ciclos);

                        Situacao.Get();
                        FormaReembolso.Get();
                    }

                    return this;
                }
                else
                    return new OperacaoCentral();

            }
            catch (Exception)
            {
                return new OperacaoCentral();
            }
        }

        /// <summary>
        /// Each condition here must be mirrored, in the same order, by GetValores so that column i
        /// gets value i. Example: take PedidoCredito 3 with the other links 0, an empty forma,
        /// Finalidade set, Total 1000, PorPagar 0, Taxa 5, Periodo 0, default dates and Juros 0.
        /// That yields CodPedidoCredito, Finalidade, Total, PorPagar, Taxa and Juros.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (PedidoCredito.Codigo > 0)
                    campos.Add(Campos.CodPedidoCredito);
                if (Situacao.Codigo > 0)
                    campos.Add(Campos.CodSituacao);
                if (Documento.Codigo > 0)
                    campos.Add(Campos.CodDocumento);
                if (FormaReembolso.Codigo > 0)
                    campos.Add(Campos.CodFormaReembolso);

                if (!string.IsNullOrEmpty(forma))
                    campos.Add(Campos.Forma);
                if (!string.IsNullOrEmpty(Finalidade))
                    campos.Add(Campos.Finalidade);

                if (Total > 0)
                    campos.Add(Campos.Total);

                if (PorPagar >= 0)
                    campos.Add(Campos.PorPagar);
                // Taxa, PorPagar and Juros use >= 0, so zero is saved, while Total and Periodo
                // must be positive; a paid-off PorPagar of 0 is stored.
                if (Taxa >= 0)
                    campos.Add(Campos.Taxa);
                if (Periodo > 0)
                    campos.Add(Campos.Periodo);
                if (DataInicio != new DateTime())
                    campos.Add(Campos.DataInicio);
                if (DataReembolso != new DateTime())
                    campos.Add(Campos.DataReembolso);
                if (Juros >= 0)
                    campos.Add(Campos.Juros);

            }
            catch (Exception) { }
            return campos;

        }

        /// <summary>
        /// Returns the values in the order GetCampos lists their columns; a new field must be added
        /// to both methods at the same position.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> n = new List<object>();
            try
            {
                if (PedidoCredito.Codigo > 0)
                    n.Add(PedidoCredito.Codigo);
                if (Situacao.Codigo > 0)
                    n.Add(Situacao.Codigo);
                if (Documento.Codigo > 0)
                    n.Add(Documento.Codigo);
                if (FormaReembolso.Codigo > 0)
                    n.Add(FormaReembolso.Codigo);


                if (!string.IsNullOrEmpty(forma))
                    n.Add(forma);
                if (!string.IsNullOrEmpty(Finalidade))
                    n.Add(Finalidade);

                if (Total > 0)
                    n.Add(Total);

                if (PorPagar >= 0)
                    n.Add(PorPagar);
                if (Taxa >= 0)
                    n.Add(Taxa);
                if (Periodo > 0)
                    n.Add(Periodo);
                if (DataInicio != new DateTime())
                    n.Add(DataInicio);
                if (DataReembolso != new DateTime())
                    n.Add(DataReembolso);
                if (Juros >= 0)
                    n.Add(Juros);
            }
            catch (Exception) { }
            return n;
        }

        /// <summary>
        /// Saves: a positive Codigo updates the existing row through Actualizar, otherwise the row
        /// is inserted; failures return false.
        /// </summary>
        public bool Inserir()
        {
            bool result = false;

            if (Codigo > 0)
                return Actualizar();

            try
            {
                result = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return result;
        }
        /// <summary>
        /// Writes the GetCampos columns to the row keyed by Codigo. On an object not filled by Get,
        /// PorPagar, Taxa and Juros are 0 and pass their &gt;= 0 tests, so they are sent as zeros.
        /// Load with Get before changing a single field.
        /// </summary>
        public bool Actualizar()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// Returns one row per document: operations are grouped by Documentos.Codigo and
        /// NumDocumento, and every other column is a separate MAX. With several operations per
        /// document, the values in one row can therefore come from different operations. PorPagar,
        /// Total and Nome come from Documentos, not Operacao. The inner joins drop operations
        /// without a matching Situacao or formareembolso row, and the newest NumDocumento comes
        /// first.
        /// </summary>
        public static DataTable BuscaOperacao()
        {
            DataTable dt = new DataTable();
            try
            {
                string query = @"select MAX(Operacao.Codigo) as Codigo, Max(Documentos.NumDocumento) as NumDocumento, 
                                Max(Documentos.Nome) as Nome, Max(Documentos.PorPagar) as PorPagar, Max(Operacao.Periodo) as Periodo, Max(Operacao.Taxa) as Taxa,
                                Max(Operacao.DataInicio) as DataInicio, Max(Operacao.DataReembolso) as DataReembolso,
								Max(Documentos.Total) as Total, Max(Situacao.Descricao) as Situacao,
                                Max(formareembolso.Descricao) as forma
                                from Operacao
                                join Documentos on Documentos.Codigo=Operacao.CodDocumento
								join Situacao on Situacao.Codigo = Operacao.CodSituacao
                                join formareembolso on formareembolso.Codigo = Operacao.Codformareembolso
                                group by Documentos.Codigo, Documentos.NumDocumento
                                Order By Documentos.NumDocumento Desc;";

                dt = Motor.Conexao.Select(query);
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// Codigo is matched against Documentos.Codigo, so this returns every operation of one
        /// document rather than a single operation. The argument passes through Conversor.GetNumero
        /// before it is formatted into the SQL, and CodDocumento is the first column.
        /// </summary>
        public static DataTable BuscaOperacao(Object Codigo)
        {
            DataTable dt = new DataTable();
            try
            {
                string query = string.Format(@"select Operacao.CodDocumento, Operacao.Codigo, Documentos.NumDocumento, 
                                Documentos.Nome, Operacao.PorPagar, Operacao.Periodo, Operacao.Taxa,
                                Operacao.DataInicio, Operacao.DataReembolso,
                                Operacao.Juros, Operacao.Total, Situacao.Descricao as Situacao,
                                Operacao.forma
                                from Operacao
                                join Documentos on Documentos.Codigo=Operacao.CodDocumento
								join Situacao on Situacao.Codigo = Operacao.CodSituacao
                                join formareembolso on formareembolso.Codigo = Operacao.Codformareembolso
                                where Documentos.Codigo = {0} 
                                Order By Documentos.NumDocumento Desc;", Conversor.GetNumero(Codigo));

                dt = Motor.Conexao.Select(query);
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// Lists operations whose situation code equals the code Motor.GetCodigoPelaDescricao finds
        /// for the VENCIDA description in the situation table.
        /// </summary>
        public static DataTable BuscaOperacaoVencidas()
        {
            DataTable dt = new DataTable();
            try
            {
                string query = string.Format(@"select Operacao.Codigo, Documentos.NumDocumento, 
                                Documentos.Nome, Operacao.PorPagar, Operacao.Periodo, Operacao.Taxa,
                                Operacao.DataInicio, Operacao.DataReembolso,
                                Operacao.Juros, Operacao.Total, Situacao.Descricao as Situacao,
                                Operacao.forma
                                from Operacao
                                join Documentos on Documentos.Codigo=Operacao.CodDocumento
								join Situacao on Situacao.Codigo = Operacao.CodSituacao
                                join formareembolso on formareembolso.Codigo = Operacao.Codformareembolso 
                                where Situacao.Codigo={0}
                                Order By Documentos.NumDocumento Desc;", Motor.GetCodigoPelaDescricao(SituacaoCentral.Tabela, Constante.Situacao.VENCIDA));

                dt = Motor.Conexao.Select(query);
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// Renames columns to Valor, Numero, Entrada, Saida and Descricao so callers read them
        /// under those names. There is no Situacao join, so only a formareembolso match is
        /// required.
        /// </summary>
        public static DataTable GetByDocumento(int codigo)
        {
            DataTable dt = new DataTable();
            try
            {
                string query = string.Format(@"select Operacao.Codigo, Documentos.NumDocumento, Operacao.PorPagar as Valor, 
                                Operacao.Periodo as Numero, Operacao.Taxa,
                                Operacao.DataInicio as Entrada, Operacao.DataReembolso as Saida,
								Operacao.Total, Operacao.forma as Descricao
                                from Operacao
                                join Documentos on Documentos.Codigo=Operacao.CodDocumento
								join formareembolso on formareembolso.Codigo = Operacao.Codformareembolso
                               Where Operacao.CodDocumento={0}
                                Order By Documentos.NumDocumento Desc;", codigo);

                dt = Motor.Conexao.Select(query);
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// Same filter as GetByDocumento, but keeps the original column names and adds Nome and
        /// Juros.
        /// </summary>
        public static DataTable GetByDocumentoJuros(int codigo)
        {
            DataTable dt = new DataTable();
            try
            {
                string query = string.Format(@"select Operacao.Codigo, Documentos.NumDocumento, 
                                Documentos.Nome, Operacao.PorPagar, Operacao.Periodo, Operacao.Taxa,
                                Operacao.DataInicio, Operacao.DataReembolso,
                                Operacao.Juros, Operacao.Total, Operacao.forma
                                from Operacao
                                join Documentos on Documentos.Codigo=Operacao.CodDocumento
								join formareembolso on formareembolso.Codigo = Operacao.Codformareembolso
                               Where Operacao.CodDocumento={0}
                                Order By Documentos.NumDocumento Desc ", codigo);

                dt = Motor.Conexao.Select(query);
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// Returns the code from the first row found for the document, or 0 when none is found or
        /// the query fails. The query has no ORDER BY, so when a document has several operations it
        /// does not fix which one comes first.
        /// </summary>
        public static int GetCodigoByDocumento(int codigo)
        {
            int codigoOperacao = 0;
            DataTable dt = new DataTable();
            try
            {
                string query = string.Format(@"select Operacao.Codigo
                                from Operacao
                               Where Operacao.CodDocumento={0}", codigo);

                dt = Motor.Conexao.Select(query);
                if (dt.Rows.Count > 0)
                    codigoOperacao = Conversor.GetNumero(dt.Rows[0][0]);
            }
            catch { }
            return codigoOperacao;
        }
        
        /// <summary>
        /// Each operation is loaded with Get(2) before the change, so Actualizar writes back its
        /// stored values rather than defaults. An exception stops the loop silently, and earlier
        /// updates remain.
        /// </summary>
        public static void UpdateSituacaoByDocumento(int CodDocumento, int CodSituacao)
        {
            DataTable dt = new DataTable();
            try
            {
                string query = string.Format(@"select Operacao.Codigo
                                from Operacao
                               Where Operacao.CodDocumento={0}", CodDocumento);

                dt = Motor.Conexao.Select(query);
                for (int n = 0; n < dt.Rows.Count; n++)
                {
                    OperacaoCentral operacao = new OperacaoCentral(dt.Rows[n][0]).Get(2);
                    operacao.Situacao.Codigo = CodSituacao;
                    operacao.Actualizar();
                }
            }
            catch { }
        }

        /// <summary>
        /// Sums Total over operations with Juros 0; returns 0 when the query throws.
        /// </summary>
        public static double GetTotalAplicado()
        {
            double total = 0;
            DataTable dt = new DataTable();
            try
            {
                string query = @"select sum(Total) as Total from Operacao where Juros=0;";

                dt = Motor.Conexao.Select(query);
                if (dt.Rows.Count > 0)
                    total = Conversor.GetDouble(dt.Rows[0][0].ToString());
            }
            catch { }
            return total;
        }

        /// <summary>
        /// Same as GetTotalAplicado, but for Juros 1.
        /// </summary>
        public static double GetTotalJuros()
        {
            double total = 0;
            DataTable dt = new DataTable();
            try
            {
                string query = @"select sum(Total) as Total from Operacao where Juros=1;";

                dt = Motor.Conexao.Select(query);
                if (dt.Rows.Count > 0)
                    total = Conversor.GetDouble(dt.Rows[0][0]);
            }
            catch { }
            return total;
        }

        /// <summary>
        /// Marks as VENCIDA every NORMAL operation whose DataReembolso is before today's date,
        /// which Motor.GetDataMysql formats for the SQL text.
        /// </summary>
        public static void SetVencidas()
        {
            DataTable dt = new DataTable();
            try
            {
                string query = string.Format(@"select * from Operacao
                               Where Operacao.CodSituacao={0} and Operacao.DataReembolso < '{1}'", Motor.BuscarCodigoPelaDescricao(SituacaoCentral.Tabela, Constante.Situacao.NORMAL), Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()));
                dt = Motor.Conexao.Select(query);

                if (dt.Rows.Count > 0)
                {
                    for (int n = 0; n < dt.Rows.Count; n++)
                    {
                        // The first column of select * is taken as the operation code. Get(0)
                        // loads the fields without the linked records, which is enough because
                        // Actualizar writes only their codes.
                        OperacaoCentral operacao = new OperacaoCentral(dt.Rows[n][0]).Get(0);

                        // The VENCIDA code is looked up again for every operation.
                        operacao.Situacao.Codigo = Motor.BuscarCodigoPelaDescricao(SituacaoCentral.Tabela, Constante.Situacao.VENCIDA);
                        operacao.Actualizar();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads codigo, Area, Tarifa, preco, desconto and total from the AtendimentoArea rows of
        /// the given document; returns an empty table on failure.
        /// </summary>
        public static DataTable BuscarOperacaoNotaCredito(int CodDocumento)
        {
            DataTable dataTable = new DataTable();
            try
            {
                String Query = "select codigo, Area, Tarifa, preco, desconto, total " +
                                    " from AtendimentoArea ";
                Query += " where coddocumento = " + CodDocumento.ToString();

                dataTable = Motor.Conexao.Select(Query);
            }
            catch (Exception) { }

            return dataTable;
        }

        public static string Tabela = Constante.Tabela.Operacao;

        /// <summary>
        /// Column names for Get and GetCampos, taken from Constante.Campo.
        /// </summary>
        public class Campos
        {
            public Campos() { }

            public static string Codigo = Constante.Campo.Codigo,
                                CodPedidoCredito = Constante.Campo.CodPedidoCredito,
                                CodSituacao = Constante.Campo.CodSituacao,
                                CodDocumento = Constante.Campo.CodDocumento,
                                CodFormaReembolso = Constante.Campo.CodFormaReembolso,
                                Forma = Constante.Campo.Forma,
                                Finalidade = Constante.Campo.Finalidade,
                                Total = Constante.Campo.Total,
                                PorPagar = Constante.Campo.PorPagar,
                                Taxa = Constante.Campo.Taxa,
                                Periodo = Constante.Campo.Periodo,
                                DataInicio = Constante.Campo.DataInicio,
                                DataReembolso = Constante.Campo.DataReembolso,
                                Juros = Constante.Campo.Juros;
        }
    }
}
