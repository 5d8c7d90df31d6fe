/*
 * Warehouse record stored in the warehouse table, with column names taken from Constante, plus
 * static queries over the current company in Motor.Empresa. Get fills an instance from its Codigo.
 * Inserir and Actualizar save it by passing the aligned lists from GetCampos and GetValores to
 * Motor.Conexao. TornarPadrao and GetArmazemPadrao handle the company's default warehouse. Most
 * methods swallow database errors and return 0, false, an empty table or a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NPSolucoes;


namespace SyneVo
{
    public class ArmazemCentral
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        /// <summary>
        /// Only the Codigo of these nested objects is read or written here.
        /// </summary>
        public EmpresaCentral Empresa = new EmpresaCentral();
        public PontoVendaCentral Ponto = new PontoVendaCentral();

        public string Endereco { get; set; }
       
        public ArmazemCentral() { }
        /// <summary>
        /// Default flag: TornarPadrao sets 1 for a company's first warehouse. GetCampos includes it
        /// whenever it is 0 or more, so a save always writes it.
        /// </summary>
        public int Padrao { get; set; }
        public ArmazemCentral(Object Codigo) { this.Codigo = Conversor.GetNumero(Codigo); }

        public static String Tabela = Constante.Tabela.Armazem;

        /// <summary>
        /// Column names used to build criteria and the insert and update field lists, each taken
        /// from Constante.Campo.
        /// </summary>
        public class Campos
        {
            public static String Codigo= Constante.Campo.Codigo;
            public static String Descricao= Constante.Campo.Descricao;
            public static String CodEmpresa = Constante.Campo.CodEmpresa;
            public static String CodPonto = Constante.Campo.CodPonto;
            public static String Endereco = Constante.Campo.Endereco;
            public static String Padrao = Constante.Campo.Padrao;
      
        }
        /// <summary>
        /// Counts stock exits whose document is closed and whose document type is CREDITO. A code
        /// of 0 or less drops the warehouse filter and counts across all warehouses, and any query
        /// error gives 0.
        /// </summary>
        public static int GetNumeroTotalVenda(int CodArmazem)
        {
            int Total = 0;
            try
            {
                // Goes from exit to entry to stock row to reach codarmazem, and from exit to
                // document and document type for the state and financial filters.
                String Sql = "select count(*) from stocksaida join stockentrada on stockentrada.codigo=stocksaida.codentrada join stock on stock.codigo = stockentrada.codstock";
                Sql += " join documentos on documentos.codigo = stocksaida.coddocumento join tipodocumento on tipodocumento.codigo=documentos.codtipodocumento";
                Sql += " where documentos.estado like 'FECHADO' AND tipodocumento.financeiro like 'CREDITO'";
                if (CodArmazem > 0)
                {
                    Sql += " and stock.codarmazem=" + CodArmazem;
                }
          

                System.Data.DataTable DtTabela = (System.Data.DataTable)Motor.Conexao.Select(Sql);
                if (DtTabela.Rows.Count > 0) { Total = Conversor.GetNumero(DtTabela.Rows[0][0]); }
            }
            catch (Exception)
            {


            }
            return Total;
        }
        /// <summary>
        /// Counts the warehouse's stock rows with status 1, giving 0 when the query fails.
        /// </summary>
        public static int NumeroProdutos(int codArmazem)
        {

            int Total = 0;
            try
            {
                String Sql = "select count(*) as Total from stock where codarmazem=" + codArmazem+" and status=1";

                System.Data.DataTable DtTabela = (System.Data.DataTable)Motor.Conexao.Select(Sql);
                if (DtTabela.Rows.Count > 0) { Total = Conversor.GetNumero(DtTabela.Rows[0][0]); }
            }
            catch (Exception)
            {


            }
            return Total;
        }

        public static int NumeroAcesso(int codArmazem)
        {

            int Total = 0;
            try
            {
                String Sql = "select count(*) from usuarioarmazem where codarmazem=" + codArmazem + " and status=1";

                System.Data.DataTable DtTabela = (System.Data.DataTable)Motor.Conexao.Select(Sql);
                if (DtTabela.Rows.Count > 0) { Total = Conversor.GetNumero(DtTabela.Rows[0][0]); }
            }
            catch (Exception)
            {


            }
            return Total;
        }

        /// <summary>
        /// Loads this instance from the row matching Codigo and returns this. A Codigo of 0, a
        /// missing row or any error returns a new empty instance instead, so callers must use the
        /// return value. Empresa and Ponto receive only their codes.
        /// </summary>
        public ArmazemCentral Get()
        {
            try
            {
                if (Codigo == 0) { return new ArmazemCentral(); }
                System.Data.DataTable Ds = Motor.BuscarTabela_com_Criterio(ArmazemCentral.Tabela, Campos.Codigo+" =" + Codigo);
                if (Ds.Rows.Count <= 0) { return new ArmazemCentral(); }

                Descricao = Ds.Rows[0][Campos.Descricao].ToString();
                this.Empresa.Codigo = Conversor.GetNumero(Ds.Rows[0][Campos.CodEmpresa].ToString());
                this.Endereco = Ds.Rows[0][Campos.Endereco].ToString();
                Padrao = Conversor.GetNumero(Ds.Rows[0][Campos.Padrao]);
                Ponto.Codigo = Conversor.GetNumero(Ds.Rows[0][Campos.CodPonto]);

                return this;
            }
            catch (Exception)
            {

                return new ArmazemCentral();
            }
        }

        /// <summary>
        /// Builds column names in the same order and under the same conditions as GetValores builds
        /// values. Any condition changed in one method must change in the other, or columns and
        /// values will misalign. Empty texts and zero codes are left out of the statement.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { Campos.Add(ArmazemCentral.Campos.Descricao); }
                if (this.Empresa.Codigo > 0) { Campos.Add(ArmazemCentral.Campos.CodEmpresa); }
                if (Ponto.Codigo > 0) { Campos.Add(ArmazemCentral.Campos.CodPonto); }
                
                if (!string.IsNullOrEmpty(Endereco)) { Campos.Add(ArmazemCentral.Campos.Endereco); }
                // For example, an instance with Codigo 5 and only Descricao set to "Loja" updates
                // Descricao and Padrao, and writes Padrao as 0.
                if (Padrao >= 0) { Campos.Add(ArmazemCentral.Campos.Padrao); }
             }
            catch (Exception)
            {


            }
            return Campos;
        }
        private List<object> GetValores()
        { 
            List<object> Valores = new List<Object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) { Valores.Add(Descricao); }
                if (this.Empresa.Codigo > 0) { Valores.Add(this.Empresa.Codigo); }
                if (Ponto.Codigo > 0) { Valores.Add(Ponto.Codigo); }
                if (!string.IsNullOrEmpty(Endereco)) { Valores.Add(Endereco); }
                if (Padrao >= 0) { Valores.Add(Padrao); }
            }
            catch (Exception)
            {


            }
            return Valores;
        }

        /// <summary>
        /// A positive Codigo turns the call into Actualizar. Otherwise Padrao is set before the
        /// lists are built, so a company's first warehouse gets 1 and later ones get 0. Unlike
        /// ArmazemUsuarioCentral.Inserir, this method does not store the new key in Codigo.
        /// </summary>
        public Boolean Inserir()
        {
            Boolean InserirDados = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }

            Padrao = TornarPadrao();

            try
            {
                InserirDados = Motor.Conexao.Insert(ArmazemCentral.Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return InserirDados;
        }
        /// <summary>
        /// Updates the row keyed by Codigo with the fields chosen by GetCampos, and returns false
        /// on any exception.
        /// </summary>
        public Boolean Actualizar()
        {
            Boolean InserirDados = false;
            try
            {
                InserirDados = Motor.Conexao.Update(ArmazemCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return InserirDados;
        }

        /// <summary>
        /// A user with profile code 1 sees every warehouse of the current company, while any other
        /// profile sees only warehouses linked to the current user with link status 1. Errors are
        /// rethrown, unlike in most methods here.
        /// </summary>
        public static System.Data.DataTable MostrarArmazemEmpresa()
        {
            System.Data.DataTable DT = new System.Data.DataTable();
            try
            {
                if (Conversor.GetNumero(Motor.UtizadorCodPerfil) == 1)
                {
                    DT = Motor.BuscarTabela_com_Criterio(ArmazemCentral.Tabela, Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo);
                }
                else
                {
                    // Only codigo and descricao come back on this path, while profile 1 gets every
                    // column of the table.
                    String SqlAux = "select armazem.codigo, armazem.descricao from usuarioarmazem join armazem on armazem.codigo=usuarioarmazem.codarmazem where codusuario=" + Motor.UtilizadorCodigo + " and usuarioarmazem.status=1 and " + Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo;

                    DT =(System.Data.DataTable) Motor.Conexao.Select(SqlAux);
                }
            }
            catch (Exception)
            {
                throw;

            }
            return DT;


        }

        /// <summary>
        /// Same split as MostrarArmazemEmpresa, but users without profile 1 are also limited to the
        /// sales point read from a local machine configuration file. Errors give an empty table.
        /// </summary>
        public static System.Data.DataTable MostrarArmazemEmpresaVendas()
        {
            System.Data.DataTable DT = new System.Data.DataTable();
            try
            {
                if (Conversor.GetNumero(Motor.UtizadorCodPerfil) == 1)
                {
                    DT = Motor.BuscarTabela_com_Criterio(ArmazemCentral.Tabela, Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo);
                }
                else
                {
                    int PontoActual = Conversor.GetNumero(Directorio.txt_LerArquivo(Motor.ConfiguracaoMaquinaLocal.Armazem));
                    // A zero reading falls back to point 1, so the filter never asks for point 0.
                    if (PontoActual == 0) { PontoActual = 1; }
                    String SqlAux = "select armazem.codigo, armazem.descricao from usuarioarmazem join armazem on armazem.codigo=usuarioarmazem.codarmazem where codusuario=" + Motor.UtilizadorCodigo + " and usuarioarmazem.status=1 and CodPonto=" + PontoActual + " and " + Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo;

                    Object Dr = Motor.Conexao.Select(SqlAux);
                    Directorio.txt_AdicionaTexto("ttt.txt",SqlAux);
                    DT = (System.Data.DataTable)Dr;
                }
            }
            catch (Exception)
            {
       
            }
            return DT;


        }

        /// <summary>
        /// Lists the company's warehouses except the default one. With no default, GetArmazemPadrao
        /// gives 0 and the filter Codigo&lt;&gt;0 keeps every row. Errors are rethrown.
        /// </summary>
        public static System.Data.DataTable MostrarArmazemEmpresaExcetoPrincipal()
        {
            System.Data.DataTable DT = new System.Data.DataTable();
            try
            {
              

                DT = Motor.BuscarTabela_com_Criterio(ArmazemCentral.Tabela, Campos.CodEmpresa + "=" + Motor.Empresa.Codigo + " and "+Campos.Codigo+"<>"+GetArmazemPadrao());


                }
            catch (Exception)
            {
                throw;

            }
            return DT;


        }
        /// <summary>
        /// Returns 1 only when the current company has no warehouse yet, and 0 otherwise or on a
        /// query error. For example, a company's first Inserir stores Padrao 1 and its second
        /// stores 0.
        /// </summary>
        public static int TornarPadrao()
        {
            int Padrao = 0;
            try
            {
                System.Data.DataTable DT = Motor.BuscarTabela_com_Criterio(ArmazemCentral.Tabela, Constante.Campo.CodEmpresa + "=" + Motor.Empresa.Codigo);
                if (DT.Rows.Count == 0)
                {
                    Padrao = 1;
                }
                else
                {

                    return 0;
                }


            }
            catch (Exception)
            {
             }
            return Padrao;


        }

        /// <summary>
        /// Returns the first column of the first row with Padrao 1 for the current company, or 0
        /// when there is none. If several rows are flagged, the first one returned is used.
        /// </summary>
        public static int GetArmazemPadrao()
        {
            int Codigo = 0;
            try
            {
                string Criterio = Campos.CodEmpresa + "=" + Motor.Empresa.Codigo + " and " + Campos.Padrao + " = 1";
                System.Data.DataTable DT = Motor.BuscarTabela_com_Criterio(ArmazemCentral.Tabela, Criterio);
                if (DT.Rows.Count > 0)
                {
                    Codigo = Conversor.GetNumero(DT.Rows[0][0]);
                }
            }
            catch (Exception)
            {

            }
            return Codigo;
        }
    }

}
