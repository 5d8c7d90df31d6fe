/*
 * Maps rows of the companies table on the remote connection to and from an object, and runs
 * read-only queries there for company lookups, phone lists and listings. Get fills an instance by
 * its Codigo. Inserir and Actualizar write back only the fields that hold a value, sending the
 * column list from GetCampos and the value list from GetValores, which are paired by position. The
 * static queries are scoped by Motor.Empresa, so that shared object must be loaded before they are
 * called. Every method catches exceptions and returns a blank object, 0 or an empty table instead
 * of throwing.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class EmpresaRemotoCentral
    {
        /// <summary>
        /// Column names used both to read DataTable rows and to build the insert and update column
        /// lists.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Nif = NPSolucoes.Constante.Campo.Nif;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Endereco = NPSolucoes.Constante.Campo.Endereco;
            public static string Telefone = NPSolucoes.Constante.Campo.Telefone;
            public static string CodProvincia = NPSolucoes.Constante.Campo.CodProvincia;
            public static string CodEntidade = NPSolucoes.Constante.Campo.CodEntidade;
        }

        public static string Tabela = NPSolucoes.Constante.Tabela.Empresas;

        public int Codigo { get; set; }
        public string Nif { get; set; }
        public string Telefone { get; set; }
        public string Endereco { get; set; }
        public string Descricao { get; set; }
        public int CodProvincia { get; set; } 
        public int CodEntidade { get; set; }
        public EmpresaRemotoCentral()
        {

        }
        /// <summary>
        /// Sets only the key; call Get afterwards to load the other fields.
        /// </summary>
        public EmpresaRemotoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this instance filled from the remote row. It returns a fresh blank instance
        /// instead when Codigo is not positive, when no row matches or when the query throws, so
        /// callers should use the returned object rather than assume the current one was loaded.
        /// </summary>
        public EmpresaRemotoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new EmpresaRemotoCentral();

                DataTable dt = Motor.BuscarTabela_com_CriterioRemoto(NPSolucoes.Constante.Tabela.Empresas, NPSolucoes.Constante.Campo.Codigo + " = " + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                    return new EmpresaRemotoCentral();

                // Only CodEntidade, Nif, Telefone and Descricao are read from the row; Endereco
                // and CodProvincia keep whatever the instance already held.
                CodEntidade = Conversor.GetNumero(dt.Rows[0][EmpresaRemotoCentral.Campos.CodEntidade]);

                Nif = dt.Rows[0][Campos.Nif].ToString();

                Telefone = dt.Rows[0][Campos.Telefone].ToString();

                Descricao = dt.Rows[0][Campos.Descricao].ToString();
                
                return this;
            }
            catch (Exception)
            {
                 return new EmpresaRemotoCentral();
            }
        }

        /// <summary>
        /// Finds the remote company whose Nif matches the local Motor.Empresa. Single quotes are
        /// doubled to keep the value inside the literal. LIKE without wildcards acts as an equality
        /// test, but a % or _ inside the Nif still acts as a wildcard. Returns the first match's
        /// Codigo, or 0 when there is no match or the query fails.
        /// </summary>
        public static int BuscarCodEmpresaRemota()
        {
            int codEmpresaRemota = 0;
            try
            {
                var sqlC = "SELECT * FROM Empresas WHERE Nif LIKE '" + (Motor.Empresa.Nif ?? string.Empty).Replace("'", "''") + "'";
                DataTable query = (DataTable)Motor.conexaoRemota.Select(sqlC);

                if (query.Rows.Count > 0)
                    codEmpresaRemota = Conversor.GetNumero(query.Rows[0]["Codigo"]);
            }
            catch (Exception)
            {
            }

            return codEmpresaRemota;
        }
        
        /// <summary>
        /// Builds the column list for insert and update, skipping empty strings and non-positive
        /// codes so those columns are left untouched. It must test the same conditions in the same
        /// order as GetValores, because the two lists are paired by position. For example, Nif
        /// "123", an empty Descricao and CodEntidade 5 give [Nif, CodEntidade] with ["123", 5].
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            { 
                if (!string.IsNullOrEmpty(Nif))
                    Campos.Add(EmpresaRemotoCentral.Campos.Nif);

                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(EmpresaRemotoCentral.Campos.Descricao);

                if (CodEntidade > 0)
                    Campos.Add(EmpresaRemotoCentral.Campos.CodEntidade);

                if (CodProvincia > 0)
                    Campos.Add(EmpresaRemotoCentral.Campos.CodProvincia);

                if (!string.IsNullOrEmpty(Endereco))
                    Campos.Add(EmpresaRemotoCentral.Campos.Endereco);

                if (!string.IsNullOrEmpty(Telefone))
                    Campos.Add(EmpresaRemotoCentral.Campos.Telefone);
                
            }
            catch (Exception)
            {
            }
            return Campos;
        }
        /// <summary>
        /// Value list that matches GetCampos entry for entry; any change here must be made there
        /// too.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Nif))
                    Valores.Add(Nif);

                if (!string.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);

                if (CodEntidade > 0)
                    Valores.Add(CodEntidade);

                if (CodProvincia > 0)
                    Valores.Add(CodProvincia);

                if (!string.IsNullOrEmpty(Endereco))
                    Valores.Add(Endereco);

                if (!string.IsNullOrEmpty(Telefone))
                    Valores.Add(Telefone);

            }
            catch (Exception)
            {
            }
            return Valores;
        }

        /// <summary>
        /// Acts as save: an instance that already has a positive Codigo is updated instead of
        /// inserted. On insert the new key is stored in Codigo, so a later call updates that row.
        /// Returns 0 when the insert throws.
        /// </summary>
        public int Inserir()
        {
            int CodInserido = 0;

            
            if (Codigo > 0)
                return Actualizar();

            try
            {
                CodInserido = Conversor.GetNumero(Motor.conexaoRemota.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                Codigo = CodInserido; 
            }
            catch (Exception)
            {
                return 0;
            }

            return CodInserido;
        }
        /// <summary>
        /// Writes the non-empty fields to the row identified by Codigo. A positive result from
        /// Update is replaced by Codigo, so success returns the key. A non-positive result is
        /// passed through unchanged, and an exception gives 0.
        /// </summary>
        public int Actualizar()
        {
            int CodActual = 0;
            try
            {
                CodActual = Conversor.GetNumero(Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo));
                if (CodActual > 0)
                    CodActual = Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return CodActual;

        }

        /// <summary>
        /// Lists names and phones of entities belonging to the current Motor.Empresa, skipping rows
        /// whose phone is null. Returns an empty table on failure.
        /// </summary>
        public static DataTable GetListaTelefonica()
        {
            DataTable Dados = new DataTable();
            try
            {
                string sqlC = "SELECT Nome, Telefone from entidades where telefone is not null and codempresa=" + Motor.Empresa.Codigo.ToString();
                Dados = (DataTable)Motor.conexaoRemota.Select(sqlC);
            }
            catch (Exception)
            {
              
            }
            return Dados;
        }
        /// <summary>
        /// Same list filtered by a substring of Nome. Null text becomes empty, which matches every
        /// name, and single quotes are doubled.
        /// </summary>
        public static DataTable GetListaTelefonica(string text)
        {
            DataTable Dados = new DataTable();
            try
            {
                string sqlC = string.Format("SELECT Nome,Telefone from entidades where telefone is not null and Nome like '%{0}%' and codempresa={1}", (text ?? string.Empty).Replace("'", "''"), Motor.Empresa.Codigo);
                Dados = (DataTable)Motor.conexaoRemota.Select(sqlC);
            }
            catch (Exception)
            {
                
            }
            return Dados;
        }

        /// <summary>
        /// Criterio is appended right after the last join, so it must be empty or start with a
        /// space and carry its own WHERE. The inner joins drop companies that have no matching
        /// entity or province. Results are sorted by company description, and an empty table is
        /// returned on failure.
        /// </summary>
        public static DataTable ListarEmpresas(string Criterio)
        {
            DataTable Dados = new DataTable();
            try
            {
                string sqlC = "SELECT Empresas.Codigo, Empresas.Descricao, Nif, Provincia.Descricao as Provincia, Endereco, Telefone," +
                        " Entidades.Nome FROM Empresas join Entidades on Entidades.Codigo=Empresas.CodEntidade" +
                        " join Provincia on Provincia.Codigo = Empresas.CodProvincia" + Criterio;

                sqlC += " order by Empresas.Descricao";
                Dados = (DataTable)Motor.conexaoRemota.Select(sqlC);
            }
            catch (Exception)
            {
            }
            return Dados;
        }
    }
}
