/*
 * Loads, saves and deletes one row of the patient-admission table, which holds the linked
 * consultation's code and a numeric status. It also lists admissions still at status 0, filtered
 * by patient name. Get fills the object from its Codigo and, when ciclos is positive, also loads
 * the linked ConsultaCentral. Inserir and Actualizar send a column list from GetCampos and a value
 * list from GetValores; these must add entries in the same order so each value lands in its
 * column. Inserir turns into an update when Codigo is already positive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NPSolucoes.Constante;
using NPSolucoes;

namespace SyneVo.Hospitalar
{
    public class PacienteInternamentoCentral
    {
        public static string Tabela = Constante.Tabela.PacienteInternamento;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodConsulta = Constante.Campo.CodConsulta;
            public static string status = Constante.Campo.status;
        }


        public int Codigo { get; set; }
        /// <summary>
        /// Only Consulta.Codigo is stored in this table; the other fields of this object are filled
        /// only when Get runs with a positive ciclos.
        /// </summary>
        public ConsultaCentral Consulta = new ConsultaCentral();
        public int status { get; set; }


        public PacienteInternamentoCentral() { }


        public PacienteInternamentoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this object when the row is found. A non-positive Codigo, a missing row or any
        /// exception returns a new instance whose Codigo is 0 instead, so callers should read the
        /// returned object rather than the one they called on.
        /// </summary>
        public PacienteInternamentoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                    return new PacienteInternamentoCentral();

                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);

                if (tabela.Rows.Count <= 0)
                    return new PacienteInternamentoCentral();

                this.Consulta.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodConsulta]);
                this.status = Conversor.GetNumero(tabela.Rows[0][Campos.status]);

                // A ciclos of 0 or less stops after this row's own columns; a positive value is
                // passed unchanged to the consultation's Get.
                if (ciclos <= 0)
                    return this;

                this.Consulta.Get(ciclos);

                return this;
            }
            catch (Exception)
            {

                return new PacienteInternamentoCentral();
            }
        }
        List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

         
                try
                {
                    if (Consulta.Codigo > 0)
                        Campos.Add(PacienteInternamentoCentral.Campos.CodConsulta);

                    // status is an int that defaults to 0, so it is written on every insert and
                    // update unless set negative; GetValores applies the same tests in the same
                    // order.
                    if (status >= 0)
                        Campos.Add(PacienteInternamentoCentral.Campos.status);
                }
                catch (Exception) { }

                return Campos;
            }

        List<object> GetValores()
        {
            List<object> Campos = new List<object>();

            try
            {
                if (Consulta.Codigo > 0)
                    Campos.Add(Consulta.Codigo);



                if (this.status >= 0)
                    Campos.Add(status);
            }
            catch (Exception) { }

            return Campos;
        }

        public int Inserir()
        {
            // A record that already has a code is updated instead of inserted, so Inserir serves
            // for both cases.
            if (this.Codigo > 0)
                return Actualizar();

            try
            {
                this.Codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {

                return 0;
            }

            return this.Codigo;
        }
        public int Actualizar()
        {
            try
            {

                // The result of Update is shown to the user as text, and the method returns Codigo
                // whenever no exception is thrown, whatever Update reported.
                MessageBox.Show(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo) + "");
            }
            catch (Exception)
            {
                return 0;
            }

            return this.Codigo;
        }
        public bool Eliminar()
        {
            bool retorno = false;

            try
            {
                // An exception leaves retorno false. With Codigo 0 the criterion becomes Codigo=0
                // (column name from Campos).
                retorno = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + this.Codigo);
            }
            catch (Exception)
            {

            }

            return retorno;
        }

        /// <summary>
        /// Returns admissions with status 0 whose entity name contains text, reached through
        /// consultation, document and entity joins. Single quotes are doubled so the text stays
        /// inside the SQL literal. Null text becomes an empty pattern '%%', which matches every
        /// name. On failure an empty DataTable is returned.
        /// </summary>
        public static DataTable BuscaPacientesPorInternar(string text)
        {
            DataTable dt = new DataTable();


            try
            {
                string SQL = @"select pacienteinternamento.Codigo, entidades.Nome, entidades.contribuinte from pacienteinternamento 
                                join consulta on consulta.Codigo = pacienteinternamento.CodConsulta
                                join documentos on documentos.Codigo = consulta.CodDocumento
                                join entidades on entidades.Codigo = documentos.CodEntidade
                                where pacienteinternamento.status = 0 and entidades.Nome like '%" + (text ?? "").Replace("'", "''") + "%';";
                dt = (DataTable)Motor.Conexao.Select(SQL);
            }
            catch (Exception)
            {
            }
            return dt;
        }
    }
}
