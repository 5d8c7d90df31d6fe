/*
 * Maps one row of the province table to an object. Get loads the description, country code and
 * abbreviation by Codigo. Inserir and Actualizar write the filled fields back through
 * Motor.Conexao. GetCampos and GetValores build parallel lists of column names and values, so only
 * non-empty fields are written and the two lists stay aligned by index. Inserir switches to
 * Actualizar when Codigo is already positive; otherwise it stores the new key returned by the
 * insert.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using NPSolucoes.Sistema;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class ProvinciaCentral
{
      public static string Tabela = Constante.Tabela.Provincia;
    public class Campos
    {
        public static string Codigo = Constante.Campo.Codigo;
        public static string Descricao = Constante.Campo.Descricao;
        public static string CodPais = Constante.Campo.CodPais;
        public static string Abreviatura = Constante.Campo.Abreviatura;
        public Campos() { }
    }
    public int Codigo { get; set; }
    public string Descricao { get; set; }
    /// <summary>
    /// Created up front so Get can set Pais.Codigo without a null check. Only its Codigo is filled
    /// unless Get is called with a non-zero cycle.
    /// </summary>
    public PaisesCentral Pais = new PaisesCentral();
    public string Abreviatura { get; set; }
    public ProvinciaCentral() { }
    public ProvinciaCentral(object Codigo)
    {
        this.Codigo = Codigo.GetNumero();
    }
    /// <summary>
    /// Ciclo 0 loads only this row, and any other value also calls Pais.Get to load the country. On
    /// Codigo 0, no matching row or any exception, a new empty instance is returned instead of
    /// this, so callers should use the return value.
    /// </summary>
    public ProvinciaCentral Get(int Ciclo)
    {
        try
        {
            if (Codigo == 0)
                return new ProvinciaCentral();
            DataTable Des = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
            if (Des.Rows.Count <= 0)
                return new ProvinciaCentral();
            Descricao = Des.Rows[0][Campos.Descricao].ToString();
            Pais.Codigo = Des.Rows[0][Campos.CodPais].ToString().GetNumero();
            Abreviatura = Des.Rows[0][Campos.Abreviatura].ToString();
            if (Ciclo == 0)
                return this;
            Pais.Get();
            return this;

        }
        catch (Exception)
        {

            return new ProvinciaCentral();
        }
    }
    /// <summary>
    /// Must keep the same conditions, in the same order, as GetValores, because the insert and
    /// update calls pair names and values by position. For example, a blank Descricao with country
    /// 3 gives [CodPais] and [3].
    /// </summary>
    private List<string> GetCampos()
    {
        List<string> Campo = new List<string>();
        try
        {
            if (!string.IsNullOrEmpty(Descricao))
                Campo.Add(Campos.Descricao);
            if (Pais.Codigo > 0)
                Campo.Add(Campos.CodPais);
            if (!string.IsNullOrEmpty(Abreviatura))
                Campo.Add(Campos.Abreviatura);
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
            if (!string.IsNullOrEmpty(Descricao))
                Campo.Add(Descricao);
            if (Pais.Codigo > 0)
                Campo.Add(Pais.Codigo);
            if (!string.IsNullOrEmpty(Abreviatura))
                Campo.Add(Abreviatura);
        }
        catch (Exception)
        {
        }
        return Campo;
    }
    public bool Inserir()
    {
        bool Existe = false;
        if (Codigo > 0)
            return Actualizar();
        try
        {
            // GetNumero turns the returned key into an int. A result of 0 leaves Existe false, so
            // the insert is reported as failed.
            Codigo = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()).GetNumero();
            if (Codigo > 0)
                Existe = true;
        }
        catch (Exception)
        {
            return false;
        }
        return Existe;
    }
    public bool Actualizar()
    {
        bool Existe = false;
        try
        {
            Existe = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
        }
        catch (Exception)
        {
            return false;
        }
        return Existe;
    }
}
}
