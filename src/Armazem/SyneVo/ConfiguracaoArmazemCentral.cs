/*
 * Reads and writes one warehouse-configuration record holding an alert flag, a no-sell flag and a
 * linked warehouse code, using the Motor data layer. Get loads a record by Codigo and can also
 * load the linked ArmazemCentral. Inserir and Actualizar build matching column and value lists
 * from the current fields. Two static queries return raw DataTables filtered by product code or by
 * warehouse code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo.Armazem.SyneVo
{
    public class ConfiguracaoArmazemCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ConfiguracaArmazem;
        public int Codigo { get; set; }
        public int Alertar { get; set; }
        public int NaoVender { get; set; }
        /// <summary>
        /// Created with the object, so GetCampos, GetValores and Get can read or set Armazem.Codigo
        /// without a null check.
        /// </summary>
        public ArmazemCentral Armazem = new ArmazemCentral();
        /// <summary>
        /// Column names used both to read rows in Get and to build the field list for insert and
        /// update.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Alertar = NPSolucoes.Constante.Campo.Alertar;
            public static string NaoVender = NPSolucoes.Constante.Campo.NaoVender;
            public static string CodArmazem = NPSolucoes.Constante.Campo.CodArmazem;
        }

        public ConfiguracaoArmazemCentral()
        {

        }
        public ConfiguracaoArmazemCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns a fresh empty instance when Codigo is 0, when no row matches, or on any
        /// exception; otherwise it fills this instance from the first row and returns it. With
        /// ciclos at 0 or below, only Armazem.Codigo is set, and the warehouse record itself is not
        /// loaded.
        /// </summary>
        public ConfiguracaoArmazemCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new ConfiguracaoArmazemCentral();
                }

                DataTable dados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if(dados.Rows.Count <= 0)
                {
                    return new ConfiguracaoArmazemCentral();
                }

                // Only the first matching row is read; any later rows are ignored.
                NaoVender = NPSolucoes.Conversor.GetNumero(dados.Rows[0][Campos.NaoVender].ToString());
                Alertar = NPSolucoes.Conversor.GetNumero(dados.Rows[0][Campos.Alertar].ToString());
                Armazem.Codigo = NPSolucoes.Conversor.GetNumero(dados.Rows[0][Campos.CodArmazem].ToString());

                if (ciclos <= 0)
                {
                    return this;
                }

                Armazem.Get();

                return this;
            }
            catch (Exception)
            {
                return new ConfiguracaoArmazemCentral();
            }
        }

        /// <summary>
        /// Must apply the same conditions in the same order as GetValores, because names and values
        /// pair by index. With Alertar -1, NaoVender 1 and Armazem.Codigo 3, the lists are
        /// [NaoVender, CodArmazem] and [1, 3]. Fields left at the default 0 are still included.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {
                if (Alertar >= 0)
                {
                    campos.Add(ConfiguracaoArmazemCentral.Campos.Alertar);
                }

                if (NaoVender >= 0)
                {
                    campos.Add(ConfiguracaoArmazemCentral.Campos.NaoVender);
                }

                if (this.Armazem.Codigo >= 0)
                {
                    campos.Add(ConfiguracaoArmazemCentral.Campos.CodArmazem);
                }
            }
            catch (Exception) { }

            return campos;
        }

        private List<object> GetValores()
        {
            List<object> valores = new List<object>();

            try
            {
                if (Alertar >= 0)
                {
                    valores.Add(Alertar);
                }

                if (NaoVender >= 0)
                {
                    valores.Add(NaoVender);
                }

                if (this.Armazem.Codigo >= 0)
                {
                    valores.Add(Armazem.Codigo);
                }
            }
            catch (Exception) { }

            return valores;
        }

        /// <summary>
        /// A positive Codigo sends the call to Actualizar instead of inserting a new row. Any
        /// exception returns false.
        /// </summary>
        public bool Inserir()
        {
            bool resultado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }

        public bool Actualizar()
        {
            bool resultado = false;
            try
            {
                // The row to update is chosen by Codigo, so a Codigo of 0 or below is passed
                // through unchanged.
                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }

        /// <summary>
        /// Joins to Produtos for the description and filters on CodProduto. On any failure, it
        /// returns the empty table created above.
        /// </summary>
        public static DataTable BuscarConfiguracaoArmazem(int Cod)
        {
            DataTable Busca = new DataTable();

            try
            {
                string SQL = "select ConfiguracaoArmazem.codigo, Produtos.descricao, Qtdade, SaidaMaxima from ConfiguracaoArmazem";
                SQL = SQL += " join Produtos on Produtos.codigo = ConfiguracaoArmazem.CodProduto ";
                SQL = SQL + " Where CodProduto =" + Cod.ToString();
                Busca = (DataTable)Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {

            }

            return Busca;
        }

        /// <summary>
        /// Filters on CodArmazem rather than on the configuration code. Errors give an empty table.
        /// </summary>
        public static DataTable BuscarConfiguracaoArmazemArmazem(int Cod)
        {
            DataTable Busca = new DataTable();

            try
            {
                string SQL = $@"select ConfiguracaoArmazem.codigo, ConfiguracaoArmazem.Alertar, NaoVender from ConfiguracaoArmazem
                     Where ConfiguracaoArmazem.CodArmazem ={Cod}";
                Busca = (DataTable)Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {

            }

            return Busca;
        }
    }
}
