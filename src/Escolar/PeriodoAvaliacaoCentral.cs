using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NPSolucoes;
using NPSolucoesSGBD;


namespace SyneVo.Escolar
{
    /// <summary>
    /// An evaluation period, with a description and a quantity.
    /// </summary>
    public class PeriodoAvaliacaoCentral
    {
        public int Codigo { get; set; }

        public String Descricao { get; set; }
        public int Qtdade { get; set; }
     

        #region Construtores
        public PeriodoAvaliacaoCentral()
        {
         
        }

        /// <summary>
        /// Accepts any object and converts it through Conversor.GetNumero, so the caller can pass a
        /// raw cell value straight from a data row.
        /// </summary>
        public PeriodoAvaliacaoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        #endregion

        #region Métodos
        public static String Tabela = Constante.Tabela.PeriodoAvaliacao;
        public class Campos
        {
            public static String Codigo = Constante.Campo.Codigo;
            public static String Descricao = Constante.Campo.Descricao;
            public static String Qtdade = Constante.Campo.Qtdade;
        }

        //Método get. Busca um período de avaliação específico no banco de dados baseado na propriedade Codigo
        public PeriodoAvaliacaoCentral Get()
        {
            try
            {

                if (this.Codigo==0) return new PeriodoAvaliacaoCentral(); //Se o código da instância for 0 ele não faz a busca e retorna uma instância vazia

                DataTable dados = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                
                //Se a quantidade de linhas na tabela retornada for menor ou igual a 0 ele retornará uma instância vazia de PeriodoAvaliacaoCentral
                if (dados.Rows.Count <= 0) return new PeriodoAvaliacaoCentral();
                

                Descricao = Conversor.GetString(dados.Rows[0][Campos.Descricao].ToString());
                Qtdade = Conversor.GetNumero(dados.Rows[0][Campos.Qtdade].ToString());

                return this;
            }
            catch (Exception)
            {

                return new PeriodoAvaliacaoCentral(); 
            }

        }
        


        //Que retornará uma lista com campos .
        private List<String> GetCampos()
        {

            List<String> campos = new List<String>();
            try
            {
                if (!String.IsNullOrWhiteSpace(this.Descricao)) campos.Add(Campos.Descricao);
                // Qtdade is always written, even when it is 0. Only Descricao is skipped when it
                // is blank.
                campos.Add(Campos.Qtdade);
            }
            catch (Exception)
            {
               
                
            }

            return campos;
        }
        //Que retornará uma lista com valores.
        private List<Object> GetValores()
        {

            List<Object> valores = new List<Object>();

            try
            {
                
                // This must stay in step with GetCampos. The Descricao value is added only when
                // its column was added.
                if (!String.IsNullOrWhiteSpace(this.Descricao)) valores.Add(Descricao);
                    valores.Add(Qtdade);
            }
            catch (Exception)
            {

                
            }


            return valores;
        }

        //Insere na tabela a instância atual e retorna o código da insercao
        //Caso aconteça algum erro na tentativa de inserção, ele retornará 0.
        public int Inserir()
        {
            //Variável que receberá o código de inserção e que será retornada.
            int resultado = 0;

            //Se a instância atual já existe ao invés de inserir, ele atualiza
            if (this.Codigo > 0)
            {
                return Actualizar();
            }


            try
            {

                resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }

            return resultado;

        }

        //Atualiza os dados da instância atual na tabela e retorna o código da instância
        //Caso aconteça algum erro na tentativa de atualização, ele retornará 0.
        public int Actualizar()
        {
            //Variável que receberá o código de inserção e que será retornada.
            int resultado = 0;


            try
            {

                resultado = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
                // Replaces the update's result with this Codigo, so the caller gets the record's
                // code on success and 0 on failure, the same as Inserir.
                if (resultado > 0) resultado = this.Codigo;
            }
            catch (Exception)
            {
                return 0;
            }

            return resultado;
        }
        #endregion
    }
}
