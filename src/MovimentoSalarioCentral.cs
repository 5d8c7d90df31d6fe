/*
 * Maps rows of the salary-movement table to objects and back. Get loads one row by Codigo and can
 * also load the linked SalarioCentral. Inserir and Actualizar write back only the columns chosen
 * by GetCampos, paired by position with the values from GetValores. Static helpers run aggregate
 * SQL over every movement of one salary code, and GetMCSubsidios passes each grouped allowance
 * total through GetExcessoIRT to add up the taxable part. Each method catches its own exceptions
 * and returns an empty object, zero or an empty table instead.
 */
namespace SyneVo
{

    public class MovimentoSalarioCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.MovimentoSalario;
        public int Codigo { get; set; }
        /// <summary>
        /// Created eagerly so Get and GetCampos can read and set Salario.Codigo without a null
        /// check; only its Codigo is filled unless Get is called with ciclos above zero.
        /// </summary>
        public SalarioCentral Salario = new SalarioCentral();
        public double Remuneracoes { get; set; }
        public double Desconto { get; set; }
        public double Falta { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Column names used both to read the row in Get and to build the column list for inserts
        /// and updates.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodSalario = NPSolucoes.Constante.Campo.codSalario;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Remuneracoes = NPSolucoes.Constante.Campo.Remuneracoes;
            public static string Desconto = NPSolucoes.Constante.Campo.Desconto;
            public static string Falta = NPSolucoes.Constante.Campo.Falta;
        }
        public MovimentoSalarioCentral() { }
        public MovimentoSalarioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// ciclos sets the depth of loading: at zero or below only this row is read, and above zero
        /// Salario.Get is also called with the same count. When the row is found the method fills
        /// and returns this instance, otherwise a new empty object, so callers should use the
        /// return value.
        /// </summary>
        public MovimentoSalarioCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                    return new MovimentoSalarioCentral();
                System.Data.DataTable Tabela = Motor.BuscarTabela_com_Criterio(MovimentoSalarioCentral.Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());
                // An unknown Codigo returns a new empty object and leaves this instance's fields
                // as they were.
                if (Tabela.Rows.Count <= 0)
                    return new MovimentoSalarioCentral();
                this.Salario.Codigo = NPSolucoes.Conversor.GetNumero(Tabela.Rows[0][MovimentoSalarioCentral.Campos.CodSalario].ToString());
                this.Remuneracoes = NPSolucoes.Conversor.GetDouble(Tabela.Rows[0][MovimentoSalarioCentral.Campos.Remuneracoes]);
                this.Desconto = NPSolucoes.Conversor.GetDouble(Tabela.Rows[0][MovimentoSalarioCentral.Campos.Desconto]);
                this.Falta = NPSolucoes.Conversor.GetDouble(Tabela.Rows[0][MovimentoSalarioCentral.Campos.Falta]);
                this.Descricao = Tabela.Rows[0][MovimentoSalarioCentral.Campos.Descricao].ToString();
                if (ciclos <= 0) return this;
                this.Salario.Get(ciclos);
                return this;
            }
            catch (System.Exception) { return new MovimentoSalarioCentral(); }
        }
        private System.Collections.Generic.List<string> GetCampos()
        {
            System.Collections.Generic.List<string> Lista = new System.Collections.Generic.List<string>();
            try
            {
                // A column is included only when its value is set: a positive salary code, a
                // non-empty description, or an amount of zero or more. For example, empty
                // Descricao, Remuneracoes 500, Desconto -1 and Falta 0 give the columns
                // Remuneracoes and Falta. Codigo is never part of the list.
                if (this.Salario.Codigo > 0) Lista.Add(MovimentoSalarioCentral.Campos.CodSalario);
                if (!string.IsNullOrEmpty(this.Descricao)) Lista.Add(MovimentoSalarioCentral.Campos.Descricao);
                if (this.Remuneracoes >= 0) Lista.Add(MovimentoSalarioCentral.Campos.Remuneracoes);
                if (this.Desconto >= 0) Lista.Add(MovimentoSalarioCentral.Campos.Desconto);
                if (this.Falta >= 0) Lista.Add(MovimentoSalarioCentral.Campos.Falta);
                return Lista;
            }
            catch (System.Exception) { return Lista; }
        }
        private System.Collections.Generic.List<object> GetValores()
        {
            System.Collections.Generic.List<object> Lista = new System.Collections.Generic.List<object>();
            try
            {
                // These conditions must match GetCampos line for line and in the same order, since
                // the value at each index is written to the column at that index; a mismatch would
                // shift values into the wrong columns.
                if (this.Salario.Codigo > 0) Lista.Add(this.Salario.Codigo);
                if (!string.IsNullOrEmpty(this.Descricao)) Lista.Add(this.Descricao);
                if (this.Remuneracoes >= 0) Lista.Add(this.Remuneracoes);
                if (this.Desconto >= 0) Lista.Add(this.Desconto);
                if (this.Falta >= 0) Lista.Add(this.Falta);
                return Lista;
            }
            catch (System.Exception) { return Lista; }
        }
        public int Inserir()
        {
            int Id = 0;
            // A positive Codigo turns the insert into an update, so an object that has already
            // been inserted, and so holds its key, is not inserted a second time.
            if (this.Codigo > 0) return Actualizar();
            try
            {
                Id = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(MovimentoSalarioCentral.Tabela, GetCampos(), GetValores()));
                // Stores the new key so later calls to Inserir or Actualizar act on this row.
                this.Codigo = Id;
            }
            catch (System.Exception)
            {
                // On failure the caller gets 0 and Codigo keeps its previous value.
                return 0;
            }
            return Id;
        }
        public int Actualizar()
        {
            int Ln = 0;
            try
            {
                // A positive result from Update is replaced by Codigo, so callers get the row key
                // back; zero or a failure both return 0.
                Ln = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
                if (Ln > 0) Ln = this.Codigo;
            }
            catch (System.Exception) { return 0; }
            return Ln;
        }
        public static System.Data.DataTable BuscarMovimentos(int CodSalario)
        {
            System.Data.DataTable Dt = new System.Data.DataTable();
            try
            {
                string Sql = "select Descricao, Desconto, Remuneracoes, Falta from movimentosalario where codsalario=" + CodSalario.ToString();
                // On failure Dt stays as the new DataTable, which has no columns or rows.
                Dt = Motor.Conexao.Select(Sql);
            }
            catch (System.Exception) { }
            return Dt;
        }
        public static double getValorMovimento(int codSalario, string descricao)
        {
            double resultado = 0;
            try
            {
                // Returns Remuneracoes minus Falta, without Desconto, from the first matching row;
                // for example 1000 and 150 give 850. Quotes in descricao are doubled and null
                // becomes empty; because LIKE is used, % or _ in descricao act as wildcards. No
                // match leaves 0.
                string sql = "select (Remuneracoes-Falta) as Valor from MovimentoSalario where codSalario=" + codSalario.ToString() + " and Descricao like '" + (descricao ?? string.Empty).Replace("'", "''") + "'";
                System.Data.DataTable Dt = Motor.Conexao.Select(sql);
                if (Dt.Rows.Count > 0)
                {
                    resultado = NPSolucoes.Conversor.GetDouble(Dt.Rows[0][0]);
                }

            }
            catch (System.Exception) { }
            return resultado;
        }
        public static  double getTotalRemuneracaoMovimento(int codSalario)
        {
            double resultado = 0;
            try
            {
                // Adds up the gross Remuneracoes of every movement of the salary, ignoring
                // Desconto and Falta.
                string sql = "select sum(remuneracoes) from MovimentoSalario where codSalario=" + codSalario.ToString();
                System.Data.DataTable Dt = Motor.Conexao.Select(sql);
                if (Dt.Rows.Count > 0)
                {
                    resultado = NPSolucoes.Conversor.GetDouble(Dt.Rows[0][0]);
                }

            }
            catch (System.Exception) { }
            return resultado;
        }
        public static double getTotalDescontoFalta(int codSalario)
        {
            double resultado = 0;
            try
            {
                // Adds up only the Falta column, giving the total deducted for absences.
                string sql = "select sum(Falta) from MovimentoSalario where codSalario=" + codSalario.ToString();
                System.Data.DataTable Dt = Motor.Conexao.Select(sql);
                if (Dt.Rows.Count > 0)
                {
                    resultado = NPSolucoes.Conversor.GetDouble(Dt.Rows[0][0]);
                }

            }
            catch (System.Exception) { }
            return resultado;
        }
        public static double getTotalAbono(int codSalario)
        {
            double resultado = 0;
            try
            {
                // Net per row, then summed: rows (1000, 100, 50) and (200, 0, 0) give 850 + 200 =
                // 1050.
                string sql= "select sum(Remuneracoes - Desconto -Falta) as Total from MovimentoSalario where codSalario=" + codSalario.ToString();
                System.Data.DataTable Dt = Motor.Conexao.Select(sql);
                if (Dt.Rows.Count > 0)
                {
                    resultado = NPSolucoes.Conversor.GetDouble(Dt.Rows[0][0]);
                }
            }
            catch (System.Exception) { }
            return resultado;
        }
        public static double GetMCSubsidios(int CodSalario)
        {
            double Resultado = 0;
            try
            {
                // Leaves out the SEGURANÇA SOCIAL and IRT rows and keeps only rows with a positive
                // Remuneracoes. Grouping by description passes each allowance once, with its
                // combined net total.
                string Sql = "SELECT descricao, sum(Remuneracoes - Desconto -Falta) as Total FROM MovimentoSalario WHERE (Descricao <>'SEGURANÇA SOCIAL' and Descricao <>'IRT')";
                Sql += " and MovimentoSalario.codsalario=" + CodSalario.ToString() + " and Remuneracoes>0 group by MovimentoSalario.descricao";
                System.Data.DataTable Dt = Motor.Conexao.Select(Sql);
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    // Each group's total is reduced to its taxable part; for example an allowance
                    // totalling 1000 with an exemption limit of 800 adds 200.
                    Resultado += GetExcessoIRT(Dt.Rows[i]["descricao"].ToString(), NPSolucoes.Conversor.GetDouble(Dt.Rows[i]["Total"]));
                }
            }
            catch (System.Exception) { }
            return Resultado;
        }
        /// <summary>
        /// Returns the part of an allowance liable to income tax. Only when the subsidy's Irt flag
        /// is 0 does Excesso act as an exemption limit: 1000 against a limit of 800 taxes 200, and
        /// 700 taxes 0. Any other Irt value taxes Valor in full.
        /// </summary>
        public static double GetExcessoIRT(string Descricao, double Valor)
        {
            double Resultado = 0;
            try
            {
                // The subsidy is looked up by its description; if none is found, Codigo stays 0
                // and the whole Valor is treated as taxable.
                SubsidioCentral Subsidio = new SubsidioCentral(Motor.GetCodigoPelaDescricao(SubsidioCentral.Tabela, Descricao));
                Subsidio = Subsidio.Get();
                if (Subsidio.Codigo == 0) return Valor;
                if (Subsidio.Irt == 0)
                {
                    if (Valor <= Subsidio.Excesso) { Resultado = 0; }
                    else
                    {
                        Resultado = Valor - Subsidio.Excesso;
                    }
                }
                else
                {
                    Resultado = Valor;
                }
            }
            catch (System.Exception)
            {
            }
            // An exception leaves Resultado at 0, so a failed lookup counts as nothing taxable. By
            // contrast, an unknown description returns the full Valor.
            return Resultado;
        }
    }
}
