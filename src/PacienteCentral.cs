/*
 * Maps a patient row, keyed by its entity code, to an object that refers to that entity and to
 * several lookup records by code. Get reads the row whose CodEntidade matches and, when ciclos is
 * positive, also loads those related objects. Inserir sets status to 1 and inserts, or delegates
 * to Actualizar when Codigo is already positive. Both write paths send a column list and a value
 * list built with matching conditions so they line up by position. Two static searches return
 * DataTables of patients with status 1, filtered by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SyneVo
{
    public class PacienteCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Pacientes;

        public class Campos
        {
            /// <summary>
            /// Codigo maps to the CodEntidade column, so a patient's key is its entity's code.
            /// </summary>
            public static String Codigo = NPSolucoes.Constante.Campo.CodEntidade;
            public static String CodTipoSanguino = NPSolucoes.Constante.Campo.CodTipoSanguino;
            public static String CodEscolaridade = NPSolucoes.Constante.Campo.CodEscolaridade;
            public static String CodFatorRh = NPSolucoes.Constante.Campo.CodFatorRh;
            public static String CodConvenio = NPSolucoes.Constante.Campo.CodConvenio;
            public static String DataNascimento = NPSolucoes.Constante.Campo.DataNascimento;
            public static String DataVencimento = NPSolucoes.Constante.Campo.DataVencimento;
            public static String CodMunicipio = NPSolucoes.Constante.Campo.CodMunicipio;
            public static String CodEstadoCivil = NPSolucoes.Constante.Campo.CodEstadoCivil;
            public static String CodSexo = NPSolucoes.Constante.Campo.CodSexo;
            public static String Email = NPSolucoes.Constante.Campo.Email;
            public static string Telefone = NPSolucoes.Constante.Campo.Telefone;
            public static string Carteira = NPSolucoes.Constante.Campo.Carteira;
            public static string Falecido = NPSolucoes.Constante.Campo.Falecido;
            public static string DataObito = NPSolucoes.Constante.Campo.DataObito;
            public static string EnvioMensagem = NPSolucoes.Constante.Campo.EnvioMensagem;
            public static string EnvioEmail = NPSolucoes.Constante.Campo.EnvioEmail;
            public static string status = NPSolucoes.Constante.Campo.status;

        }
        /// <summary>
        /// Key used by Get and Actualizar; Get does not set it, and instead copies the key column
        /// into Entidade.Codigo.
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// A date equal to default(DateTime) is treated as unset and is left out of writes.
        /// </summary>
        public DateTime DataNascimento { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataObito { get; set; }
        /// <summary>
        /// These flags and status are written whenever they are zero or more, so a value of 0 is
        /// stored.
        /// </summary>
        public int Falecido { get; set; }
        public int EnvioMensagem { get; set; }
        public int EnvioEmail { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string Carteira { get; set; }

        public int status { get; set; }

        /// <summary>
        /// Each related object starts empty. Get puts the codes read from the row into them, and
        /// their other fields are loaded only when ciclos is positive.
        /// </summary>
        public SyneVo.EntidadeCentral Entidade = new SyneVo.EntidadeCentral();
        public MunicipioCentral Municipio = new MunicipioCentral();
        public EstadoCivilCentral EstadoCivil = new EstadoCivilCentral();
        public SexoCentral Sexo = new SexoCentral();
        public TipoSanguinoCentral TipoSanguino = new TipoSanguinoCentral();
        public FactorRhCentral FactorRh = new FactorRhCentral();
        public ConvenioCentral Convenio = new ConvenioCentral();
        public EscolaridadeCentral Escolaridade = new EscolaridadeCentral();

        public PacienteCentral()
        {
        }

        public PacienteCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills this instance from the patient row and returns it. Codigo 0 or no row gives a new
        /// empty object. An exception shows a modal message box with the exception text, so the
        /// caller waits until it is closed, and then also returns an empty object.
        /// </summary>
        public PacienteCentral Get(int ciclos)
        {
            try
            {if (Codigo == 0)
                {
                    return new PacienteCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.CodEntidade + " =" + Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new PacienteCentral();
                }
                // The key column is turned into a string before GetNumero, unlike the other
                // numeric columns.
                this.Entidade.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Codigo].ToString());

                this.DataNascimento = NPSolucoes.Conversor.GetDate(dt.Rows[0][Campos.DataNascimento]);
                this.DataVencimento = NPSolucoes.Conversor.GetDate(dt.Rows[0][Campos.DataVencimento]);
                this.DataObito = NPSolucoes.Conversor.GetDate(dt.Rows[0][Campos.DataObito]);
                this.Municipio.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodMunicipio]);
                this.EstadoCivil.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodEstadoCivil]);
                this.Sexo.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodSexo]);
                this.TipoSanguino.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodTipoSanguino]);
                this.FactorRh.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodFatorRh]);
                this.Escolaridade.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodEscolaridade]);
                this.Convenio.Codigo = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.CodConvenio]);
                this.Email = dt.Rows[0][Campos.Email].ToString();
                this.Telefone = dt.Rows[0][Campos.Telefone].ToString();
                this.Carteira = dt.Rows[0][Campos.Carteira].ToString();
                this.Falecido = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.Falecido]);
                this.EnvioMensagem= NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.EnvioMensagem]);
                this.EnvioEmail = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.EnvioEmail]);
                this.status = NPSolucoes.Conversor.GetNumero(dt.Rows[0][Campos.status]);

                // With ciclos 0 or less, only codes, dates, strings and flags are filled.
                if (ciclos <= 0)
                {
                    return this;
                }
                    // Entidade and Municipio receive ciclos unchanged, and the other six loaders
                    // take no depth argument; e.g. Get(1) calls Entidade.Get(1) and
                    // Municipio.Get(1).
                    Entidade.Get(ciclos);
                    Municipio.Get(ciclos);
                    Sexo.Get();
                    EstadoCivil.Get();
                    TipoSanguino.Get();
                    FactorRh.Get();
                    Escolaridade.Get();
                    Convenio.Get();
                return this;

            }
            catch (Exception ex)
            {
                MessageBox.Show("erro ao carregar  " + ex);
                return new PacienteCentral();
            }
        }

        /// <summary>
        /// Builds the column list for writes, skipping codes of zero or less, default dates, and
        /// null or empty strings, while the flags and status are included whenever they are zero or
        /// more. GetValores repeats each test in the same order because the two lists are paired by
        /// position, so a new column must be added at the same place in both.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (Entidade.Codigo > 0)
                {
                    campos.Add(Campos.Codigo);
                }
                if (DataNascimento != new DateTime())
                {
                    campos.Add(Campos.DataNascimento);
                }
                if (Municipio.Codigo > 0) 
                {
                    campos.Add(Campos.CodMunicipio);
                }
                if (EstadoCivil.Codigo > 0) 
                {
                    campos.Add(Campos.CodEstadoCivil);
                }
                if (Sexo.Codigo > 0) 
                {
                    campos.Add(Campos.CodSexo);
                }
                if (TipoSanguino.Codigo > 0) 
                {
                    campos.Add(Campos.CodTipoSanguino);
                }
                if (FactorRh.Codigo > 0) 
                {
                    campos.Add(Campos.CodFatorRh);
                }
                if (Escolaridade.Codigo > 0) 
                {
                    campos.Add(Campos.CodEscolaridade);
                }
                if (Convenio.Codigo > 0) 
                {
                    campos.Add(Campos.CodConvenio);
                }
                if (DataVencimento != new DateTime()) 
                {
                    campos.Add(Campos.DataVencimento);
                }
                if (!string.IsNullOrEmpty(Email))
                {
                    campos.Add(Campos.Email);
                }
                if (!string.IsNullOrEmpty(Telefone))
                {
                    campos.Add(Campos.Telefone);
                }
                if (!string.IsNullOrEmpty(Carteira))
                {
                    campos.Add(Campos.Carteira);
                }
                if (Falecido >= 0) 
                {
                    campos.Add(Campos.Falecido);
                }
                if (DataObito != new DateTime())
                {
                    campos.Add(Campos.DataObito);
                }
                if (EnvioMensagem >= 0)
                {
                    campos.Add(Campos.EnvioMensagem);
                }
                if (EnvioEmail >= 0)
                {
                    campos.Add(Campos.EnvioEmail);
                }
                if (status >= 0)
                {
                    campos.Add(Campos.status);
                }
            }
            catch (Exception)
            {
            }
            return campos;
        }

        /// <summary>
        /// Example: Entidade.Codigo 12, a birth date, Sexo.Codigo 2, no other codes, empty strings,
        /// Falecido 0, EnvioMensagem 1, EnvioEmail 0 and status 1 give the values 12, the date, 2,
        /// 0, 1, 0, 1, matching seven column names.
        /// </summary>
        List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (Entidade.Codigo > 0)
                {
                    valores.Add(Entidade.Codigo);
                }
                if (DataNascimento != new DateTime())
                {
                    valores.Add(DataNascimento);
                }
                if (Municipio.Codigo > 0)
                {
                    valores.Add(Municipio.Codigo);
                }
                if (EstadoCivil.Codigo > 0)
                {
                    valores.Add(EstadoCivil.Codigo);
                }
                if (Sexo.Codigo > 0)
                {
                    valores.Add(Sexo.Codigo);
                }
                if (TipoSanguino.Codigo > 0)
                {
                    valores.Add(TipoSanguino.Codigo);
                }
                if (FactorRh.Codigo > 0)
                {
                    valores.Add(FactorRh.Codigo);
                }
                if (Escolaridade.Codigo > 0)
                {
                    valores.Add(Escolaridade.Codigo);
                }
                if (Convenio.Codigo > 0)
                {
                    valores.Add(Convenio.Codigo);
                }
                if (DataVencimento != new DateTime())
                {
                    valores.Add(DataVencimento);
                }
                if (!String.IsNullOrEmpty(Email))
                {
                    valores.Add(Email);
                }
                if (!String.IsNullOrEmpty(Telefone))
                {
                    valores.Add(Telefone);
                }
                if (!string.IsNullOrEmpty(Carteira))
                {
                    valores.Add(Carteira);
                }
                if (Falecido >= 0)
                {
                    valores.Add(Falecido);
                }
                if (DataObito != new DateTime())
                {
                    valores.Add(DataObito);
                }
                if (EnvioMensagem >= 0)
                {
                    valores.Add(EnvioMensagem);
                }
                if (EnvioEmail >= 0)
                {
                    valores.Add(EnvioEmail);
                }
                if (status >= 0)
                {
                    valores.Add(status);
                }
            }
            catch (Exception)
            {
            }
            return valores;
        }

        public static DataTable GetContratos(int Codigo)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "";
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }
        
        /// <summary>
        /// A positive Codigo routes the call to Actualizar. Otherwise status is set to 1 before the
        /// lists are built, so a new patient is stored with the status value that both searches
        /// below filter on.
        /// </summary>
        public bool Inserir()
        {
            bool inserir = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            status = 1;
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
                // The last argument is a criterion string made of the key column name, "=" and the
                // number, e.g. Codigo 12 ends in "=12".
                actualizar = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Campos.Codigo+"="+Codigo.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return actualizar;
        }

        /// <summary>
        /// Returns patients with status 1 whose entity name contains Nome, joined to the convenio,
        /// entity and sex tables. Because these are inner joins, a patient missing any of those
        /// links is not returned.
        /// </summary>
        public static DataTable BuscarPaciente(string Nome)
        {
            DataTable dt = new DataTable();
            try
            {
                // Null becomes an empty string, giving like '%%', which matches any non-null name.
                // Each single quote is doubled so it stays inside the SQL literal.
                string nomeSeguro = (Nome ?? "").Replace("'", "''");
                string sql = "select Pacientes.CodEntidade as Codigo, Entidades.Nome, Pacientes.DataNascimento, Pacientes.EnvioMensagem, Sexo.Descricao as Sexo, Convenio.Descricao, Pacientes.Telefone, Pacientes.Falecido from Pacientes";
                sql += " join Convenio on Convenio.Codigo=Pacientes.CodConvenio join Entidades on Entidades.Codigo=Pacientes.CodEntidade join Sexo on Sexo.Codigo=Pacientes.CodSexo where entidades.Nome like '%"+ nomeSeguro + "%' and Pacientes.status=1";
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Shorter lookup returning code, name and contribuinte for patients with status 1 by name
        /// fragment. It joins only the entity table, so patients are listed even without convenio
        /// or sex rows.
        /// </summary>
        public static DataTable BuscarEntidade(string text)
        {
            DataTable dt = new DataTable();
            try
            {
                // Same null handling and quote doubling as in BuscarPaciente.
                string textoSeguro = (text ?? "").Replace("'", "''");
                string sql = @"select Pacientes.CodEntidade as Codigo, entidades.nome, entidades.contribuinte from Pacientes  
                                join Entidades on Entidades.Codigo=Pacientes.CodEntidade
                                where entidades.Nome like '%" + textoSeguro +"%' and Pacientes.status=1";
                dt = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return dt;
        }
    }
}
