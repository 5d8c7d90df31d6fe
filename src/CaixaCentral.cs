/*
 * Maps one row of the cash-register table to an object. Get fills Descricao and status from the
 * row whose code matches Codigo, and Inserir or Actualizar write them back. GetCampos and
 * GetValores build a column list and a value list from the same conditions in the same order, and
 * Motor.Conexao pairs them by position, so the two methods must change together. Inserir hands a
 * record with a positive Codigo to Actualizar instead of inserting it.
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
   public class CaixaCentral
    {
        /// <summary>
        /// These static column names are used both to index the fetched row in Get and to fill the
        /// column list in GetCampos.
        /// </summary>
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string status = Constante.Campo.status;
        }
        /// <summary>
        /// This table name is passed to every read and write in this class.
        /// </summary>
        public static string Tabela = Constante.Tabela.Caixas;

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int status { get; set; }
        public CaixaCentral()
        {
        }

        public CaixaCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Get returns a fresh empty object, not this, when Codigo is zero, when no row matches or
        /// when the lookup throws, so callers must use the return value. A negative Codigo still
        /// runs the query.
        /// </summary>
        public CaixaCentral Get()
        {
            try
            {                
                if (this.Codigo == 0)
                {
                    return new  CaixaCentral();
                }
                // The criterion is the code column name, then " =" and the number, so Codigo 7
                // gives "... =7".
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if(dt.Rows.Count <=0)
                {
                    return new CaixaCentral();
                }
                this.Descricao = dt.Rows[0][CaixaCentral.Campos.Descricao].ToString();
                this.status = Conversor.GetNumero( dt.Rows[0][CaixaCentral.Campos.status]);  
                return this;
            }
            catch (Exception )
            {
                return new CaixaCentral();
            }
        }        
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(CaixaCentral.Campos.Descricao);
                }
                // status is an int that starts at 0, so this column is included unless status was
                // set negative. GetValores applies the same test, which keeps the two lists
                // aligned.
                if (status  >= 0)
                {
                    Lista.Add(CaixaCentral.Campos.status);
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
                if (!String.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(Descricao);
                }
                if (status >= 0 )
                {
                    Lista.Add(status);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        public bool Inserir()
        {
            bool inseriu = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            // status is set before the lists are built, so a new row is always written with status
            // 1, whatever the caller had set.
            this.status = 1;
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
                // The update targets the row keyed by Codigo and writes only the columns GetCampos
                // chose. An empty Descricao is left out, so it cannot be blanked this way.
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
