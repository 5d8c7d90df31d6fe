/*
 * Maps one row of the TurnoTrabalho table. Get loads the eleven columns besides Codigo, and
 * Inserir and Actualizar write them back. Two static queries return the whole shift list and the
 * active contracts with their shift. Inserir chooses update when Codigo is above 0. GetCampos and
 * GetValores build the column and value lists with identical tests in identical order, because the
 * connection pairs them by position. Failures yield an empty object, false, or an empty DataTable
 * instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;

namespace SyneVo
{
    public class TurnoTrabalhoCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.TurnoTrabalho;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Controlar = NPSolucoes.Constante.Campo.Controlar;
            public static string RegimeTurno = NPSolucoes.Constante.Campo.RegimeTurno;
            public static string SegundaSabado = NPSolucoes.Constante.Campo.SegundaSabado;
            public static string DiaTrabalho = NPSolucoes.Constante.Campo.DiaTrabalho;
            public static string DiaRepouso = NPSolucoes.Constante.Campo.DiaRepouso;
            public static string Entrada = NPSolucoes.Constante.Campo.Entrada;
            public static string Saida = NPSolucoes.Constante.Campo.Saida;
            public static string Sabado = NPSolucoes.Constante.Campo.Sabado;
            public static string HoraSemanal = NPSolucoes.Constante.Campo.HoraSemanal;
            public static string EscalaManual = NPSolucoes.Constante.Campo.EscalaManual;
        }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int Controlar { get; set; }
        public int RegimeTurno { get; set; }
        public int DiaTrabalho { get; set; }
        public int DiaRepouso { get; set; }
        /// <summary>
        /// Entrada, Saida and Sabado keep the cell text exactly as read; they are not converted to
        /// times.
        /// </summary>
        public string Entrada { get; set; }
        public string Saida { get; set; }
        public string Sabado { get; set; }
        public int SegundaSabado { get; set; }
        public int EscalaManual { get; set; }
        public double HoraSemanal { get; set; }

        public TurnoTrabalhoCentral()
        {
        
        }       

        public TurnoTrabalhoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this instance when the row is found. When Codigo is 0, the row is missing, or
        /// any exception occurs, it returns a new instance with every field at its default.
        /// </summary>
        public TurnoTrabalhoCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                    return new TurnoTrabalhoCentral();

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (Tab.Rows.Count <= 0)
                    return new TurnoTrabalhoCentral();

                // ToString turns a DBNull cell into "". A null Descricao, Entrada, Saida or Sabado
                // in the database is therefore left out of later writes rather than stored.
                this.Descricao = Tab.Rows[0][Campos.Descricao].ToString();
                this.Controlar = Conversor.GetNumero(Tab.Rows[0][Campos.Controlar]);
                this.RegimeTurno = Conversor.GetNumero(Tab.Rows[0][Campos.RegimeTurno]);
                this.SegundaSabado = Conversor.GetNumero(Tab.Rows[0][Campos.SegundaSabado]);
                this.EscalaManual = Conversor.GetNumero(Tab.Rows[0][Campos.EscalaManual]);
                this.DiaTrabalho = Conversor.GetNumero(Tab.Rows[0][Campos.DiaTrabalho]);
                this.DiaRepouso = Conversor.GetNumero(Tab.Rows[0][Campos.DiaRepouso]);
                this.Entrada = Tab.Rows[0][Campos.Entrada].ToString();
                this.Saida = Tab.Rows[0][Campos.Saida].ToString();
                this.Sabado = Tab.Rows[0][Campos.Sabado].ToString();
                // HoraSemanal is the only column read as a double.
                this.HoraSemanal = Conversor.GetDouble(Tab.Rows[0][Campos.HoraSemanal]);
               
                return this;
            }
            catch (Exception e)
            {
                return new TurnoTrabalhoCentral();
            }
        }

        /// <summary>
        /// Strings are written only when non-empty, and numbers when zero or above. A new object
        /// therefore sends 0 for all seven numeric columns.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {

                if (!string.IsNullOrEmpty(this.Descricao))
                    Campos.Add(TurnoTrabalhoCentral.Campos.Descricao);

                if (this.Controlar >= 0)
                    Campos.Add(TurnoTrabalhoCentral.Campos.Controlar);

                if (this.RegimeTurno >= 0)
                    Campos.Add(TurnoTrabalhoCentral.Campos.RegimeTurno);

                // The column order here differs from the declaration order in Campos:
                // SegundaSabado comes before DiaTrabalho, and HoraSemanal before EscalaManual.
                // Only the match with GetValores matters.
                if (this.SegundaSabado >= 0)
                    Campos.Add(TurnoTrabalhoCentral.Campos.SegundaSabado);

                if (this.DiaTrabalho >= 0)
                    Campos.Add(TurnoTrabalhoCentral.Campos.DiaTrabalho);

                if (this.DiaRepouso >= 0)
                  Campos.Add(TurnoTrabalhoCentral.Campos.DiaRepouso);

                if (!string.IsNullOrEmpty(this.Entrada))
                    Campos.Add(TurnoTrabalhoCentral.Campos.Entrada);

                if (!string.IsNullOrEmpty(this.Saida))
                    Campos.Add(TurnoTrabalhoCentral.Campos.Saida);

                if (!string.IsNullOrEmpty(this.Sabado))
                    Campos.Add(TurnoTrabalhoCentral.Campos.Sabado);

                if (this.HoraSemanal >= 0)
                    Campos.Add(TurnoTrabalhoCentral.Campos.HoraSemanal);

                if (this.EscalaManual >= 0)
                    Campos.Add(TurnoTrabalhoCentral.Campos.EscalaManual);
            }
            catch (Exception e)
            {

            }
            return Campos;

        }

        /// <summary>
        /// Mirror of GetCampos. For example, with Descricao empty and every other field set, both
        /// lists start at Controlar and hold the same ten entries.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {

                if (!string.IsNullOrEmpty(this.Descricao))
                    Valores.Add(this.Descricao);

                if (this.Controlar >= 0)
                    Valores.Add(this.Controlar);

                if (this.RegimeTurno >= 0)
                    Valores.Add(this.RegimeTurno);

                if (this.SegundaSabado >= 0)
                    Valores.Add(this.SegundaSabado);

                if (this.DiaTrabalho >= 0)
                    Valores.Add(this.DiaTrabalho);

                if (this.DiaRepouso >= 0)
                    Valores.Add(this.DiaRepouso);

                if (!string.IsNullOrEmpty(this.Entrada))
                    Valores.Add(this.Entrada);

                if (!string.IsNullOrEmpty(this.Saida))
                    Valores.Add(this.Saida);

                if (!string.IsNullOrEmpty(this.Sabado))
                    Valores.Add(this.Sabado);

                if (this.HoraSemanal >= 0)
                    Valores.Add(this.HoraSemanal);

                if (this.EscalaManual >= 0)
                    Valores.Add(this.EscalaManual);

            }
            catch (Exception e)
            {

            }
            return Valores;

        }

        /// <summary>
        /// A Codigo above 0 means the row exists, so the call goes to Actualizar. Otherwise a new
        /// row is inserted without a code column.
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
        /// Codigo is passed to Update as the row key, separate from the column list.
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
        /// Reads the whole table with no filter. If an exception occurs, the empty DataTable
        /// created above is returned.
        /// </summary>
        public static DataTable BuscarTurno()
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

        /// <summary>
        /// Lists contracts with status 1 belonging to the current Motor.Empresa, sorted by Nome.
        /// Each row holds the contract code, the entity Nome and the shift descricao.
        /// </summary>
        public static DataTable BuscarFuncionario()
        {
            DataTable Tab = new DataTable();

            try
            {
                string Sql = "select funcionariocontrato.codigo, Entidades.Nome, Turnotrabalho.descricao from funcionariocontrato";

                       Sql += " join funcionarios on funcionarios.codigo = funcionariocontrato.codfuncionario join entidades on entidades.codigo = funcionarios.codentidade";
                // All three joins are inner joins, so a contract without a matching funcionarios,
                // entidades or turnotrabalho row is not listed.
                Sql += " join turnotrabalho on turnotrabalho.codigo = funcionariocontrato.codturnotrabalho where funcionariocontrato.status=1 and entidades.codempresa=" + Motor.Empresa.Codigo + " order by Entidades.Nome";

                Tab = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception e)
            {
            }

            return Tab;
        }
    }
}
