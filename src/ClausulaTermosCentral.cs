/*
 * Maps a row of the ClausulaTermos table that links one term to one clause by their codes. Unlike
 * the certification classes, it reads through Motor.BuscarTabela_com_Criterio and writes through
 * Motor.Conexao, not the remote connection. Get loads the link and then the linked TermosCentral
 * and ClausulaCentral; Inserir and Actualizar write only the codes that are positive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class ClausulaTermosCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ClausulaTermos;

        public static class Campos
        {
            public static string Codigo = Campo.Codigo;
            public static string CodTermo = Campo.CodTermo;
            public static string CodClausula = Campo.CodClausula;
        }
        public int Codigo { get; set; }
        public TermosCentral Termos = new TermosCentral();
        public ClausulaCentral Clausulas = new ClausulaCentral();

        public ClausulaTermosCentral()
        {

        }

        public ClausulaTermosCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclos is passed on unchanged to Termos.Get. A Codigo of 0 or less, no row or any
        /// exception return a fresh instance with Codigo 0.
        /// </summary>
        public ClausulaTermosCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new ClausulaTermosCentral();

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " = " + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                    return new ClausulaTermosCentral();

                // Codigo is read back from the row as well as the two foreign codes.
                this.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                Termos.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodTermo]);
                Clausulas.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodClausula]);



                // The related objects are loaded only after their codes have been set from the
                // row.
                Termos.Get(ciclos);
                Clausulas.Get();

                return this;
            }
            catch (Exception)
            {
                return new ClausulaTermosCentral();
            }
        }
        /// <summary>
        /// Builds the columns in the same order GetValores builds the values; a code of 0 leaves
        /// its column out of both lists.
        /// </summary>
        List<string> GetCampos()
        {
            var Lista_campos = new List<string>();
            try
            {
                if (Termos.Codigo > 0)
                    Lista_campos.Add(Campos.CodTermo);

                if (Clausulas.Codigo > 0)
                    Lista_campos.Add(Campos.CodClausula);

            }
            catch (Exception)
            {
            }
            return Lista_campos;
        }
        List<dynamic> GetValores()
        {
            var Lista_valores = new List<dynamic>();
            try
            {
                if (Termos.Codigo > 0)
                    Lista_valores.Add(Termos.Codigo);

                if (Clausulas.Codigo > 0)
                    Lista_valores.Add(Clausulas.Codigo);

            }
            catch (Exception)
            {
            }
            return Lista_valores;
        }
        public bool Inserir()
        {
            bool retorno = false;
            try
            {
                retorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return retorno;
        }
        public bool Actualizar()
        {
            bool Retorno = false;

            try
            {
                // Updates the row with this Codigo; when neither code is positive, both lists are
                // empty.
                Retorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Retorno;
        }
    }
}
