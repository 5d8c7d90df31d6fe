/*
 * Reads and writes the backup settings record. Get loads the first row of the whole table no
 * matter which Codigo the constructor received. Inserir creates the record when Codigo is not
 * positive and otherwise routes to Actualizar. GetCampos and GetValores build the matching column
 * and value lists that both writes pass to Motor.Conexao.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class ConfiguracaoCopiaSegurancaCentral
    {
        public static String Tabela = Constante.Tabela.ConfiguracaoCopiaseguranca;

        public int Codigo { get; set; }
        public int Automatico { get; set; }
        public int FecharCaixa { get; set; }
        public int Sincronizar { get; set; }
        public String Caminho { get; set; }
        public DateTime Data { get; set; }
        public class Campos
        {
            public Campos() { }

            public static string Codigo = Constante.Campo.Codigo;
            public static string Automatico = Constante.Campo.Automatico;
            public static string FecharCaixa = Constante.Campo.FecharCaixa;
            public static string Data = Constante.Campo.Data;
            public static string Caminho = Constante.Campo.Caminho;
            public static string Sincronizar = Constante.Campo.Sincronizar;
        }

        public ConfiguracaoCopiaSegurancaCentral() { }

        public ConfiguracaoCopiaSegurancaCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }

        /// <summary>
        /// No criterion is applied. When the table has several rows, only the first is used and its
        /// Codigo replaces the current one. An empty table or an exception yields a new empty
        /// instance, not this.
        /// </summary>
        public ConfiguracaoCopiaSegurancaCentral Get()
        {
            try
            {
                DataTable dt = Motor.BuscarTabela(Tabela);

                if (dt.Rows.Count <= 0) { return new ConfiguracaoCopiaSegurancaCentral(); }

                Codigo = Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                Automatico = Conversor.GetNumero(dt.Rows[0][Campos.Automatico]);
                Sincronizar = Conversor.GetNumero(dt.Rows[0][Campos.Sincronizar]);
                FecharCaixa = Conversor.GetNumero(dt.Rows[0][Campos.FecharCaixa]);
                Caminho = dt.Rows[0][Campos.Caminho].ToString();
                Data = Conversor.GetDateTime(dt.Rows[0][Campos.Data]);

                return this;
            }
            catch (Exception ex)
            {
                return new ConfiguracaoCopiaSegurancaCentral();
            }
        }

        /// <summary>
        /// The integer flags are tested with &gt;= 0, which a default 0 passes, so they are written
        /// even when never set; only Caminho and Data are skipped when unset. Example: a new
        /// instance with only Caminho set yields Automatico, FecharCaixa, Caminho and Sincronizar.
        /// </summary>
        List<String> GetCampos()
        {
            List<String> returnValue = new List<String>();

            try
            {
                if (Automatico >= 0) returnValue.Add(Campos.Automatico);
                if (FecharCaixa >= 0) returnValue.Add(Campos.FecharCaixa);
                if (!string.IsNullOrEmpty(Caminho)) returnValue.Add(Campos.Caminho);
                if (Data != default(DateTime)) returnValue.Add(Campos.Data);
                if (Sincronizar >= 0) returnValue.Add(Campos.Sincronizar);
            }
            catch (Exception ex)
            {

            }
            return returnValue;
        }

        /// <summary>
        /// Mirrors GetCampos test for test and in the same order, because the two lists are matched
        /// by position.
        /// </summary>
        List<Object> GetValores()
        {
            List<Object> returnValue = new List<object>();

            try
            {
                if (Automatico >= 0) returnValue.Add(Automatico);
                if (FecharCaixa >= 0) returnValue.Add(FecharCaixa);
                if (!string.IsNullOrEmpty(Caminho)) returnValue.Add(Caminho);
                if (Data != default(DateTime)) returnValue.Add(Data);
                if (Sincronizar >= 0) returnValue.Add(Sincronizar);
            }
            catch (Exception ex)
            {

            }
            return returnValue;
        }
        public int Inserir()
        {


            // This branch sits outside the try. It returns the update's boolean outcome converted
            // by Conversor.GetNumero, not a record code.
            if (Codigo > 0)
            {
                return Conversor.GetNumero(Actualizar());
            }

            try
            {

                String result = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());

                Codigo = Conversor.GetNumero(result);


            }
            catch (Exception ex)
            {
                // 0 signals an exception. Otherwise the new key is returned, which is also 0 if
                // the result converts to 0.
                return 0;
            }
            return Codigo;
        }

        public Boolean Actualizar()
        {
            Boolean returnValue = false;


            try
            {
                returnValue = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception ex)
            {
                return false;
            }
            return returnValue;
        }
    }
}
