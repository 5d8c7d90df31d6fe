/*
 * Reads and writes the single Nota text of the workshop configuration table. Get takes the first
 * row of the whole table without any filter, and the ciclo argument is not used. Inserir inserts a
 * row carrying only Nota, or updates when Codigo is already set.
 */
using SyneVo.Sistema;
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;

namespace SyneVo
{
    public class ConfiguracaoOficinaCentral
    {
        public static string Tabela = Constante.Tabela.ConfiguracaoOficina;
        public int Codigo { get; set; }
        public string Nota { get; set; }
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Nota = Constante.Campo.Nota;
            public Campos() { }
        }
        public ConfiguracaoOficinaCentral() { }
        public ConfiguracaoOficinaCentral(Object Codigo) {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this when the table has a row, otherwise, or on an exception, a new empty
        /// instance.
        /// </summary>
        public ConfiguracaoOficinaCentral Get(int ciclo) {
            try {
                var Tabela = Motor.BuscarTabela(ConfiguracaoOficinaCentral.Tabela);
                if (Tabela.Rows.Count > 0) {
                    Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.Codigo]);
                    Nota = Tabela.Rows[0][Campos.Nota].ToString();
                    return this;
                }
            }
            catch (Exception) { }
            return new ConfiguracaoOficinaCentral();
        }
        /// <summary>
        /// Nota is always included, even when null or empty, so an update can clear it; GetValores
        /// adds the matching value in the same position.
        /// </summary>
        private List<string> GetCampos() {
            var Campos = new List<string>();
            try {
                Campos.Add(ConfiguracaoOficinaCentral.Campos.Nota);

            }
            catch (Exception) { }
            return Campos;
        }
        private List<Object> GetValores() {
            var Valores = new List<Object>();
            try {
                Valores.Add(Nota);
            }
            catch (Exception) { }
            return Valores;
        }
        /// <summary>
        /// Returns the new key, 0 on failure, or the converted Actualizar result when Codigo is
        /// already positive.
        /// </summary>
        public int Inserir() {
            if (Codigo > 0)
                return Conversor.GetNumero(Actualizar());
            try
            {
                Codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Writes Nota to the row keyed by Codigo. An exception gives false.
        /// </summary>
        public Boolean Actualizar() {
            Boolean Actualizou = false;
            try {
                Actualizou = Motor.Conexao.Update(Tabela
                    , GetCampos()
                    , GetValores()
                     , Codigo);
            }
            catch (Exception) {
                return false;
            }
            return Actualizou;
        }
    }
}
