/*
 * Maps rows of the exchange-rate table to objects holding a rate, a currency, a date and a status,
 * and writes them back. Get loads by the row's own code, and GetAtual loads the first active row
 * (status 1) for a currency code. When ciclos is positive, both also load the linked currency.
 * Inserir marks a new rate as active and stores the generated code, or updates when the code is
 * already set. GetCampos and GetValores build matching column and value lists for the write calls.
 * GetCodigoCambioMoeda returns the code of a currency's active rate, or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneVo
{
    public class CambioCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Cambio;


        public class Campos
        {
            public Campos()
            {

            }

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Cambio = NPSolucoes.Constante.Campo.Cambio;
            public static string CodMoeda = NPSolucoes.Constante.Campo.CodMoeda;
            public static string Data = NPSolucoes.Constante.Campo.Data;
            public static string status = NPSolucoes.Constante.Campo.status;

        }


        //propriedades
        public int Codigo { get; set; }
        /// <summary>
        /// The currency is held as an object, but only its Codigo is read from or written to the
        /// exchange row.
        /// </summary>
        public MoedaCentral Moeda = new MoedaCentral();
        public double Cambio { get; set; }
        public DateTime Data { get; set; }
        public int status { get; set; }
        //construtores
        public CambioCentral() { }

        public CambioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        //metodo get

        public CambioCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new CambioCentral();
                }
                // The first matching row is used; the criterion is the code field name followed by
                // " =" and the number, e.g. Codigo 7 gives "<code field> =7".
                System.Data.DataTable DT_Resultado = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (DT_Resultado.Rows.Count <= 0)
                {
                    return new CambioCentral();
                }

                Cambio = NPSolucoes.Conversor.GetDouble(DT_Resultado.Rows[0][Campos.Cambio]);
                Moeda.Codigo = NPSolucoes.Conversor.GetNumero(DT_Resultado.Rows[0][Campos.CodMoeda]);
                Data = NPSolucoes.Conversor.GetDate(DT_Resultado.Rows[0][Campos.Data]);
                status = NPSolucoes.Conversor.GetNumero(DT_Resultado.Rows[0][Campos.status]);
                // ciclos only decides whether the currency is looked up as well: with 0, Moeda
                // holds just its code; with 1 or more, Moeda.Get() runs once. The decremented
                // value is not passed on.
                if (ciclos <= 0)
                {
                    return this;
                }
                else
                {
                    ciclos--;
                    Moeda.Get();
                }
                return this;
            }
            catch (Exception ex)
            {
                return new CambioCentral();
            }
        }
        /// <summary>
        /// Despite reading Codigo, this method treats it as a currency code: with Codigo 3 it loads
        /// the first row whose CodMoeda is 3 and whose status is 1, then overwrites the fields of
        /// this instance with that row.
        /// </summary>
        public CambioCentral GetAtual(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new CambioCentral();
                }
                // The status condition is written as a literal column name, while the currency
                // condition uses the CodMoeda field constant.
                System.Data.DataTable DT_Resultado = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.CodMoeda + " =" + Codigo.ToString() + " and status = 1");
                if (DT_Resultado.Rows.Count <= 0)
                {
                    return new CambioCentral();
                }

                Cambio = NPSolucoes.Conversor.GetDouble(DT_Resultado.Rows[0][Campos.Cambio]);
                Moeda.Codigo = NPSolucoes.Conversor.GetNumero(DT_Resultado.Rows[0][Campos.CodMoeda]);
                Data = NPSolucoes.Conversor.GetDate(DT_Resultado.Rows[0][Campos.Data]);
                status = NPSolucoes.Conversor.GetNumero(DT_Resultado.Rows[0][Campos.status]);
                if (ciclos <= 0)
                {
                    return this;
                }
                else
                {
                    ciclos--;
                    Moeda.Get();
                }
                return this;
            }
            catch (Exception ex)
            {
                return new CambioCentral();
            }
        }

        //metodos de apoio
        private List<string> GetCampos()
        {
            List<string> lstCampos = new List<string>();

            try
            {
                // Each field is included only when it holds a value: a zero or negative rate, a
                // non-positive currency code or DateTime.MinValue leaves that column out.
                // GetValores must apply the same tests in the same order so that columns and
                // values line up by position.
                if (Cambio > 0) { lstCampos.Add(Campos.Cambio); }
                if (Moeda.Codigo > 0) { lstCampos.Add(Campos.CodMoeda); }
                if (Data != DateTime.MinValue) { lstCampos.Add(Campos.Data); }
                // status is left out only when negative, so 0 and 1 are always written.
                if (status >= 0) { lstCampos.Add(Campos.status); }
            }
            catch (Exception ex)
            {
            }

            return lstCampos;
        }

        private List<object> GetValores()
        {
            List<object> lstValores = new List<object>();

            try
            {
                if (Cambio > 0) { lstValores.Add(Cambio); }
                if (Moeda.Codigo > 0) { lstValores.Add(Moeda.Codigo); }
                if (Data != DateTime.MinValue) { lstValores.Add(Data); }
                if (status >= 0) { lstValores.Add(status); }

            }
            catch (Exception ex)
            {
            }

            return lstValores;
        }

        //metodo de inserção
        public int Inserir()
        {

            if (Codigo > 0)
            {
                // For an existing row, the update's boolean result goes through GetNumero, so the
                // caller gets that converted number instead of a row code.
                return NPSolucoes.Conversor.GetNumero(Actualizar());
            }
            // A new rate is always stored as active; set before the lists are built, so the status
            // column is included.
            status = 1;
            try
            {
               string result=   Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                // The code generated by the insert becomes this object's Codigo and is also the
                // return value; an exception returns 0.
                Codigo = NPSolucoes.Conversor.GetNumero(result);
            }
            catch (Exception ex)
            {
                return 0;
            }
            return Codigo;
        }
        //metodo de actualizar
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {

                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception ex)
            {
                return false;
            }
            return Resultado;
        }

        ///metodos especificos

        public static int GetCodigoCambioMoeda(int CodMoeda)
        {

            int codigo = 0;

            try
            {

                // The first column of the first row is taken as the code, so the result depends on
                // the table's column order; with no active row, or on an error, 0 is returned.
                string sql = "select*from cambio where codMoeda=" + CodMoeda + " and status =1";

                System.Data.DataTable DT = Motor.Conexao.Select(sql);

                if (DT.Rows.Count > 0)
                {
                    codigo = NPSolucoes.Conversor.GetNumero(DT.Rows[0][0]);
                }
            }

            catch (Exception ex)
            { }

            return codigo;


        }
    }
}
