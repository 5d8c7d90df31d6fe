/*
 * Holds an indication description and inserts it, returning the new key from InsertGetCodigo;
 * GetCampos and GetValores send Descricao only when it is not empty.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;

namespace SyneVo
{
    public class IndicacaoCentral
    {
        public static string Tabela = Constante.Tabela.Indicacoes;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }

        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {

                if (!String.IsNullOrEmpty(this.Descricao))
                    Campos.Add(IndicacaoCentral.Campos.Descricao);
            }
            catch (Exception)
            {

            }

            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(this.Descricao))
                    Valores.Add(this.Descricao);
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        /// <summary>
        /// The key is returned but not stored in Codigo, so assign it before using this instance in
        /// EntidadesIndicacoesCentral, which saves only positive codes. Exceptions give 0.
        /// </summary>
        public int Inserir()
        {
            int Resultado = 0;
            try
            {
                Resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return Resultado;
        }


    }
}
