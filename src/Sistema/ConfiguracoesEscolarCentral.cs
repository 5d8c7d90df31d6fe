/*
 * Holds the school configuration of the company in Motor.Empresa and moves it between one table
 * row and this object. Get reads the first row for the current company into the properties.
 * GetCampos and GetValores turn the properties into column and value lists that Inserir and
 * Actualizar hand to Motor.Conexao. Inserir records the code returned by the insert, so later
 * calls on the same object update instead. The static helpers look up the company's row code or
 * its whole row set without building an object.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Sistema
{
    public class ConfiguracoesEscolarCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ConfiguracaoEscolar;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string UltimoDia = NPSolucoes.Constante.Campo.UltimoDia;
            public static string Dias = NPSolucoes.Constante.Campo.Dias;
            public static string TemMulta = NPSolucoes.Constante.Campo.TemMulta;
            public static string Obrigatorio = NPSolucoes.Constante.Campo.Obrigatorio;
            public static string Multa = NPSolucoes.Constante.Campo.Multa;
            public static string Crescente = NPSolucoes.Constante.Campo.Crescente;
            public static string Cargo = NPSolucoes.Constante.Campo.Cargo;
            public static string Nome = NPSolucoes.Constante.Campo.Nome;
            public static string Cabecalho = NPSolucoes.Constante.Campo.Cabecalho;
            public static string Percentual = NPSolucoes.Constante.Campo.Percentual;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// Created eagerly so that Empresa.Codigo can be read and set without a null check.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();
        /// <summary>
        /// UltimoDia, Dias, TemMulta and Obrigatorio (ints) and Multa and Crescente (doubles) all
        /// start at 0. Each is written only when it is not negative, so setting one to -1 keeps it
        /// out of a write.
        /// </summary>
        public int UltimoDia { get; set; }
        public int Dias { get; set; }
        public int TemMulta { get; set; }
        public int Obrigatorio { get; set; }
        public bool Percentual { get; set; }
        public double Multa { get; set; }
        public double Crescente { get; set; }
        public string Cargo { get; set; }
        public string Nome { get; set; }
        public string Cabecalho { get; set; }

        public ConfiguracoesEscolarCentral()
        {
        }

        public ConfiguracoesEscolarCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);

        }

        /// <summary>
        /// Ignores this.Codigo and loads the first row whose CodEmpresa equals
        /// Motor.Empresa.Codigo. Numbers go through GetNumero or GetDouble, texts through ToString,
        /// and Percentual through GetBooleano. Empresa.Get() runs only for ciclo &gt; 0. With no
        /// rows or on any exception, a new blank instance is returned and this is left unchanged.
        /// </summary>
        public ConfiguracoesEscolarCentral Get(int ciclo)
        {
            try
            {
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new ConfiguracoesEscolarCentral();
                }
                this.Codigo =NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Codigo]);
                this.Empresa.Codigo =NPSolucoes.Conversor.GetNumero (tabela.Rows[0][Campos.CodEmpresa]);
                this.UltimoDia =NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.UltimoDia]);
                this.Dias = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Dias]);
                this.TemMulta =NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.TemMulta]);
                this.Obrigatorio =NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Obrigatorio]);
                this.Multa = NPSolucoes.Conversor.GetDouble( tabela.Rows[0][Campos.Multa]);
                this.Crescente =NPSolucoes.Conversor.GetDouble (tabela.Rows[0][Campos.Crescente]);
                this.Cargo = tabela.Rows[0][Campos.Cargo].ToString();
                this.Nome = tabela.Rows[0][Campos.Nome].ToString();
                this.Cabecalho = tabela.Rows[0][Campos.Cabecalho].ToString();
                this.Percentual = NPSolucoes.Conversor.GetBooleano(tabela.Rows[0][Campos.Percentual]);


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
                return new ConfiguracoesEscolarCentral();
            }
        }

        /// <summary>
        /// Lists at most 11 columns; Codigo is never among them because it is the key for updates.
        /// With every number at its default of 0 and Empresa.Codigo 0, the list is [UltimoDia,
        /// Dias, TemMulta, Obrigatorio, Multa, Crescente, Cargo, Nome, Cabecalho, Percentual], ten
        /// names. Inserir sets the company first, which puts CodEmpresa in front for 11.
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
                if (this.UltimoDia >=0)
                {
                    tabela.Add(Campos.UltimoDia);
                }
                if (this.Dias >=0)
                {
                    tabela.Add(Campos.Dias);
                }
                if (this.TemMulta >=0)
                {
                    tabela.Add(Campos.TemMulta);
                }
                if (this.Obrigatorio  >= 0)
                {
                    tabela.Add(Campos.Obrigatorio);
                }
                if (this.Multa >=0)
                {
                    tabela.Add(Campos.Multa);
                }
                if (this.Crescente >=0)
                {
                    tabela.Add(Campos.Crescente);
                }
                // These four columns are added unconditionally, so null texts are still written.
                tabela.Add(Campos.Cargo);
                tabela.Add(Campos.Nome);
                tabela.Add(Campos.Cabecalho);
                tabela.Add(Campos.Percentual);

            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Must keep exactly the conditions and order of GetCampos. A check changed in only one of
        /// the two shifts every later value onto the wrong column.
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
                if (this.UltimoDia >=0)
                {
                    tabela.Add(this.UltimoDia);
                }
                if (this.Dias >=0)
                {
                    tabela.Add(this.Dias);
                }
                if (this.TemMulta >= 0)
                {
                    tabela.Add(this.TemMulta);
                }
                if (this.Obrigatorio  >= 0)
                {
                    tabela.Add(this.Obrigatorio);
                }
                if (this.Multa >= 0)
                {
                    tabela.Add(this.Multa);
                }
                if (this.Crescente >= 0)
                {
                    tabela.Add(this.Crescente);
                }
                tabela.Add(this.Cargo);
                tabela.Add(this.Nome);
                tabela.Add(this.Cabecalho);
                // Percentual is stored as 1 for true and 0 for false.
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
        /// A positive Codigo routes to Actualizar, and its bool result goes through GetNumero.
        /// Otherwise the row is inserted for the current company and Codigo takes the returned
        /// code. An exception returns 0 and leaves Codigo as it was.
        /// </summary>
        public int Inserir()
        {
            if (this.Codigo >0)
            {
                return NPSolucoes.Conversor.GetNumero( Actualizar());
            }
            try
            {
                // Setting this before GetCampos runs makes CodEmpresa part of the insert.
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
        /// Writes the listed columns to the row keyed by Codigo. Empresa.Codigo is not set here, so
        /// a 0 leaves CodEmpresa out; exceptions return false.
        /// </summary>
        public bool Actualizar()
        {
            bool state = false;
            try
            {
                state = Motor.Conexao.Update(ConfiguracoesEscolarCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return state;
        }
      
        /// <summary>
        /// Returns the Codigo of the first row for Motor's current company, or 0 when there is none
        /// or the query throws.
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
                state =NPSolucoes.Conversor.GetNumero( tabela.Rows[0][Campos.Codigo]);
            }
            catch (Exception)
            {
                state = 0;
            }
            return state;
        }

        /// <summary>
        /// Returns all rows for the current company, or the empty table created above if the query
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
