/*
 * Represents one row of the IRT table: five amounts keyed by Codigo. Get loads a row by code,
 * Inserir and Actualizar write it back, and BuscarTabelaIRT returns the whole table. Inserir
 * routes to Actualizar whenever Codigo is above 0, so one call both creates and edits rows.
 * GetCampos and GetValores must keep the same order because their lists are paired by position.
 * Failures become an empty object, false, or an empty DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;

namespace SyneVo
{
    public class TabelaIRTCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.ImpostoRendimentoTrabalho;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Rendimento = NPSolucoes.Constante.Campo.Rendimento;
            public static string Limite = NPSolucoes.Constante.Campo.Limite;
            public static string Taxa = NPSolucoes.Constante.Campo.Taxa;
            public static string Parcela = NPSolucoes.Constante.Campo.Parcela;
            public static string Excesso = NPSolucoes.Constante.Campo.Excesso;
        }
        public int Codigo { get; set; }
        public double Rendimento { get; set; }
        public double Limite { get; set; }
        public double Taxa { get; set; }
        public double Parcela { get; set; }
        public double Excesso { get; set; }

        public TabelaIRTCentral()
        {
              
        }       

        public TabelaIRTCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// On success it returns this instance, filled in. When Codigo is 0, no row matches, or an
        /// exception occurs, it returns a new instance with every field 0.
        /// </summary>
        public TabelaIRTCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                    return new TabelaIRTCentral();

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (Tab.Rows.Count <= 0)
                    return new TabelaIRTCentral();

                // All five amounts are read as doubles through Conversor.GetDouble, and only the
                // first matching row is used.
                this.Rendimento = Conversor.GetDouble(Tab.Rows[0][Campos.Rendimento]);
                this.Limite = Conversor.GetDouble(Tab.Rows[0][Campos.Limite]);
                this.Taxa = Conversor.GetDouble(Tab.Rows[0][Campos.Taxa]);
                this.Parcela = Conversor.GetDouble(Tab.Rows[0][Campos.Parcela]);
                this.Excesso = Conversor.GetDouble(Tab.Rows[0][Campos.Excesso]);

                return this;
            }
            catch (Exception e)
            {
                return new TabelaIRTCentral();
            }
        }

        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {

                // Zero passes the >= 0 test, so a newly created object writes all five columns as
                // 0. A negative amount leaves its column out of both lists.
                if (this.Rendimento >= 0)
                    Campos.Add(TabelaIRTCentral.Campos.Rendimento);

                if (this.Limite >= 0)
                    Campos.Add(TabelaIRTCentral.Campos.Limite);

                if (this.Taxa >= 0)
                    Campos.Add(TabelaIRTCentral.Campos.Taxa);

                if (this.Parcela >= 0)
                    Campos.Add(TabelaIRTCentral.Campos.Parcela);

                if (this.Excesso >= 0)
                    Campos.Add(TabelaIRTCentral.Campos.Excesso);
            }
            catch (Exception e)
            {

            }
            return Campos;
        }

        /// <summary>
        /// Conditions and order match GetCampos exactly. Changing one without the other misaligns
        /// columns and values.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {

                if (this.Rendimento >= 0)
                    Valores.Add(this.Rendimento);

                if (this.Limite >=0)
                    Valores.Add(this.Limite);

                if (this.Taxa >= 0)
                    Valores.Add(this.Taxa);

                if (this.Parcela >= 0)
                    Valores.Add(this.Parcela);

                if (this.Excesso >= 0)
                    Valores.Add(this.Excesso);
            }
                      
            catch (Exception e)
            {

            }
            return Valores;

        }

        /// <summary>
        /// Update receives Codigo as the row key, separate from the lists, so the code itself is
        /// never among the updated columns.
        /// </summary>
        public bool Actualizar()
        {
            bool Executou = false;

            try
            {
                Executou = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception e)
            {
                return false;
            }

            return Executou;
        }

        /// <summary>
        /// A Codigo above 0 is treated as an existing row, so the call becomes an update. With a
        /// code of 0 or below, a new row is inserted.
        /// </summary>
        public bool Inserir()
        {
            bool Executou = false;
            if (this.Codigo > 0)
                return Actualizar();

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

        /// <summary>
        /// Returns every row with no filter. If the read throws, it returns an empty DataTable with
        /// no columns.
        /// </summary>
        public static DataTable BuscarTabelaIRT()
        {
            DataTable Tab = new DataTable();
            try
            {
                Tab = Motor.BuscarTabela(Tabela);
            }
            catch (Exception e)
            {

            }

            return Tab;
        }
    }
}
