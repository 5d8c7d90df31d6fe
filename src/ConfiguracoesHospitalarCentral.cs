/*
 * Loads and saves the single settings row of a hospital configuration that belongs to the company
 * held in Motor.Empresa. Every lookup filters the configuration table by that company's code and
 * reads only the first row returned. Get copies that row into this instance and, when asked, also
 * loads the linked EmpresaCentral. Inserir either updates an existing row (Codigo above zero) or
 * stamps the current company code, inserts, and takes the new key back. GetCampos and GetValores
 * build matching column and value lists that Inserir and Actualizar hand to Motor.Conexao.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class ConfiguracoesHospitalarCentral
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Created with the instance so Get and GetCampos can read and set Empresa.Codigo without a
        /// null check; only its Codigo is filled until Get is called with a positive ciclo.
        /// </summary>
        public EmpresaCentral Empresa= new EmpresaCentral();
        public string Entrada { get; set; }
        public string Saida { get; set; }
        public int Intervalo { get; set; }
        public int AgendamentoPago { get; set; }
        public int FilaDireta { get; set; }
        public int LiberarConsulta { get; set; }
        public int Alertar { get; set; }
        public int AlterarAgenda { get; set; }
        /// <summary>
        /// Column names come from NPSolucoes constants; the nested Campos class maps each property
        /// to its column.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.ConfiguracaoHospitalar;
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodEmpresa = NPSolucoes.Constante.Campo.CodEmpresa;
            public static string Entrada = NPSolucoes.Constante.Campo.Entrada;
            public static string Saida = NPSolucoes.Constante.Campo.Saida;
            public static string Intervalo = NPSolucoes.Constante.Campo.Intervalo;
            public static string AgendamentoPago = NPSolucoes.Constante.Campo.AgendamentoPago;
            public static string FilaDireta = NPSolucoes.Constante.Campo.FilaDireta;
            public static string LiberarConsulta = NPSolucoes.Constante.Campo.LiberarConsulta;
            public static string Alertar = NPSolucoes.Constante.Campo.Alertar;
            public static string AlterarAgenda = NPSolucoes.Constante.Campo.AlterarAgenda;
        }
        public ConfiguracoesHospitalarCentral()
        {

        }
        public ConfiguracoesHospitalarCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns every configuration row of the current company, or an empty DataTable if the
        /// query throws, so callers can test Rows.Count without catching.
        /// </summary>
        public static DataTable BuscarConfiguracaoEmpresa()
        {
            DataTable Resultado = new DataTable();
            try
            {
                Resultado = Motor.BuscarTabela_com_Criterio (Tabela, NPSolucoes.Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString());
            }
            catch (Exception)
            {
            }
            return Resultado;
        }
        /// <summary>
        /// ciclo controls depth: 0 or a negative value fill only this object's columns, while a
        /// positive value also loads the company record into Empresa. A missing row or any
        /// exception returns a fresh blank instance instead of this, so callers must use the
        /// returned object.
        /// </summary>
        public ConfiguracoesHospitalarCentral Get(int ciclo)
        {
            try
            {
                DataTable Resultado = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodEmpresa  + "=" + Motor.Empresa.Codigo.ToString());
                // When the company has no configuration, this instance keeps its earlier values
                // and a new empty object (Codigo 0) is returned instead.
                if (Resultado.Rows.Count <= 0) { return new ConfiguracoesHospitalarCentral(); } 
                Codigo = Conversor.GetNumero(Resultado.Rows[0][Campos.Codigo]);
                Empresa.Codigo = Conversor.GetNumero(Resultado.Rows[0][Campos.CodEmpresa]);
                Entrada = Resultado.Rows[0][Campos.Entrada].ToString();
                Saida = Resultado.Rows[0][Campos.Saida].ToString();
                Intervalo = Conversor.GetNumero(Resultado.Rows[0][Campos.Intervalo]);
                AgendamentoPago = Conversor.GetNumero(Resultado.Rows[0][Campos.AgendamentoPago]);
                FilaDireta = Conversor.GetNumero(Resultado.Rows[0][Campos.FilaDireta]);
                LiberarConsulta = Conversor.GetNumero(Resultado.Rows[0][Campos.LiberarConsulta]);
                Alertar = Conversor.GetNumero(Resultado.Rows[0][Campos.Alertar]);
                AlterarAgenda = Conversor.GetNumero(Resultado.Rows[0][Campos.AlterarAgenda]);
                if (ciclo == 0)
                {
                    return this;
                }
                if (ciclo > 0)
                {
                    // Empresa.Get fills the existing Empresa object in place; its return value is
                    // not used here.
                    Empresa.Get();
                }
                return this;
            }
            catch (Exception)
            {

                return new ConfiguracoesHospitalarCentral();
            }
        }
        /// <summary>
        /// The column list must keep the same order and conditions as GetValores, because the two
        /// lists are paired by position. Integer settings are included when zero or more, so a new
        /// object writes 0 for each of them; setting one to a negative value, e.g. Intervalo = -1,
        /// leaves that column out of both lists.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                // The company column is sent only for a positive code; Inserir sets that code from
                // Motor.Empresa beforehand.
                if (Empresa.Codigo > 0)
                {
                    campos.Add(Campos.CodEmpresa);
                }
                if (!string.IsNullOrEmpty(Entrada))
                {
                    campos.Add(Campos.Entrada);
                }
                if (!string.IsNullOrEmpty(Saida))
                {
                    campos.Add(Campos.Saida);
                }
                if (Intervalo >= 0)
                {
                    campos.Add(Campos.Intervalo);
                }
                if (AgendamentoPago >= 0)
                {
                    campos.Add(Campos.AgendamentoPago);
                }
                if (FilaDireta >= 0)
                {
                    campos.Add(Campos.FilaDireta);
                }
                if (LiberarConsulta >= 0)
                {
                    campos.Add(Campos.LiberarConsulta);
                }
                if (Alertar >= 0)
                {
                    campos.Add(Campos.Alertar);
                }
                if (AlterarAgenda >= 0)
                {
                    campos.Add(Campos.AlterarAgenda);
                }
            }
            catch (Exception) { }
            return campos;
        }
        /// <summary>
        /// Mirrors GetCampos check by check; changing one without the other shifts every later
        /// value onto the wrong column.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Empresa.Codigo > 0)
                {
                    valores.Add(Empresa.Codigo);
                }
                if (!string.IsNullOrEmpty(Entrada))
                {
                    valores.Add(Entrada);
                }
                if (!string.IsNullOrEmpty(Saida))
                {
                    valores.Add(Saida);
                }
                if (Intervalo >= 0)
                {
                    valores.Add(Intervalo);
                }
                if (AgendamentoPago >= 0)
                {
                    valores.Add(AgendamentoPago);
                }
                if (FilaDireta >= 0)
                {
                    valores.Add(FilaDireta);
                }
                if (LiberarConsulta >= 0)
                {
                    valores.Add(LiberarConsulta);
                }
                if (Alertar >= 0)
                {
                    valores.Add(Alertar);
                }
                if (AlterarAgenda >= 0)
                {
                    valores.Add(AlterarAgenda);
                }
            }
            catch (Exception) { }
            return valores;
        }
        /// <summary>
        /// A positive Codigo means the row exists, so the call goes to Actualizar and its bool
        /// result is passed through Conversor.GetNumero. Otherwise the row is linked to the current
        /// company and inserted, and Codigo takes the key returned by InsertGetCodigo; 0 is
        /// returned if anything throws.
        /// </summary>
        public Int32 Inserir()
        {
            if (Codigo > 0)
            {
                return Conversor.GetNumero(Actualizar());
            }
            try
            {
                // Set before GetCampos and GetValores run so that the company column is part of
                // the insert.
                Empresa.Codigo = Motor.Empresa.Codigo;
                string Id = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores());
                Codigo = Conversor.GetNumero(Id);
            }
            catch (Exception)
            {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Writes the columns chosen by GetCampos to the row identified by Codigo; returns Update's
        /// result, or false on exception.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
        /// <summary>
        /// Returns the key of the current company's first configuration row, or 0 when it has none
        /// or the query fails, so callers can read 0 as not configured.
        /// </summary>
        public static int GetCodigoConfiguracaoEnpresa()
        {
            try
            {
                DataTable tabela = Motor.BuscarTabela_com_Criterio (Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo.ToString());
                if (tabela.Rows.Count > 0)
                {
                    return Conversor.GetNumero(tabela.Rows[0][Campos.Codigo]);
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
