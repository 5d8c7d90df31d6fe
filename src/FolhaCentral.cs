/*
 * Represents a company payroll period, with month, year, blocked and closed flags, start and end
 * dates, and the queries that list periods by state. Get fills an instance from its row and sets
 * only the company key. Inserir and Actualizar write the set fields through the parallel lists of
 * GetCampos and GetValores and report success as a bool. The static SELECT queries all filter on
 * Motor.Empresa.Codigo, the current company, except FolhaSalarioProcessada. FecharFolhaSalario
 * combines Get and Actualizar to mark a period closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes.Constante;
using NPSolucoes;

namespace SyneVo
{
    public class FolhaCentral
    {

        public static string Tabela = Constante.Tabela.Folha;


        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Mes = Constante.Campo.Mes;
            public static string Ano = Constante.Campo.Ano;
            public static string Bloqueada = Constante.Campo.Bloqueado;
            public static string Fechado = Constante.Campo.Fechado;
            public static string DataInico = Constante.Campo.DataInicio;
            public static string DataTermino = Constante.Campo.DataTermino;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Mes { get; set; }
        public int Ano { get; set; }
        public int Bloqueada { get; set; }
        public DateTime DataInico { get; set; }
        public DateTime DataTermino { get; set; }
        public int Fechado { get; set; }
        /// <summary>
        /// Get fills only the key; Inserir overwrites it with the current company.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();

        public FolhaCentral() { }

        public FolhaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Unlike the holiday classes, this takes no ciclos argument and never loads the company
        /// itself. A key of 0, a missing row or an exception returns a new empty instance.
        /// </summary>
        public FolhaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new FolhaCentral();

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                    return new FolhaCentral();

                Descricao = dt.Rows[0][Campos.Descricao].ToString();
                Mes = Conversor.GetNumero(dt.Rows[0][Campos.Mes]);
                Ano = Conversor.GetNumero(dt.Rows[0][Campos.Ano]);
                Bloqueada = Conversor.GetNumero(dt.Rows[0][Campos.Bloqueada]);
                Fechado = Conversor.GetNumero(dt.Rows[0][Campos.Fechado]);
                DataInico = Conversor.GetDateTime(dt.Rows[0][Campos.DataInico]);
                DataTermino = Conversor.GetDateTime(dt.Rows[0][Campos.DataTermino]);

                Empresa.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEmpresa]);

                return this;
            }
            catch (Exception)
            {
                return new FolhaCentral();
            }
        }

        /// <summary>
        /// Bloqueada and Fechado are listed whenever they are zero or more. With their default of
        /// 0, both flags are always written, unlike Mes, Ano and the dates, which are dropped while
        /// unset. Order and conditions must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> temp = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    temp.Add(Campos.Descricao);
                if (Mes > 0)
                    temp.Add(Campos.Mes);
                if (Ano > 0)
                    temp.Add(Campos.Ano);
                if (Bloqueada >= 0)
                    temp.Add(Campos.Bloqueada);
                if (Fechado >= 0)
                    temp.Add(Campos.Fechado);
                if (DataInico != new DateTime())
                    temp.Add(Campos.DataInico);
                if (DataTermino != new DateTime())
                    temp.Add(Campos.DataTermino);

                if (Empresa.Codigo > 0)
                    temp.Add(Campos.CodEmpresa);
            }
            catch (Exception)
            {
            }

            return temp;
        }
        private List<object> GetValores()
        {
            List<object> temp = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    temp.Add(Descricao);
                if (Mes > 0)
                    temp.Add(Mes);
                if (Ano > 0)
                    temp.Add(Ano);
                if (Bloqueada >= 0)
                    temp.Add(Bloqueada);
                if (Fechado >= 0)
                    temp.Add(Fechado);
                if (DataInico != new DateTime())
                    temp.Add(DataInico);
                if (DataTermino != new DateTime())
                    temp.Add(DataTermino);

                if (Empresa.Codigo > 0)
                    temp.Add(Empresa.Codigo);
            }
            catch (Exception)
            {
            }

            return temp;
        }

        /// <summary>
        /// Acts as a save: an existing key goes to Actualizar. A new period is always inserted open
        /// (Fechado = 0) and owned by the current company; both are set before the column lists are
        /// built. The generated key is not read back, so Codigo stays 0 after an insert.
        /// </summary>
        public bool Inserir()
        {
            bool result = false;
           
            if (Codigo > 0)
                return this.Actualizar();
            Fechado = 0;
            Empresa.Codigo = Motor.Empresa.Codigo;
            try
            {
                result = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());                
            }
            catch (Exception)
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Writes the set fields to the row keyed by Codigo and returns the connection's result, or
        /// false on an exception.
        /// </summary>
        public bool Actualizar()
        {
            bool result = false;

            try
            {
                result = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception)
            {
                return false;
            }

            return result;
        }

        public static DataTable BuscarFolhaFechada()
        {
            DataTable dt = new DataTable();
            try
            {
                // Closed periods of the current company, newest key first; the criterion text
                // carries its own order by.
                dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.Fechado + "=1 and codempresa=" + Motor.Empresa.Codigo + " order by codigo desc");
            }
            catch (Exception)
            {

            }
            return dt;
        }

        public static DataTable BuscarFolhaEscala()
        {
            DataTable dt = new DataTable();
            try
            {
                // Periods that are neither blocked nor closed, newest first.
                dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.Bloqueada + "=0 and " + Campos.Fechado + "=0 and codempresa=" + Motor.Empresa.Codigo + " order by codigo desc");
            }
            catch (Exception)
            {

            }
            return dt;
        }

        /// <summary>
        /// Salary rows of the given period whose status is 0. This query is not limited by company
        /// and gives an empty table on error.
        /// </summary>
        public static DataTable FolhaSalarioProcessada(int CodFolha)
        {
            DataTable dt = new DataTable();

            try
            {
                string sql = $"select * from Salarios where CodFolha={CodFolha} and status=0";
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }

        public static DataTable BuscarAnos()
        {
            DataTable dt = new DataTable();

            try
            {
                // Grouping by Ano yields each year once; no order is requested.
                string sql = $"select Ano from Folha where codempresa={Motor.Empresa.Codigo} group by Ano";
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }

        /// <summary>
        /// The year arrives as text and is converted with Conversor.GetNumero before going into the
        /// query. Only blocked or closed periods of the current company are returned.
        /// </summary>
        public static DataTable BuscarFolha(string ano)
        {
            DataTable dt = new DataTable();

            try
            {
                string sql = $"select * from Folha where Ano={Conversor.GetNumero(ano)} and (Bloqueado=1 or Fechado=1) and codempresa={Motor.Empresa.Codigo}";
                dt = (DataTable)Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }

            return dt;
        }

        /// <summary>
        /// Loads the period and sets Fechado = 1 before calling Actualizar, which writes back every
        /// set field, not only the flag. If the period is not found, Get returns an empty object
        /// with key 0, and the update is issued with that key. Returns false on an exception.
        /// </summary>
        public static bool FecharFolhaSalario(int CodFolha)
        {
            bool retorno = false;
            try
            {
                FolhaCentral f = new FolhaCentral(CodFolha).Get();
                f.Fechado = 1;
                retorno = f.Actualizar();
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        /// <summary>
        /// Key of the first period matching year and month, or 0. This query is limited to the
        /// current company.
        /// </summary>
        public static int GetCodigoFolha(int Ano, int Mes)
        {
            int retorno = 0;
            try
            {
                string sql = $"select*from Folha where Ano={Ano} and Mes={Mes} and codempresa={Motor.Empresa.Codigo}";

                DataTable dt = (DataTable)Motor.Conexao.Select(sql);
                if (dt.Rows.Count > 0)
                {
                    retorno = Conversor.GetNumero(dt.Rows[0][0]);
                }
            }
            catch (Exception)
            {

            }
            return retorno;
        }

        public static DataTable BuscarFolhaEscalaFechada()
        {
            DataTable dt = new DataTable();
            try
            {
                // Periods that are closed but not blocked, newest first.
                dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.Bloqueada + "=0 and " + Campos.Fechado + "=1 and codempresa=" + Motor.Empresa.Codigo + " order by codigo desc");
            }
            catch (Exception)
            {

            }
            return dt;
        }

    }
}
