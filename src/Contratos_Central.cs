/*
 * Maps one row of the contracts table named by Tabela to an object that holds its dates, flags and
 * links to a tariff, a document and a pole. Get reads the row by Codigo and, when ciclos is above
 * zero, asks the linked objects to load themselves as well. Inserir and Actualizar build two
 * parallel lists, column names from GetCampos and values from GetValores, and pass both to the
 * connection. The two lists line up by position, so their conditions must stay in the same order.
 * The static methods build SQL text over the Contratos_Cobranca, Documentos, tariff and term
 * tables and return DataTables, or an empty table or zero when anything throws.
 */
using NPSolucoes;
using NPSolucoesSGBD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class Contratos_Central
    {

        public int Codigo { get; set; }
        /// <summary>
        /// Static, so it is shared by every instance; Get, Inserir and Actualizar all address this
        /// table.
        /// </summary>
        public static string Tabela = Constante.Tabela.Contratos_C;
        public DateTime DataInicio { get; set; }
        public DateTime DataTermino { get; set; }
        public int Indeterminado { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// The linked objects are created up front so Get can set their Codigo and GetCampos can
        /// read it without null checks.
        /// </summary>
        public TarifaContratoCentral Tarifa = new TarifaContratoCentral();
        public DocumentoCentral Documento = new DocumentoCentral();
        public PoloCentral Polo = new PoloCentral();
        /// <summary>
        /// Column names come from Constante, so Get, GetCampos and the static queries all use the
        /// same spelling.
        /// </summary>
        public class Campos
        {
            public Campos()
            {
            }

            public static string Codigo = Constante.Campo.Codigo;
            public static string codTarifa = Constante.Campo.CodTarifa;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodPolo = Constante.Campo.CodPolo;
            public static string DataInicio = Constante.Campo.DataInicio;
            public static string DataTermino = Constante.Campo.DataTermino;
            public static string Indeterminado = Constante.Campo.Indeterminado;
            public static string Status = Constante.Campo.status;

        }
        public Contratos_Central()
        {
        }
        public Contratos_Central(Object Codigo)
        {
            // Only the key is set here; the other fields stay at their defaults until Get is
            // called.
            this.Codigo = Codigo.GetNumero();
        }
        /// <summary>
        /// Callers must use the returned object. On a missing key, a missing row or an exception it
        /// returns a new blank contract, not this, so this may still hold only its Codigo.
        /// </summary>
        public Contratos_Central Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0) return new Contratos_Central();
                // The criterion is plain text, for example "Codigo =5", where the left part is the
                // column name from Constante.Campo.Codigo.
                DataTable Tabela = Motor.BuscarTabela_com_Criterio(Contratos_Central.Tabela, Constante.Campo.Codigo + " =" + this.Codigo);
                if (Tabela.Rows.Count <= 0) return new Contratos_Central();
                // Only the first row is read; Codigo is overwritten with the value stored in the
                // row.
                this.Codigo = Tabela.Rows[0][Campos.Codigo].GetNumero();
                Tarifa.Codigo = Tabela.Rows[0][Campos.codTarifa].ToString().GetNumero();
                Documento.Codigo = Tabela.Rows[0][Campos.CodDocumento].ToString().GetNumero();
                Polo.Codigo = Tabela.Rows[0][Campos.CodPolo].ToString().GetNumero();
                this.DataInicio = Tabela.Rows[0][Campos.DataInicio].ToString().GetDate();
                this.DataTermino = Tabela.Rows[0][Campos.DataTermino].GetDate();
                this.Indeterminado = Tabela.Rows[0][Campos.Indeterminado].GetNumero();
                this.Status = Tabela.Rows[0][Campos.Status].GetNumero();
                // ciclos is passed on unchanged, not decremented. Get(1) therefore also loads the
                // tariff, which in turn loads its tax and contract type, plus the document and the
                // pole.
                if(ciclos > 0)
                {
                    Tarifa.Get(ciclos);
                    Documento.Get(ciclos);
                    Polo.Get();
                    return this;
                }
                return this;
            }
            catch (Exception)
            {
                return new Contratos_Central();
            }

        }
        /// <summary>
        /// A code of 0 still passes the &gt;= 0 tests, so it is written. A date is skipped only
        /// when it equals default(DateTime), which means it was never set or loaded.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Tarifa.Codigo >=0) campos.Add(Campos.codTarifa);
                if (Documento.Codigo >=0) campos.Add(Campos.CodDocumento);
                if (Polo.Codigo >=0) campos.Add(Campos.CodPolo);
                if (this.DataInicio != new DateTime()) campos.Add(Campos.DataInicio);
                if (this.DataTermino != new DateTime()) campos.Add(Campos.DataTermino);
                if (this.Indeterminado >= 0) campos.Add(Campos.Indeterminado);
                if (this.Status>=0) campos.Add(Campos.Status);

            }
            catch (Exception)
            {
            }
            return campos;
        }
        /// <summary>
        /// This must follow GetCampos condition for condition. For example, if only DataTermino is
        /// unset, both lists omit that column and each holds six entries in the same order.
        /// </summary>
        List<Object> GetValores()
        {
            List<Object> dados = new List<Object>();
            try
            {
                if (Tarifa.Codigo >= 0) dados.Add(Tarifa.Codigo);
                if (Documento.Codigo >= 0) dados.Add(Documento.Codigo);
                if (Polo.Codigo >= 0) dados.Add(Polo.Codigo);
                if (this.DataInicio != new DateTime()) dados.Add(this.DataInicio);
                if (this.DataTermino != new DateTime()) dados.Add(this.DataTermino);
                if (this.Indeterminado >= 0) dados.Add(this.Indeterminado);
                if (this.Status >= 0) dados.Add(this.Status);


            }
            catch (Exception)
            {
            }
            return dados;
        }
        /// <summary>
        /// A positive Codigo is sent to Actualizar, so the same call either creates or updates the
        /// row. It returns 0 when the insert throws.
        /// </summary>
        public int Inserir()
        {
            Int32 valor = 0;
            if (this.Codigo > 0) return this.Actualizar();
            try
            {
                valor = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()).GetNumero();
                // Storing the new key makes a later Inserir call update this row instead of
                // inserting it again. A non-positive result leaves Codigo at 0.
                if (valor > 0) this.Codigo = valor;

            }
            catch (Exception)
            {
                return 0;
            }
            return valor;
        }

        public Int32 Actualizar()
        {
            Int32 valor = 0;
            try
            {
                // The row is matched by this.Codigo. The connection's result is converted to int
                // through GetNumero, and an exception gives 0.
                valor = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo).GetNumero();
            }
            catch (Exception)
            {
                return 0;
            }
            return valor;

        }
        /// <summary>
        /// Lists every row of the contratos table, not the table named by Tabela, with its type
        /// description aliased as Tipo. There is no filter.
        /// </summary>
        public static DataTable BuscarContrato()
        {
            DataTable listcontratos = new DataTable();
            try
            {
                
                string quary = "select contratos.codigo, Contratos.descricao, tipocontrato.descricao as Tipo, Contratos.Duracao, Contratos.Experiencia, Contratos.caducidadeempresa, Contratos.caducidadefuncionario from contratos";
                quary = quary + " join tipocontrato on tipocontrato.codigo = Contratos.codtipocontrato";
                // If Select returns something that is not a DataTable, the cast throws and the
                // empty table created above is returned.
                listcontratos = (DataTable)(Motor.Conexao.Select(quary));
            }
            catch (Exception e)
            {
                
            }
            return listcontratos;
        }
        /// <summary>
        /// Matches document names containing the text, limited to rows with Status 1 and to the
        /// current Motor.Empresa. Null becomes "", which gives like '%%' and matches every name.
        /// Single quotes are doubled so the text stays inside the literal; "O'Neil" becomes
        /// '%O''Neil%'.
        /// </summary>
        public static DataTable BuscarEntidadesContrato(string Descricao)
        {
            DataTable listcontratos = new DataTable();
            try
            {
                string quary = "select Contratos_Cobranca.Codigo,documentos.Nome from Contratos_Cobranca ";
                quary += "join documentos on documentos.Codigo=Contratos_Cobranca.CodDocumento ";
                quary = quary+"where documentos.Nome like'%" + (Descricao ?? "").Replace("'", "''") + "%' and  Contratos_Cobranca.Status=1  and documentos.CodEmpresa=" + Motor.Empresa.Codigo;
                listcontratos = (DataTable)(Motor.Conexao.Select(quary));
            }
            catch (Exception ex)
            {
            }
            return listcontratos;
        }
        /// <summary>
        /// Returns one row per Contratos_Cobranca line of the document: the document name, the
        /// contract type description as Criterio and the tariff sale price as Preco.
        /// </summary>
        public static DataTable BuscarContratoImprimir(int codDocumento)
        {
            DataTable listcontratos = new DataTable();
            try
            {
                string quary = "select documentos.Nome,tipocontratos.Descricao as Criterio, tarifacontrato.PrecoVenda as Preco from contratos_cobranca ";
                quary += "join tarifacontrato on tarifacontrato.Codigo=contratos_cobranca.CodTarifa ";
                quary += "join tipocontratos on tipocontratos.Codigo=tarifacontrato.CodTipoContrato ";
                quary += "join documentos on documentos.Codigo=contratos_cobranca.CodDocumento ";
                quary = quary + "where contratos_cobranca.CodDocumento=" + codDocumento;
                listcontratos = (DataTable)(Motor.Conexao.Select(quary));
            }
            catch (Exception ex)
            {
            }
            return listcontratos;
        }
        /// <summary>
        /// Clauses come from the terms linked to each tariff's contract type; each term is listed
        /// once, however many contracts of that type the document has.
        /// </summary>
        public static DataTable BuscarClausulaImprimir(int codDocumento)
        {
            DataTable listClausula = new DataTable();
            try
            {
                // The join on documentos only requires that the document exists; none of its
                // columns are selected.
                string quary = "select distinct termos.clausula as Tipo, termos.Descricao from  contratos_cobranca ";
                quary += "join tarifacontrato on tarifacontrato.Codigo=contratos_cobranca.CodTarifa ";
                quary += "join tipocontratos on tipocontratos.Codigo=tarifacontrato.CodTipoContrato ";
                quary += " join termos on termos.CodTipoContrato=tipocontratos.Codigo ";
                quary += "join documentos on documentos.Codigo=contratos_cobranca.CodDocumento ";
                quary = quary + "where contratos_cobranca.CodDocumento=" + codDocumento;
                listClausula = (DataTable)(Motor.Conexao.Select(quary));
            }
            catch (Exception ex)
            {
            }
            return listClausula;
        }
        /// <summary>
        /// True when this Codigo's Contratos_Cobranca row joins to a document whose Total is 0. It
        /// is false when there is no such row or the query throws.
        /// </summary>
        public bool Pagamento()
        {
            bool valor = false;
            DataTable lista = new DataTable();
            try
            {
                string qyary = $@"select * from Contratos_Cobranca
                                join Documentos on Documentos.Codigo = Contratos_Cobranca.CodDocumento
                                where Contratos_Cobranca.Codigo = {this.Codigo} and Documentos.Total = 0;";
                lista=(DataTable)Motor.Conexao.Select(qyary);
                if (lista.Rows.Count > 0)
                {
                    valor = true;
                }
            }
            catch (Exception )
            {
            }
            return valor;
        }
        /// <summary>
        /// Sums Total minus PorPagar over every document referenced by any Contratos_Cobranca row.
        /// For example, a document with Total 100 and PorPagar 40 adds 60. There is no company
        /// filter.
        /// </summary>
        public static double GetTotalValorContrato()
        {
            double valor = 0;
            try
            {
                string quary = " select SUM(Documentos.Total - Documentos.PorPagar) as Total from Documentos where Documentos.Codigo in (select Contratos_Cobranca.CodDocumento from Contratos_Cobranca);";
                DataTable lista = (DataTable)Motor.Conexao.Select(quary);
                if (lista.Rows.Count > 0)
                {
                    valor = lista.Rows[0][0].GetDouble();
                }

            }
            catch (Exception )
            {
            }
            return valor;
        }



    }
}
