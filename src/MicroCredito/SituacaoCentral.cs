/*
 * Maps a lookup table of codes and descriptions. Get reads Descricao for the current Codigo, and
 * Inserir writes a non-empty Descricao as a new row. The class has no update method, and Codigo is
 * never filled in after an insert.
 */
using NPSolucoes;
using NPSolucoes.Constante;

using System;
using System.Collections.Generic;


namespace SyneVo.MicroCredito
{
    public class SituacaoCentral
    {
        public static string Tabela = Constante.Tabela.Situacao;
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;

            public Campos()
            {
                //Construtor vazio
            }
        }
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public SituacaoCentral()
        {
            //Construtor vazio
        }
        public SituacaoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// A Codigo of 0, a missing row or any exception returns a new empty instance. Descricao is
        /// read with ToString, so a DBNull column becomes an empty string.
        /// </summary>
        public SituacaoCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new SituacaoCentral(); };

                var Where = Constante.Campo.Codigo + " =" + Codigo;
                var oDt = Motor.BuscarTabela_com_Criterio(Tabela, Where);
                if (oDt.Rows.Count <= 0) { return new SituacaoCentral(); };

                Descricao = oDt.Rows[0][Campos.Descricao].ToString();
                return this;
            }

            catch (Exception)
            {
                return new SituacaoCentral();
            }
        }

        /// <summary>
        /// With an empty Descricao, both this list and the one from GetValores are empty, and
        /// Inserir passes no columns to Insert.
        /// </summary>
        private List<string> GetCampos()
        {
            var oCampos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    oCampos.Add(Campos.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return oCampos;
        }

        private List<object> GetValores()
        {
            var oValores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    oValores.Add(Descricao);
                }
            }
            catch (Exception)
            {
            }
            return oValores;
        }

        /// <summary>
        /// Returns the bool from Motor.Conexao.Insert, or false if an exception is thrown. Codigo
        /// stays unchanged, so calling it again inserts another row.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            try
            {
                var oCampos = GetCampos();
                var oValores = GetValores();
                Resultado = Motor.Conexao.Insert(Tabela, oCampos, oValores);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
    }
}
