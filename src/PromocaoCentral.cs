/*
 * Maps a promotion row to an object and back. Get fills the fields from the row with the current
 * Codigo and can load the promotion type. Inserir and Actualizar save through field and value
 * lists that must stay in step. Inserir assigns new promotions to the company held in
 * Motor.Empresa, and both static listing queries are limited to that company. Errors are caught
 * and turned into an empty instance, false or an empty DataTable.
 */
using System;
using System.Collections.Generic;
using NPSolucoes;
using System.Data;

namespace SyneVo
{
    public class PromocaoCentral
    {
        public int Codigo { get; set; } = 0;
        /// <summary>
        /// Null by default, and left out of inserts and updates while it is null or empty.
        /// </summary>
        public string Descricao { get; set; }
        public double Qtdade { get; set; } = 0;
        public double Taxa { set; get; } = 0;
        /// <summary>
        /// new DateTime() equals DateTime.MinValue, which GetCampos treats as not set, so a date
        /// that was never assigned is not written.
        /// </summary>
        public DateTime DataInicio { get; set; } = new DateTime();
        public DateTime DataTermino { get; set; } = new DateTime();
        public int status { get; set; } = 0;




        //TipoPromocao
        public TipoPromocaoCentral Tipo = new TipoPromocaoCentral();

        //Empresa
        public EmpresaCentral Empresa = new EmpresaCentral();



        public static string Tabela = Constante.Tabela.Promocao;
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string CodTipo = Constante.Campo.CodTipoPromocao;
            public static string CodEmpresa = Constante.Campo.CodEmpresa;
            public static string Qtdade = Constante.Campo.Qtdade;
            public static string Taxa = Constante.Campo.Taxa;
            public static string DataInicio = Constante.Campo.DataInicio;
            public static string DataTermino = Constante.Campo.DataTermino;
            public static string status = Constante.Campo.status;


        }

        public PromocaoCentral()
        {
        }
        public PromocaoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this, filled from the row. When Codigo is 0, the row is missing or reading
        /// fails, it returns a new empty instance.
        /// </summary>
        public PromocaoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) return new PromocaoCentral();

                DataTable Tabela = Motor.BuscarTabela_com_Criterio(PromocaoCentral.Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (Tabela.Rows.Count <= 0) return new PromocaoCentral();

                Descricao = Tabela.Rows[0][Campos.Descricao].ToString();
                Tipo.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodTipo]);
                Empresa.Codigo = Conversor.GetNumero(Tabela.Rows[0][Campos.CodEmpresa]);
                Qtdade = Conversor.GetDouble(Tabela.Rows[0][Campos.Qtdade]);
                Taxa = Conversor.GetDouble(Tabela.Rows[0][Campos.Taxa]);
                DataInicio = Conversor.GetDateTime(Tabela.Rows[0][Campos.DataInicio]);
                DataTermino = Conversor.GetDateTime(Tabela.Rows[0][Campos.DataTermino]);
                status = Conversor.GetNumero(Tabela.Rows[0][Campos.status]);


                if (ciclos <= 0) return this;

                // Always true at this point because of the return above. Only the type is loaded,
                // with its parameterless Get; Empresa keeps just its code.
                if (ciclos > 0)
                {
                    ciclos--; Tipo.Get();
                }

                return this;
            }
            catch (Exception) { return new PromocaoCentral(); }
        }

        #region METODOS

        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                // Unlike ProdutoUnidadeCentral, Qtdade and Taxa are written only when above 0, so
                // on update a value of 0 leaves the stored column unchanged. status still uses >=
                // 0.
                if (!string.IsNullOrEmpty(Descricao)) Campos.Add(PromocaoCentral.Campos.Descricao);
                if (Tipo.Codigo > 0) Campos.Add(PromocaoCentral.Campos.CodTipo);
                if (Empresa.Codigo > 0) Campos.Add(PromocaoCentral.Campos.CodEmpresa);
                if (Qtdade > 0) Campos.Add(PromocaoCentral.Campos.Qtdade);
                if (Taxa > 0) Campos.Add(PromocaoCentral.Campos.Taxa);
                if (DataInicio != DateTime.MinValue) Campos.Add(PromocaoCentral.Campos.DataInicio);
                if (DataTermino != DateTime.MinValue) Campos.Add(PromocaoCentral.Campos.DataTermino);
                if (status >= 0) Campos.Add(PromocaoCentral.Campos.status);

            }
            catch (Exception)
            { }
            return Campos;
        }
        List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao)) Valores.Add(Descricao);
                if (Tipo.Codigo > 0) Valores.Add(Tipo.Codigo);
                if (Empresa.Codigo > 0) Valores.Add(Empresa.Codigo);
                if (Qtdade > 0) Valores.Add(Qtdade);
                if (Taxa > 0) Valores.Add(Taxa);
                if (DataInicio != DateTime.MinValue) Valores.Add(DataInicio);
                if (DataTermino != DateTime.MinValue) Valores.Add(DataTermino);
                if (status >= 0) Valores.Add(status);
            }
            catch (Exception)
            { }
            return Valores;
        }


        public bool Inserir()
        {
            bool insert = false;

            if (Codigo > 0) return Actualizar();
            status = 1;
            // Set after the update branch, so only new promotions take the current company, and
            // any Empresa.Codigo the caller set is replaced.
            Empresa.Codigo = Motor.Empresa.Codigo;
            try
            {
                insert = Motor.Conexao.Insert(Tabela: Tabela, Campos: this.GetCampos(), Valores: this.GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return insert;
        }
        public bool Actualizar()
        {

            try
            {
                // Inserir's company assignment does not run on this path, so CodEmpresa is written
                // only if the caller set Empresa.Codigo.
                return Motor.Conexao.Update(Tabela: Tabela, Campos: this.GetCampos(), Valores: this.GetValores(), Codigo: this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }


        }

        #endregion

        //metodo estatico para mostrar as promocoes
        public static DataTable MostarPromocaoes()
        {
            DataTable Tabela = new DataTable();

            try
            {
                // Lists every promotion of the current company, active or not, with the highest
                // code first.
                string Comando = "select codigo, descricao, datainicio, datatermino, status from promocao where codempresa=" + Motor.Empresa.Codigo + " order by codigo desc";
                Tabela = (DataTable)Motor.Conexao.Select(Comando);

            }
            catch (Exception)
            {
            }

            return Tabela;
        }
        public static DataTable MostarPromocaoesProduto(int CodProduto)
        {
            DataTable Tabela = new DataTable();

            try
            {
                // The first column is the promocaoproduto link code, not the promotion code. Only
                // active promotions of the current company that include CodProduto are returned.
                string Comando = "select promocaoproduto.codigo, Promocao.descricao, Promocao.datainicio, Promocao.datatermino, Promocao.status from promocaoproduto";
                Comando = Comando + " join Promocao on Promocao.codigo = promocaoproduto.CodPromocao where promocao.status = 1 and promocao.codempresa =" + Motor.Empresa.Codigo;
                Comando = Comando + " and promocaoproduto.codproduto = " + CodProduto;
                Tabela = (DataTable)Motor.Conexao.Select(Comando);
            }
            catch (Exception)
            {
            }

            return Tabela;
        }




    }


}
