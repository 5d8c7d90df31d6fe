/*
 * Stores a patient's attached document: a description, an image kept as bytes in the database, and
 * the patient code. Get fills the instance from its row and, for a nonzero ciclo, also loads the
 * patient. Inserir and Actualizar write only the fields that are set, using a column list and a
 * value list that must stay parallel.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace SyneVo.Hospitalar
{
    public class DadosPacienteCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public Image Documento { get; set; }
        public PacienteCentral Paciente = new PacienteCentral();
        public DadosPacienteCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        public DadosPacienteCentral()
        {
        }
        /// <summary>
        /// Returns this instance filled from the row. It returns a new empty instance instead when
        /// Codigo is 0, the row is missing, or reading fails. The image is rebuilt from the stored
        /// bytes with Conversor.ImageFromBytes.
        /// </summary>
        public DadosPacienteCentral Get(int ciclo)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new DadosPacienteCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if (tabela.Rows.Count <= 0)
                {
                    return new DadosPacienteCentral();
                }
                Descricao = Conversor.GetString(tabela.Rows[0][Campos.Descricao].ToString());
                Documento = Conversor.ImageFromBytes(tabela.Rows[0][Campos.Documento]);
                Paciente.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodPaciente].ToString());
                // With ciclo 0 only the patient code is set; otherwise the patient loads itself
                // with the same ciclo.
                if (ciclo == 0)
                {
                    return this;
                }
                Paciente.Get(ciclo);
                return this;
            }
            catch (Exception)
            {
                return new DadosPacienteCentral();
            }
        }
        /// <summary>
        /// Must keep the same order and conditions as GetValores. A null image, an empty
        /// description or a patient code of 0 leaves that column out.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Campos.Descricao);
                }
                if (Documento != null)
                {
                    lista.Add(Campos.Documento);
                }
                if (Paciente.Codigo > 0)
                {
                    lista.Add(Campos.CodPaciente);
                }

            }
            catch (Exception)
            {
            }
            return lista;
        }
        List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Descricao);
                }
                if (Documento != null)
                {
                    lista.Add(Documento);
                }
                if (Paciente.Codigo > 0)
                {
                    lista.Add(Paciente.Codigo);
                }
            }
            catch (Exception)
            {
            }
            return lista;
        }
        /// <summary>
        /// Saves the record. With a positive Codigo it returns Actualizar's result of 1 or 0.
        /// Otherwise it inserts, stores the new key in Codigo and returns that key, or 0 on
        /// failure, so callers can test only for nonzero.
        /// </summary>
        public int Inserir()
        {
            int inserido = 0;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                inserido = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                Codigo = inserido;
            }
            catch (Exception)
            {
                return 0;
            }
            return inserido;
        }
        public int Actualizar()
        {
            int actualizado = 0;
            try
            {
                if (Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo))
                {
                    actualizado = 1;
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return actualizado;
        }

        /// <summary>
        /// Lists the code and description of every row; returns an empty table on error.
        /// </summary>
        public static DataTable BuscarDadosPaciente()
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
            @"select Codigo, Descricao from DadosPaciente;";
                tabela = Motor.Conexao.Select(sql);
            }
            catch
            {
            }
            return tabela;
        }
        public static string Tabela = Constante.Tabela.DadosPaciente;

        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Documento = Constante.Campo.Documento;
            /// <summary>
            /// The patient is stored in the entity code column, so reads and writes use that column
            /// name.
            /// </summary>
            public static string CodPaciente = Constante.Campo.CodEntidade;
        }
    }
}
