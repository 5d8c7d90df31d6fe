/*
 * Maps one row of the appointment table onto an instance and back. Get reads a row by Codigo into
 * the current object and can also load the linked user. Inserir and Actualizar send the paired
 * lists built by GetCampos and GetValores, which must apply the same tests in the same order so
 * each column name lines up with its value. Inserir hands over to Actualizar whenever Codigo is
 * already positive. GetCompromissos returns the active appointments dated from today on as a raw
 * table.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class CompromissoCentral
    {
        public static String Tabela = Constante.Tabela.Compromisso;
        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public DateTime Hora { get; set; }
        public string Descricao { get; set; }
        public int status { get; set; }
        /// <summary>
        /// Get fills only usuario.Codigo unless ciclos is positive; Inserir overwrites that code
        /// with Motor.UtilizadorCodigo.
        /// </summary>
        public UsuarioCentral usuario = new UsuarioCentral();
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Data = Constante.Campo.Data;
            public static string Hora = Constante.Campo.Hora;
            public static string CodUsuario = Constante.Campo.CodUsuario;
            public static String Status = Constante.Campo.status;
        }
        public CompromissoCentral() { }
        public CompromissoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Fills this instance and returns it. Every failure path (Codigo not positive, no row, an
        /// exception) returns a fresh empty object instead, so callers must use the return value
        /// and not the instance they called on. The same ciclos count is passed unchanged to
        /// usuario.Get.
        /// </summary>
        public CompromissoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                {
                    return new CompromissoCentral();
                }

                // Only the first matching row is read, and Codigo itself is not reassigned from
                // the row.
                DataTable dt = Motor.BuscarTabela_com_Criterio(Constante.Tabela.Compromisso, Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new CompromissoCentral();
                }
                usuario.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodUsuario]);
                Data = Conversor.GetDateTime(dt.Rows[0][Campos.Data]);
                Hora = Conversor.GetDateTime(dt.Rows[0][Campos.Hora]);
                Descricao = dt.Rows[0][Campos.Descricao].ToString();
                status = Conversor.GetNumero(dt.Rows[0][Campos.Status]);

                if (ciclos <= 0)
                {
                    return this;
                }
                else
                {
                    usuario.Get(ciclos);
                    return this;
                }
            }
            catch (Exception ex)
            {
                return new CompromissoCentral();
            }
        }
        /// <summary>
        /// A column is listed only when its property holds a set value, so a write never sends a
        /// default date, an empty description, a zero status or a zero user. Example: with
        /// Descricao empty and status 1, Status is listed and Descricao is not.
        /// </summary>
        private List<string> GetCampos()
        {
            List<String> campos = new List<string>();
            try
            {
                if (Data != default(DateTime)) campos.Add(Campos.Data);
                if (Hora != default(DateTime)) campos.Add(Campos.Hora);
                if (!string.IsNullOrEmpty(Descricao)) campos.Add(Campos.Descricao);
                if (status > 0) campos.Add(Campos.Status);
                if (usuario.Codigo > 0) campos.Add(Campos.CodUsuario);
            }
            catch (Exception ex)
            {

            }
            return campos;
        }
        /// <summary>
        /// Must keep the same tests and order as GetCampos, or values land in the wrong columns.
        /// </summary>
        private List<Object> GetValores()
        {
            List<Object> valores = new List<Object>();
            try
            {
                if (Data != default(DateTime)) valores.Add(Data);
                if (Hora != default(DateTime)) valores.Add(Hora);
                if (!string.IsNullOrEmpty(Descricao)) valores.Add(Descricao);
                if (status > 0) valores.Add(status);
                if (usuario.Codigo > 0) valores.Add(usuario.Codigo);
            }
            catch (Exception ex)
            {

            }
            return valores;
        }
        public bool Inserir()
        {
            bool resultado = false;
            try
            {
                if (Codigo > 0)
                {
                    return Actualizar();
                }
                // Both are set before the lists are built, so the user and Status are always part
                // of the insert; status 1 is also what GetCompromissos filters on.
                usuario.Codigo = Motor.UtilizadorCodigo;
                status = 1;
                String result = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());

                // Success means the returned key converted to a positive number.
                Codigo = Conversor.GetNumero(result);
                if (Codigo > 0)
                {
                    resultado = true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return resultado;
        }
        /// <summary>
        /// The update is keyed by Codigo and uses the same filtered lists, so unset properties are
        /// not sent.
        /// </summary>
        public bool Actualizar()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception ex)
            {
                return false;
            }
            return resultado;
        }

        /// <summary>
        /// buscar os compromisso da data actual em diante
        /// </summary>
        /// <returns></returns>
        public static DataTable GetCompromissos()
        {
            DataTable dt = new DataTable();
            try
            {
                // Matches status 1 only, with the date bound formatted by Motor.GetDataMysql from
                // today's short date string.
                String consulta = "select*from Compromisso where Data>='" + Motor.GetDataMysql(Motor.getDataActual().ToShortDateString()) + "' and status=1";

                dt =(DataTable) Motor.Conexao.Select(consulta);
            }
            catch (Exception ex)
            {

            }
            return dt;
        }
    }
}
