/*
 * Reads and saves promotion-type records, each a code plus a description, through the shared Motor
 * connection. Get fills the description for a positive Codigo. Inserir and Actualizar send only a
 * non-empty description, built by GetCampos and GetValores, whose lists must stay paired.
 */
using BarcodeLib;
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SyneVo
{
    public class TipoPromocaoCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoPromocao;

        public class Campos
        {
            public Campos() { }
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public TipoPromocaoCentral() { }
        public TipoPromocaoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads the description for Codigo. A zero code, a missing row or an exception returns a
        /// new empty object rather than this one.
        /// </summary>
        public TipoPromocaoCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new TipoPromocaoCentral();
                }

                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + Codigo.ToString());

                if (Dt.Rows.Count > 0)
                {
                    Descricao = Dt.Rows[0][Campos.Descricao].ToString();
                    return this;
                }
                return new TipoPromocaoCentral();
            }
            catch (Exception) { return new TipoPromocaoCentral(); }
        }

        /// <summary>
        /// The description is the only column saved, and only when it is non-empty. With an empty
        /// description both lists come back empty.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> CamposLista = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao)){ CamposLista.Add(Campos.Descricao); }
            }
            catch (System.Exception) { }
            return CamposLista;
        }
        private List<object> GetValores()
        {
            List<object> CamposLista = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(Descricao)) { CamposLista.Add(Descricao); }
            }
            catch (System.Exception) { }
            return CamposLista;
        }
        /// <summary>
        /// A positive Codigo sends the object to Actualizar, which updates by that code. Otherwise
        /// a row is inserted, and any exception gives false.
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
            catch (Exception) { return false; }
            return Inserido;
        }
        public bool Actualizar()
        {
            bool Actualizado = false;
            try
            {
                Actualizado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception) { return false; }
            return Actualizado;
        }
    }
}
