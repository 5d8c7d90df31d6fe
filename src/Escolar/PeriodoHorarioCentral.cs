using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;
using NPSolucoesSGBD;


namespace SyneVo.Escolar
{
    /// <summary>
    /// A named time slot with start and end times stored as strings, belonging to a period.
    /// </summary>
    public class PeriodoHorarioCentral
    {
        public int Codigo { get; set; }

        public String Descricao { get; set; }

        public String Entrada { get; set; }
        public String Saida { get; set; }

        public PeriodoCentral periodo = new PeriodoCentral();
        
        public PeriodoHorarioCentral()
        {
            
        }

        public PeriodoHorarioCentral(int Codigo)
        {
            this.Codigo = Codigo;
        }
        #region Métodos
        public static String Tabela = Constante.Tabela.PeriodoHorarios;
        public static class Campos
        {
            public static String Codigo = Constante.Campo.Codigo;            
            public static String CodPeriodo = Constante.Campo.CodPeriodo;
            public static String Descricao = Constante.Campo.Descricao;
            public static String Entrada = Constante.Campo.Entrada;
            public static String Saida = Constante.Campo.Saida;

        }

        //Método get. Busca um registo específico no banco de dados baseado na propriedade Codigo
        public PeriodoHorarioCentral Get()
        {
            try
            {

                if (this.Codigo==0) return new PeriodoHorarioCentral(); //Se o código da instância for 0 ele não faz a busca e retorna uma instância vazia

                DataTable dados = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + "=" + Codigo);

                //Se a quantidade de linhas na tabela retornada for menor ou igual a 0 ele retornará uma instância vazia de PeriodoHorarioCentral
                if (dados.Rows.Count <= 0) return new PeriodoHorarioCentral();

                // The period code is set before periodo.Get runs, because that nested lookup
                // depends on it.
                Descricao = Conversor.GetString(dados.Rows[0][Campos.Descricao]);
                periodo.Codigo = Conversor.GetNumero(dados.Rows[0][Campos.CodPeriodo]);
                Entrada = Conversor.GetString(dados.Rows[0][Campos.Entrada]);
                Saida = Conversor.GetString(dados.Rows[0][Campos.Saida]);
                
                periodo.Get();

                return this;
            }
            catch (Exception)
            {

                return new PeriodoHorarioCentral(); 
            }
            
        }
        

        //Que retornará uma lista com campos .
        private List<String> GetCampos()
        {

            List<String> campos = new List<String>();
            try
            {
                if (periodo.Codigo > 0) campos.Add(Campos.CodPeriodo);
                // Blank times are left out, so an update never overwrites a stored time with an
                // empty value.
                if (!String.IsNullOrWhiteSpace(Entrada)) campos.Add(Campos.Entrada);
                if (!String.IsNullOrWhiteSpace(Saida)) campos.Add(Campos.Saida);
                if (!String.IsNullOrWhiteSpace(Descricao)) campos.Add(Campos.Descricao);
                
            }
            catch (Exception)
            {
               
                
            }

            return campos;
        }
        //Que retornará uma lista com valores.
        private List<Object> GetValores()
        {

            List<Object> valores = new List<Object>();

            try
            {

                // The order and conditions must match GetCampos exactly, because columns and
                // values are paired by position.
                if (periodo.Codigo > 0) valores.Add(periodo.Codigo);
                if (!String.IsNullOrWhiteSpace(Entrada)) valores.Add(Entrada);
                if (!String.IsNullOrWhiteSpace(Saida)) valores.Add(Saida);
                if (!String.IsNullOrWhiteSpace(Descricao)) valores.Add(Descricao);
                
            }
            catch (Exception)
            {

                
            }


            return valores;
        }

        //Insere na tabela a instância atual e retorna true se a inserção for bem sucedida
        //Caso aconteça algum erro na tentativa de inserção, ele retornará false.
        public bool Inserir()
        {
            //Variável que receberá o resultado da inserção e que será retornada.
            bool resultado = false;

            //Se a instância atual já existe ao invés de inserir, ele atualiza
            if (this.Codigo > 0)
            {
                return Actualizar();
            }


            try
            {
                
                // Unlike the other classes, this returns only success or failure and not the new
                // code. Callers that need the code must look it up.
                resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return resultado;
            }
            return resultado;

        }

        //Atualiza os dados da instância atual na tabela e retorna true se a atualização for bem sucedida
        //Caso aconteça algum erro na tentativa de atualização, ele retornará false.
        public bool Actualizar()
        {
            //Variável que receberá o resultado da atualização e que será retornada.
            bool resultado = false;


            try
            {

                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }

        //Elimina a instância  da tabela . Se a eliminação for bem sucedida ele retorna true, caso contrário false.
        public Boolean Eliminar()
        {
            Boolean resultado = false;

            try
            {
                resultado = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + Codigo);

            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }
        #endregion

        #region Métodos Estáticos
        /// <summary>
        /// Returns true when another slot of the same period, excluding this one by Codigo,
        /// overlaps this slot's time range. The quotes are doubled so the times can be put
        /// inside SQL string literals.
        /// </summary>
        public static bool Verificar(PeriodoHorarioCentral central)
        {
            bool resultado = false;
            try
            {
                string sql = string.Format(@"select * from PeriodoHorarios where 
                                (('{0}' between Convert(time,PeriodoHorarios.Entrada) and convert(time,PeriodoHorarios.Saida)) or
                                ('{1}' between Convert(time,PeriodoHorarios.Entrada) and Convert(time,PeriodoHorarios.Saida)) or
                                (Convert(time,PeriodoHorarios.Entrada) between '{0}' and '{1}'))
                                and PeriodoHorarios.CodPeriodo={2} 
                                and PeriodoHorarios.Codigo!={3};", (central.Entrada ?? "").Replace("'", "''"), (central.Saida ?? "").Replace("'", "''"), central.periodo.Codigo, central.Codigo);
                // MariaDB has no CONVERT(time, x), so it compares with TIME(x) instead.
                if (NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL)
                {
                    return Motor.Conexao.Select(@"select * from PeriodoHorarios where
                                ((@p0 between TIME(PeriodoHorarios.Entrada) and TIME(PeriodoHorarios.Saida)) or
                                (@p1 between TIME(PeriodoHorarios.Entrada) and TIME(PeriodoHorarios.Saida)) or
                                (TIME(PeriodoHorarios.Entrada) between @p0 and @p1))
                                and PeriodoHorarios.CodPeriodo=@p2
                                and PeriodoHorarios.Codigo!=@p3;", central.Entrada ?? "", central.Saida ?? "", central.periodo.Codigo, central.Codigo).Rows.Count > 0;
                }

                //atribui o resulatdo da consulta à variável que será retornada
                if (Motor.Conexao.Select(sql).Rows.Count > 0) resultado = true;
            }
            catch { }

            return resultado;
        }

        /// <summary>
        /// Returns true when the period already has a slot with exactly this description.
        /// </summary>
        public static bool VerificarDescricao(int codPeriodo, string descricao)
        {
            bool resultado = false;
            try
            {
                string sql = string.Format(@"  select * from PeriodoHorarios where PeriodoHorarios.Descricao='{0}' and PeriodoHorarios.CodPeriodo={1};", (descricao ?? "").Replace("'", "''"), codPeriodo);

                //atribui o resulatdo da consulta à variável que será retornada
                if (Motor.Conexao.Select(sql).Rows.Count > 0) resultado = true;
            }
            catch { }

            return resultado;
        }

        /// <summary>
        /// Inverted meaning: returns true when the period has no slots, and false when it has any.
        /// A failed query also yields true.
        /// </summary>
        public static bool Verificar(int codPeriodo)
        {
            bool resultado = true;
            try
            {
                string sql = string.Format(@"select * from PeriodoHorarios where PeriodoHorarios.CodPeriodo={0};", codPeriodo);
                //atribui o resulatdo da consulta à variável que será retornada
                if (Motor.Conexao.Select(sql).Rows.Count > 0) resultado = false;
            }
            catch { }

            return resultado;
        }
        /// <summary>
        /// Returns true when at least one timetable entry uses this slot.
        /// </summary>
        public static bool VerificarHorario(int codPeriodoHorarios)
        {
            bool resultado = false;
            try
            {
                string sql = string.Format(@"select * from Horarios where Horarios.CodPeriodoHorarios={0};", codPeriodoHorarios);
                //atribui o resulatdo da consulta à variável que será retornada
                if (Motor.Conexao.Select(sql).Rows.Count > 0) resultado = true;
            }
            catch { }

            return resultado;
        }
        #endregion
    }
}
