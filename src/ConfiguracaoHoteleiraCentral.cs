/*
 * Holds the hotel settings of the company currently selected in Motor.Empresa: check-in and
 * check-out values kept as text, plus the numbers Hora and Tempo. Get and the static helpers find
 * the row by company code rather than by Codigo, and use the first row returned. Inserir stamps
 * the current company on the object and stores the code the insert returns. GetCampos and
 * GetValores build position-paired lists that serve both insert and update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class ConfiguracaoHoteleiraCentral
    {

        public int Codigo { get; set; }
        public string Entrada { get; set; }
        public string Saida { get; set; }
        public int Hora { get; set; }
        public int Tempo { get; set; }
        public EmpresaCentral Empresa = new EmpresaCentral();

        public static string Tabela = Constante.Tabela.ConfiguracaoHotel;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string Entrada = Constante.Campo.Entrada;
            public static string Saida = Constante.Campo.Saida;
            public static string Hora = Constante.Campo.Hora;
            public static string Tempo = Constante.Campo.Tempo;
        }

        public ConfiguracaoHoteleiraCentral()
        {

        }

        public ConfiguracaoHoteleiraCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Ignores this.Codigo, reads the first row for Motor.Empresa and takes Codigo from that
        /// row. ciclo 0 stops there; any other value, negative included, also loads the company
        /// through Empresa.Get. Returns a new empty instance when no row exists or on failure.
        /// </summary>
        public ConfiguracaoHoteleiraCentral Get(int ciclo)
        {
            try
            {
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo);
                if (Dt.Rows.Count <= 0)
                    return new ConfiguracaoHoteleiraCentral();

                this.Codigo = Conversor.GetNumero(Dt.Rows[0][ConfiguracaoHoteleiraCentral.Campos.Codigo]);

                this.Empresa.Codigo = Conversor.GetNumero(Dt.Rows[0][ConfiguracaoHoteleiraCentral.Campos.CodEmpresa]);
                this.Entrada = Dt.Rows[0][Campos.Entrada].ToString();
                this.Saida = Dt.Rows[0][Campos.Saida].ToString();
                this.Hora = Conversor.GetNumero(Dt.Rows[0][Campos.Hora]);
                this.Tempo = Conversor.GetNumero(Dt.Rows[0][Campos.Tempo]);




                if (ciclo == 0)
                    return this;

                this.Empresa.Get();
                return this;
            }
            catch (Exception)
            {
                return new ConfiguracaoHoteleiraCentral();
            }
        }

        /// <summary>
        /// Hora and Tempo are ints that default to 0, so they are written unless negative. Empty
        /// Entrada or Saida text is left out. GetValores must keep this same order.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (this.Empresa.Codigo > 0)
                    Campos.Add(ConfiguracaoHoteleiraCentral.Campos.CodEmpresa);

                if (!string.IsNullOrEmpty(this.Entrada))
                    Campos.Add(ConfiguracaoHoteleiraCentral.Campos.Entrada);

                if (!string.IsNullOrEmpty(this.Saida))
                    Campos.Add(ConfiguracaoHoteleiraCentral.Campos.Saida);

                if (Hora >= 0)
                    Campos.Add(ConfiguracaoHoteleiraCentral.Campos.Hora);

                if (Tempo >= 0)
                    Campos.Add(ConfiguracaoHoteleiraCentral.Campos.Tempo);
            }
            catch (Exception)
            {
            }
            return Campos;
        }

        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (this.Empresa.Codigo > 0)
                    Valores.Add(this.Empresa.Codigo);

                if (!string.IsNullOrEmpty(this.Entrada))
                    Valores.Add(this.Entrada);

                if (!string.IsNullOrEmpty(this.Saida))
                    Valores.Add(this.Saida);

                if (Hora >= 0)
                    Valores.Add(this.Hora);

                if (Tempo >= 0)
                    Valores.Add(this.Tempo);
            }
            catch (Exception)
            {
            }
            return Valores;
        }

        /// <summary>
        /// Returns the new record's code, or 0 on failure. If a key is already set it updates
        /// instead and returns the bool outcome passed through Conversor.GetNumero, not the key.
        /// </summary>
        public int Inserir()
        {
            if (Codigo > 0)
                return Conversor.GetNumero(Actualizar());

            try
            {
                // Overrides any company the caller set, so the row belongs to the current company.
                // This must run before GetCampos so that CodEmpresa is included.
                Empresa.Codigo = Motor.Empresa.Codigo;
                string Codigo = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                this.Codigo = Conversor.GetNumero(Codigo);
            }
            catch (Exception ex)
            {
                return 0;
            }
            return this.Codigo;
        }

        public bool Actualizar()
        {
            bool Actualizar = false;
            try
            {
                Actualizar = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception ex)
            {
                return false;
            }

            return Actualizar;
        }

        /// <summary>
        /// Returns the key of the current company's first configuration row, or 0 when none exists
        /// or the lookup fails. No fields are copied into an object.
        /// </summary>
        public static int GetCodigoConfiguracaoEnpresa()
        {
            try
            {
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo);
                if (Dt.Rows.Count <= 0)
                    return 0;

                return Conversor.GetNumero(Dt.Rows[0][ConfiguracaoHoteleiraCentral.Campos.Codigo]);
                 
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the raw rows for the current company, or an empty table on failure.
        /// </summary>
        public static DataTable BuscarConfiguracaoEmpresa()
        {
            DataTable resultado = new DataTable();
            try
            {

                resultado = Motor.BuscarTabela_com_Criterio(Tabela, Campo.CodEmpresa + "=" + Motor.Empresa.Codigo);
               
            }
            catch (Exception)
            {
               
            }
            return resultado;
        }
    }
}
