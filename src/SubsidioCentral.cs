/*
 * Maps one row of the Subsidios table to an object. Get fills the fields from the row whose code
 * matches Codigo, Inserir writes the fields as a new row, and Eliminar deletes rows by code.
 * Writes go through GetCampos and GetValores, which build a column list and a value list that the
 * connection pairs by position, so both must test the same fields in the same order. Database
 * failures are caught and become an empty object or false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;

namespace SyneVo
{
    public class SubsidioCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Subsidios;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Irt = NPSolucoes.Constante.Campo.Irt;
            public static string SegurancaSocial = NPSolucoes.Constante.Campo.SegurancaSocial;
            public static string Excesso = NPSolucoes.Constante.Campo.Excesso;
            public static string Outros = NPSolucoes.Constante.Campo.Outros;
            public static string Padrao = NPSolucoes.Constante.Campo.Padrao;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Irt { get; set; }
        public int SegurancaSocial { get; set; }
        public double Excesso { get; set; }
        public int Outros { get; set; }
        public int Padrao { get; set; }

        public SubsidioCentral()
        {
        
        }       

        /// <summary>
        /// Codigo is passed through Conversor.GetNumero, so a raw cell value or a string can be
        /// given directly.
        /// </summary>
        public SubsidioCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Callers must use the returned object. On success it is this instance, filled in. When
        /// Codigo is 0, no row matches, or an exception occurs, it is a new empty instance with
        /// Codigo 0, and the original code is lost.
        /// </summary>
        public SubsidioCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                    return new SubsidioCentral();

                // The criterion is built as text. For example, Codigo 7 gives the code field name
                // followed by " =7". Only the first returned row is read.
                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (Tab.Rows.Count <= 0)
                    return new SubsidioCentral();

                this.Descricao = Tab.Rows[0][Campos.Descricao].ToString();
                this.Irt = Conversor.GetNumero(Tab.Rows[0][Campos.Irt]);
                this.SegurancaSocial = Conversor.GetNumero(Tab.Rows[0][Campos.SegurancaSocial]);
                this.Outros = Conversor.GetNumero(Tab.Rows[0][Campos.Outros]);
                this.Padrao = Conversor.GetNumero(Tab.Rows[0][Campos.Padrao]);
                // Excesso is the only column read as a double; the others go through GetNumero.
                this.Excesso = Conversor.GetDouble(Tab.Rows[0][Campos.Excesso]);


                return this;
            }
            catch (Exception e)
            {
                return new SubsidioCentral();
            }
        }

        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {

                if (!string.IsNullOrEmpty(this.Descricao))
                    Campos.Add(SubsidioCentral.Campos.Descricao);

                // Numeric fields default to 0, so they pass these >= 0 tests and are written
                // unless set to a negative value. Descricao is skipped when it is null or empty.
                if (this.Irt >= 0)
                    Campos.Add(SubsidioCentral.Campos.Irt);

                if (this.SegurancaSocial >= 0)
                    Campos.Add(SubsidioCentral.Campos.SegurancaSocial);
                if (this.Excesso >= 0)
                    Campos.Add(SubsidioCentral.Campos.Excesso);
                if (this.Outros >= 0)
                    Campos.Add(SubsidioCentral.Campos.Outros);

                if (this.Padrao >= 0)
                    Campos.Add(SubsidioCentral.Campos.Padrao);
            }
            catch (Exception e)
            {

            }
            return Campos;

        }

        /// <summary>
        /// Must mirror GetCampos test for test. A value added here without its column would shift
        /// every later value onto the wrong column.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {

                // Only the stored copy is upper-cased. For example, "bonus" is written as "BONUS",
                // while this.Descricao keeps the text as typed.
                if (!string.IsNullOrEmpty(this.Descricao))
                    Valores.Add(this.Descricao.ToUpper());

                if (this.Irt >= 0)
                    Valores.Add(this.Irt);

                if (this.SegurancaSocial >= 0)
                    Valores.Add(this.SegurancaSocial);
                if (this.Excesso >= 0)
                    Valores.Add(this.Excesso);
                if (this.Outros >= 0)
                    Valores.Add(this.Outros);

                if (this.Padrao >= 0)
                    Valores.Add(this.Padrao);

            }
            catch (Exception e)
            {

            }
            return Valores;

        }

        /// <summary>
        /// Always inserts. Codigo is not among the columns sent, so the row's code is not taken
        /// from this object.
        /// </summary>
        public bool Inserir()
        {
            bool Executou = false;

            try
            {

                Executou = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception e)
            {
                return false;
            }

            return Executou;
        }

        public bool Eliminar()
        {
            bool Executou = false;

            try
            {

                // Deletes every row whose code equals Codigo. With Codigo 0 the criterion ends in
                // "=0".
                Executou = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + this.Codigo.ToString());
            }
            catch (Exception e)
            {
                return false;
            }

            return Executou;
        }


    }
}
