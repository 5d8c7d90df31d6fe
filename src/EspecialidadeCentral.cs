/*
 * Reads and writes one row of the table named by Tabela as a Codigo/Descricao pair. Get loads
 * Descricao for the current Codigo. Inserir saves the object: it updates when Codigo is set and
 * inserts otherwise, both from the paired lists built by GetCampos and GetValores. Errors come
 * back as an empty object or false rather than as exceptions.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class EspecialidadeCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Especialidades;

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        public EspecialidadeCentral()
        {

        }

        public EspecialidadeCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// On success, fills Descricao on this instance and returns it. Zero Codigo, no matching
        /// row, or an exception each return a new empty instance, so only the return value should
        /// be trusted. Negative codes still reach the query.
        /// </summary>
        public EspecialidadeCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new EspecialidadeCentral();

                // For Codigo 12 the criterion reads as the code column name plus " =12"; only row
                // 0 is used.
                DataTable dtbDados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dtbDados.Rows.Count <= 0)
                    return new EspecialidadeCentral();

                Descricao = dtbDados.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new EspecialidadeCentral();
            }
        }

        /// <summary>
        /// The column goes in only when Descricao is non-empty. GetValores must keep the identical
        /// condition and order or columns and values would mismatch.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    Campos.Add(EspecialidadeCentral.Campos.Descricao);
            }
            catch (Exception) { }

            return Campos;
        }

        List<Object> GetValores()
        {
            List<Object> Valores = new List<object>();

            try
            {
                if (!String.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);
            }
            catch (Exception) { }

            return Valores;
        }

        /// <summary>
        /// A positive Codigo means the row already exists, so the call goes to Actualizar; only
        /// Codigo 0 or below inserts.
        /// </summary>
        public bool Inserir()
        {
            bool Sucesso = false;

            if (Codigo > 0)
                return Actualizar();

            try
            {
                Sucesso = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return Sucesso;
        }

        /// <summary>
        /// Updates the row keyed by Codigo with whatever GetCampos lists; with a blank Descricao
        /// both lists are empty. Exceptions give false.
        /// </summary>
        public bool Actualizar()
        {
            bool Sucesso = false;

            try
            {
                Sucesso = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return Sucesso;
        }
    }
}
