/*
 * Keeps the database version record on either the local connection (Motor.Conexao) or the remote
 * one (Motor.conexaoRemota), chosen per call by a boolean. Get reads the first row of the table.
 * Inserir and Actulizar write Versao and UltimoAcesso when they are set. VerificarUltimoAcesso
 * compares the decrypted last-access date in the local table with the current date.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using NPSolucoes.Sistema;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SyneVo
{
    public class VersaoCentral
    {
        public static string Tabela = Constante.Tabela.VersaoBd;
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Versao = Constante.Campo.Versao;
            public static string UltimoAcesso = Constante.Campo.UltimoAcesso;
            public Campos() { }
        }
        public int Codigo { get; set; }
        public int Versao { get; set; }
        public string UltimoAcesso { get; set; }
        public VersaoCentral() { }
        public VersaoCentral(object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        /// <summary>
        /// Codigo must be non-zero or an empty instance is returned before any read. The whole
        /// table is read without filtering by Codigo, and Codigo is then overwritten with the first
        /// row's key.
        /// </summary>
        public VersaoCentral Get(bool Remoto)
        {
            try
            {
                if (Codigo == 0)
                    return new VersaoCentral();
                DataTable Des = new DataTable();
                if (Remoto)
                    Des = Motor.BuscarTabelaRemoto(Tabela);
                else
                    Des = Motor.BuscarTabela(Tabela);
                if (Des.Rows.Count <= 0)
                    return new VersaoCentral();
                Codigo =Des.Rows[0][Campos.Codigo].GetNumero();
                Versao = Des.Rows[0][Campos.Versao].ToString().GetNumero();
                UltimoAcesso = Des.Rows[0][Campo.UltimoAcesso].ToString();
                return this;
            }
            catch (Exception)
            {
                return new VersaoCentral();
            }
        }
        private List<string> GetCampos()
        {
            List<string> Campo = new List<string>();
            try
            {
                // Versao 0 and an empty UltimoAcesso are left out, under the same conditions as
                // GetValores so the two lists stay aligned.
                if(Versao>0)
                    Campo.Add(Campos.Versao);
                if (!string.IsNullOrEmpty(UltimoAcesso))
                    Campo.Add(Campos.UltimoAcesso);
            }
            catch (Exception)
            {
            }
            return Campo;
        }
        private List<object> GetValores()
        {
            List<object> Campo = new List<object>();
            try
            {
                if (Versao>0)
                    Campo.Add(Versao);
                if (!string.IsNullOrEmpty(UltimoAcesso))
                    Campo.Add(UltimoAcesso);
            }
            catch (Exception)
            {
            }
            return Campo;
        }
        public bool Inserir(bool Remoto)
        {
            bool Existe = false;
            try
            {
                if (!Remoto)
                    Existe = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
                else
                    Existe = Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Existe;
        }
        /// <summary>
        /// Remota false updates the local table and true updates the remote one, matching the row
        /// by Codigo in both cases.
        /// </summary>
        public bool Actulizar(bool Remota)
        {
            bool Existe = false;
            try
            {
                if (!Remota)
                    Existe = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
                else
                    Existe = Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Existe;
        }
        /// <summary>
        /// True when the local table has a row and the current date is on or after its
        /// UltimoAcesso, decrypted with DesEncriptar(true). Errors are shown in a message box and
        /// give false.
        /// </summary>
        public static bool VerificarUltimoAcesso()
        {
            bool Existe = false;
            try
            {
                DataTable Tab = Motor.BuscarTabela(Tabela);
                if (Tab.Rows.Count > 0 && Motor.getDataActual() >= Tab.Rows[0][Campos.UltimoAcesso].ToString().DesEncriptar(true).GetDateTime())
                {
                    Existe=true;
                }
            }
            catch (Exception ex )
            {
                MessageBox.Show("Erro " + ex);
            }
            return Existe;
        }
 
    }
}
