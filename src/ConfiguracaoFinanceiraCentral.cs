/*
 * Loads and saves the financial settings row belonging to the company in Motor.Empresa. The row
 * holds retention, stamp and formation rates and a currency reference. Get copies the row and, for
 * a positive ciclo, loads both the linked EmpresaCentral and MoedaCentral. Inserir stamps the
 * current company and inserts, or hands over to Actualizar when Codigo is positive. GetCampos and
 * GetValores build the parallel lists for either write, and the two static methods repeat the
 * company lookup to return its key or its raw rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class ConfiguracaoFinanceiraCentral
    {
        public static String Tabela = Constante.Tabela.ConfiguracaoFinanceiro;

        public class Campos
        {
            public Campos() { }


            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string NotificarCusto = Constante.Campo.NotificarCusto;
            public static string RetencaoInformativa = Constante.Campo.RetencaoInformativa;
            public static string TaxaRetencao = Constante.Campo.TaxaRetencao;
            public static string ValorRetencao = Constante.Campo.ValorRetencao;
            public static string TaxaSelo = Constante.Campo.TaxaSelo;
            public static string CodMoeda = Constante.Campo.CodMoeda;
            public static string ImpostoPreco = Constante.Campo.Imposto;
            public static string TaxaFormacao = Constante.Campo.TaxaFormacao;
            public static string ContraMoeda = Constante.Campo.ContraMoeda;
            public static string UsarTaxaLucro = Constante.Campo.UsarTaxaLucro;
            public static string Taxa = Constante.Campo.Taxa;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// After Get with a ciclo that is not positive, Empresa and Moeda hold only their codes.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();

        public int RetencaoInformativa { get; set; }
        public int NotificarCusto { get; set; }
        public double TaxaRetencao { get; set; }
        public double ValorRetencao { get; set; }
        public double TaxaSelo { get; set; }
        /// <summary>
        /// Its code is read from and written to the CodMoeda column.
        /// </summary>
        public MoedaCentral Moeda = new MoedaCentral();
        public int ImpostoPreco { get; set; }
        public int ContraMoeda { get; set; }
        public int UsarTaxaLucro { get; set; }
        public double TaxaFormacao { get; set; }
        public double Taxa { get; set; }

        public ConfiguracaoFinanceiraCentral() { }

        public ConfiguracaoFinanceiraCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }


        /// <summary>
        /// The row is found by the current company, not by Codigo, and only the first match is
        /// read. Doubles go through Conversor.GetDouble, while integers and the currency code go
        /// through GetNumero. Any failure returns a fresh empty instance, so callers must use the
        /// return value.
        /// </summary>
        public ConfiguracaoFinanceiraCentral Get(int ciclo)
        {
            try
            {
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo);

                if (dt.Rows.Count <= 0) { return new ConfiguracaoFinanceiraCentral(); }

                Codigo = Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                Empresa.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEmpresa]);
                NotificarCusto = Conversor.GetNumero(dt.Rows[0][Campos.NotificarCusto]);
                RetencaoInformativa = Conversor.GetNumero(dt.Rows[0][Campos.RetencaoInformativa]);
                TaxaRetencao = Conversor.GetDouble(dt.Rows[0][Campos.TaxaRetencao]);
                ValorRetencao = Conversor.GetDouble(dt.Rows[0][Campos.ValorRetencao]);
                TaxaSelo = Conversor.GetDouble(dt.Rows[0][Campos.TaxaSelo]);
                Moeda.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodMoeda]);
                ImpostoPreco = Conversor.GetNumero(dt.Rows[0][Campos.ImpostoPreco]);
                TaxaFormacao = Conversor.GetDouble(dt.Rows[0][Campos.TaxaFormacao]);
                Taxa = Conversor.GetDouble(dt.Rows[0][Campos.Taxa]);
                ContraMoeda = Conversor.GetNumero(dt.Rows[0][Campos.ContraMoeda]);
                UsarTaxaLucro = Conversor.GetNumero(dt.Rows[0][Campos.UsarTaxaLucro]);

                if (ciclo == 0) return this;


                // Empresa is loaded before Moeda, and neither Get receives the cycle count.
                if (ciclo > 0)
                {
                    Empresa.Get();
                    Moeda.Get();
                }


                return this;
            }
            catch (Exception ex)
            {
                return new ConfiguracaoFinanceiraCentral();
            }
        }


        /// <summary>
        /// Runs the same query as Get and yields the row's key, or 0 when there is no row or an
        /// exception occurs.
        /// </summary>
        public static int GetCodigoConfiguracaoEnpresa()
        {
            try
            {
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo);

                if (dt.Rows.Count <= 0) { return 0; }

                return Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// The ten numeric settings are tested with &gt;= 0, so a freshly built instance writes
        /// zero for each of them; only a negative value is left out. CodEmpresa and CodMoeda need a
        /// positive code. Example: with a positive company code, Moeda.Codigo 0 and TaxaSelo -1
        /// drop CodMoeda and TaxaSelo and leave ten names.
        /// </summary>
        List<String> GetCampos()
        {
            List<String> returnValue = new List<String>();

            try
            {
                if (Empresa.Codigo > 0) returnValue.Add(Campos.CodEmpresa);
                if (NotificarCusto >= 0) returnValue.Add(Campos.NotificarCusto);
                if (RetencaoInformativa >= 0) returnValue.Add(Campos.RetencaoInformativa);
                if (TaxaRetencao >= 0) returnValue.Add(Campos.TaxaRetencao);
                if (ValorRetencao >= 0) returnValue.Add(Campos.ValorRetencao);
                if (TaxaSelo >= 0) returnValue.Add(Campos.TaxaSelo);
                if (Moeda.Codigo > 0) returnValue.Add(Campos.CodMoeda);
                if (ImpostoPreco >= 0) returnValue.Add(Campos.ImpostoPreco);
                if (TaxaFormacao >= 0) returnValue.Add(Campos.TaxaFormacao);
                if (ContraMoeda >= 0) returnValue.Add(Campos.ContraMoeda);
                if (UsarTaxaLucro >= 0) returnValue.Add(Campos.UsarTaxaLucro);
                if (Taxa >= 0) returnValue.Add(Campos.Taxa);
            }
            catch (Exception ex)
            {

            }
            return returnValue;
        }

        /// <summary>
        /// Must stay aligned with GetCampos test by test, with Taxa last in both lists, since names
        /// and values are paired by position.
        /// </summary>
        List<Object> GetValores()
        {
            List<Object> returnValue = new List<object>();

            try
            {
                if (Empresa.Codigo > 0) returnValue.Add(Empresa.Codigo);
                if (NotificarCusto >= 0) returnValue.Add(NotificarCusto);
                if (RetencaoInformativa >= 0) returnValue.Add(RetencaoInformativa);
                if (TaxaRetencao >= 0) returnValue.Add(TaxaRetencao);
                if (ValorRetencao >= 0) returnValue.Add(ValorRetencao);
                if (TaxaSelo >= 0) returnValue.Add(TaxaSelo);
                if (Moeda.Codigo > 0) returnValue.Add(Moeda.Codigo);
                if (ImpostoPreco >= 0) returnValue.Add(ImpostoPreco);
                if (TaxaFormacao >= 0) returnValue.Add(TaxaFormacao);
                if (ContraMoeda >= 0) returnValue.Add(ContraMoeda);
                if (UsarTaxaLucro >= 0) returnValue.Add(UsarTaxaLucro);
                if (Taxa >= 0) returnValue.Add(Taxa);
            }
            catch (Exception ex)
            {

            }
            return returnValue;
        }
        public int Inserir()
        {


            if (Codigo > 0)
            {
                // Existing rows are updated, and the boolean outcome comes back converted by
                // Conversor.GetNumero rather than as a key.
                return Conversor.GetNumero(Actualizar());
            }

            try
            {

                // Set before the lists are built, so the insert carries CodEmpresa whenever the
                // current company code is positive.
                Empresa.Codigo = Motor.Empresa.Codigo;
                String result = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());

                Codigo = Conversor.GetNumero(result);


            }
            catch (Exception ex)
            {
                // 0 means the insert threw. Otherwise Codigo is whatever the returned key
                // converted to.
                return 0;
            }
            return Codigo;
        }

        public Boolean Actualizar()
        {
            Boolean returnValue = false;


            try
            {
                // Codigo is the key the update targets. The column list comes from the current
                // property values, so negative numbers and zero codes are not written.
                returnValue = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception ex)
            {
                return false;
            }
            return returnValue;
        }


        /// <summary>
        /// Returns every row for the current company. On an exception, the empty table built above
        /// is returned.
        /// </summary>
        public static DataTable BuscarConfiguracaoEmpresa()
        {
            DataTable returnValue = new DataTable();
            try
            {
                returnValue = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo);
            }
            catch (Exception ex)
            {

            }
            return returnValue;
        }
    }
}
