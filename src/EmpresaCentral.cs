/*
 * Represents one row of the companies table and moves it between the database and the application.
 * Get reads the row whose key is Codigo into this instance, converting the stored logo bytes to an
 * Image and numeric columns through Conversor.GetNumero. GetCampos and GetValores build
 * position-paired column and value lists from the current properties, which Inserir and Actualizar
 * pass to Motor.Conexao; Inserir becomes an update when Codigo is already positive. The static
 * helpers query against the current company in Motor.Empresa: whether another company uses a NIF,
 * whether a partner entity is already linked, and whether the company is registered with the
 * remote message manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;


using NPSolucoes;

namespace SyneVo
{
    public class EmpresaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Empresas;
        /// <summary>
        /// Maps each property to its column name from NPSolucoes constants; Get indexes row cells
        /// and GetCampos builds its list with these names.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string NomeComercial = NPSolucoes.Constante.Campo.NomeComercial;
            public static string Nif = NPSolucoes.Constante.Campo.Nif;
            public static string Regime = NPSolucoes.Constante.Campo.Regime;
            public static string Registo = NPSolucoes.Constante.Campo.RegistoComercial;
            public static string Razao = NPSolucoes.Constante.Campo.RazaoSocial;//RazaoSocial
            public static string Identificador = NPSolucoes.Constante.Campo.Identificador;
            public static string Logotipo = NPSolucoes.Constante.Campo.Logotipo;
            public static string telefone = NPSolucoes.Constante.Campo.Telefone;
            public static string Email = NPSolucoes.Constante.Campo.Email;
            public static string Provincia = NPSolucoes.Constante.Campo.Provincia;
            public static string Cidade = NPSolucoes.Constante.Campo.Cidade;
            public static string Rua = NPSolucoes.Constante.Campo.Rua;
            public static string Edificio = NPSolucoes.Constante.Campo.Edificio;
            public static string Status = NPSolucoes.Constante.Campo.status;
            public static string CodEntidade = NPSolucoes.Constante.Campo.CodEntidade;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string ServidorWeb = NPSolucoes.Constante.Campo.ServidorWeb;
            public static string EmpresaTeste = NPSolucoes.Constante.Campo.EmpresaTeste;
            public static string LicencaTeste = NPSolucoes.Constante.Campo.LicencaTeste;
            public static string Estabelecimento = NPSolucoes.Constante.Campo.Estabelecimento;
            public static string ChavePrivada = NPSolucoes.Constante.Campo.ChavePrivada;
            public static string ChavePublica = NPSolucoes.Constante.Campo.ChavePublica;
            public static string Fe = NPSolucoes.Constante.Campo.Fe;

        }


        #region Propriedades
        public Int32 Codigo { get; set; }
        public string Descricao { get; set; }
        public string Nif { get; set; }
        public string Regime { get; set; }
        public string Registo { get; set; }
        public string Razao { get; set; }
        public string Identificador { get; set; }
        /// <summary>
        /// Held as an Image in memory; Get converts it from the stored bytes with
        /// Conversor.ImageFromBytes and GetValores converts it back with Conversor.ImagemParaByte.
        /// </summary>
        public Image Logotipo { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Provincia { get; set; }
        public string Cidade { get; set; }
        public string Rua { get; set; }
        /// <summary>
        /// Read from and written to the column named by Campos.Edificio.
        /// </summary>
        public string Edifico { get; set; }
        public Int32 status { get; set; }
        public Int32 CodEntidade { get; set; }
        public Int32 CodEmpresa { get; set; }
        public Int32 ServidorWeb { get; set; }
        public Int32 EmpresaTeste { get; set; }
        public Int32 LicencaTeste { get; set; }
        public string Estabelecimento { get; set; }
        public string NomeComercial { get; set; }
        public string ChavePublica { get; set; }
        public string ChavePrivada { get; set; }
        public Int32 Fe { get; set; }

        #endregion

        #region Construtores
        public EmpresaCentral()
        {

        }
        /// <summary>
        /// Converts any key value through Conversor.GetNumero; only Codigo is set, so Get must
        /// follow to load the other fields.
        /// </summary>
        public EmpresaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        #endregion

        #region Metados
        /// <summary>
        /// Requires a positive Codigo. It returns a fresh blank EmpresaCentral (Codigo 0) when
        /// Codigo is zero or negative, when no row matches, or when any read throws; otherwise it
        /// fills this instance from the first matching row and returns it.
        /// ConfiguracoesHospitalarCentral.Get and FilialCentral.Get ignore the returned object and
        /// rely on the in-place fill, so on a miss their Empresa keeps only its Codigo.
        /// </summary>
        public EmpresaCentral Get()
        {
            try
            {
                if (Codigo <= 0) { return new EmpresaCentral(); }
                DataTable Resultado = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString());
                if (Resultado.Rows.Count <= 0) { return new EmpresaCentral(); }
                Descricao = Resultado.Rows[0][Campos.Descricao].ToString();
                NomeComercial = Resultado.Rows[0][Campos.NomeComercial].ToString();
                Nif = Resultado.Rows[0][Campos.Nif].ToString();
                Regime = Resultado.Rows[0][Campos.Regime].ToString();
                Registo = Resultado.Rows[0][Campos.Registo].ToString();
                Razao = Resultado.Rows[0][Campos.Razao].ToString();
                Identificador = Resultado.Rows[0][Campos.Identificador].ToString();
                Logotipo = Conversor.ImageFromBytes(Resultado.Rows[0][Campos.Logotipo]);
                Telefone = Resultado.Rows[0][Campos.telefone].ToString();
                Email = Resultado.Rows[0][Campos.Email].ToString();
                Provincia = Resultado.Rows[0][Campos.Provincia].ToString();
                Cidade = Resultado.Rows[0][Campos.Cidade].ToString();
                Rua = Resultado.Rows[0][Campos.Rua].ToString();
                Edifico = Resultado.Rows[0][Campos.Edificio].ToString();
                ChavePublica = Resultado.Rows[0][Campos.ChavePublica].ToString();
                ChavePrivada = Resultado.Rows[0][Campos.ChavePrivada].ToString();
                // These numeric columns are converted through their string form, while Fe below is
                // passed to Conversor.GetNumero as the raw cell value.
                status = Conversor.GetNumero(Resultado.Rows[0][Campos.Status].ToString());
                CodEntidade = Conversor.GetNumero(Resultado.Rows[0][Campos.CodEntidade].ToString());
                CodEmpresa = Conversor.GetNumero(Resultado.Rows[0][Campos.CodEmpresa].ToString());
                ServidorWeb = Conversor.GetNumero(Resultado.Rows[0][Campos.ServidorWeb].ToString());
                EmpresaTeste = Conversor.GetNumero(Resultado.Rows[0][Campos.EmpresaTeste].ToString());
                LicencaTeste = Conversor.GetNumero(Resultado.Rows[0][Campos.LicencaTeste].ToString());
                Estabelecimento = Resultado.Rows[0][Campos.Estabelecimento].ToString();
                Fe = Conversor.GetNumero(Resultado.Rows[0][Campos.Fe]);

                return this;
            }
            catch (Exception)
            {
                return new EmpresaCentral();
            }
        }
        /// <summary>
        /// Seven text columns plus telefone through Status are always written. Logo, keys, codes
        /// and Estabelecimento are added only under conditions that GetValores repeats exactly,
        /// because the two lists are paired by position. Codigo is never listed; Actualizar passes
        /// it separately as the row key. Example: with no logo and empty keys, Identificador is
        /// followed directly by telefone.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                campos.Add(Campos.Descricao);
                campos.Add(Campos.NomeComercial);
                campos.Add(Campos.Nif);
                campos.Add(Campos.Regime);
                campos.Add(Campos.Registo);
                campos.Add(Campos.Razao);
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
                if (!string.IsNullOrEmpty(ChavePublica))
                {
                    campos.Add(Campos.ChavePublica);
                }
                if (!string.IsNullOrEmpty(ChavePrivada))
                {
                    campos.Add(Campos.ChavePrivada);
                }
                // Codes are written only when positive, so a 0 left by the constructor does not
                // overwrite the stored link; EmpresaTeste, LicencaTeste and Fe use >= 0 and are
                // written even when they are 0.
                if (CodEntidade > 0)
                {
                    campos.Add(Campos.CodEntidade);
                }
                if (CodEmpresa > 0)
                {
                    campos.Add(Campos.CodEmpresa);
                }
                if (ServidorWeb > 0)
                {
                    campos.Add(Campos.ServidorWeb);
                }
                if (EmpresaTeste >= 0)
                {
                    campos.Add(Campos.EmpresaTeste);
                }
                if (LicencaTeste >= 0)
                {
                    campos.Add(Campos.LicencaTeste);
                }
                if (Fe >= 0)
                {
                    campos.Add(Campos.Fe);
                }
                if (!string.IsNullOrEmpty(Estabelecimento))
                {
                    campos.Add(Campos.Estabelecimento);
                }
            }
            catch (Exception) { }
            return campos;
        }
        /// <summary>
        /// Must follow GetCampos entry for entry; the logo goes out as bytes from
        /// Conversor.ImagemParaByte.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                valores.Add(Descricao);
                valores.Add(NomeComercial);
                valores.Add(Nif);
                valores.Add(Regime);
                valores.Add(Registo);
                valores.Add(Razao);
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
                if (!string.IsNullOrEmpty(ChavePublica))
                {
                    valores.Add(ChavePublica);
                }
                if (!string.IsNullOrEmpty(ChavePrivada))
                {
                    valores.Add(ChavePrivada);
                }
                if (CodEntidade > 0)
                {
                    valores.Add(CodEntidade);
                }
                if (CodEmpresa > 0)
                {
                    valores.Add(CodEmpresa);
                }
                if (ServidorWeb > 0)
                {
                    valores.Add(ServidorWeb);
                }
                if (EmpresaTeste >= 0)
                {
                    valores.Add(EmpresaTeste);
                }
                if (LicencaTeste >= 0)
                {
                    valores.Add(LicencaTeste);
                }
                if (Fe >= 0)
                {
                    valores.Add(Fe);
                }
                if (!string.IsNullOrEmpty(Estabelecimento))
                {
                    valores.Add(Estabelecimento);
                }
            }
            catch (Exception) { }
            return valores;
        }
        /// <summary>
        /// A positive Codigo sends the call to Actualizar. Otherwise Identificador and ServidorWeb
        /// are set before the lists are built, so ServidorWeb = 1 passes its &gt; 0 check and is
        /// inserted. Codigo is not updated with the new key, so the object still has Codigo 0 after
        /// a successful insert.
        /// </summary>
        public bool Inserir()
        {

            bool Resultado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            Identificador = "T"; //<-- dados temporarios
            ServidorWeb = 1;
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
        /// Returns true when some company other than the current one (Motor.Empresa.Codigo) already
        /// has this NIF, and false when none does or the query throws. A null NIF is compared as an
        /// empty string, and each single quote is doubled so the value stays inside the SQL
        /// literal.
        /// </summary>
        public static bool VerificarNif(string Nif)
        {
            bool Resultado = false;
            try
            {
                string query = "select*from empresas where nif like '" + (Nif ?? string.Empty).Replace("'", "''") + "' and codigo != " + Motor.Empresa.Codigo.ToString();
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
        /// True when a company row is already linked to the given partner entity code. Unlike the
        /// other helpers it rethrows, so a failed query reaches the caller instead of being read as
        /// false.
        /// </summary>
        public static bool VerificarParceiro(int CodParceiro)
        {
            bool Resultado = false;
            try
            {
                string query = "Select*from empresas where CodEntidade=" + CodParceiro.ToString();
                DataTable Tabela = Motor.Conexao.Select(query);

                if (Tabela.Rows.Count > 0)
                {
                    Resultado = true;
                }
            }
            catch (Exception)
            {

                throw;
            }
            return Resultado;
        }
        /// <summary>
        /// Writes the GetCampos columns to the row keyed by Codigo; returns Update's result, or
        /// false on exception.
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
        /// <summary>
        /// Registers the current company with the message manager by inserting a
        /// GestorMensagemCentral that carries its Descricao and NIF; returns that insert's result,
        /// or false when anything throws.
        /// </summary>
        public static bool AderirServicoMensagem()
        {
            bool Resultado = false;
            try
            {
                GestorMensagemCentral dados = new GestorMensagemCentral();
                dados.Descricao = Motor.Empresa.Descricao;
                dados.Contribuinte = Motor.Empresa.Nif;
                Resultado = dados.Inserir();
            }
            catch (Exception)
            {

            }
            return Resultado;
        }
        /// <summary>
        /// Looks up the message manager table through BuscarTabela_com_CriterioRemoto, matching
        /// Contribuinte against the current company's NIF with quotes doubled; returns true when at
        /// least one row exists and false otherwise or on error.
        /// </summary>
        public static bool TemGestorCliente()
        {
            bool tem = false;
            try
            {
                string condicao = GestorMensagemCentral.Campos.Contribuinte + " like '" + (Motor.Empresa.Nif ?? string.Empty).Replace("'", "''") + "'";
                if (Motor.BuscarTabela_com_CriterioRemoto(GestorMensagemCentral.Tabela, condicao).Rows.Count > 0)
                {
                    tem = true;
                }
            }
            catch (Exception)
            {

            }
            return tem;
        }
        #endregion
    }
}
