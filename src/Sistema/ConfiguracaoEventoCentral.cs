/*
 * Maps the event-configuration row of the company held in Motor.Empresa onto an object and writes
 * it back. Get copies the first row whose CodEmpresa matches Motor.Empresa.Codigo into this
 * instance. Inserir and Actualizar send a column list built by GetCampos and a value list built by
 * GetValores, and the two lists pair by index. Inserir switches to Actualizar once Codigo is
 * positive, so the same call saves both new and loaded records. Every method catches its
 * exceptions and reports failure as a blank object, 0, false or an empty table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Sistema
{
    public class ConfiguracaoEventoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ConfiguracaoEvento;

		public class Campos
		{
			public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
			public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
			public static string Entrada = NPSolucoes.Constante.Campo.Entrada;
			public static string Saida = NPSolucoes.Constante.Campo.Saida;
			public static string Hora = NPSolucoes.Constante.Campo.Hora;
			public static string Checkout = NPSolucoes.Constante.Campo.Checkout;
		}
		public int Codigo { get; set; }
        /// <summary>
        /// Created eagerly so that Get, GetCampos and Inserir can read and set Empresa.Codigo
        /// without a null check.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();

        public string Entrada { get; set; }
        public string Saida { get; set; }
        public int Hora { get; set; }

        public int Checkout { get; set; }

        public ConfiguracaoEventoCentral()
        {
        }

        public ConfiguracaoEventoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);

        }

        /// <summary>
        /// Ignores this.Codigo and loads the first row for Motor's current company. With ciclo &gt;
        /// 0 it also calls Empresa.Get() once the company code is set; ciclo 0 or negative skips
        /// that call. No rows or any exception returns a new blank instance and leaves this one
        /// untouched, so callers must use the return value.
        /// </summary>
        public ConfiguracaoEventoCentral Get(int ciclo)
        {
            try
            {
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new ConfiguracaoEventoCentral();
                }
                this.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Codigo]);
                this.Empresa.Codigo = NPSolucoes.Conversor.GetNumero( tabela.Rows[0][Campos.CodEmpresa]);
                this.Entrada = tabela.Rows[0][Campos.Entrada].ToString();
                this.Saida = tabela.Rows[0][Campos.Saida].ToString();
                this.Hora = NPSolucoes.Conversor.GetNumero( tabela.Rows[0][Campos.Hora]);
                this.Checkout = NPSolucoes.Conversor.GetNumero( tabela.Rows[0][Campos.Checkout]);


                if (ciclo == 0)
                {
                    return this;
                }
                if (ciclo > 0)
                {
                    Empresa.Get();
                }

                return this;
            }
            catch (Exception)
            {
                return new ConfiguracaoEventoCentral();
            }
        }

        /// <summary>
        /// Builds the column names for a write, under the same conditions and in the same order as
        /// GetValores. Hora and Checkout start at 0, so they are sent unless set negative; Entrada
        /// and Saida are dropped when null or empty. Example: Empresa.Codigo 5, Entrada "08:00",
        /// Saida "", Hora 2 and Checkout 0 give [CodEmpresa, Entrada, Hora, Checkout] against [5,
        /// "08:00", 2, 0].
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> tabela = new List<string>();
            try
            {
                if (this.Empresa.Codigo> 0)
                {
                    tabela.Add(Campos.CodEmpresa);
                }
                if (!string.IsNullOrEmpty(this.Entrada ))
                {
                    tabela.Add(Campos.Entrada);
                }
                if (!string.IsNullOrEmpty(this.Saida ))
                {
                    tabela.Add(Campos.Saida);
                }
                if (this.Hora >=0)
                {
                    tabela.Add(Campos.Hora);
                }
                if (this.Checkout>=0)
                {
                    tabela.Add(Campos.Checkout);
                }

            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Any condition changed here must change the same way in GetCampos, or values land on the
        /// wrong columns.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> tabela = new List<object>();
            try
            {
                if (this.Empresa.Codigo > 0)
                {
                    tabela.Add(this.Empresa.Codigo);
                }
                if (!string.IsNullOrEmpty(this.Entrada ))
                {
                    tabela.Add(this.Entrada);
                }
                if (!string.IsNullOrEmpty(this.Saida ))
                {
                    tabela.Add(this.Saida);
                }
                if (this.Hora >= 0)
                {
                    tabela.Add(this.Hora);
                }
                if (this.Checkout >= 0)
                {
                    tabela.Add(this.Checkout);
                }

            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// A positive Codigo means the row already exists, so the call goes to Actualizar and its
        /// bool result passes through GetNumero. The caller gets that number, not the row code.
        /// </summary>
        public int Inserir()
        {
            if (this.Codigo >0)
            {
                return NPSolucoes.Conversor.GetNumero( Actualizar());
            }
            try
            {
                // Set before the lists are built so that the CodEmpresa check in GetCampos passes
                // and the new row carries the current company.
                this.Empresa.Codigo = Motor.Empresa.Codigo;
                string state = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                // The code returned by InsertGetCodigo becomes Codigo, so a second Inserir on this
                // object updates instead of inserting again.
                this.Codigo =NPSolucoes.Conversor.GetNumero(state);
            }
            catch (Exception)
            {
                return 0;
            }
            return this.Codigo;
        }

        /// <summary>
        /// Updates the row keyed by Codigo. Empresa.Codigo is not set here, so if it is 0 the
        /// CodEmpresa column is left out of the update.
        /// </summary>
        public bool Actualizar()
        {
            bool state = false;
            try
            {             
                  state = Motor.Conexao.Update(ConfiguracaoEventoCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
                }
            catch (Exception)
            {
                return false;
            }
            return state;
        }

        /// <summary>
        /// Returns the Codigo of the first row for Motor's current company, or 0 when there are
        /// none or the query throws.
        /// </summary>
        public static int GetCodigoConfiguracaoEnpresa()
        {
            DataTable tabela;
            int state;
            try
            {
                tabela = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return 0;
                }
                state = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Codigo]);
            }
            catch (Exception)
            {
                state = 0;
            }
            return state;
        }
        /// <summary>
        /// Returns every row for the current company; the result stays an empty table if the query
        /// throws.
        /// </summary>
        public static DataTable BuscarConfiguracaoEmpresa()
        {
            DataTable tabela = new DataTable();
            try
            {
                tabela = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString());

            }
            catch (Exception)
            {
            }
            return tabela;
        }
    }
}
