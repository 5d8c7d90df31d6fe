/*
 * Maps one row of the device table onto an object holding a code, a description, an IP and a
 * state. Get loads the row whose code matches Codigo, and Inserir writes a new row from whichever
 * properties are set. GetCampos and GetValores build two parallel lists, column names and values,
 * which Motor.Conexao.Insert pairs by position. Reads and writes go through the shared Motor
 * helper, and the table and column names come from Constante.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class DispositivoCentral
    {
        public DispositivoCentral() { }
        /// <summary>
        /// Accepts any object as the key and stores it as an int through Conversor.GetNumero; Get
        /// must be called afterwards to load the other fields.
        /// </summary>
        public DispositivoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        public int Codigo { get; set; }
        public String Descricao { get; set; }
        public String Ip { get; set; }
        public int Estado { get; set; }
        public static string Tabela = Constante.Tabela.Dispositivo;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Ip = Constante.Campo.Ip;
            public static string Estado = Constante.Campo.Estado;
        }
        /// <summary>
        /// Fills this instance from the first matching row and returns it. A zero code, no matching
        /// row or any exception yields a new empty instance instead, so callers should use the
        /// return value rather than assume this was filled.
        /// </summary>
        public DispositivoCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new DispositivoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if (dt.Rows.Count <= 0)
                {
                    return new DispositivoCentral();
                }
                this.Descricao = dt.Rows[0][Campos.Descricao].ToString();
                this.Ip = dt.Rows[0][Campos.Ip].ToString();
                this.Estado = Conversor.GetNumero(dt.Rows[0][Campos.Estado].ToString());
                return this;
            }
            catch (Exception)
            {
                return new DispositivoCentral();
            }
        }
        /// <summary>
        /// Must add names in the same order and under the same conditions that GetValores uses to
        /// add values; changing one without the other misaligns columns and values.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> lista = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Campos.Descricao);
                }
                if (!string.IsNullOrEmpty(Ip))
                {
                    lista.Add(Campos.Ip);
                }
                // Estado defaults to 0, so it is sent on every insert; only a negative Estado
                // leaves the column out.
                if (Estado >= 0)
                {
                    lista.Add(Campos.Estado);
                }
            }
            catch (Exception)
            { }
            return lista;
        }
        private List<Object> GetValores()
        {
            List<Object> lista = new List<Object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Descricao);
                }
                if (!string.IsNullOrEmpty(Ip))
                {
                    lista.Add(Ip);
                }
                if (Estado >= 0)
                {
                    lista.Add(Estado);
                }
            }
            catch (Exception)
            { }
            return lista;
        }
        /// <summary>
        /// Inserts a new row whatever Codigo holds, and Codigo itself is never among the columns
        /// sent. Returns Insert's result, or false if it throws.
        /// </summary>
        public bool Inserir()
        {
            bool Inserido = false;
            try
            {
                Inserido = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Inserido;
        }
    }
}
