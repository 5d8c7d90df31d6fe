/*
 * Keeps a remote row with a description, a Contribuinte text and two numeric counters, Qtdade and
 * Actual, and inserts or updates it. Get copies the row matching Codigo into the instance. Inserir
 * chooses between a new row and Actualizar by whether Codigo is positive. Both writes take their
 * columns from GetCampos and their values from GetValores, which apply the same tests in the same
 * order. A separate static query lists this table's rows for the current company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;
using NPMultiSGBD;

namespace SyneVo
{
    public class GestorMensagemCentral
    {
        public static string Tabela = Constante.Tabela.GestorMensagem;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Contribuinte { get; set; }
        public double Qtdade { get; set; }
        public double Actual { get; set; }

        public GestorMensagemCentral() { }

        public GestorMensagemCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Contribuinte = Constante.Campo.Contribuinte;
            public static string Qtdade = Constante.Campo.Qtdade;
            public static string Actual = Constante.Campo.Actual;
        }
        /// <summary>
        /// Returns this with all four fields set from the first matching row, or a new empty
        /// instance when Codigo is 0, nothing matches or anything throws. The two counters are read
        /// through Conversor.GetDouble.
        /// </summary>
        public GestorMensagemCentral Get()
        {
            try
            {
                if (Codigo == 0)
                    return new GestorMensagemCentral();

                var r = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (r.Rows.Count <= 0)
                    return new GestorMensagemCentral();

                Descricao = r.Rows[0][Campos.Descricao].ToString();
                Contribuinte = r.Rows[0][Campos.Contribuinte].ToString();
                Qtdade = Conversor.GetDouble(r.Rows[0][Campos.Qtdade]);
                Actual = Conversor.GetDouble(r.Rows[0][Campos.Actual]);
                return this;


            }
            catch (Exception)
            {
                return new GestorMensagemCentral();
            }
        }
        /// <summary>
        /// The counters are listed whenever they are zero or more, so a fresh instance (both 0)
        /// still writes them; setting one negative leaves its column out. Text fields are listed
        /// only when non-empty. The order must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            var cps = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    cps.Add(Campos.Descricao);

                if (!string.IsNullOrEmpty(this.Contribuinte))
                    cps.Add(Campos.Contribuinte);

                if (Qtdade >= 0)
                    cps.Add(Campos.Qtdade);

                if (Actual >= 0)
                    cps.Add(Campos.Actual);

            }
            catch (Exception)
            { }
            return cps;
        }

        private List<object> GetValores()
        {
            var vals = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                    vals.Add(this.Descricao);

                if (!string.IsNullOrEmpty(Contribuinte))
                    vals.Add(this.Contribuinte);

                if (Qtdade >= 0)
                    vals.Add(this.Qtdade);

                if (Actual >= 0)
                    vals.Add(this.Actual);

            }
            catch (Exception)
            { }

            return vals;
        }

        /// <summary>
        /// A positive Codigo turns this call into an update. Otherwise both counters are reset to 0
        /// before the lists are built, so a new row always starts with Qtdade and Actual at 0,
        /// whatever the caller set.
        /// </summary>
        public bool Inserir()
        {
            bool resp = false;
            if (Codigo > 0)
                return Actualizar();

            this.Qtdade = 0;
            this.Actual = 0;
            try
            {
                resp = Motor.conexaoRemota.Insert(GestorMensagemCentral.Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resp;

        }
        /// <summary>
        /// Updates the row with this Codigo using the same lists. Empty text fields leave the
        /// stored text as it was, while non-negative counters overwrite the stored ones. Returns
        /// false on an exception.
        /// </summary>
        public bool Actualizar()
        {
            bool resp = false;
            try
            {
                resp = Motor.conexaoRemota.Update(GestorMensagemCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }
        /// <summary>
        /// Filters on CodEmpresa equal to Motor.Empresa.Codigo through BuscarTabela_com_Criterio,
        /// not the remote lookup that Get uses. Unlike the other methods here, it rethrows any
        /// exception to the caller.
        /// </summary>
        public static DataTable MostrarArmazemEmpresa()
        {
            var Armazens = new DataTable();
            try
            {
                Armazens = Motor.BuscarTabela_com_Criterio(GestorMensagemCentral.Tabela, Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString());

            }
            catch (Exception)
            {
                throw;
            }

            return Armazens;

        }
    }
}
