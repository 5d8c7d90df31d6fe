/*
 * Reads and saves one TipoConsulta record holding a code and a description. Get loads Descricao by
 * Codigo, and Inserir and Actualizar send Descricao only when it is not empty. Inserir turns into
 * an update when Codigo is positive. Get shows any exception message in a MessageBox before
 * returning an empty object, so it needs a Windows Forms context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SyneVo.Hospitalar
{
    public class TipoConsultaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TipoConsulta;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public TipoConsultaCentral()
        {

        }

        public TipoConsultaCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this when the row is found. For Codigo 0 or a missing row it returns a new empty
        /// instance and leaves this object unchanged.
        /// </summary>
        public TipoConsultaCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new TipoConsultaCentral();
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                    return new TipoConsultaCentral();

                Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                return this;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return new TipoConsultaCentral();
            }
        }

        /// <summary>
        /// With an empty Descricao both lists are empty, so the insert or update receives no
        /// columns.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    campos.Add(Campos.Descricao);
            }
            catch (Exception)
            {
            }
            return campos;
        }

        private List<Object> GetValores()
        {
            List<Object> valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    valores.Add(Descricao);
            }
            catch (Exception)
            {
            }
            return valores;
        }

        /// <summary>
        /// Returns false on exception; the generated code is not copied back into Codigo.
        /// </summary>
        public bool Inserir()
        {
            bool resp = false;
            if (Codigo > 0)
                return Actualizar();
            try
            {
                resp = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }

        /// <summary>
        /// Passes through the bool from Update, or false when it throws.
        /// </summary>
        public bool Actualizar()
        {
            bool resp = false;
            try
            {
                resp = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }
    }
}
