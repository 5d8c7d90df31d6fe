/*
 * Maps one row of the doctor–procedure table to an object holding a doctor reference, a procedure
 * reference, a Valor and a Percentual, and writes it back. Get loads the row by Codigo. While its
 * ciclos count stays positive, it also asks the nested doctor and procedure objects to load
 * themselves with one cycle fewer. Inserir and Actualizar send the data layer a column list and a
 * value list built by two parallel helpers, which must stay in step index by index. Three static
 * queries return DataTables listing procedures by doctor, by convenio, or both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SyneVo
{
    public class MedicoProcedimentoCentral
    {
        /// <summary>
        /// Table name read once from the shared constants; the Campos strings name its columns and
        /// are what GetCampos hands to the data layer.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.MedicoProcedimento;

        public class Campos
        {
            public static String Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static String CodMedico = NPSolucoes.Constante.Campo.CodMedico;
            public static String CodProcedimento = NPSolucoes.Constante.Campo.CodProcedimento;
            public static String Valor = NPSolucoes.Constante.Campo.Valor;
            public static String Percentual = NPSolucoes.Constante.Campo.Percentual;
        }

        public int Codigo { get; set; }
        /// <summary>
        /// Get fills only Codigo of this nested doctor from the row; its other fields are loaded
        /// only when Get is called with ciclos above zero, and the same holds for Procedimento
        /// below.
        /// </summary>
        public Entidades.MedicoCentral Medico = new Entidades.MedicoCentral();
        public ProcedimentoCentral Procedimento = new ProcedimentoCentral();
        /// <summary>
        /// A Percentual of 0 still counts as set, because GetCampos and GetValores test it with
        /// &gt;= 0.
        /// </summary>
        public int Percentual { get; set; }
        public double Valor { get; set; }

        public MedicoProcedimentoCentral()
        {
        }

        /// <summary>
        /// Takes an untyped key and converts it with GetNumero before storing it as Codigo.
        /// </summary>
        public MedicoProcedimentoCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Loads this instance from the row whose Codigo matches and returns this. Codigo 0, no
        /// matching row, or any exception instead returns a new empty object, so callers must use
        /// the return value rather than assume this was filled. ciclos limits how deep related
        /// objects load: 0 fills only the codes, 1 also calls Get(0) on Medico and Procedimento,
        /// and so on.
        /// </summary>
        public MedicoProcedimentoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new MedicoProcedimentoCentral();
                }
                // The criterion is the key column name, " =" and the number, so Codigo 7 gives a
                // filter ending in " =7".
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new MedicoProcedimentoCentral();
                }
                // Only the first row is read, since the key is expected to match a single row.
                this.Medico.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodMedico]);
                this.Procedimento.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodProcedimento]);
                this.Valor = NPSolucoes.Conversor.GetDouble(dt.Rows[0][Campos.Valor]);
                this.Percentual  = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Percentual]);

                if (ciclos <= 0)
                {
                    return this;
                }
                // Reached only when ciclos is positive; decrementing before the nested calls is
                // what ends the recursion, e.g. Get(2) here calls Medico.Get(1) and
                // Procedimento.Get(1).
                if (ciclos > 0)
                {
                    ciclos -= 1;
                    Medico.Get(ciclos);
                    Procedimento.Get(ciclos);
                }
                return this;

            }
            catch (Exception)
            {
                return new MedicoProcedimentoCentral();
            }
        }

        /// <summary>
        /// Collects the column names to write, leaving out codes and a Valor that are zero or less
        /// so unset references stay out of the statement. The order and conditions must match
        /// GetValores exactly, because the data layer pairs the two lists by position.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Medico.Codigo > 0)
                {
                    campos.Add(Campos.CodMedico);
                }
                if (Procedimento.Codigo > 0)
                {
                    campos.Add(Campos.CodProcedimento);
                }
                if (Valor > 0)
                {
                    campos.Add(Campos.Valor);
                }
                if (Percentual >= 0)
                {
                    campos.Add(Campos.Percentual);
                }
            }
            catch (Exception)
            {
            }
            return campos;
        }

        /// <summary>
        /// Mirror of GetCampos with identical tests in identical order, e.g. Medico.Codigo 3,
        /// Procedimento.Codigo 0, Valor 50 and Percentual 10 give three entries in both lists: 3,
        /// 50, 10.
        /// </summary>
        List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Medico.Codigo > 0)
                {
                    valores.Add(Medico.Codigo);
                }
                if (Procedimento.Codigo > 0)
                {
                    valores.Add(Procedimento.Codigo);
                }
                if (Valor > 0)
                {
                    valores.Add(Valor);
                }
                if (Percentual >= 0)
                {
                    valores.Add(Percentual);
                }
            }
            catch (Exception)
            {
            }
            return valores;
        }

        /// <summary>
        /// A positive Codigo means the row already exists, so the call goes to Actualizar;
        /// otherwise a new row is inserted, and any exception becomes false.
        /// </summary>
        public bool Inserir()
        {
            bool inserir = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                 inserir = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return inserir;
        }

        public bool Actualizar()
        {
            bool actualizar = false;
            try
            {
                // The last argument is the bare Codigo, whereas PacienteCentral.Actualizar passes
                // a full column=value criterion string.
                actualizar = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return actualizar;
        }

        /// <summary>
        /// Returns code, procedure name and convenio price for procedures linked to the given
        /// doctor, limited to one convenio. An error leaves the empty DataTable created at the
        /// start.
        /// </summary>
        public static DataTable BuscarProcedimentoMedicoConvenio( int CodMedico, int CodConvenio)
        {
            DataTable dt = new DataTable();
            string sql = "select ProcedimentoConvenio.Codigo, Procedimentos.Nome, ProcedimentoConvenio.Valor from MedicoProcedimento";
            sql += " join Procedimentos on Procedimentos.Codigo=MedicoProcedimento.CodProcedimento";
            sql += " join ProcedimentoConvenio on ProcedimentoConvenio.CodProcedimento=Procedimentos.Codigo where MedicoProcedimento.CodMedico="+ CodMedico.ToString() +" and ProcedimentoConvenio.CodConvenio="+CodConvenio.ToString();
            try
            {
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Same joins without a filter. The group by collapses the repeats that arise when several
        /// doctors share a procedure, giving one row per distinct code, name and value.
        /// </summary>
        public static DataTable BuscarProcedimento()
        {
            DataTable dt = new DataTable();
            string sql = "select ProcedimentoConvenio.Codigo, Procedimentos.Nome, ProcedimentoConvenio.Valor from MedicoProcedimento";
            sql += " join Procedimentos on Procedimentos.Codigo=MedicoProcedimento.CodProcedimento";
            sql += @" join ProcedimentoConvenio on ProcedimentoConvenio.CodProcedimento=Procedimentos.Codigo
                       group by ProcedimentoConvenio.Codigo, Procedimentos.Nome, ProcedimentoConvenio.Valor ";
            try
            {
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Lists the doctor's own procedure links with their Valor and Percentual from
        /// MedicoProcedimento, rather than the convenio prices returned by the two queries above.
        /// </summary>
        public static DataTable BuscarProcedimentoMedico(int CodMedico)
        {   DataTable dt = new DataTable();
            try
            {
                String sql = "select MedicoProcedimento.Codigo, Procedimentos.Nome, MedicoProcedimento.Valor, MedicoProcedimento.Percentual from MedicoProcedimento join Procedimentos on Procedimentos.Codigo=MedicoProcedimento.CodProcedimento where MedicoProcedimento.CodMedico=" + CodMedico.ToString();
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }



    }
}
