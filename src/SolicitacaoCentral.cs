/*
 * Handles request records kept on the remote database (Motor.conexaoRemota and
 * BuscarTabela_com_CriterioRemoto) rather than the local one. An instance loads a row by Codigo in
 * Get and writes it with Inserir or Actualizar, using index-aligned column and value lists from
 * GetCampos and GetValores. The static lookups query the same table filtered to today's date
 * (Motor.getDataActual), the current company's Nif and status 1. They return request numbers, a
 * user code, a request code, or whether any such request exists.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using NPSolucoes;
using NPSolucoes.Constante;
using NPSolucoes.Extensoes;
namespace SyneVo
{
    public class SolicitacaoCentral
        {
        public static string Tabela = Constante.Tabela.Solicitacao;
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Empresa = Constante.Campo.Empresa;
            public static string Nif = Constante.Campo.Nif;
            public static string Numero = Constante.Campo.Numero;
            public static string Usuario = Constante.Campo.Usuario;
            public static string CodigoUsuario = Constante.Campo.CodigoUsuario;
            public static string Status = Constante.Campo.status;
            public static string Email = Constante.Campo.Email;
            public static string ContactoEmpresa = Constante.Campo.ContactoEmpresa;
            public static string Pago = Constante.Campo.Pago;
            public Campos() { }
        }
        public int Codigo { get; set; }
        public string Empresa { get; set; }
        public string Nif { get; set; }
        public string Numero { get; set; }
        public string Usuario { get; set; }
        public int CodigoUsuario { get; set; }
        public int status { get; set; }
        public int Pago { get; set; }
        public string Email { get; set; }
        public string ContactoEmpresa { get; set; }

        public SolicitacaoCentral() { }

        public SolicitacaoCentral(object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        /// <summary>
        /// Ciclo is not read, so Get always loads just this row. Codigo 0, no row or any exception
        /// gives a new empty instance.
        /// </summary>
        public SolicitacaoCentral Get(int Ciclo)
            {
            try
            {
                if (Codigo == 0)
                    return new SolicitacaoCentral();
                DataTable Des = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if (Des.Rows.Count <= 0)
                    return new SolicitacaoCentral();
                Empresa = Des.Rows[0][Campos.Empresa].ToString();
                Nif = Des.Rows[0][Campos.Nif].ToString();
                Numero = Des.Rows[0][Campos.Numero].ToString();
                Usuario = Des.Rows[0][Campos.Usuario].ToString();
                CodigoUsuario = Des.Rows[0][Campos.CodigoUsuario].GetNumero();
                Pago = Des.Rows[0][Campos.Pago].GetNumero();
                status = Des.Rows[0][Campos.Status].GetNumero();
                Email = Des.Rows[0][Campos.Email].ToString();
                ContactoEmpresa = Des.Rows[0][Campos.ContactoEmpresa].ToString();
                   
                return this;

            }
            catch (Exception)
            {

                return new SolicitacaoCentral();
            }
        }
        private List<string> GetCampos()
        {
            List<string> Campo = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Empresa))
                    Campo.Add(Campos.Empresa);
                if (!string.IsNullOrEmpty(Nif))
                    Campo.Add(Campos.Nif);
                if (!string.IsNullOrEmpty(Numero))
                    Campo.Add(Campos.Numero);
                if (!string.IsNullOrEmpty(Usuario))
                    Campo.Add(Campos.Usuario);
                if (CodigoUsuario > 0)
                    Campo.Add(Campos.CodigoUsuario);
                // Unlike the other numeric fields, status and Pago are written when zero, so an
                // update can set them to 0; only negative values are left out.
                if(status>=0)
                    Campo.Add(Campos.Status);
                if(Pago>=0)
                    Campo.Add(Campos.Pago);
                if (!string.IsNullOrEmpty(Email))
                    Campo.Add(Campos.Email);
                if (!string.IsNullOrEmpty(ContactoEmpresa))
                    Campo.Add(Campos.ContactoEmpresa);
            }
            catch (Exception)
            {
            }
            return Campo;
        } 
        /// <summary>
        /// Must mirror GetCampos condition by condition and in the same order, since Insert and
        /// Update pair names and values by index.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Campo = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Empresa))
                    Campo.Add(Empresa);
                if (!string.IsNullOrEmpty(Nif))
                    Campo.Add(Nif);
                if (!string.IsNullOrEmpty(Numero))
                    Campo.Add(Numero);
                if (!string.IsNullOrEmpty(Usuario))
                    Campo.Add(Usuario);
                if (CodigoUsuario > 0)
                    Campo.Add(CodigoUsuario);
                if (status >= 0)
                    Campo.Add(status);
                if (Pago >=0)
                    Campo.Add(Pago);
                  if (!string.IsNullOrEmpty(Email))
                    Campo.Add(Email);
                if (!string.IsNullOrEmpty(ContactoEmpresa))
                    Campo.Add(ContactoEmpresa);
            }
            catch (Exception)
            {
            }
            return Campo;
        }
        /// <summary>
        /// A positive Codigo routes to Actualizar. For a new row, status is forced to 1 and Pago to
        /// 0, so both always appear in the column list. The remote Insert returns only a bool, so
        /// Codigo stays 0 afterwards.
        /// </summary>
        public bool Inserir()
        {
            bool Existe = false;
            if (Codigo > 0)
                return Actualizar();
            status = 1;
            Pago = 0;
            try
            {
                Existe = Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Existe;
        }
        public bool Actualizar()
        {
            bool Existe = false;
            try
            {
               
                 Existe = Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo);
              
            }
            catch (Exception)
            {
                return false;
            }
            return Existe;
        }
        /// <summary>
        /// Returns the Numero of every status-1 request dated today for the current company. Any
        /// failure returns the list built so far, which is empty if the query itself failed.
        /// </summary>
        public static List<string> BuscarListaSolicitacoes()
        {
            List<string> listaNumero = new List<string>();
            try
            {
                // A null Motor.Empresa.Nif becomes an empty string, and each single quote is
                // doubled so the value stays inside the SQL string literal; the same is done for
                // Numero in the lookups below.
                string SelectBD = "select * from " + Tabela +" where Data='"+Motor.getDataActual().GetDataMysql()+ "' and status = 1 and " + Campos.Nif + " = '" + (Motor.Empresa.Nif ?? "").Replace("'", "''") + "';";

                DataTable Tab = (DataTable)Motor.conexaoRemota.Select(SelectBD);
                foreach (DataRow item in Tab.Rows)
                {
                    listaNumero.Add(item[Campos.Numero].ToString());
                }
            }
            catch
            {

            }
            return listaNumero;
        }
        /// <summary>
        /// If several rows match, the loop keeps the CodigoUsuario of the last one. With no match
        /// or an error, the result is 0.
        /// </summary>
        public static int BuscarCodigoUsuario(string Numero)
        {
            int CodUsuario = 0;
            try
            {
                string SelectBD = "select * from " + Tabela + " where Data='" + Motor.getDataActual().GetDataMysql() + "' and " + Campos.Nif + " = '" + (Motor.Empresa.Nif ?? "").Replace("'", "''") + "' and status = 1 and " + Campos.Numero + " = '" + (Numero ?? "").Replace("'", "''") + "' ;";

                DataTable Tab = (DataTable)Motor.conexaoRemota.Select(SelectBD);
                foreach (DataRow item in Tab.Rows)
                {
                    CodUsuario = item[Campos.CodigoUsuario].GetNumero();
                }
            }
            catch
            {

            }
            return CodUsuario;
        }
        /// <summary>
        /// Uses the same filter as BuscarCodigoUsuario and returns the Codigo of the last matching
        /// row, or 0.
        /// </summary>
        public static int BuscarCodigoSolicitacao(string Numero)
        {
            int Codigo = 0;
            try
            {
                string SelectBD = "select * from " + Tabela + " where Data='" + Motor.getDataActual().GetDataMysql() + "' and " + Campos.Nif + " = '" + (Motor.Empresa.Nif ?? "").Replace("'", "''") + "' and status = 1 and " + Campos.Numero + " = '"  + (Numero ?? "").Replace("'", "''") + "' ;";

                DataTable Tab = (DataTable)Motor.conexaoRemota.Select(SelectBD);
                foreach (DataRow item in Tab.Rows)
                {
                    Codigo = item[Campos.Codigo].GetNumero();
                }
            }
            catch
            {

            }
            return Codigo;
        }
        /// <summary>
        /// True when at least one status-1 request dated today exists for the current company.
        /// Errors are swallowed and reported as false.
        /// </summary>
        public static bool VerificarSolicitacoes()
        {
            bool haSolicitacoes = false;
            try
            {
                string SelectBD = "select * from " + Tabela + " where Data='" + Motor.getDataActual().GetDataMysql() + "' and " + Campos.Nif + " = '" + (Motor.Empresa.Nif ?? "").Replace("'", "''") + "' and status = 1;";

           
                DataTable Tab = (DataTable)Motor.conexaoRemota.Select(SelectBD);
                if (Tab.Rows.Count > 0)
                {
                    haSolicitacoes = true;
                }
            
            }
            catch
            {

            }
            return haSolicitacoes;
        }
}
}
