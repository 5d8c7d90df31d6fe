/*
 * Stores technician rows that tie an employee to a workshop area. A row loads by its own key
 * through Get, or by employee code through GetByCodTecnico. Both fill the two related codes and,
 * when ciclos > 0, load the related objects. The static searches return tables of technician key,
 * name and, in two of them, area. Writes go to Motor.Conexao, except ActualizarRemoto, which sends
 * the same update through Motor.conexaoRemota.
 */
using System;
using System.Collections.Generic;
using System.Data;



using SyneVo.Oficina;
using QRCoder;


namespace SyneVo.Funcionarios
{
    public class TecnicoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Tecnico;
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodFuncionario = NPSolucoes.Constante.Campo.CodFuncionario;
            public static string CodArea_Oficina = NPSolucoes.Constante.Campo.CodArea_Oficina;
        }
        public int Codigo { get; set; }
        public FuncionarioCentral Funcionario = new FuncionarioCentral();
        public AreaOficinaCentral areaOficina = new AreaOficinaCentral();
        public TecnicoCentral() { }
        public TecnicoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns a new empty instance when Codigo is not positive, no row matches, or anything
        /// throws. With ciclos &lt;= 0 only the codes are set.
        /// </summary>
        public TecnicoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new TecnicoCentral();

                DataTable table = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (table.Rows.Count <= 0)
                    return new TecnicoCentral();

                Funcionario.Codigo = NPSolucoes.Conversor.GetNumero(table.Rows[0][Campos.CodFuncionario]);
                areaOficina.Codigo = NPSolucoes.Conversor.GetNumero(table.Rows[0][Campos.CodArea_Oficina]);

                if (ciclos <= 0)
                    return this;

                Funcionario.Get(ciclos);
                areaOficina.Get();

                return this;
            }
            catch (Exception)
            {
                return new TecnicoCentral();
            }
        }
        /// <summary>
        /// Filters on CodFuncionario instead of the technician key, and copies the row's Codigo
        /// into this object so a later Actualizar targets that row. The related objects load in the
        /// reverse order of Get. Only the first matching row is used.
        /// </summary>
        public TecnicoCentral GetByCodTecnico(int ciclos, int CodFuncionario)
        {
            try
            {
                if (CodFuncionario <= 0)
                    return new TecnicoCentral();

                DataTable table = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.CodFuncionario + " = " + CodFuncionario.ToString());

                if (table.Rows.Count <= 0)
                    return new TecnicoCentral();
                Codigo = NPSolucoes.Conversor.GetNumero(table.Rows[0][Campos.Codigo]);
                areaOficina.Codigo = NPSolucoes.Conversor.GetNumero(table.Rows[0][Campos.CodArea_Oficina]);
                Funcionario.Codigo = NPSolucoes.Conversor.GetNumero(table.Rows[0][Campos.CodFuncionario]);
                if (ciclos <= 0)
                    return this;

               
                areaOficina.Get();
                Funcionario.Get(ciclos);
   
                return this;
            }
            catch (Exception)
            {
                return new TecnicoCentral();
            }
        }


        /// <summary>
        /// Inner joins keep only technicians linked to the product in Motor.Carrega.CodigoProduto
        /// when that product has Servico set to 1. The name filter is a substring match, so an
        /// empty description matches every name. A technician appears once per matching link row.
        /// </summary>
        public static DataTable BuscarListaTecnicosServico(string descricao)
        {
            DataTable dt = new DataTable();
            try
            {
                string query = $"select tecnico.codigo, entidades.Nome, area_oficina.descricao as area from tecnico " +
                    $"join area_oficina on area_oficina.codigo = tecnico.CodArea_Oficina" +
                    $"\r\njoin funcionarios on funcionarios.codigo = tecnico.CodFuncionario" +
                    $"\r\njoin entidades on entidades.codigo = funcionarios.CodEntidade" +
                    $"\r\njoin tecnicoproduto on tecnicoproduto.CodTecnico=tecnico.Codigo" +
                    $"\r\njoin produtos on produtos.Codigo=tecnicoproduto.CodProduto " ;

                query += $" where entidades.Nome  like '%{Escapar(descricao)}%'and  produtos.Servico=1 and produtos.Codigo={Motor.Carrega.CodigoProduto}";

                dt = Motor.Conexao.Select(query);
            }
            catch (Exception)
            {

            }
            return dt;
        }


        /// <summary>
        /// Same name search without the product filter; the inner joins still drop technicians
        /// whose area, employee or entity row is missing. An error returns an empty table.
        /// </summary>
        public static DataTable BuscarListaTecnicos(string descricao)
        {
            DataTable dt = new DataTable();
            try
            {
                string query = $"select tecnico.codigo, entidades.Nome, area_oficina.descricao as area from tecnico " +
                                $" join area_oficina on area_oficina.codigo = tecnico.CodArea_Oficina " +
                                $" join funcionarios on funcionarios.codigo = tecnico.CodFuncionario " +
                                $" join entidades on entidades.codigo = funcionarios.CodEntidade ";

                query += $"  where entidades.Nome  like '%{Escapar(descricao)}%'";

                dt = Motor.Conexao.Select(query);
            }
            catch (Exception)
            {

            }
            return dt;
        }

        /// <summary>
        /// The employee code arrives as text and is converted with GetNumero. The result columns
        /// are aliased Codigo and Tecnicos.
        /// </summary>
        public static DataTable BuscarTecnicos(string codFuncionario)
        {
            DataTable dt = new DataTable();
            try
            {
                string query = $"select tecnico.codigo as Codigo, entidades.Nome as Tecnicos from tecnico " +
                                $"join area_oficina on area_oficina.codigo = tecnico.CodArea_Oficina" +
                                $"\r\njoin funcionarios on funcionarios.codigo = tecnico.CodFuncionario" +
                                $"\r\njoin entidades on entidades.codigo = funcionarios.CodEntidade";

                query += "  where funcionarios.codigo=" + NPSolucoes.Conversor.GetNumero(codFuncionario);

                dt = Motor.Conexao.Select(query);
            }
            catch (Exception)
            {

            }
            return dt;
        }
        /// <summary>
        /// A column is listed only when its code is positive; GetValores applies the same checks in
        /// the same order.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();

            try
            {
                if (Funcionario.Codigo > 0)
                {
                    campos.Add(Campos.CodFuncionario);
                }

                if (areaOficina.Codigo > 0)
                {
                    campos.Add(Campos.CodArea_Oficina);
                }
            }
            catch (Exception)
            {

            }

            return campos;
        }
        private List<object> GetValores()
        {
            List<object> values = new List<object>();

            try
            {
                if (Funcionario.Codigo > 0)
                {
                    values.Add(Funcionario.Codigo);
                }

                if (areaOficina.Codigo > 0)
                {
                    values.Add(areaOficina.Codigo);
                }

            }
            catch (Exception)
            {

            }


            return values;

        }
        /// <summary>
        /// A positive Codigo passes the call to Actualizar. Otherwise the new row's key from
        /// InsertGetCodigo is returned, or 0 on an exception.
        /// </summary>
        public int Inserir()
        {
            int result = 0;

            if (Codigo > 0)
                return Actualizar();
            try
            {
                result = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return result;
        }
        /// <summary>
        /// Returns Codigo whenever Update does not throw, whatever Update returned, and 0 only on
        /// an exception.
        /// </summary>
        public int Actualizar()
        {
            int result = 0;
            try
            {
                result = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Sends the same update through the remote connection and, unlike Actualizar, returns the
        /// converted Update result itself.
        /// </summary>
        public int ActualizarRemoto()
        {
            int result = 0;
            try
            {
                result = NPSolucoes.Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return result;
        }

        /// <summary>
        /// Null comes back unchanged. On MySQL backslashes are doubled first, then single quotes
        /// are doubled for every engine, so the text can sit inside the '%...%' pattern. Example:
        /// O'Neil becomes O''Neil.
        /// </summary>
        private static string Escapar(string valor)
        {
            if (valor == null)
                return valor;
            if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                valor = valor.Replace("\\", "\\\\");
            return valor.Replace("'", "''");
        }

    }
}
