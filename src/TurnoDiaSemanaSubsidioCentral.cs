/*
 * Links a TurnoTrabalhoDias entry to a ContratoSubsidio through their codes. Get reads both codes
 * and, when ciclos is positive, asks the linked objects to load themselves. Writes send only the
 * link codes above 0, and Inserir chooses insert or update by Codigo. GetTotalHoraNaoRemonerada
 * sums HoraValida over the day rows linked to one contract subsidy, filtered by the Folha and
 * funcionarioContrato codes of the given turno.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class TurnoDiaSemanaSubsidioCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TurnoDiaSemanaSubsidio;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Codturno = NPSolucoes.Constante.Campo.CodTurnoDiaSemana;
            public static string CodContratosubsidio = NPSolucoes.Constante.Campo.CodContratosubsidio;
        }
        public int Codigo { get; set; }
        /// <summary>
        /// Both link objects are created with the instance, so GetCampos and GetValores can read
        /// their Codigo without a null check.
        /// </summary>
        public TurnoTrabalhoDiasCentral Turno = new TurnoTrabalhoDiasCentral();
        public ContratoSubsidioCentral ContratoSubsidio = new ContratoSubsidioCentral();

        public TurnoDiaSemanaSubsidioCentral()
        {
        
        }       

        public TurnoDiaSemanaSubsidioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// ciclos limits how deep loading goes. A value of 0 or less stops once the two codes are
        /// set. A positive value also calls Get(ciclos) on Turno and ContratoSubsidio. Failures
        /// return a new empty instance.
        /// </summary>
        public TurnoDiaSemanaSubsidioCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                    return new TurnoDiaSemanaSubsidioCentral();

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (Tab.Rows.Count <= 0)
                    return new TurnoDiaSemanaSubsidioCentral();

                // Only Codigo is set on the existing link objects here. Their other fields stay as
                // they were until their own Get runs.
                this.Turno.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][Campos.Codturno]);
                this.ContratoSubsidio.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][Campos.CodContratosubsidio]);

                if (ciclos <= 0)
                    return this;

                this.Turno.Get(ciclos);
                this.ContratoSubsidio.Get(ciclos);

                
               
                return this;
            }
            catch (Exception e)
            {
                return new TurnoDiaSemanaSubsidioCentral();
            }
        }
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {

                // Uses > 0 rather than the >= 0 tests of the other classes, so a link whose code
                // is 0 is left out instead of stored as 0.
                if (this.Turno.Codigo > 0)
                    Campos.Add(TurnoDiaSemanaSubsidioCentral.Campos.Codturno);

                if (this.ContratoSubsidio.Codigo > 0)
                   Campos.Add(TurnoDiaSemanaSubsidioCentral.Campos.CodContratosubsidio);

            }
            catch (Exception e)
            {

            }
            return Campos;

        }

        /// <summary>
        /// Mirrors GetCampos in order and tests, so each code lines up with its column.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {

                if (this.Turno.Codigo  > 0)
                    Valores.Add(this.Turno.Codigo);

                if (this.ContratoSubsidio.Codigo > 0)
                    Valores.Add(this.ContratoSubsidio.Codigo);

            }
            catch (Exception e)
            {

            }
            return Valores;

        }

        /// <summary>
        /// A Codigo above 0 goes to Actualizar. Otherwise a new row is inserted with whichever
        /// links are set.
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
        /// Returns 0 when the query finds no row or throws.
        /// </summary>
        public static double GetTotalHoraNaoRemonerada(TurnoTrabalhoDiasCentral turno, int CodContratoSubsidio)
        {
            double Total = 0;
            try
            {

                string Sql = "select sum(HoraValida) as Total from TurnoTrabalhoDiaSemana join TurnoDiaSemanaSubsidio on TurnoDiaSemanaSubsidio.codturnodiasemana=TurnoTrabalhoDiaSemana.codigo";

                    // Codes are appended as text. For example, folha 3, contract 12 and subsidy 5
                    // give "where CodFolha=3 and CodFuncionarioContrato=12 and Total>0 and
                    // codcontratosubsidio=5".
                    Sql += " where CodFolha=" + turno.Folha.Codigo + " and CodFuncionarioContrato=" +
                                                                    turno.funcionarioContrato.Codigo + " and Total>0" +
                                                                    " and codcontratosubsidio="+CodContratoSubsidio;


                DataTable Dt = (DataTable)Motor.Conexao.Select(Sql);
                // The query returns a single Total column, read by position.
                if (Dt.Rows.Count > 0)
                    Total = NPSolucoes.Conversor.GetDouble(Dt.Rows[0][0]);

            }
            catch (Exception e)
            {
            }
          
            return Total;
        }
    }
}
