/*
 * Models a medication row with six linked lookup codes (route, posology mode, times, duration,
 * days, type), text fields and two quantities. Get loads a row and, when ciclos is above zero, has
 * each lookup load itself. Inserir routes existing codes to Actualizar and inserts otherwise, both
 * from the parallel lists built by GetCampos and GetValores. The static methods are SQL queries on
 * their own: a search by partial description, a joined detail row with a readable posology phrase,
 * and a duplicate-description check. Database errors are caught and give empty objects, empty
 * tables or false.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class MedicamentoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Medicamentos;

        /// <summary>
        /// Column names used to read rows in Get and to build the insert and update lists; each Cod
        /// field holds the key of the matching lookup object below.
        /// </summary>
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodVia = NPSolucoes.Constante.Campo.CodVia;

            public static string CodModoPosologia = NPSolucoes.Constante.Campo.CodModoPosologia;

            public static string CodVezesPosologia = NPSolucoes.Constante.Campo.CodVezesPosologia;

            public static string CodDuracaoPosologia = NPSolucoes.Constante.Campo.CodDuracaoPosologia;

            public static string CodDiasPosologia = NPSolucoes.Constante.Campo.CodDiasPosologia;

            public static string CodTipoMedicamento = NPSolucoes.Constante.Campo.CodTipoMedicamento;

            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;

            public static string Valortuss = NPSolucoes.Constante.Campo.ValorTuss;
            public static string Codigotuss = NPSolucoes.Constante.Campo.CodigoTuss;
            public static string Observacao = NPSolucoes.Constante.Campo.Observacao;
            public static string QtdadePosologia = NPSolucoes.Constante.Campo.QtdadePosologia;
            public static string Qtdadedia = NPSolucoes.Constante.Campo.QtdadeDia;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Valortuss { get; set; }
        public string Codigotuss { get; set; }
        public string Observacao { get; set; }
        public double QtdadePosologia { get; set; }
        public double Qtdadedia { get; set; }

        /// <summary>
        /// Lookup objects; only their Codigo is stored in the medication row, and Get fills their
        /// other data only when ciclos is above zero.
        /// </summary>
        public ViaCentral Via = new ViaCentral();

        public ModoPosologiaCentral ModoPosologia = new ModoPosologiaCentral();

        public VezesPosologiaCentral VezesPosologia = new VezesPosologiaCentral();

        public DuracaoPosologiaCentral DuracaoPosologia = new DuracaoPosologiaCentral();

        public DiasPosologiaCentral DiasPosologia = new DiasPosologiaCentral();

        public TipoMedicamentoCentral TipoMedicamento = new TipoMedicamentoCentral();

        public MedicamentoCentral()
        {

        }

        public MedicamentoCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Copies every column of the matching row into this instance: lookup codes into the linked
        /// objects, text and the two doubles into properties. Codigo 0 or below, no row, or any
        /// exception, including a conversion failure part way through, return a new empty instance.
        /// </summary>
        public MedicamentoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new MedicamentoCentral();

                DataTable dtbDados = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dtbDados.Rows.Count <= 0)
                    return new MedicamentoCentral();

                ModoPosologia.Codigo = NPSolucoes.Conversor.GetNumero(dtbDados.Rows[0][MedicamentoCentral.Campos.CodModoPosologia]);

                VezesPosologia.Codigo = NPSolucoes.Conversor.GetNumero(dtbDados.Rows[0][MedicamentoCentral.Campos.CodVezesPosologia]);

                Via.Codigo = NPSolucoes.Conversor.GetNumero(dtbDados.Rows[0][MedicamentoCentral.Campos.CodVia].ToString());

                DuracaoPosologia.Codigo = NPSolucoes.Conversor.GetNumero(dtbDados.Rows[0][MedicamentoCentral.Campos.CodDuracaoPosologia]);

                DiasPosologia.Codigo = NPSolucoes.Conversor.GetNumero(dtbDados.Rows[0][MedicamentoCentral.Campos.CodDiasPosologia]);

                TipoMedicamento.Codigo = NPSolucoes.Conversor.GetNumero(dtbDados.Rows[0][MedicamentoCentral.Campos.CodTipoMedicamento]);

                Descricao = dtbDados.Rows[0][MedicamentoCentral.Campos.Descricao].ToString();

                Valortuss = dtbDados.Rows[0][MedicamentoCentral.Campos.Valortuss].ToString();
                Codigotuss = dtbDados.Rows[0][MedicamentoCentral.Campos.Codigotuss].ToString();
                Observacao = dtbDados.Rows[0][MedicamentoCentral.Campos.Observacao].ToString();

                QtdadePosologia = NPSolucoes.Conversor.GetDouble(dtbDados.Rows[0][MedicamentoCentral.Campos.QtdadePosologia]);
                Qtdadedia = NPSolucoes.Conversor.GetDouble(dtbDados.Rows[0][MedicamentoCentral.Campos.Qtdadedia]);

                // With ciclos 0 only the codes are set on the lookup objects; their descriptions
                // stay unloaded.
                if (ciclos <= 0)
                    return this;

                // Each lookup loads itself by the code just assigned. Their return values are
                // discarded, so only changes those calls make to the existing objects take effect.
                // An exception in any of them sends the whole method to the empty-instance result.
                ModoPosologia.Get();
                Via.Get();
                DuracaoPosologia.Get();
                VezesPosologia.Get();
                DiasPosologia.Get();
                TipoMedicamento.Get();

                return this;
            }
            catch (Exception)
            {
                return new MedicamentoCentral();
            }
        }

        /// <summary>
        /// Lookup codes are listed only when above 0, and strings only when non-empty. The two
        /// quantities are listed whenever they are 0 or more, so a fresh object with only Descricao
        /// set still sends QtdadePosologia 0 and Qtdadedia 0. GetValores must keep exactly this
        /// order and these tests.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {
                if (Via.Codigo > 0)
                    Campos.Add(MedicamentoCentral.Campos.CodVia);

                if (ModoPosologia.Codigo > 0)
                    Campos.Add(MedicamentoCentral.Campos.CodModoPosologia);

                if (VezesPosologia.Codigo > 0)
                    Campos.Add(MedicamentoCentral.Campos.CodVezesPosologia);

                if (DuracaoPosologia.Codigo > 0)
                    Campos.Add(MedicamentoCentral.Campos.CodDuracaoPosologia);

                if (DiasPosologia.Codigo > 0)
                    Campos.Add(MedicamentoCentral.Campos.CodDiasPosologia);

                if (TipoMedicamento.Codigo > 0)
                    Campos.Add(MedicamentoCentral.Campos.CodTipoMedicamento);

                if (!string.IsNullOrEmpty(Descricao))
                    Campos.Add(MedicamentoCentral.Campos.Descricao);

                if (!string.IsNullOrEmpty(Valortuss))
                    Campos.Add(MedicamentoCentral.Campos.Valortuss);

                if (!string.IsNullOrEmpty(Codigotuss))
                    Campos.Add(MedicamentoCentral.Campos.Codigotuss);

                if (!string.IsNullOrEmpty(Observacao))
                    Campos.Add(MedicamentoCentral.Campos.Observacao);

                // Zero passes this test, unlike the code checks above; only negative quantities
                // are left out.
                if (QtdadePosologia >= 0.0)
                    Campos.Add(MedicamentoCentral.Campos.QtdadePosologia);

                if (Qtdadedia >= 0.0)
                    Campos.Add(MedicamentoCentral.Campos.Qtdadedia);
            }
            catch (Exception) { }

            return Campos;
        }

        List<Object> GetValores()
        {
            List<Object> Valores = new List<object>();

            try
            {
                if (Via.Codigo > 0)
                    Valores.Add(Via.Codigo);

                if (ModoPosologia.Codigo > 0)
                    Valores.Add(ModoPosologia.Codigo);

                if (VezesPosologia.Codigo > 0)
                    Valores.Add(VezesPosologia.Codigo);

                if (DuracaoPosologia.Codigo > 0)
                    Valores.Add(DuracaoPosologia.Codigo);

                if (DiasPosologia.Codigo > 0)
                    Valores.Add(DiasPosologia.Codigo);

                if (TipoMedicamento.Codigo > 0)
                    Valores.Add(TipoMedicamento.Codigo);

                if (!string.IsNullOrEmpty(Descricao))
                    Valores.Add(Descricao);

                if (!string.IsNullOrEmpty(Valortuss))
                    Valores.Add(Valortuss);

                if (!string.IsNullOrEmpty(Codigotuss))
                    Valores.Add(Codigotuss);

                if (!string.IsNullOrEmpty(Observacao))
                    Valores.Add(Observacao);

                if (QtdadePosologia >= 0.0)
                    Valores.Add(QtdadePosologia);

                if (Qtdadedia >= 0.0)
                    Valores.Add(Qtdadedia);
            }
            catch (Exception) { }

            return Valores;
        }

        /// <summary>
        /// A positive Codigo updates the existing row through Actualizar; zero or negative inserts
        /// a new one.
        /// </summary>
        public bool Inserir()
        {
            bool Sucesso = false;

            if (Codigo > 0)
                return Actualizar();

            try
            {
                Sucesso = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }

            return Sucesso;
        }

        /// <summary>
        /// Lists code, description, route description and the two TUSS values for medications whose
        /// description contains the given text anywhere. The inner join on Via drops medications
        /// whose CodVia has no matching route. Errors give an empty table.
        /// </summary>
        public static DataTable BuscaMedicamento(string Descricao)
        {
            DataTable dt = new DataTable();

            try
            {
                string Sql = "select Medicamentos.Codigo, Medicamentos.Descricao, Via.Descricao as Via, ValorTuss, CodigoTuss from Medicamentos join Via on Via.Codigo=Medicamentos.CodVia";

                // Single quotes are doubled so the text stays inside the literal, and null is
                // treated as empty. With "para" the condition becomes like '%para%'; an empty
                // input gives '%%', which matches every non-null description.
                Sql = Sql + " where Medicamentos.Descricao like '%" + (Descricao ?? "").Replace("'", "''") + "%'";

                dt = Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            { }


            return dt;
        }

        /// <summary>
        /// Returns the detail row for one medication: code, description, route, the posology phrase
        /// as nome, and Observacao. Every lookup is an inner join, so a medication missing any of
        /// the six links yields no row. Errors give an empty table.
        /// </summary>
        public static DataTable BuscaMedicamento(int Codigo)
        {
            DataTable dt = new DataTable();

            try
            {
                // CONCAT joins mode, quantity, type, times, duration, daily quantity and days with
                // single spaces into one readable instruction. In MySQL a NULL in any argument
                // makes the whole phrase NULL.
                string Sql = @"select  Medicamentos.Codigo, Medicamentos.Descricao, Via.Descricao as via, 
								CONCAT(ModoPosologia.Descricao,' ', QtdadePosologia, ' ', TipoMedicamento.Descricao, ' ', VezesPosologia.Descricao,' '
								,DuracaoPosologia.Descricao,' ', QtdadeDia,' ',DiasPosologia.Descricao) as nome, Medicamentos.Observacao from medicamentos
								join Via on via.Codigo = Medicamentos.CodVia
								join ModoPosologia on ModoPosologia.Codigo = Medicamentos.CodModoPosologia
								join TipoMedicamento on TipoMedicamento.Codigo = Medicamentos.CodTipoMedicamento
								join VezesPosologia on VezesPosologia.Codigo = Medicamentos.CodVezesPosologia
								join DuracaoPosologia on DuracaoPosologia.Codigo = Medicamentos.CodDuracaoPosologia
								join DiasPosologia on DiasPosologia.Codigo = Medicamentos.CodDiasPosologia";

                Sql = Sql + " where Medicamentos.Codigo=" + Codigo.ToString();

                dt = Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            { }


            return dt;
        }

        /// <summary>
        /// Updates the row keyed by Codigo with the columns GetCampos selects, which always include
        /// both quantities when they are non-negative. Exceptions give false.
        /// </summary>
        public bool Actualizar()
        {
            bool Sucesso = false;

            try
            {
                Sucesso = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }

            return Sucesso;
        }

        /// <summary>
        /// Returns true when some other row, with a different Codigo, already has exactly this
        /// Descricao. Passing Codigo 0 checks against every row, as when validating a new
        /// medication. Quotes are doubled as in BuscaMedicamento. A failed query leaves the result
        /// false.
        /// </summary>
        public static bool VerificarDescricao(int Codigo, string Descricao)
        {
            var Verificador = false;

            try
            {
                string Sql = string.Format("select * from medicamentos where Descricao = '{0}' and Codigo != {1}", (Descricao ?? "").Replace("'", "''"), Codigo);

                if (Motor.Conexao.Select(Sql).Rows.Count > 0)
                    Verificador = true;
            }
            catch (Exception)
            { }

            return Verificador;
        }
    }
}
