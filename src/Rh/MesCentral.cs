/*
 * Reads and writes one month row: its description, second name and limit. Get fills the fields
 * from the row for Codigo. GetCampos and GetValores pair the set fields with their columns, and
 * Inserir either updates an existing row or inserts one and keeps the new code. Both names are
 * written in upper case.
 */
using NPSolucoes.Constante; using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace SyneVo.Rh
{
    public class MesCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string NameOfMonth { get; set; }
        public int Limite { get; set; }
        public static string Tabela = Constante.Tabela.Mes;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string NameOfMonth = Constante.Campo.NameOfMonth;
            public static string Limite = Constante.Campo.Limite;
        }

        public MesCentral() { }
        public MesCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this object filled from the row for Codigo. It returns a new empty instance when
        /// Codigo is 0, no row matches or an exception occurs. Codigo is kept as given.
        /// </summary>
        public MesCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new MesCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new MesCentral();
                }
                this.Descricao = NPSolucoes.Conversor.GetString(dt.Rows[0][MesCentral.Campos.Descricao]);
                this.NameOfMonth = NPSolucoes.Conversor.GetString(dt.Rows[0][MesCentral.Campos.NameOfMonth]);
                this.Limite = NPSolucoes.Conversor.GetNumero(dt.Rows[0][MesCentral.Campos.Limite]);
                return this;
            }
            catch (Exception) { return new MesCentral(); }
        }
        /// <summary>
        /// A name left blank or a Limite of 0 or less is not listed. GetValores must test the same
        /// conditions in the same order so that names and values line up by position.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrWhiteSpace(this.Descricao))
                    campos.Add(MesCentral.Campos.Descricao);
                if (!string.IsNullOrWhiteSpace(this.NameOfMonth))
                    campos.Add(MesCentral.Campos.NameOfMonth);
                if (Limite > 0)
                    campos.Add(MesCentral.Campos.Limite);

            }
            catch (Exception) { }
            return campos;
        }
        /// <summary>
        /// Names are upper-cased on write, so "abril" is stored as "ABRIL"; Limite is written
        /// unchanged.
        /// </summary>
        List<object> GetValores()
        {
            List<object> valors = new List<object>();
            try
            {
                if (!string.IsNullOrWhiteSpace(this.Descricao))
                    valors.Add(this.Descricao.ToUpper());
                if (!string.IsNullOrWhiteSpace(this.NameOfMonth))
                    valors.Add(this.NameOfMonth.ToUpper());
                if (this.Limite > 0)
                    valors.Add(this.Limite);
            }
            catch (Exception) { }

            return valors;
        }
        /// <summary>
        /// Returns Codigo when the converted Update result is positive; otherwise, or on an
        /// exception, it returns 0.
        /// </summary>
        public int Actualizar()
        {
            int actualizar = 0;
            try
            {
                actualizar = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (actualizar > 0)
                    actualizar = this.Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return actualizar;
        }
        /// <summary>
        /// A Codigo above 0 means update. Otherwise it inserts, stores the code from
        /// InsertGetCodigo in Codigo and returns it, or returns 0 if the insert throws.
        /// </summary>
        public int Inserir()
        {
            int inserir = 0;
            if (this.Codigo > 0)
                return Actualizar();
            try
            {
                inserir = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = inserir;
            }
            catch (Exception ex) { return 0; }
            return inserir;
        }
    }
}
