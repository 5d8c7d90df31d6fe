/*
 * Maps one row of the Certificacao table on the remote connection to an object that points to a
 * module, licence, reference and entity by their codes. Get loads the row by Codigo and, when
 * Ciclo is not 0, also loads the licence, module and reference. Inserir and Actualizar send the
 * parallel column and value lists built by GetCampos and GetValores. Inserir switches to
 * Actualizar when Codigo is already positive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class CertificacaoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Certificacao;

        public class Campos
        {
            public static string Codigo = Campo.Codigo;
            public static string Descricao = Campo.Descricao;
            public static string CodModulo = Campo.CodModulo;
            public static string CodReferencia = Campo.CodReferencia;
            public static string CodEntidade = Campo.CodEntidade;
            public static string CodLicenca = Campo.CodLicenca;
            public static string Ano = Campo.Ano;
            public static string Preco = Campo.Preco;
            public static string status = Campo.status;
            public static string Empresa = Campo.Empresa;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Ano { get; set; }
        public double Preco { get; set; }
        public int status { get; set; }
        public int Empresa { get; set; }
        /// <summary>
        /// The four related objects are created along with the instance, so Get and the list
        /// builders can set and read their Codigo without null checks.
        /// </summary>
        public ModuloCentral Modulo = new ModuloCentral();
        public LicencaCentral Licenca = new LicencaCentral();
        public ReferenciaCentral Referencia = new ReferenciaCentral();
        public EntidadeCentral Entidade = new EntidadeCentral();
        public CertificacaoCentral()
        {

        }

        public CertificacaoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// With Ciclo 0 only this row and the related codes are loaded; any other value also calls
        /// Licenca.Get, Modulo.GetRemoto and Referencia.Get. Entidade receives its code but is not
        /// loaded here. Codigo 0, no row or any exception return a fresh instance with Codigo 0.
        /// </summary>
        public CertificacaoCentral Get(int Ciclo)
        {
            try
            {
                if (Codigo == 0)
                    return new CertificacaoCentral();

                DataTable dt = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Campo.Codigo + " =" + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                    return new CertificacaoCentral();

                Descricao = dt.Rows[0][Campos.Descricao].ToString();
                Modulo.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodModulo]);
                Referencia.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodReferencia]);
                Entidade.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodEntidade]);
                Licenca.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodLicenca]);
                Ano = Conversor.GetNumero(dt.Rows[0][Campos.Ano]);
                Preco = Conversor.GetDouble(dt.Rows[0][Campos.Preco]);
                status = Conversor.GetNumero(dt.Rows[0][Campos.status]);
                Empresa = Conversor.GetNumero(dt.Rows[0][Campos.Empresa]);


                // Returning here limits the call to this one query and leaves the related objects
                // holding only their codes.
                if (Ciclo == 0)
                    return this;

                Licenca.Get();
                Modulo.GetRemoto();
                Referencia.Get();

                return this;
            }
            catch (Exception)
            {

                return new CertificacaoCentral();
            }
        }
        List<string> GetCampos()
        {
            var listaCampos = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    listaCampos.Add(Campos.Descricao);

                if (Modulo.Codigo > 0)
                    listaCampos.Add(Campos.CodModulo);

                if (Referencia.Codigo > 0)
                    listaCampos.Add(Campos.CodReferencia);

                if (Entidade.Codigo > 0)
                    listaCampos.Add(Campos.CodEntidade);

                if (Licenca.Codigo > 0)
                    listaCampos.Add(Campos.CodLicenca);

                if (Ano > 0)
                    listaCampos.Add(Campos.Ano);

                // Preco, status and Empresa are included at zero or above, unlike the code fields.
                // A fresh object with default values therefore still writes 0 for each of them.
                if (Preco >= 0)
                    listaCampos.Add(Campos.Preco);

                if (status >= 0)
                    listaCampos.Add(Campos.status);

                if (Empresa >= 0)
                    listaCampos.Add(Campos.Empresa);


            }
            catch (Exception)
            {
            }

            return listaCampos;
        }
        /// <summary>
        /// Mirrors GetCampos check for check and in the same order; the two lists pair up by
        /// position.
        /// </summary>
        List<dynamic> GetValores()
        {
            var listaValores = new List<dynamic>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    listaValores.Add(Descricao);

                if (Modulo.Codigo > 0)
                    listaValores.Add(Modulo.Codigo);

                if (Referencia.Codigo > 0)
                    listaValores.Add(Referencia.Codigo);

                if (Entidade.Codigo > 0)
                    listaValores.Add(Entidade.Codigo);

                if (Licenca.Codigo > 0)
                    listaValores.Add(Licenca.Codigo);

                if (Ano > 0)
                    listaValores.Add(Ano);

                if (Preco >= 0)
                    listaValores.Add(Preco);

                if (status >= 0)
                    listaValores.Add(status);

                if (Empresa >= 0)
                    listaValores.Add(Empresa);

            }
            catch (Exception)
            {
            }

            return listaValores;
        }

        public bool Inserir()
        {
           
            bool Retorno = false;


            // A positive Codigo sends the call to Actualizar, so an existing row is updated and
            // status is left as it is.
            if (Codigo > 0)
            {
                return Actualizar();

            }
            // Every new row is inserted with status 1, whatever the caller set before.
            status = 1;
           
            try
            {
                Retorno = Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Retorno;
        }
        public bool Actualizar()
        {
            bool Retorno = false;

            try
            {
                // Updates the row with this Codigo, writing only the fields that pass the checks
                // in GetCampos.
                Retorno = Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Retorno;
        }
    }
}
