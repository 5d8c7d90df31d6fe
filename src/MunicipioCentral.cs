/*
 * Reads and writes one row holding a description and a province code, keyed by Codigo, through the
 * Motor query and connection helpers. Get loads the row into the current instance and can go on to
 * load the province. Inserir and Actualizar send only the fields that are set, as parallel column
 * and value lists. Each method that reaches the database catches exceptions and returns an empty
 * instance or false instead.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class MunicipioCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Municipio;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public ProvinciaCentral Provincia = new ProvinciaCentral();
        public MunicipioCentral()
        {
            
        }
        public MunicipioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills this instance from the matching row and returns it. A Codigo of 0, no matching row
        /// or any exception gives a fresh empty instance instead, so callers should use the return
        /// value. Ciclo 0 stops after reading the province code, and any other value is passed on
        /// to the province's Get.
        /// </summary>
        public MunicipioCentral Get(int Ciclo)
        {
            try
            {
                if (Codigo == 0)
                    return new MunicipioCentral();

                DataTable Dados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (Dados.Rows.Count > 0)
                {
                    Descricao = Dados.Rows[0][MunicipioCentral.Campos.Descricao].ToString();
                    Provincia.Codigo = NPSolucoes.Conversor.GetNumero(Dados.Rows[0][Campos.CodProvincia].ToString());

                    if (Ciclo == 0)
                        return this;
                    else
                        Provincia.Get(Ciclo);

                    return this;
                }
                else
                    return new MunicipioCentral(); ;
            }
            catch (Exception)
            {
                return new MunicipioCentral(); ;
            }
        }

        /// <summary>
        /// Builds column names in the same order and under the same conditions as GetValores, so
        /// the two lists line up by position. An empty Descricao or a province code of 0 leaves
        /// that column out, so an update does not touch it.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(MunicipioCentral.Campos.Descricao);
                if(Provincia.Codigo>0)
                    Campos.Add(MunicipioCentral.Campos.CodProvincia);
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
                if (!string.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao.ToUpper());
                if (Provincia.Codigo > 0)
                    Valores.Add(Provincia.Codigo);
            }
            catch (Exception)
            {
            }
            return Valores;
        }
        public bool Inserir()
        {
            bool resultado = false;
            // Any positive Codigo means the row already exists, so the call becomes an update of
            // that row, and only a Codigo of 0 or below inserts.
            if (Codigo > 0)
                return Actualizar();
            try
            {
                resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }
        public bool Actualizar()
        {
            bool resultado = false;
            try
            {
                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string CodProvincia = NPSolucoes.Constante.Campo.CodProvincia;
        }   

    }
}
