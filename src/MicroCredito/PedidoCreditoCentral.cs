/*
 * Holds a credit request together with the keys of five related records. Get reads one row into
 * the scalar fields and the related keys, and with Ciclos above 0 it also loads Entidade and
 * FormaReembolso. GetCampos and GetValores build matching column and value lists for Inserir and
 * Actualizar. Inserir forces Estado to 1 on new rows, and the static queries filter on Estado = 1,
 * so they list open requests. Failures give an empty object, an empty DataTable or false instead
 * of throwing.
 */
using NPSolucoes;
using NPSolucoes.Constante;

using System;
using System.Collections.Generic;



namespace SyneVo.MicroCredito
{
    public class PedidoCreditoCentral
    {
        public static string Tabela = Constante.Tabela.PedidoCredito;
        public int Codigo { get; set; }
        public double Valor { get; set; }
        public double Juros { get; set; }
        public double Total { get; set; }
        public double Taxa { get; set; }
        public double Periodo { get; set; }
        /// <summary>
        /// Declared as a field; the default DateTime means it is unset, and it is then left out
        /// when saving.
        /// </summary>
        public DateTime DataReembolso;
        public string Iban { get; set; }
        public string Observacao { get; set; }
        public string Finalidade { get; set; }
        /// <summary>
        /// New rows get 1 from Inserir. Because GetCampos includes Estado whenever it is 0 or more,
        /// an update from an object left at the default 0 writes 0, which takes the row out of
        /// every Estado = 1 query.
        /// </summary>
        public int Estado { get; set; }
        /// <summary>
        /// The related objects are created up front so that Get can assign their Codigo and
        /// GetCampos can read it without null checks. Entidade and Referencia share a type but map
        /// to different columns.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();
        public SyneVo.Entidades.EntidadeEmpregadoraCentral EntidadeEmpregadora = new Entidades.EntidadeEmpregadoraCentral();
        public EntidadeCentral Referencia = new EntidadeCentral();
        public FormaReembolsoCentral FormaReembolso = new FormaReembolsoCentral();
        public DocumentoCentral Documento = new DocumentoCentral();
        public PedidoCreditoCentral() { }
        public PedidoCreditoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// With Ciclos above 0, Entidade.Get receives Ciclos and FormaReembolso.Get is called with
        /// no argument. EntidadeEmpregadora, Referencia and Documento keep only their keys. Ciclos
        /// of 0 or less skips all related loading.
        /// </summary>
        public PedidoCreditoCentral Get(int Ciclos)
        {
            try
            {
                if (Codigo == 0) { return new PedidoCreditoCentral(); };

                var Where = Constante.Campo.Codigo + " =" + Codigo;
                var oDt = Motor.BuscarTabela_com_Criterio(Tabela, Where);
                if (oDt.Rows.Count <= 0) { return new PedidoCreditoCentral(); };


                // If reading a column throws, the catch returns a new empty object, but fields
                // already assigned on this remain set.
                Entidade.Codigo = Conversor.GetNumero(oDt.Rows[0][Campos.CodEntidade]);
                EntidadeEmpregadora.Codigo = Conversor.GetNumero(oDt.Rows[0][Campos.CodEntidadeEmpregadora]);
                Referencia.Codigo = Conversor.GetNumero(oDt.Rows[0][Campos.CodReferencia]);
                FormaReembolso.Codigo = Conversor.GetNumero(oDt.Rows[0][Campos.CodFormaReembolso]);
                Documento.Codigo = Conversor.GetNumero(oDt.Rows[0][Campos.CodDocumento]);
                Valor = Conversor.GetDouble(oDt.Rows[0][Campos.Valor]);
                Juros = Conversor.GetDouble(oDt.Rows[0][Campos.Juros]);
                Total = Conversor.GetDouble(oDt.Rows[0][Campos.Total]);
                Taxa = Conversor.GetDouble(oDt.Rows[0][Campos.Taxa]);
                Periodo = Conversor.GetDouble(oDt.Rows[0][Campos.Periodo]);
                DataReembolso = Conversor.GetDateTime(oDt.Rows[0][Campos.DataReembolso]);
                Iban = Conversor.GetString(oDt.Rows[0][Campos.Iban]);
                Finalidade = Conversor.GetString(oDt.Rows[0][Campos.Finalidade]);
                Observacao = Conversor.GetString(oDt.Rows[0][Campos.Observacao]);
                Estado = Conversor.GetNumero(oDt.Rows[0][Campos.Estado]);
                if (Ciclos > 0)
                {
                    //Entidades
                    Entidade.Get(Ciclos);

                    //FormaReembolso
                    FormaReembolso.Get();
                }
                return this;
            }

            catch (Exception)
            {
                return new PedidoCreditoCentral();
            }
        }

        /// <summary>
        /// Column names used both as DataRow indexers in Get and as the insert and update column
        /// lists; every member is static, so the public constructor is never needed to use them.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string CodFormaReembolso = Constante.Campo.CodFormaReembolso;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string Valor = Constante.Campo.Valor;
            public static string Juros = Constante.Campo.Juros;
            public static string Total = Constante.Campo.Total;
            public static string Taxa = Constante.Campo.Taxa;
            public static string Periodo = Constante.Campo.Periodo;
            public static string DataReembolso = Constante.Campo.DataReembolso;
            public static string Iban = Constante.Campo.Iban;
            public static string Observacao = Constante.Campo.Observacao;
            public static string Finalidade = Constante.Campo.Finalidade;
            public static string CodEntidadeEmpregadora = Constante.Campo.CodEntidadeEmpregadora;
            public static string CodReferencia = Constante.Campo.CodReferencia;
            public static string Estado = Constante.Campo.Estado;

            public Campos()
            {
                //Construtor vazio
            }

        }

        /// <summary>
        /// Thresholds differ per field. Valor, Total and Periodo need to be above 0, while Juros,
        /// Taxa and Estado only need to be 0 or more. For example, a request with Juros 0 and Valor
        /// 0 writes the Juros column but leaves out Valor. Negative Juros or Taxa values are left
        /// out.
        /// </summary>
        private List<string> GetCampos()
        {
            var oCampos = new List<string>();
            try
            {
                if (Entidade.Codigo > 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.CodEntidade);
                }
                if (EntidadeEmpregadora.Codigo > 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.CodEntidadeEmpregadora);
                }
                if (Referencia.Codigo > 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.CodReferencia);
                }
                if (FormaReembolso.Codigo > 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.CodFormaReembolso);
                }
                if (Documento.Codigo > 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.CodDocumento);
                }
                if (Valor > 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.Valor);
                }
                if (Juros >= 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.Juros);
                }
                if (Total > 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.Total);
                }
                if (Taxa >= 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.Taxa);
                }
                if (Periodo > 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.Periodo);
                }
                if (DataReembolso != new DateTime())
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.DataReembolso);
                }
                if (!string.IsNullOrEmpty(Iban))
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.Iban);
                }
                if (!string.IsNullOrEmpty(Finalidade))
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.Finalidade);
                }
                if (!string.IsNullOrEmpty(Observacao))
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.Observacao);
                }
                if (Estado >= 0)
                {
                    oCampos.Add(PedidoCreditoCentral.Campos.Estado);
                }

            }
            catch (Exception)
            {
            }
            return oCampos;
        }

        /// <summary>
        /// Same conditions and order as GetCampos, so each value lines up with its column name.
        /// </summary>
        private List<object> GetValores()
        {
            var oValores = new List<object>();
            try
            {
                if (Entidade.Codigo > 0)
                {
                    oValores.Add(Entidade.Codigo);
                }
                if (EntidadeEmpregadora.Codigo > 0)
                {
                    oValores.Add(EntidadeEmpregadora.Codigo);
                }
                if (Referencia.Codigo > 0)
                {
                    oValores.Add(Referencia.Codigo);
                }
                if (FormaReembolso.Codigo > 0)
                {
                    oValores.Add(FormaReembolso.Codigo);
                }
                if (Documento.Codigo > 0)
                {
                    oValores.Add(Documento.Codigo);
                }
                if (Valor > 0)
                {
                    oValores.Add(Valor);
                }
                if (Juros >= 0)
                {
                    oValores.Add(Juros);
                }
                if (Total > 0)
                {
                    oValores.Add(Total);
                }
                if (Taxa >= 0)
                {
                    oValores.Add(Taxa);
                }
                if (Periodo > 0)
                {
                    oValores.Add(Periodo);
                }
                if (DataReembolso != new DateTime())
                {
                    oValores.Add(DataReembolso);
                }
                if (!string.IsNullOrEmpty(Iban))
                {
                    oValores.Add(Iban);
                }
                if (!string.IsNullOrEmpty(Finalidade))
                {
                    oValores.Add(Finalidade);
                }
                if (!string.IsNullOrEmpty(Observacao))
                {
                    oValores.Add(Observacao);
                }
                if (Estado >= 0)
                {
                    oValores.Add(Estado);
                }

            }
            catch (Exception)
            {
            }
            return oValores;
        }

        /// <summary>
        /// An existing Codigo goes to Actualizar and keeps its current Estado. A new row gets
        /// Estado 1 before the lists are built, so that column is always sent. Codigo is not
        /// updated after the insert, so calling Inserir again on the same object adds another row.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            Estado = 1;
            try
            {
                var oCampos = GetCampos();
                var oValores = GetValores();
                Resultado = Motor.Conexao.Insert(Tabela, oCampos, oValores);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        /// <summary>
        /// Updates the row keyed by Codigo and returns the bool from Motor.Conexao.Update, or false
        /// if an exception is thrown.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                var oCampos = GetCampos();
                var oValores = GetValores();
                Resultado = Motor.Conexao.Update(Tabela, oCampos, oValores, Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        /// <summary>
        /// Lists open requests, newest first, with the requester name, the employer name (found
        /// through EntidadeEmpregadora), the amounts and the repayment form description. All joins
        /// are inner joins, so a request missing any of those linked rows does not appear.
        /// </summary>
        public static System.Data.DataTable BuscaOperacao()
        {
            System.Data.DataTable DT = new System.Data.DataTable();
            try
            {
                var Sql = @"select PedidoCredito.Codigo,
                                Entidades.Nome, Ent.Nome as EntidadeEmpregadora,PedidoCredito.Valor, 
                                PedidoCredito.Periodo, PedidoCredito.Taxa,
                                PedidoCredito.DataReembolso,
                                PedidoCredito.Juros, PedidoCredito.Total,
                                formareembolso.Descricao as forma
                                from PedidoCredito 
                                join Entidades on Entidades.Codigo=PedidoCredito.CodEntidade
                                join EntidadeEmpregadora on EntidadeEmpregadora.CodEntidade =PedidoCredito.CodEntidadeEmpregadora
                                join Entidades as Ent on Ent.Codigo = EntidadeEmpregadora.CodEntidade
                                join formareembolso on formareembolso.Codigo = PedidoCredito.Codformareembolso
                                where PedidoCredito.Estado = 1
                                Order By PedidoCredito.Codigo Desc;";

                DT = (System.Data.DataTable)Motor.Conexao.Select(Sql);
            }
            catch
            {
            }
            return DT;
        }

        /// <summary>
        /// Searches open requests of the current company (Motor.Empresa.Codigo) whose entity has
        /// status 1 and a code above 3. The search text is uppercased and its single quotes are
        /// doubled so it stays inside the LIKE literal; for example, d'ar becomes %D''AR%. A null
        /// Descricao throws in ToUpper, which is caught, and an empty table is returned.
        /// </summary>
        public static System.Data.DataTable BuscarEntidade(string Descricao)
        {
            System.Data.DataTable oDT = new System.Data.DataTable();
            try
            {
                var oSql = string.Format(@"select PedidoCredito.codigo, entidades.nome, entidades.contribuinte from entidades
                                join PedidoCredito on PedidoCredito.CodEntidade = Entidades.Codigo
                                where entidades.codigo > 3 and entidades.codempresa={0}
                                and entidades.status = 1 and entidades.nome like '%{1}%' 
                                and PedidoCredito.Estado = 1
                                order by entidades.nome asc", Motor.Empresa.Codigo, Descricao.ToUpper().Replace("'", "''"));
                oDT = (System.Data.DataTable)Motor.Conexao.Select(oSql);
            }
            catch (Exception)
            {
            }
            return oDT;
        }

        /// <summary>
        /// Returns true when the entity has at least one request with Estado 1. A query error also
        /// returns false, which looks the same as having no request.
        /// </summary>
        public static bool VerificarEntidade(int codigo)
        {
            System.Data.DataTable oDT = new System.Data.DataTable();
            bool Operacao = false;
            try
            {
                var oSql = string.Format(@"select * from PedidoCredito where PedidoCredito.CodEntidade = {0} and PedidoCredito.Estado = 1", codigo);
                oDT = (System.Data.DataTable)Motor.Conexao.Select(oSql);
                if (oDT.Rows.Count > 0)
                {
                    Operacao = true;
                }
            }
            catch (Exception)
            {
            }
            return Operacao;
        }

        /// <summary>
        /// Only pedidoCredito.Codigo is used. A null argument throws inside the try, and an empty
        /// table is returned.
        /// </summary>
        public static System.Data.DataTable BuscarPedido(PedidoCreditoCentral pedidoCredito)
        {
            System.Data.DataTable oDT = new System.Data.DataTable();
            try
            {
                var oSql = string.Format(@"select * from PedidoCredito 
                                join Entidades on Entidades.codigo=PedidoCredito.CodEntidade
                                where PedidoCredito.Codigo = {0}", pedidoCredito.Codigo);
                oDT = (System.Data.DataTable)Motor.Conexao.Select(oSql);
            }
            catch (Exception)
            {
            }
            return oDT;
        }
    }
}
