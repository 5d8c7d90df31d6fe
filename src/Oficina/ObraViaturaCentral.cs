/*
 * Records a vehicle's entry into a work order: the plate and mileage as text, plus the work-order
 * and vehicle codes. Get loads those four values from the row chosen by Codigo into this instance.
 * Inserir returns the new row's code from InsertGetCodigo but does not store it in Codigo, which
 * Actualizar uses to pick the row. Both writes use paired column and value lists that omit unset
 * fields. A static search returns vehicles by accessory code and a free-text term, and exceptions
 * are swallowed into empty results, 0 or false.
 */
namespace SyneVo.Oficina
{
    using SyneVo.Financeiro;


    using NPSolucoes;
    using NPSolucoes.Constante;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class ObraViaturaCentral
    {
        public static string Tabela;

        public int Codigo { get; set; }

        public string Matricula { get; set; }

        public string Kilometragem { get; set; }

        public ViaturaCentral Viatura = new ViaturaCentral();

        public ObraCentral Obra = new ObraCentral();


        public ObraViaturaCentral()
        {
        }

        public ObraViaturaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Loads the row's plate, mileage and the work order and vehicle codes; ciclos is ignored.
        /// </summary>
        public ObraViaturaCentral Get(int ciclos)
        {
            try
            {
                // Codigo 0 or below, no row and any exception all give a new empty object. Only a
                // found row returns this instance.
                if (Codigo <= 0)
                {
                    return new ObraViaturaCentral();
                }

                var Query = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " = " + Codigo.ToString());
                if (Query.Rows.Count <= 0)
                    return new ObraViaturaCentral();
                Obra.Codigo = Conversor.GetNumero(Query.Rows[0][Campos.CodObra]);
                Viatura.Codigo = Conversor.GetNumero(Query.Rows[0][Campos.CodViatura]);
                // ToString turns a database null into an empty string, so both text fields are
                // non-null after a successful load.
                Matricula = Query.Rows[0][Campos.Matricula].ToString();
                Kilometragem = Query.Rows[0][Campos.Kilometragem].ToString();

                return this;
            }
            catch (Exception)
            {
                return new ObraViaturaCentral();
            }
        }

        /// <summary>
        /// The order is work order, vehicle, plate, mileage, each only when set: a code above 0 or
        /// text that is not empty. GetValores mirrors this exactly. Example: Obra 12, Viatura 0, a
        /// plate of "AB-12" and an empty mileage give the work-order and plate columns with the
        /// values 12 and "AB-12".
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> s = new List<string>();
            try
            {
                if (this.Obra.Codigo > 0)
                {
                    s.Add(ObraViaturaCentral.Campos.CodObra);
                }
                if (this.Viatura.Codigo > 0)
                {
                    s.Add(ObraViaturaCentral.Campos.CodViatura);
                }
                if (!string.IsNullOrEmpty(this.Matricula))
                {
                    s.Add(ObraViaturaCentral.Campos.Matricula);
                }
                if (!string.IsNullOrEmpty(this.Kilometragem))
                {
                    s.Add(ObraViaturaCentral.Campos.Kilometragem);
                }
            }
            catch (Exception)
            {

            }
            return s;
        }

        private List<object> GetValores()
        {
            List<object> s = new List<object>();
            try
            {
                if (this.Obra.Codigo > 0)
                {
                    s.Add(this.Obra.Codigo);
                }
                if (this.Viatura.Codigo > 0)
                {
                    s.Add(this.Viatura.Codigo);
                }
                if (!string.IsNullOrEmpty(this.Matricula))
                {
                    s.Add(this.Matricula);
                }
                if (!string.IsNullOrEmpty(this.Kilometragem))
                {
                    s.Add(this.Kilometragem);
                }
            }
            catch (Exception)
            {
            }
            return s;
        }

        /// <summary>
        /// Inserts whatever Codigo holds and returns the new code converted by Conversor.GetNumero,
        /// or 0 if the connection throws.
        /// </summary>
        public int Inserir()
        {
            int s = 0;

            try
            {
                s = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, this.GetCampos(), this.GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return s;
        }

        public bool Actualizar()
        {
            bool s = false;
            try
            {
                s = Motor.Conexao.Update(Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return s;
        }

        /// <summary>
        /// Searches by accessory code and one text term, matched anywhere in the plate, the brand
        /// description or the work-order description. Single quotes are doubled before the term
        /// goes into the LIKE patterns, so it's becomes it''s. A null term becomes empty, leaving
        /// '%%', which matches any non-null text. Returns an empty table if the query throws.
        /// </summary>
        public static DataTable BuscarAcessorio(int cod, string Descricao)
        {
            DataTable dt = new DataTable();
            try
            {
                Descricao = (Descricao ?? string.Empty).Replace("'", "''");
                string Query = "select viaturas.Codigo, Matricula, Obras.Descricao as Obra, marcas.Descricao as marca " +
                                " from viaturas " +
                                 " join Obras on Obras.Codigo= CodObra" +
                                 " join marcas on marcas.Codigo= Obras.CodMarca" +
                                 " where CodAcessorio = " + cod + " and " +
                                 "(Matricula like '%" + Descricao + "%' " +
                                 " or marcas.Descricao like '%" + Descricao + "%'" +
                                 " or Obras.Descricao like '%" + Descricao + "%')";

                dt = (DataTable)Motor.Conexao.Select(Query);
            }
            catch (Exception)
            {


            }
            return dt;
        }


        /// <summary>
        /// Sets the shared table name before first use.
        /// </summary>
        static ObraViaturaCentral()
        {
            ObraViaturaCentral.Tabela = NPSolucoes.Constante.Tabela.ObraViatura;

        }

        public static class Campos
        {
            public static string Codigo;

            public static string CodObra;

            public static string CodViatura;

            public static string Matricula;

            public static string Kilometragem;

            static Campos()
            {
                ObraViaturaCentral.Campos.Codigo = Campo.Codigo;
                ObraViaturaCentral.Campos.CodObra = Campo.CodObra;
                ObraViaturaCentral.Campos.CodViatura = Campo.CodViatura;
                ObraViaturaCentral.Campos.Matricula = Campo.Matricula;
                ObraViaturaCentral.Campos.Kilometragem = Campo.Kilometragem;
            }


        }
    }
}
