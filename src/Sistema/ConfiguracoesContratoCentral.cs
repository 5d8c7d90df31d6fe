/*
 * Holds the contract configuration (Dias, TemMulta, Multa, Percentual, Cargo, Nome) of the company
 * in Motor.Empresa. Get fills this instance from the first matching row. Inserir and Actualizar
 * write it back through parallel lists from GetCampos and GetValores, which must agree position by
 * position. Inserir stores the code returned by the insert and becomes an update once Codigo is
 * positive. Failures are swallowed and show up only as a blank object, 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Sistema
{
    public class ConfiguracoesContratoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ConfiguracaoContrato;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string UltimoDia = NPSolucoes.Constante.Campo.UltimoDia;
            public static string Dias = NPSolucoes.Constante.Campo.Dias;
            public static string TemMulta = NPSolucoes.Constante.Campo.TemMulta;

            public static string Multa = NPSolucoes.Constante.Campo.Multa;
            public static string Cargo = NPSolucoes.Constante.Campo.Cargo;
            public static string Nome = NPSolucoes.Constante.Campo.Nome;
            public static string Percentual = NPSolucoes.Constante.Campo.Percentual;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// Created eagerly so that Empresa.Codigo can be read and set without a null check.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();
        public int Dias { get; set; }
        public int TemMulta { get; set; }
        /// <summary>
        /// Held as a bool in memory. Get reads it with GetBooleano, and GetValores writes it as 1
        /// or 0.
        /// </summary>
        public bool Percentual { get; set; }

        public double Multa { get; set; }
        public string Cargo { get; set; }
        public string Nome { get; set; }


        public ConfiguracoesContratoCentral()
        {
        }

        public ConfiguracoesContratoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);

        }

        /// <summary>
        /// Ignores this.Codigo and reads the first row for Motor.Empresa.Codigo, with Multa taken
        /// as a double. Empresa.Get() runs only when ciclo &gt; 0. No rows or any exception returns
        /// a new blank instance, so callers must use the returned object rather than this.
        /// </summary>
        public ConfiguracoesContratoCentral Get(int ciclo)
        {
            try
            {
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new ConfiguracoesContratoCentral();
                }
                this.Codigo =NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Codigo]);
                this.Empresa.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodEmpresa]);
                this.Dias = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Dias]);
                this.TemMulta = NPSolucoes.Conversor.GetNumero (tabela.Rows[0][Campos.TemMulta]);
                this.Multa = NPSolucoes.Conversor.GetDouble( tabela.Rows[0][Campos.Multa]);
                this.Cargo = tabela.Rows[0][Campos.Cargo].ToString();
                this.Nome = tabela.Rows[0][Campos.Nome].ToString();
                this.Percentual = NPSolucoes.Conversor.GetBooleano( tabela.Rows[0][Campos.Percentual]);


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
                return new ConfiguracoesContratoCentral();
            }
        }

        /// <summary>
        /// Dias, TemMulta and Multa are sent only when not negative; because they start at 0, they
        /// are sent by default. Cargo, Nome and Percentual are always sent, so the value list
        /// carries null for Cargo or Nome if they were never set. Example: Empresa.Codigo 3, Dias
        /// 30, TemMulta 1 and Multa -1 give [CodEmpresa, Dias, TemMulta, Cargo, Nome, Percentual],
        /// six names that GetValores must match one for one.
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
                if (this.Dias >=0)
                {
                    tabela.Add(Campos.Dias);
                }
                if (this.TemMulta >=0)
                {
                    tabela.Add(Campos.TemMulta);
                }
             
                if (this.Multa >=0)
                {
                    tabela.Add(Campos.Multa);
                }
                tabela.Add(Campos.Cargo);
                tabela.Add(Campos.Nome);
                tabela.Add(Campos.Percentual);

            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Mirrors GetCampos step for step, so the n-th value belongs to the n-th column name.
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
                if (this.Dias >=0)
                {
                    tabela.Add(this.Dias);
                }
                if (this.TemMulta >= 0)
                {
                    tabela.Add(this.TemMulta);
                }
           
                if (this.Multa >= 0)
                {
                    tabela.Add(this.Multa);
                }
                tabela.Add(this.Cargo);
                tabela.Add(this.Nome);

                // The integer form of Percentual: true becomes 1 and false becomes 0.
                if (this.Percentual)
                {
                    tabela.Add(1);
                }
                else
                {
                    tabela.Add(0);
                }
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// A positive Codigo goes to Actualizar, and its bool result is converted with GetNumero.
        /// Otherwise the current company is set on Empresa.Codigo, so CodEmpresa is included, and
        /// the new row's code is stored in Codigo. Any exception yields 0.
        /// </summary>
        public int Inserir()
        {
            if (this.Codigo >0)
            {
                return NPSolucoes.Conversor.GetNumero( Actualizar());
            }
            try
            {
                this.Empresa.Codigo = Motor.Empresa.Codigo;
                string state = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                this.Codigo =NPSolucoes.Conversor.GetNumero(state);
            }
            catch (Exception)
            {
                return 0;
            }
            return this.Codigo;
        }
        /// <summary>
        /// Updates the row keyed by Codigo with the same paired lists, returning false on any
        /// exception.
        /// </summary>
        public bool Actualizar()
        {
            bool state = false;
            try
            {
                state = Motor.Conexao.Update(ConfiguracoesContratoCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return state;
        }
        /// <summary>
        /// Returns the Codigo of the first row for the current company, or 0 if there is none or
        /// the query fails.
        /// </summary>
        public static int GetCodigoConfiguracaoEmpresa()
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
                state =NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Codigo]);
            }
            catch (Exception)
            {
                state = 0;
            }
            return state;
        }

        /// <summary>
        /// Returns all rows for the current company; the result stays an empty table if the query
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
