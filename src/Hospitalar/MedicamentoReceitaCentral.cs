/*
 * Links a medicine to a prescription through one row of the MedicamentoReceitas table, and lists
 * the dosage details of a prescription. Get reads the two codes from the row and, when ciclos is
 * positive, loads only the prescription; the medicine keeps just its code. GetCampos and
 * GetValores produce matching column and value lists for Inserir and Actualizar. Both leave out
 * any code that is 0 or less.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Hospitalar
{
    public class MedicamentoReceitaCentral
    {
        public int Codigo { get; set; }
        public MedicamentoCentral Medicamento = new MedicamentoCentral();
        public ReceitasCentral Receitas = new ReceitasCentral();
        public MedicamentoReceitaCentral()
        {

        }
        public MedicamentoReceitaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this instance filled from the row. It returns a new empty instance instead when
        /// Codigo is not positive, the row is missing, or reading fails.
        /// </summary>
        public MedicamentoReceitaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                {
                    return new MedicamentoReceitaCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if (tabela.Rows.Count <= 0)
                {
                    return new MedicamentoReceitaCentral();
                }
                Receitas.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodReceita]);
                Medicamento.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodMedicamento]);
                if (ciclos <= 0)
                {
                    return this;
                }
                // Only Receitas is loaded further; Medicamento stays with just its Codigo.
                Receitas.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new MedicamentoReceitaCentral();
            }
        }
        /// <summary>
        /// The column order here, prescription first and medicine second, must match GetValores.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (Receitas.Codigo > 0)
                {
                    lista.Add(Campos.CodReceita);
                }
                if (Medicamento.Codigo > 0)
                {
                    lista.Add(Campos.CodMedicamento);
                }

            }
            catch (Exception)
            {
            }
            return lista;
        }
        List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {
                if (Receitas.Codigo > 0)
                {
                    lista.Add(Receitas.Codigo);
                }
                if (Medicamento.Codigo > 0)
                {
                    lista.Add(Medicamento.Codigo);
                }
            }
            catch (Exception)
            {
            }
            return lista;
        }
        /// <summary>
        /// A positive Codigo routes to Actualizar. Otherwise the row is inserted with Insert, which
        /// returns only a success flag, so Codigo stays unchanged after a new insert.
        /// </summary>
        public bool Inserir()
        {
            bool inserido = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                inserido = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return inserido;
        }
        public bool Actualizar()
        {
            bool actualizado = false;
            try
            {
                actualizado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {

                return false;
            }
            return actualizado;
        }
        #region Prescricao
        /// <summary>
        /// Returns, for one prescription, each medicine's code, description, route and observation.
        /// A nome column joins the dosage parts with single spaces: mode, quantity, medicine type,
        /// frequency, duration, daily quantity and days. codreceita is converted to a number before
        /// it is placed in the SQL. Every lookup is an inner join, so a medicine missing any of its
        /// dosage rows is left out. On MySQL, CONCAT yields null if any part is null.
        /// </summary>
        public static DataTable BuscarPrescricao(object codreceita)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = string.Format(
            @"select Medicamentos.Codigo, Medicamentos.Descricao, Via.Descricao as via, 
								CONCAT(ModoPosologia.Descricao,' ', QtdadePosologia, ' ', TipoMedicamento.Descricao, ' ', VezesPosologia.Descricao,' '
								,DuracaoPosologia.Descricao,' ', QtdadeDia,' ',DiasPosologia.Descricao) as nome, Medicamentos.Observacao from MedicamentoReceitas
                                join medicamentos on medicamentos.Codigo = MedicamentoReceitas.CodMedicamento
								join Via on via.Codigo = Medicamentos.CodVia
								join ModoPosologia on ModoPosologia.Codigo = Medicamentos.CodModoPosologia
								join TipoMedicamento on TipoMedicamento.Codigo = Medicamentos.CodTipoMedicamento
								join VezesPosologia on VezesPosologia.Codigo = Medicamentos.CodVezesPosologia
								join DuracaoPosologia on DuracaoPosologia.Codigo = Medicamentos.CodDuracaoPosologia
								join DiasPosologia on DiasPosologia.Codigo = Medicamentos.CodDiasPosologia where MedicamentoReceitas.CodReceita = {0};", Conversor.GetNumero(codreceita));
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }

        #endregion


        /// <summary>
        /// Table name used by Get, Inserir and Actualizar.
        /// </summary>
        public static string Tabela = Constante.Tabela.MedicamentoReceitas;

        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodMedicamento = Constante.Campo.CodMedicamento;
            public static string CodReceita = Constante.Campo.CodReceita;
        }
    }
}
