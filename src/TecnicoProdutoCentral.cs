/*
 * Stores a link between a technician and a product as a row holding both codes, through
 * Motor.Conexao. Get(ciclos) reads the two codes and, while ciclos is positive, asks
 * TecnicoCentral and ProdutoCentral to load themselves one level shallower. Inserir updates when
 * Codigo is positive and otherwise inserts and keeps the new code. Both paths return the record
 * code on success and 0 when an exception is caught. GetCampos and GetValores give parallel lists
 * holding only the codes greater than zero.
 */
using SyneVo.Funcionarios;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SyneVo
{
    public class TecnicoProdutoCentral
    {
        #region Propriedades
        public int Codigo { get; set; }

        public TecnicoCentral Tecnico = new TecnicoCentral();

        public ProdutoCentral Produto = new ProdutoCentral();

        public static string Tabela = Constante.Tabela.TecnicoProduto;

        #endregion

        #region Construtor
        public TecnicoProdutoCentral()
        {

        }

        public TecnicoProdutoCentral(Object Codigo)
        {
            this.Codigo = Codigo.GetNumero();
        }
        #endregion

        #region Metodos Privados
        /// <summary>
        /// Passes ciclos - 1 to both nested Get calls, so ciclos 2 loads this row and then the
        /// technician and product with 1 cycle each; 0 or less stops after reading the codes. The
        /// nested return values are not kept.
        /// </summary>
        public TecnicoProdutoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                    return new TecnicoProdutoCentral();

                DataTable Resultado = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (Resultado.Rows.Count <= 0)
                    return new TecnicoProdutoCentral();

                Tecnico.Codigo = Resultado.Rows[0][TecnicoProdutoCentral.Campos.CodTecnico].GetNumero();
                Produto.Codigo = Resultado.Rows[0][TecnicoProdutoCentral.Campos.CodProduto].GetNumero();

                if (ciclos <= 0)
                    return this;

                if (ciclos > 0)
                {
                    ciclos = ciclos - 1;
                    Tecnico.Get(ciclos);
                    Produto.Get(ciclos);
                }

                return this;
            }
            catch (Exception)
            {
                return new TecnicoProdutoCentral();
            }
        }

        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                // A code of 0 or less leaves that column out of both lists: technician 4 with no
                // product gives [CodTecnico] and [4].
                if (Tecnico.Codigo > 0)
                    Campos.Add(TecnicoProdutoCentral.Campos.CodTecnico);

                if (Produto.Codigo > 0)
                    Campos.Add(TecnicoProdutoCentral.Campos.CodProduto);
            }
            catch (Exception)
            {

            }

            return Campos;
        }

        List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (Tecnico.Codigo > 0)
                    Valores.Add(Tecnico.Codigo);

                if (Produto.Codigo > 0)
                    Valores.Add(Produto.Codigo);
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        public int Inserir()
        {
            int Retorno = 0;
            if (Codigo > 0)
            {
                return Actualizar();
            }


            try
            {
                Retorno = Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()).GetNumero();
                this.Codigo = Retorno;
            }
            catch (Exception e)
            {
                // Unlike the other write methods in these classes, a failed insert is shown to the
                // user in a message box before 0 is returned.
                MessageBox.Show("erro " + e.Message);
                return 0;
            }

            return Retorno;
        }

        public int Actualizar()
        {
            int Retorno = 0;

            try
            {
                // The Update result is converted with GetNumero. When it is positive, the record's
                // Codigo is returned in its place, so callers of Inserir get the same code from
                // both paths.
                Retorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo).GetNumero();
                if (Retorno > 0)
                {
                    Retorno = Codigo;
                }
            }
            catch (Exception)
            {

                return 0;
            }

            return Retorno;
        }
        #endregion

        #region SubClasses
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;

            public static string CodTecnico = Constante.Campo.CodTecnico;

            public static string CodProduto = Constante.Campo.CodProduto;
        }

        #endregion
    }
}
