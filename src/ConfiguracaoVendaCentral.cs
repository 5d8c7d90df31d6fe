/*
 * Reads and writes the sales configuration row that belongs to the current company
 * (Motor.Empresa.Codigo). Get fills the integer settings, the note and the company and
 * document-type codes. With a positive ciclo, Get also calls Get on the nested Empresa and
 * TipoDocumento objects. GetCampos and GetValores build parallel lists, with Nota always last, for
 * Inserir and Actualizar. Two static helpers return the current company's row code or its whole
 * table.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class ConfiguracaoVendaCentral
    {

        #region Atributos
        /// <summary>
        /// Table name shared by the instance methods and the static helpers.
        /// </summary>
        public static string Tabela = Constante.Tabela.ConfiguracaoVenda;
        public int Codigo { get; set; }
        /// <summary>
        /// Only Codigo of these nested objects is saved. Their other data is loaded only by Get
        /// with a positive ciclo.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();
        public TipoDocumentoCentral TipoDocumento = new TipoDocumentoCentral();
        /// <summary>
        /// The integer settings below are written on save whenever they are 0 or more; a negative
        /// value leaves that column out.
        /// </summary>
        public int Numerario { get; set; }
        public int ImprimirPadrao { get; set; }
        public int Barra { get; set; }
        public int Via { get; set; }
        public int NumeroVenda { get; set; }
        public int ConsumidorFinal { get; set; }
        public int NomeComercial { get; set; }
        public int Prazo { get; set; }
        public int Seguradora { get; set; }
        public int Secundaria { get; set; }
        public string Nota { get; set; }
        public int ImagemArtigos { get; set; }
        public int Qtd { get; set; }
        public int Manual { get; set; }
        public int PosProduto { get; set; }
        public int Administrador { get; set; }
        public int ObrigarNomeComercial { get; set; }
        #endregion
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string CodTipoDocumento = Constante.Campo.CodTipoDocumento;
            public static string Numerario = Constante.Campo.Numerario;
            public static string ImprimirPadrao = Constante.Campo.ImprimirPadrao;
            public static string Secundaria = Constante.Campo.Secundaria;
            public static string Barra = Constante.Campo.Barra;
            public static string Via = Constante.Campo.Via;
            public static string NumeroVenda = Constante.Campo.NumeroVenda;
            public static string ConsumidorFinal = Constante.Campo.ConsumidorFinal;
            public static string NomeComercial = Constante.Campo.NomeComercial;
            public static string Prazo = Constante.Campo.Prazo;
            public static string Nota = Constante.Campo.Nota;
            public static string ImagemArtigos = Constante.Campo.ImagemArtigos;
            /// <summary>
            /// Maps to the Qtdade constant, so the property and column names differ.
            /// </summary>
            public static string Qtd = Constante.Campo.Qtdade;
            public static string Manual = Constante.Campo.Manual;
            public static string Seguradora = Constante.Campo.Seguradora;
            public static string PosProduto = Constante.Campo.PosProduto;
            public static string Administrador = Constante.Campo.Administrador;
            public static string ObrigarNomeComercial = Constante.Campo.ObrigarNomeComercial;


            public Campos() { }
        }
        public ConfiguracaoVendaCentral() { }
        public ConfiguracaoVendaCentral(Object Codigo) {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// A ciclo of 0 or less returns after the row fields are filled. A positive ciclo also
        /// calls Get on Empresa and TipoDocumento. No row, or any exception, returns a new empty
        /// instance instead of this.
        /// </summary>
        public ConfiguracaoVendaCentral Get(int ciclo) {
            try {
                // The criterion is the CodEmpresa column name, "=" and the current company code.
                // Only the first matching row is read.
                var Tabela = Motor.BuscarTabela_com_Criterio(ConfiguracaoVendaCentral.Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo);
                if (Tabela.Rows.Count > 0) {
                    Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.Codigo]);
                    Empresa.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodEmpresa]);
                    TipoDocumento.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodTipoDocumento]);
                    Numerario = Conversor.GetNumero(Tabela.Rows[0][Campos.Numerario]);
                    ImprimirPadrao = Conversor.GetNumero(Tabela.Rows[0][Campos.ImprimirPadrao]);
                    Secundaria = Conversor.GetNumero(Tabela.Rows[0][Campos.Secundaria]);
                    Barra = Conversor.GetNumero(Tabela.Rows[0][Campos.Barra]);
                    Via = Conversor.GetNumero(Tabela.Rows[0][Campos.Via]);
                    NumeroVenda = Conversor.GetNumero(Tabela.Rows[0][Campos.NumeroVenda]);
                    ConsumidorFinal = Conversor.GetNumero(Tabela.Rows[0][Campos.ConsumidorFinal]);
                    NomeComercial = Conversor.GetNumero(Tabela.Rows[0][Campos.NomeComercial]);
                    Prazo = Conversor.GetNumero(Tabela.Rows[0][Campos.Prazo]);
                    Seguradora = Conversor.GetNumero(Tabela.Rows[0][Campos.Seguradora]);
                    PosProduto = Conversor.GetNumero(Tabela.Rows[0][Campos.PosProduto]);
                    Administrador = Conversor.GetNumero(Tabela.Rows[0][Campos.Administrador]);
                    ObrigarNomeComercial = Conversor.GetNumero(Tabela.Rows[0][Campos.ObrigarNomeComercial]);
                    Nota = Tabela.Rows[0][Campos.Nota].ToString();
                    ImagemArtigos = Conversor.GetNumero(Tabela.Rows[0][Campos.ImagemArtigos]);
                    Qtd = Conversor.GetNumero(Tabela.Rows[0][Campos.Qtd]);
                    Manual = Conversor.GetNumero(Tabela.Rows[0][Campos.Manual]);
                    if (ciclo == 0)
                    {
                        return this;
                    }
                    if (ciclo > 0)
                    {
                        // The values returned by these Get calls are not kept; only whatever they
                        // do to the nested objects themselves remains.
                        Empresa.Get();
                        TipoDocumento.Get();
                    }
                    return this;
                }
            }
            catch (Exception) { }
            return new ConfiguracaoVendaCentral();
        }
        /// <summary>
        /// Conditions and order must match GetValores exactly. With Empresa.Codigo 3,
        /// TipoDocumento.Codigo 0 and every setting 0, the list is CodEmpresa, the 16 setting
        /// columns and Nota: 18 entries.
        /// </summary>
        private List<string> GetCampos() {
            var Campos = new List<string>();
            try {
                if (Empresa.Codigo > 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.CodEmpresa);

                }
                if (TipoDocumento.Codigo > 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.CodTipoDocumento);

                }
                if (Numerario >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.Numerario);

                }
                if (ImprimirPadrao >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.ImprimirPadrao);

                }
                if (Barra >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.Barra);

                }
                if (Via >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.Via);

                }
                if (NumeroVenda >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.NumeroVenda);

                }
                if (ConsumidorFinal >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.ConsumidorFinal);

                }
                if (NomeComercial >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.NomeComercial);

                }
                if (Prazo >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.Prazo);

                }
                if (Seguradora >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.Seguradora);

                }
                if (Secundaria >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.Secundaria);

                }
                if (ImagemArtigos >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.ImagemArtigos);

                }
                if (Qtd >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.Qtd);

                }
                if (Manual >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.Manual);

                }
                if (PosProduto >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.PosProduto);

                }
                if (Administrador >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.Administrador);

                }
                if (ObrigarNomeComercial >= 0)
                {
                    Campos.Add(ConfiguracaoVendaCentral.Campos.ObrigarNomeComercial);

                }
                // Nota is added unconditionally and last, so an update always writes it, even when
                // it is null.
                Campos.Add(ConfiguracaoVendaCentral.Campos.Nota);

            }
            catch (Exception) { }
            return Campos;
        }
        /// <summary>
        /// Values are listed in the same order and under the same tests as GetCampos, and end with
        /// Nota.
        /// </summary>
        private List<Object> GetValores() {
            var Valores = new List<Object>();
            try {
                if (Empresa.Codigo > 0)
                {
                    Valores.Add(Empresa.Codigo);

                }
                if (TipoDocumento.Codigo > 0)
                {
                    Valores.Add(TipoDocumento.Codigo);

                }
                if (Numerario >= 0)
                {
                    Valores.Add(Numerario);

                }
                if (ImprimirPadrao >= 0)
                {
                    Valores.Add(ImprimirPadrao);

                }
                if (Barra >= 0)
                {
                    Valores.Add(Barra);

                }
                if (Via >= 0)
                {
                    Valores.Add(Via);

                }
                if (NumeroVenda >= 0)
                {
                    Valores.Add(NumeroVenda);

                }
                if (ConsumidorFinal >= 0)
                {
                    Valores.Add(ConsumidorFinal);

                }
                if (NomeComercial >= 0)
                {
                    Valores.Add(NomeComercial);

                }
                if (Prazo >= 0)
                {
                    Valores.Add(Prazo);

                }
                if (Seguradora >= 0)
                {
                    Valores.Add(Seguradora);

                }
                if (Secundaria >= 0)
                {
                    Valores.Add(Secundaria);

                }
                if (ImagemArtigos >= 0)
                {
                    Valores.Add(ImagemArtigos);

                }
                if (Qtd >= 0)
                {
                    Valores.Add(Qtd);

                }
                if (Manual >= 0)
                {
                    Valores.Add(Manual);

                }
                if (PosProduto >= 0)
                {
                    Valores.Add(PosProduto);

                }
                if (Administrador >= 0)
                {
                    Valores.Add(Administrador);

                }
                if (ObrigarNomeComercial >= 0)
                {
                    Valores.Add(ObrigarNomeComercial);

                }
                Valores.Add(Nota);
            }
            catch (Exception) { }
            return Valores;
        }
        /// <summary>
        /// Returns the new key, 0 on failure, or the converted Actualizar result when Codigo is
        /// already positive.
        /// </summary>
        public int Inserir() {
            if (Codigo > 0)
                return Conversor.GetNumero(Actualizar());
            try
            {
                // The company is set before the lists are built, so CodEmpresa is always written
                // and the row is later found by Get and the static helpers.
                Empresa.Codigo = Motor.Empresa.Codigo;
                var devolver = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                Codigo = Conversor.GetNumero(devolver);

            }
            catch (Exception) {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Updates the row keyed by Codigo. An exception gives false.
        /// </summary>
        public Boolean Actualizar() {
            Boolean Actualizou = false;
            try {
                Actualizou = Motor.Conexao.Update(Tabela
                    , GetCampos()
                    , GetValores()
                     , Codigo);
            }
            catch (Exception) {
                return false;
            }
            return Actualizou;
        }
        /// <summary>
        /// Returns the Codigo of the first configuration row for the current company, or 0 when
        /// there is none or the lookup throws.
        /// </summary>
        public static int GetCodigoConfiguracaoEnpresa()
        {
            try
            {
                var Tabela = Motor.BuscarTabela_com_Criterio(ConfiguracaoVendaCentral.Tabela, ConfiguracaoVendaCentral.Campos.CodEmpresa + "=" + Motor.Empresa.Codigo);
                if (Tabela.Rows.Count > 0)
                {
                    return Conversor.GetNumero(Tabela.Rows[0][ConfiguracaoVendaCentral.Campos.Codigo]);
                }
            }
            catch (Exception) { }
            return 0;
        }

        /// <summary>
        /// Filters with Constante.Campo.CodEmpresa directly, the same constant behind
        /// Campos.CodEmpresa. If the lookup throws, the empty table created first is returned.
        /// </summary>
        public static DataTable BuscarConfiguracaoEmpresa()
        {
            DataTable dt = new DataTable();
            try
            {
                dt = Motor.BuscarTabela_com_Criterio(ConfiguracaoVendaCentral.Tabela, Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo);
            }
            catch(Exception) { }
            return dt;
        }
    }
}
