/*
 * Reads and inserts rows of a lookup table holding only a code and a description. Get fills
 * Descricao from the row matching Codigo; on Codigo 0, a missing row or an exception, it returns a
 * new empty object instead. Inserir writes only Descricao and only when it is non-empty, so the
 * data layer receives either one column with one value or two empty lists.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class ModoPosologiaCentral 
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ModoPosologia;

        public class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String Descricao = NPSolucoes.Constante.Campo.Descricao;

        }
        public int Codigo { get; set; }
        public String Descricao { get; set; }

        public ModoPosologiaCentral()
        {
        }

        public ModoPosologiaCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Keep the return value: on failure it is a different, empty instance, and this one is
        /// left unchanged.
        /// </summary>
        public ModoPosologiaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new ModoPosologiaCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new ModoPosologiaCentral();
                }
                this.Descricao = dt.Rows[0][Campos.Descricao].ToString();
                return this;

            }
            catch (Exception)
            {
                return new ModoPosologiaCentral();
            }
        }

        /// <summary>
        /// Codigo is not listed; GetValores applies the same IsNullOrEmpty test, so both lists
        /// always have the same length.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    campos.Add(Campos.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return campos;
        }

        List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                {
                    valores.Add(Descricao);
                }
            }
            catch (Exception)
            {
            }
            return valores;
        }

        /// <summary>
        /// There is no update path here: each call inserts, and exceptions from the data layer
        /// become false.
        /// </summary>
        public bool Inserir()
        {
            bool inserir = false;
            try
            {
                inserir = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return inserir;
        }
    }
}
