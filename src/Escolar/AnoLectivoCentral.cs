/*
 * Maps one row of the AnoLectivo table to an object and back, and offers static queries over that
 * table. An instance is loaded by setting Codigo and calling Get, then saved through Inserir,
 * which hands off to Actualizar when Codigo is already positive. Both save paths build the column
 * list and the value list from the same non-default properties, so the two lists line up by
 * position. The static helpers swallow every exception and give back an empty table, false or 0
 * instead. Status 1 marks the active year, and DesativarOutros sets status 0 on every other row.
 */
using System;
using System.Data;

namespace SyneVo.Escolar
{
    public class AnoLectivoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataTermino { get; set; }
        public int Status { get; set; }

        /// <summary>
        /// Table name used by Get, Inserir, Actualizar and CodigoAnoLectivoActivo; the hand-written
        /// SQL further down names AnoLectivo directly.
        /// </summary>
        public static String Tabela = NPSolucoes.Constante.Tabela.AnoLectivo;

        /// <summary>
        /// Column names that Get reads and GetCampos writes, so both sides use the same spelling.
        /// </summary>
        public static class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static String DataInicio = NPSolucoes.Constante.Campo.DataInicio;
            public static String DataTermino = NPSolucoes.Constante.Campo.DataTermino;
            public static String Status = NPSolucoes.Constante.Campo.status;
        }

        public AnoLectivoCentral() { }
        public AnoLectivoCentral(Object Codigo) { this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo); }

        /// <summary>
        /// Fills this instance from the row whose Codigo matches and returns it. Codigo 0, a
        /// missing row or any exception returns a fresh instance instead of null, so callers detect
        /// failure by the returned Codigo being 0.
        /// </summary>
        public AnoLectivoCentral Get()
        {
            try
            {
                if (Codigo == 0) return new AnoLectivoCentral();
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo);
                if (tabela.Rows.Count <= 0) return new AnoLectivoCentral();
                Descricao = NPSolucoes.Conversor.GetString(tabela.Rows[0][Campos.Descricao]);
                DataInicio = NPSolucoes.Conversor.GetDateTime(tabela.Rows[0][Campos.DataInicio]);
                DataTermino = NPSolucoes.Conversor.GetDateTime(tabela.Rows[0][Campos.DataTermino]);
                Status = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Status]);
                return this;
            }
            catch (Exception ex)
            {
                return new AnoLectivoCentral();
            }
        }

        /// <summary>
        /// Lists the columns to write and skips defaults: a blank Descricao and DateTime.MinValue
        /// dates are left out, while Status is included whenever it is 0 or more. Insert and Update
        /// pair this list with GetValores by index, so conditions and order must stay identical.
        /// Example: with only Descricao set and Status 0, the list is Descricao, Status.
        /// </summary>
        System.Collections.Generic.List<String> GetCampos()
        {
            System.Collections.Generic.List<String> campos = new System.Collections.Generic.List<String>();
            try
            {
                if (!String.IsNullOrWhiteSpace(Descricao)) campos.Add(AnoLectivoCentral.Campos.Descricao);
                if (DataInicio != DateTime.MinValue) campos.Add(AnoLectivoCentral.Campos.DataInicio);
                if (DataTermino != DateTime.MinValue) campos.Add(AnoLectivoCentral.Campos.DataTermino);
                if (Status >= 0) campos.Add(AnoLectivoCentral.Campos.Status);
            }
            catch (Exception ex) { }
            return campos;
        }

        /// <summary>
        /// Mirrors GetCampos condition by condition. In the Descricao-only example it yields the
        /// text followed by 0.
        /// </summary>
        System.Collections.Generic.List<Object> GetValores()
        {
            System.Collections.Generic.List<Object> valores = new System.Collections.Generic.List<Object>();
            try
            {
                if (!String.IsNullOrWhiteSpace(Descricao)) valores.Add(Descricao);
                if (DataInicio != DateTime.MinValue) valores.Add(DataInicio);
                if (DataTermino != DateTime.MinValue) valores.Add(DataTermino);
                if (Status >= 0) valores.Add(Status);
            }
            catch (Exception ex) { }
            return valores;
        }

        /// <summary>
        /// Creates the row and returns its new Codigo, or 0 on failure. A positive Codigo sends the
        /// call to Actualizar instead. Status is forced to 1 before the lists are built, so every
        /// new year is saved as active; other rows keep their status until DesativarOutros runs.
        /// </summary>
        public int Inserir()
        {
            int _codigo = 0;
            if (Codigo > 0) return Actualizar();
            Status = 1;
            try
            {
                _codigo = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                // Storing the key lets later calls such as DesativarOutros or another Inserir act
                // on this row rather than insert again.
                Codigo = _codigo;
            }
            catch (Exception ex) { return _codigo; }
            return _codigo;
        }

        /// <summary>
        /// Writes the non-default fields to the row keyed by Codigo and returns that Codigo. It
        /// returns 0 only if Update throws; Update's own return value is not checked.
        /// </summary>
        public int Actualizar()
        {
            int _codigo = 0;
            try
            {
                Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
                _codigo = this.Codigo;
            }
            catch (Exception ex) { return 0; }
            return _codigo;
        }

        /// <summary>
        /// Sets status 0 on every row except this Codigo and leaves this row untouched. Called
        /// after Inserir, it leaves the new year as the only one with status 1. Returns Update's
        /// result, or false on an exception.
        /// </summary>
        public bool DesativarOutros()
        {
            bool sucesso = false;
            try
            {
                sucesso = Motor.Conexao.Update(String.Format("update AnoLectivo set status = 0 where AnoLectivo.Codigo <> {0} ", Codigo));
            }
            catch (Exception ex) { return false; }
            return sucesso;
        }

        /// <summary>
        /// True when a different row (Codigo not equal to the argument) has exactly the same start
        /// and end dates. Both dates pass through ToShortDateString before formatting, so the time
        /// of day plays no part. Any error reports false.
        /// </summary>
        public static bool VerificarDatas(DateTime dtInicio, DateTime dtTermino, int Codigo)
        {
            try
            {
                String strsql = String.Format(@"  select * from AnoLectivo where AnoLectivo.DataInicio='{0}' and AnoLectivo.DataTermino='{1}' 
                                    and AnoLectivo.Codigo <> {2};", Motor.GetDataMysql(dtInicio.ToShortDateString()), Motor.GetDataMysql(dtTermino.ToShortDateString()), Codigo);

                if (((DataTable)Motor.Conexao.Select(strsql)).Rows.Count > 0) return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Duplicate check for Descricao that excludes the given Codigo. The text is run through
        /// Escapar before it goes between the quotes, and any error reports false, meaning no
        /// duplicate.
        /// </summary>
        public static bool VerificarDescricao(String Descricao, int Codigo)
        {
            try
            {
                String strsql = String.Format(@" select * from AnoLectivo where AnoLectivo.Descricao='{0}'  and AnoLectivo.Codigo <> {1};", Escapar(Descricao), Codigo);
                if (((DataTable)Motor.Conexao.Select(strsql)).Rows.Count > 0) return true;
            }
            catch { }
            return false;
        }

        public static DataTable Buscar(String text)
        {
            DataTable dados = new DataTable();
            try
            {
                // Substring search on Descricao; an empty text matches every row.
                String strsql = @"  select * from AnoLectivo where AnoLectivo.Descricao like '%" + Escapar(text) + "%';";
                dados = (DataTable)Motor.Conexao.Select(strsql);
            }
            catch { }
            return dados;
        }

        public static DataTable BuscarNome(String text)
        {
            DataTable dados = new DataTable();
            try
            {
                // Returns only inactive years (status 0), with Descricao renamed to Nome.
                String strsql = @"select Codigo, Descricao as Nome from AnoLectivo where AnoLectivo.status = 0 and Descricao like '%" + Escapar(text) + "%';";
                dados = (DataTable)Motor.Conexao.Select(strsql);
            }
            catch { }
            return dados;
        }

        /// <summary>
        /// Doubles single quotes for every engine, and also doubles backslashes unless the
        /// configured SGBD is SQL Server. A null value is returned unchanged.
        /// </summary>
        static String Escapar(String valor)
        {
            if (valor == null) return valor;
            if (NPSolucoesSGBD.Definicoes.SGBD != NPSolucoes.Constante.SGBD.SQlServer) valor = valor.Replace("\\", "\\\\");
            return valor.Replace("'", "''");
        }

        /// <summary>
        /// Active years (status 1) whose DataTermino falls on or before the current date from
        /// Motor.getDataActual, that is, years that have ended but are still marked active.
        /// </summary>
        public static DataTable FimDeAnoLectivo()
        {
            DataTable dados = new DataTable();
            try
            {
                String strsql = @"select * from AnoLectivo where AnoLectivo.DataTermino<='" + Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()) + @"'
                                  and AnoLectivo.status=1;";
                dados = (DataTable)Motor.Conexao.Select(strsql);
            }
            catch { }
            return dados;
        }

        /// <summary>
        /// True when any row has status 1. With a nonzero Codigo that row is excluded, so the
        /// answer says whether a different year is active.
        /// </summary>
        public static bool VerificarAtivoBool(int Codigo = 0)
        {
            DataTable dados = new DataTable();
            try
            {
                String strsql = "";
                if (Codigo == 0)
                    strsql = @"select * from AnoLectivo where AnoLectivo.status = 1;";
                else
                    strsql = String.Format(@"select * from AnoLectivo where AnoLectivo.status = 1 and AnoLectivo.Codigo<>{0};", Codigo);
                if (((DataTable)Motor.Conexao.Select(strsql)).Rows.Count > 0) return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Returns all rows with status 1, or an empty table when the query fails.
        /// </summary>
        public static DataTable VerificarAtivo()
        {
            DataTable dados = new DataTable();
            try
            {
                String strsql = "";
                strsql = @"select * from AnoLectivo where AnoLectivo.status = 1;";

                dados = (DataTable)Motor.Conexao.Select(strsql);
                if (dados.Rows.Count > 0) return dados;
            }
            catch { }
            return dados;
        }

        /// <summary>
        /// Returns the value in the first column of the first row with status 1, or 0 when there is
        /// none or on error.
        /// </summary>
        public static int CodigoAnoLectivoActivo()
        {
            int resultado = 0;
            try
            {
                DataTable anoLectivoActivo = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.status + "=1");
                if (anoLectivoActivo.Rows.Count > 0)
                    resultado = NPSolucoes.Conversor.GetNumero(anoLectivoActivo.Rows[0][0]);
            }
            catch { }
            return resultado;
        }

        /// <summary>
        /// Returns every year, with active ones first through the descending sort on status.
        /// </summary>
        public static DataTable BuscarTabela(String tabela)
        {
            DataTable dados = new DataTable();
            try
            {
                String strsql = @"select * from AnoLectivo order by AnoLectivo.status desc ";
                dados = (DataTable)Motor.Conexao.Select(strsql);
            }
            catch { }
            return dados;
        }
    }
}
