/*
 * Loads and saves rows of the branch table, each linked to a company through Empresa.Codigo. Get
 * fills this instance from the row keyed by Codigo and, unless Ciclo is 0, loads the linked
 * company as well; failures show a message box and yield a blank branch. Inserir stamps new rows
 * with the current company from Motor.Empresa, or hands an existing Codigo to Actualizar; both use
 * the paired lists from GetCampos and GetValores. VerificarIdentificador checks whether another
 * branch already uses an identifier.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using NPSolucoes;

namespace SyneVo
{
    public class FilialCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Filial;
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Identificador = NPSolucoes.Constante.Campo.Identificador;
            public static string Logotipo = NPSolucoes.Constante.Campo.Logotipo;
            public static string telefone = NPSolucoes.Constante.Campo.Telefone;
            public static string Email = NPSolucoes.Constante.Campo.Email;
            public static string Provincia = NPSolucoes.Constante.Campo.Provincia;
            public static string Cidade = NPSolucoes.Constante.Campo.Cidade;
            public static string Rua = NPSolucoes.Constante.Campo.Rua;
            public static string Edificio = NPSolucoes.Constante.Campo.Edificio;
            public static string Status = NPSolucoes.Constante.Campo.status;

        }


        #region Propriedades
        public Int32 Codigo { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public Image Logotipo { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Provincia { get; set; }
        public string Cidade { get; set; }
        public string Rua { get; set; }
        public string Edifico { get; set; }
        public Int32 status { get; set; }
        /// <summary>
        /// Created with the instance; Get sets only its Codigo from the row and fills the rest
        /// through Empresa.Get when Ciclo is not 0.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();

        #endregion

        #region Construtores
        public FilialCentral()
        {

        }
        public FilialCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion

        #region Metados
        /// <summary>
        /// Ciclo 0 returns after the branch columns. Any other value, negative included, also calls
        /// Empresa.Get, which fills Empresa in place. A non-positive Codigo or no matching row
        /// returns a new blank FilialCentral rather than this.
        /// </summary>
        public FilialCentral Get(int Ciclo)
        {
            try
            {
                if (Codigo <= 0) { return new FilialCentral(); }
                DataTable Resultado = Motor.BuscarTabela_com_Criterio (Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString());
                if (Resultado.Rows.Count <= 0) { return new FilialCentral(); }
                Empresa.Codigo = Conversor.GetNumero(Resultado.Rows[0][Campos.CodEmpresa]);
                Descricao = Resultado.Rows[0][Campos.Descricao].ToString();
                Identificador = Resultado.Rows[0][Campos.Identificador].ToString();
                Logotipo =Conversor.ImageFromBytes(Resultado.Rows[0][Campos.Logotipo]);
                Telefone = Resultado.Rows[0][Campos.telefone].ToString();
                Email = Resultado.Rows[0][Campos.Email].ToString();
                Provincia = Resultado.Rows[0][Campos.Provincia].ToString();
                Cidade = Resultado.Rows[0][Campos.Cidade].ToString();
                Rua = Resultado.Rows[0][Campos.Rua].ToString();
                Edifico = Resultado.Rows[0][Campos.Edificio].ToString();
                status = Conversor.GetNumero(Resultado.Rows[0][Campos.Status].ToString());
                if (Ciclo == 0)
                {
                    return this;
                }
                Empresa.Get();
                return this;
            }
            catch (Exception ex)
            {
                // Unlike the other loaders in these classes, a failure is shown to the user with
                // the exception text before the blank branch is returned.
                MessageBox.Show("erro ao carregar empresa: " + ex.Message);
                return new FilialCentral();
            }
        }
        /// <summary>
        /// Same order and conditions as GetValores: the company column comes first and only for a
        /// positive company code, the logo only when present, and every other column always.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Empresa.Codigo > 0)
                {
                    campos.Add(Campos.CodEmpresa);
                }
                campos.Add(Campos.Descricao);
                campos.Add(Campos.Identificador);
                if (Logotipo != null)
                {
                    campos.Add(Campos.Logotipo);
                }
                campos.Add(Campos.telefone);
                campos.Add(Campos.Email);
                campos.Add(Campos.Provincia);
                campos.Add(Campos.Cidade);
                campos.Add(Campos.Rua);
                campos.Add(Campos.Edificio);
                campos.Add(Campos.Status);
            }
            catch (Exception) { }
            return campos;
        }
        /// <summary>
        /// Pairs position by position with GetCampos; the logo is sent as bytes.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Empresa.Codigo > 0)
                {
                    valores.Add(Empresa.Codigo);
                }
                valores.Add(Descricao);
                valores.Add(Identificador);
                if (Logotipo != null)
                {
                    valores.Add(Conversor.ImagemParaByte(Logotipo));
                }
                valores.Add(Telefone);
                valores.Add(Email);
                valores.Add(Provincia);
                valores.Add(Cidade);
                valores.Add(Rua);
                valores.Add(Edifico);
                valores.Add(status);
            }
            catch (Exception) { }
            return valores;
        }
        /// <summary>
        /// A positive Codigo goes to Actualizar. Otherwise Empresa.Codigo is set from Motor.Empresa
        /// before the lists are built, so the new branch is linked to the current company; Codigo
        /// is not filled with the new key afterwards.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            Empresa.Codigo = Motor.Empresa.Codigo;
            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        /// <summary>
        /// Returns true when a branch other than CodifoFilial has this identifier. Pass the
        /// branch's own code when editing so it does not match itself, or 0 for a new one. Null
        /// becomes an empty string, quotes are doubled, and errors yield false.
        /// </summary>
        public static bool VerificarIdentificador(string Identificador, int CodifoFilial)
        {
            bool Resultado = false;
            try
            {
                string query = "select*from Filial where Identificador like '" + (Identificador ?? string.Empty).Replace("'", "''") + "' and codigo != " + CodifoFilial.ToString();
                DataTable Tabela = Motor.Conexao.Select(query);
                if (Tabela.Rows.Count > 0)
                {
                    Resultado = true;
                }
            }
            catch (Exception)
            {

            }
            return Resultado;
        }
        /// <summary>
        /// Updates the row keyed by Codigo with the GetCampos columns; returns false on exception.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        #endregion
    }
}
