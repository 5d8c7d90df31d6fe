/*
 * Maps a Pisos row: a code, a description and a link to its Pratileira through CodPratileira. Get
 * loads the row and, for positive ciclos, loads the Pratileira's description as well;
 * NumeroPisoCentral.Get reaches this step when it cascades. Writes go through Inserir, which
 * switches to Actualizar for an existing code. GetCampos and GetValores build the column and value
 * lists for both.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class PisoCentral
    {
        public int Codigo { get; set; }
        public static string Tabela = NPSolucoes.Constante.Tabela.Pisos;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodPratileira = NPSolucoes.Constante.Campo.CodPratileira;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }
        /// <summary>
        /// Always present so Get can assign its code; its Descricao stays unset unless Get runs
        /// with ciclos above zero.
        /// </summary>
        public PratileiraCentral Pratileira = new PratileiraCentral();
        public String Descricao { get; set; }
        public PisoCentral() { }
        public PisoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// ciclos only decides whether the Pratileira is loaded. It is not passed on, because
        /// PratileiraCentral.Get takes no argument. A zero code, a missing row or an exception
        /// returns a new empty instance.
        /// </summary>
        public PisoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new PisoCentral();
                }
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo);
                if (Dt.Rows.Count <= 0)
                {
                    return new PisoCentral();
                }
                // The shelf code is stored before the optional Pratileira load, so it stays set
                // even if that load finds no row; the return value of Pratileira.Get is ignored.
                this.Pratileira.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodPratileira]);
                this.Descricao = Dt.Rows[0][Campos.Descricao].ToString();
                if (ciclos>0)
                {
                    Pratileira.Get();
                }
                return this;
            }
            catch (Exception)
            {
                return new PisoCentral();
            }
        }
        /// <summary>
        /// Column order here must match the value order in GetValores, since Conexao pairs the two
        /// lists by position.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> lista = new List<string>();
            try
            {
                if (Pratileira.Codigo > 0)
                {
                    lista.Add(Campos.CodPratileira);
                }
                if (!String.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Campos.Descricao);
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
                if (Pratileira.Codigo > 0)
                {
                    lista.Add(Pratileira.Codigo);
                }
                if (!String.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Descricao);
                }
            }
            catch (Exception)
            { }
            return lista;
        }

        /// <summary>
        /// A Codigo above zero routes to Actualizar. Otherwise a new row is inserted and Codigo
        /// remains 0, because Insert returns only a bool.
        /// </summary>
        public bool Inserir()
        {
            bool Inserido = false;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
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
        /// Only columns with set values are updated, so fields left empty or zero keep their stored
        /// values. Exceptions become false.
        /// </summary>
        public bool Actualizar()
        {
            bool Actualizado = false;
            try
            {
                Actualizado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Actualizado;
        }
    }
}
