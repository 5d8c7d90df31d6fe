/*
 * Links an order row to a table and to a document, and loads and saves that link through Motor.
 * Get reads the row by Codigo, sets the codes of the nested Mesa and Documento and then loads both
 * of them. GetCampos and GetValores send only positive values as paired lists to Inserir or
 * Actualizar, and Inserir routes to Actualizar when Codigo is already positive.
 * GetCodigoByDocumento finds the row that points at a given document.
 */
using System;
using System.Collections.Generic;
using System.Data;

using NPSolucoes;

namespace SyneVo
{
    public class PedidoDocumentoCentral
    {
        public int Codigo { get; set; }

        public int Numero { get; set; }

        public MesaCentral Mesa = new MesaCentral();
        public DocumentoCentral Documento = new DocumentoCentral();

        public static string Tabela = Constante.Tabela.PedidoDocumento;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Numero = Constante.Campo.Numero;
            public static string CodDocumento = Constante.Campo.CodDocumento;
            public static string CodMesa = Constante.Campo.CodMesa;
        }

        public PedidoDocumentoCentral()
        {
        }

        public PedidoDocumentoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
      

        /// <summary>
        /// Returns a new empty object on a zero Codigo, a missing row or any exception. Otherwise
        /// it returns this.
        /// </summary>
        public PedidoDocumentoCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new PedidoDocumentoCentral(); }
                DataTable _tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (_tabela.Rows.Count <= 0) { return new PedidoDocumentoCentral(); }
                Numero = Conversor.GetNumero(_tabela.Rows[0][Campos.Numero]);
                Mesa.Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.CodMesa].ToString());
                Documento.Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.CodDocumento]);

                // Both loads always run, with depth 4 for the document, since this Get takes no
                // ciclos. Their return values are dropped, so Documento and Mesa keep only what
                // those calls write into them. Mesa.Get may also match the code against Numero.
                Documento.Get(4);
                Mesa.Get();
                

                return this;
            }
            catch (Exception)
            {
                return new PedidoDocumentoCentral();
            }
        }

        /// <summary>
        /// Paired by index with GetValores. Only positive values are sent, so an update never
        /// writes 0 into Numero, CodDocumento or CodMesa.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> _Campos = new List<string>();
            try
            {
                if (Numero > 0) { _Campos.Add(Campos.Numero); }
                if (Documento.Codigo > 0) { _Campos.Add(Campos.CodDocumento); }
                if (Mesa.Codigo > 0) { _Campos.Add(Campos.CodMesa); }
            }
            catch (Exception) { }

            return _Campos;
        }

        private List<object> GetValores()
        {
            List<object> _Valores = new List<object>();
            try
            {
                if (Numero > 0) { _Valores.Add(Numero); }
                if (Documento.Codigo > 0) { _Valores.Add(Documento.Codigo); }
                if (Mesa.Codigo > 0) { _Valores.Add(Mesa.Codigo); }
            }
            catch (Exception) { }

            return _Valores;
        }

        

        /// <summary>
        /// A positive Codigo turns the call into an update. Unlike the other classes nearby, no
        /// default values are set before inserting.
        /// </summary>
        public bool Inserir()
        {
            bool _retorno = false;

            if (Codigo > 0) { return Actualizar(); }

            try
            {
                _retorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }
            return _retorno;
        }

        /// <summary>
        /// Passes Codigo with the paired lists to Update and turns any exception into false.
        /// </summary>
        public bool Actualizar()
        {
            bool _retorno = false;
            try
            {
                _retorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(),Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return _retorno;
        }

        /// <summary>
        /// Returns the first column of the first row that points at the document, so only the first
        /// match counts when there are several. Returns 0 when nothing matches or the query fails.
        /// </summary>
        public static int GetCodigoByDocumento(int CodDocumento)
        {
            int codigo = 0;
            try
            {
                string sql = string.Format("select * from PedidoDocumento where codDocumento = {0};",CodDocumento);
                DataTable _tabela = (DataTable)Motor.Conexao.Select(sql);

                if(_tabela.Rows.Count != 0)
                codigo = Conversor.GetNumero(_tabela.Rows[0][0]);
            }
            catch (Exception)
            {
            }
            return codigo;
        }
    }
}
