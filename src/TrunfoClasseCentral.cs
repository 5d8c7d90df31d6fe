/*
 * Stores and evaluates licence rows in the TrunfoClasse table, where several columns hold text
 * produced by the Encriptar extension. MostrarDias and TotalDiaLicenca query rows for a module and
 * the company's encrypted Nif, decrypt date or number columns, and sum days. Filter values are
 * encrypted the same way before matching, since the stored text is compared in that form. Get,
 * GetCampos, GetValores and Inserir load and add single rows through Motor.Conexao.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPSolucoes;
using NPSolucoes.Constante;
using NPSolucoes.Sistema;

namespace SyneVo
{
    public class TrunfoClasseCentral
{
      public static string Tabela = Constante.Tabela.TrunfoClasse;
    public class Campos
    {
        public static string Codigo = Constante.Campo.Codigo;
        public static string TrunfoA = Constante.Campo.TrunfoA;
        public static string TrunfoB = Constante.Campo.TrunfoB;
        public static string TrunfoC = Constante.Campo.TrunfoC;
        public static string TrunfoD = Constante.Campo.TrunfoD;
        public static string TrunfoE = Constante.Campo.TrunfoE;
        public static string TrunfoF = Constante.Campo.TrunfoF;
        public static string TrunfoG = Constante.Campo.TrunfoG;
        public static string TrunfoH = Constante.Campo.TrunfoH;
        public static string TrunfoI = Constante.Campo.TrunfoI;
        public Campos() { }
    }
    public int Codigo { get; set; }
    public int TrunfoA { get; set; }
    public string TrunfoB { get; set; }
    public string TrunfoC { get; set; }
    public string TrunfoD { get; set; }
    public string TrunfoE { get; set; }
    public string TrunfoF { get; set; }
    public string TrunfoG { get; set; }
    public string TrunfoH { get; set; }
    public string TrunfoI { get; set; }
    public TrunfoClasseCentral() { }
    public TrunfoClasseCentral(object Codigo)
    {
        this.Codigo = Codigo.GetNumero();
    }
    /// <summary>
    /// Returns remaining days summed over matching rows: for each row, the days from
    /// Motor.getDataActual to the decrypted trunfog date. A row counts only when that difference is
    /// positive and the module number read from trunfoh equals codModulo. For example, two matching
    /// rows ending 10 and 5 days ahead give 15, and a past date adds nothing. Any exception returns
    /// the total reached so far.
    /// </summary>
    public static int MostrarDias(int codModulo)
    {
        int data1 = 0;
        try
        {
            string select = "";

            // When no row for this module and Nif has trunfoI equal to the encrypted "1", the
            // search is narrowed to rows whose trunfoc and trunfod match this machine's encrypted
            // CPU and motherboard ids. Otherwise, every row for the module and Nif is read.
            if (Motor.BuscarTabela_com_Criterio(Tabela, "trunfoa=" + codModulo + " and trunfob like '" + Motor.Empresa.Nif.Encriptar(false) + "' and trunfoI like '" + ("1").Encriptar(false) + "'").Rows.Count == 0)
            {
                select = "SELECT*FROM TrunfoClasse where trunfoa=" + codModulo + " and trunfob like '" + Motor.Empresa.Nif.Encriptar(false) + "' and trunfoc like '" + PC.GetCPUId().Encriptar(false) + "' and trunfod like '" + PC.GetMotherBoardId().Encriptar(false) + "'";
            }
            else
            {

                select = "SELECT*FROM TrunfoClasse where trunfoa=" + codModulo + " and trunfob like '" + Motor.Empresa.Nif.Encriptar(false) + "'";
            }

            DataTable Tab = (DataTable)Motor.Conexao.Select(select);
            for (int i = 0; i < Tab.Rows.Count; i++)
            {
                // Parses two characters from position 20 of the decrypted trunfoh, or one when
                // Motor.Modulo is below 10. If the decrypted text is too short, Substring throws,
                // and the catch ends the loop with the sum so far.
                int Modulos = Tab.Rows[i]["trunfoh"].ToString().DesEncriptar(false).Substring(20, 2).GetNumero(); ;
                if (Motor.Modulo < 10)
                {
                    Modulos = Tab.Rows[i]["trunfoh"].ToString().DesEncriptar(false).Substring(20, 1).GetNumero(); ;
                }
                DateTime Data = Tab.Rows[i]["trunfog"].ToString().DesEncriptar(false).GetDateTime();
                if (Data.Subtract(Motor.getDataActual()).TotalDays.GetNumero() > 0 && Modulos == codModulo)
                {
                    data1 = data1 + Data.Subtract(Motor.getDataActual()).TotalDays.GetNumero();
                }
            }
        }
        catch (Exception)
        {
        }
        return data1;
    }
    /// <summary>
    /// Sums the decrypted trunfoe number of every row matching the module, the company Nif and this
    /// machine's CPU and motherboard ids. Unlike MostrarDias, it always applies the machine filter
    /// and ignores dates.
    /// </summary>
    public static int TotalDiaLicenca(int codModulo)
    {
        int data1 = 0;
        try
        {
            string select = "SELECT*FROM TRUNFOCLASSE where trunfoa=" + codModulo + " and trunfob like '" + Motor.Empresa.Nif.Encriptar(false) + "' and trunfoc like '" + PC.GetCPUId().Encriptar(false) + "' and trunfod like '" + PC.GetMotherBoardId().Encriptar(false) + "'";
            DataTable Tab = (DataTable)Motor.Conexao.Select(select);
            for (int i = 0; i < Tab.Rows.Count; i++)
            {
                data1 = data1 + Tab.Rows[i]["trunfoe"].ToString().DesEncriptar(false).GetNumero();
            }
        }
        catch (Exception)
        {
        }
        return data1;
    }
    /// <summary>
    /// Loads each column's stored text as is, without decrypting it. Codigo 0, no row or an error
    /// returns a new empty instance.
    /// </summary>
    public TrunfoClasseCentral Get()
    {
        try
        {
            if (Codigo == 0)
                return new TrunfoClasseCentral();
            DataTable Des = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
            if (Des.Rows.Count <= 0)
                return new TrunfoClasseCentral();
            TrunfoA = Des.Rows[0][Campos.TrunfoA].GetNumero();
            TrunfoB = Des.Rows[0][Campos.TrunfoB].ToString();
            TrunfoC = Des.Rows[0][Campos.TrunfoC].ToString();
            TrunfoD = Des.Rows[0][Campos.TrunfoD].ToString();
            TrunfoE = Des.Rows[0][Campos.TrunfoE].ToString();
            TrunfoF = Des.Rows[0][Campos.TrunfoF].ToString();
            TrunfoG = Des.Rows[0][Campos.TrunfoG].ToString();
            TrunfoH = Des.Rows[0][Campos.TrunfoH].ToString();
            TrunfoI = Des.Rows[0][Campos.TrunfoI].ToString();
            return this;
        }
        catch (Exception)
        {
            return new TrunfoClasseCentral();
        }
    }
    private List<string> GetCampos()
    {
        List<string> Campo = new List<string>();
        try
        {
            if (TrunfoA > 0)
                Campo.Add(Campos.TrunfoA);
            if (!string.IsNullOrEmpty(TrunfoB))
                Campo.Add(Campos.TrunfoB);
            if (!string.IsNullOrEmpty(TrunfoC))
                Campo.Add(Campos.TrunfoC);
            if (!string.IsNullOrEmpty(TrunfoD))
                Campo.Add(Campos.TrunfoD);
            if (!string.IsNullOrEmpty(TrunfoE))
                Campo.Add(Campos.TrunfoE);
            if (!string.IsNullOrEmpty(TrunfoF))
                Campo.Add(Campos.TrunfoF);
            if (!string.IsNullOrEmpty(TrunfoG))
                Campo.Add(Campos.TrunfoG);
            if (!string.IsNullOrEmpty(TrunfoH))
                Campo.Add(Campos.TrunfoH);
            if (!string.IsNullOrEmpty(TrunfoI))
                Campo.Add(Campos.TrunfoI);
        }
        catch (Exception)
        {
        }
        return Campo;
    }
    private List<object> GetValores()
    {
        List<object> Campo = new List<object>();
        try
        {
            if (TrunfoA > 0)
                Campo.Add(TrunfoA);
            if (!string.IsNullOrEmpty(TrunfoB))
                Campo.Add(TrunfoB);
            if (!string.IsNullOrEmpty(TrunfoC))
                Campo.Add(TrunfoC);
            if (!string.IsNullOrEmpty(TrunfoD))
                Campo.Add(TrunfoD);
            if (!string.IsNullOrEmpty(TrunfoE))
                Campo.Add(TrunfoE);
            if (!string.IsNullOrEmpty(TrunfoF))
                Campo.Add(TrunfoF);
            if (!string.IsNullOrEmpty(TrunfoG))
                Campo.Add(TrunfoG);
            if (!string.IsNullOrEmpty(TrunfoH))
                Campo.Add(TrunfoH);
            if (!string.IsNullOrEmpty(TrunfoI))
                Campo.Add(TrunfoI);
        }
        catch (Exception)
        {
        }
        return Campo;
    }
    private void VerificarUso(string Licenca)
    {
    }
    /// <summary>
    /// Always inserts a new row and leaves Codigo unchanged. A TrunfoA of 0 and empty text fields
    /// are left out of the insert.
    /// </summary>
    public bool Inserir()
    {
        bool Existe = false;
        try
        {
            Existe = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
        }
        catch (Exception)
        {
            return false;
        }
        return Existe;
    }
}
}
