/*
 * Reads and inserts rows of the biometric reader table, each holding a code, a LedgerId and a
 * CustomerFinger string. Get loads one row by Codigo, and Inserir builds parallel column and value
 * lists from the properties that are set. GetListaBiometrico returns the whole table unfiltered.
 * All database access goes through Motor and Motor.Conexao.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class LeitorBiometricoCentral
    {
        public LeitorBiometricoCentral() { }
        public LeitorBiometricoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        public int Codigo { get; set; }
        public int LedgerId { get; set; }
        public String CustomerFinger { get; set; }
        public static string Tabela = Constante.Tabela.LeitorBiometrico;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string LedgerId = Constante.Campo.LedgerId;
            public static string CustomerFinger = Constante.Campo.CustomerFinger;
        }
        /// <summary>
        /// Returns this when the row exists; a zero code, a missing row or an exception during the
        /// lookup each give a new empty instance.
        /// </summary>
        public LeitorBiometricoCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new LeitorBiometricoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if (dt.Rows.Count <= 0)
                {
                    return new LeitorBiometricoCentral();
                }
                // LedgerId is converted from the raw cell object, while CustomerFinger is kept as
                // the cell's ToString text.
                this.LedgerId = Conversor.GetNumero(dt.Rows[0][Campos.LedgerId]);
                this.CustomerFinger = dt.Rows[0][Campos.CustomerFinger].ToString();
                return this;
            }
            catch (Exception)
            {
                return new LeitorBiometricoCentral();
            }
        }
        private List<String> GetCampos()
        {
            List<String> lista = new List<string>();
            try
            {
                // Only a positive LedgerId is written; zero, the default, leaves the column out of
                // the insert. GetValores must test the same conditions in the same order.
                if (LedgerId > 0)
                {
                    lista.Add(Campos.LedgerId);
                }
                if (!string.IsNullOrEmpty(CustomerFinger))
                {
                    lista.Add(Campos.CustomerFinger);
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
                if (LedgerId > 0)
                {
                    lista.Add(LedgerId);
                }
                if (!string.IsNullOrEmpty(CustomerFinger))
                {
                    lista.Add(CustomerFinger);
                }
            }
            catch (Exception)
            { }
            return lista;
        }
        /// <summary>
        /// Calls Insert without checking Codigo, so there is no update path; returns false if
        /// Insert throws.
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
        /// <summary>
        /// Returns every row and column of the table. If the query throws, the exception is
        /// swallowed and an empty DataTable with no columns is returned, so a failure looks the
        /// same as an empty table.
        /// </summary>
        public static DataTable GetListaBiometrico()
        {
            DataTable dt = new DataTable();
            try
            {
                string criterio = "select*from " + Tabela;
                dt = Motor.Conexao.Select(criterio);
            }
            catch (Exception)
            {
            }
            return dt;
        }
    }
}
