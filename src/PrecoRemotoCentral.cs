/*
 * Models an entry in the remote Precos table that ties a Licenca and a Modulo to a quantity and a
 * price. Get reads the row for Codigo and can then load the linked LicencaCentral and
 * ModuloCentral. Inserir adds a row, or hands over to Actualizar when Codigo is set. Writes
 * include only positive values, chosen by GetCampos and GetValores in matching order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes;
using NPMultiSGBD;

using System.Windows.Forms;
using System.Data.SqlClient;
using NPSolucoesSGBD;
using BarcodeLib;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.Json;
using System.Net.Http;
using Newtonsoft.Json;

namespace SyneVo
{
    public class PrecoRemotoCentral
    {
        public static string Tabela = Constante.Tabela.Precos;
        public int Codigo { get; set; }
        public int Quantidade { get; set; }
        public double Preco { get; set; }
        /// <summary>
        /// Both linked objects exist from construction, so Get can store their codes and the write
        /// lists can test those codes directly.
        /// </summary>
        public LicencaCentral Licenca = new LicencaCentral();
        public ModuloCentral Modulo = new ModuloCentral();
        public PrecoRemotoCentral() { }

        public PrecoRemotoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodModulo = Constante.Campo.CodModulo;
            public static string Quantidade = Constante.Campo.Quantidade;
            public static string Preco = Constante.Campo.Preco;
            public static string CodLicenca = Constante.Campo.CodLicenca;
        }

        /// <summary>
        /// Only a Ciclo of exactly 0 stops after copying the codes, price and quantity; any other
        /// value, negatives included, also runs Licenca.Get and Modulo.GetRemoto. Failures return a
        /// new empty instance.
        /// </summary>
        public PrecoRemotoCentral Get(int Ciclo)
        {
            try
            {
                if (Codigo == 0)
                    return new PrecoRemotoCentral();

                var r = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (r.Rows.Count <= 0)
                    return new PrecoRemotoCentral();

                this.Licenca.Codigo = Conversor.GetNumero(r.Rows[0][Campos.CodLicenca]);
                this.Modulo.Codigo = Conversor.GetNumero(r.Rows[0][Campos.CodModulo]);
                this.Preco = Conversor.GetDouble(r.Rows[0][Campos.Preco]);
                this.Quantidade = Conversor.GetNumero(r.Rows[0][Campos.Quantidade]);

                if (Ciclo == 0)
                    return this;

                Licenca.Get();
                Modulo.GetRemoto();

                return this;
            }
            catch (Exception)
            {
                return new PrecoRemotoCentral();
            }
        }
        /// <summary>
        /// Every field needs a value above 0, so a Preco or Quantidade of 0 is never written; on an
        /// update that leaves the stored value as it was. The order must match GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            var cps = new List<string>();
            try
            {
                if (this.Licenca.Codigo > 0)
                    cps.Add(Campos.CodLicenca);

                if (this.Modulo.Codigo > 0)
                    cps.Add(Campos.CodModulo);

                if (Preco > 0)
                    cps.Add(Campos.Preco);
                
                if (Quantidade > 0)
                    cps.Add(Campos.Quantidade);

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
                if (this.Licenca.Codigo > 0)
                    vals.Add(this.Licenca.Codigo);

                if (this.Modulo.Codigo > 0)
                    vals.Add(this.Modulo.Codigo);

                if (Preco>0)
                    vals.Add(this.Preco);

                if(Quantidade>0)
                    vals.Add(this.Quantidade);
            }
            catch (Exception)
            { }
            return vals;
        }
        /// <summary>
        /// A positive Codigo sends the call to Actualizar; otherwise a new row is inserted, with
        /// false on an exception.
        /// </summary>
        public bool Inserir()
        {
            bool resp = false;
            if (Codigo > 0)
                return Actualizar();

            try
            {
                resp = Motor.conexaoRemota.Insert(Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resp;
        }
        /// <summary>
        /// Unlike Inserir, this method swallows exceptions and reports them as false through resp.
        /// </summary>
        public bool Actualizar()
        {
            bool resp = false;
            try
            {
                resp = Motor.conexaoRemota.Update(Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
            }
            return resp;
        }
    }
}
