/*
 * Maps one licence row to an object and runs reporting and checking queries over certification and
 * activation tables, all through the remote connection Motor.conexaoRemota. An instance is built
 * from a code and filled by Get, or filled by hand and written by Inserir, which turns the set
 * properties into matching column and value lists. The static methods build SQL text, run it and
 * return a DataTable or a count; when anything throws they return an empty table or zero.
 * VerificarLicenca cuts a licence string into fixed-width parts and checks each part against a
 * stored certification.
 */
using System;
using System.Collections.Generic;
using NPSolucoes.Constante;
using NPSolucoes;
using System.Data;

using System.Net.Mail;

namespace SyneVo
{
    public class LicencaCentral
    {
        /// <summary>
        /// Maps each property to its column-name constant in Campo, so Get reads the same column
        /// names that GetCampos writes.
        /// </summary>
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Campo.Codigo;
            public static string Descricao = Campo.Descricao;
            public static string Qtdade = Campo.Qtdade;
            public static string Preco = Campo.Preco;
            public static string Status = Campo.status;

        }

        public static string Tabela = NPSolucoes.Constante.Tabela.Licencas;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public double Qtdade { get; set; }
        public double Preco { get; set; }
        public int Status { get; set; }

        public LicencaCentral()
        {

        }

        /// <summary>
        /// Takes object so a raw DataRow cell can be passed straight in; Conversor.GetNumero turns
        /// it into the int key.
        /// </summary>
        public LicencaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills this instance from the row whose code equals Codigo and returns this same
        /// instance. When Codigo is 0, no row matches, or any step throws, it returns a new blank
        /// object instead, so callers must use the returned object.
        /// </summary>
        public LicencaCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new LicencaCentral();
                }

                // For example, Codigo 7 gives the criterion "<code column> =7"; only the first
                // returned row is read.
                DataTable linha = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Campo.Codigo + " =" + this.Codigo);

                if (linha.Rows.Count <= 0)
                {
                    return new LicencaCentral();
                }
                this.Descricao = linha.Rows[0][Campos.Descricao].ToString();
                this.Preco = Conversor.GetDouble(linha.Rows[0][Campos.Preco]);
                this.Qtdade = Conversor.GetDouble(linha.Rows[0][Campos.Qtdade]);
                this.Status = Conversor.GetNumero(linha.Rows[0][Campos.Status]);

                return this;

            }
            catch (Exception)
            {
                return new LicencaCentral();
            }
        }

        /// <summary>
        /// GetCampos and GetValores must test the same conditions in the same order, because the
        /// insert pairs the column at index i with the value at index i; changing one without the
        /// other writes values into the wrong columns.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(this.Descricao))
                {
                    lista.Add(Campos.Descricao);
                }
                // Price and quantity are sent only when above zero, so a price of 0 leaves the
                // column out of the insert instead of writing 0. Status is sent whenever it is not
                // negative.
                if (this.Preco >0)
                {
                    lista.Add(Campos.Preco);
                }
                if (this.Qtdade >0)
                {
                    lista.Add(Campos.Qtdade);
                }
                if (Status >= 0)
                {
                    lista.Add(Campos.Status);
                }
            }
            catch (Exception) { }
            return lista;
        }

        /// <summary>
        /// Values in the same order and under the same tests as GetCampos.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {


                if (!String.IsNullOrEmpty(this.Descricao))
                {
                    lista.Add(Descricao);
                }

                if (this.Preco >0)
                {
                    lista.Add(Preco);
                }
                if (this.Qtdade >0)
                {
                    lista.Add(Qtdade);
                }
                if (Status >= 0)
                {
                    lista.Add(Status);
                }

            }
            catch (Exception) { }
            return lista;
        }

        /// <summary>
        /// Status is forced to 1 before the lists are built, so a row written here carries status
        /// 1, the value the status filters in the queries below select. Returns false when the
        /// insert throws.
        /// </summary>
        public bool Inserir()
        {
            bool retorno = false;
            this.Status = 1;
            try
            {
                retorno = Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception) { return false; }
            return retorno;
        }

        /// <summary>
        /// Certifications with status 1, joined to their licence, entity and module. A remote
        /// profile code above 1 narrows the result to codParceiro's entity; profile 1 or below sees
        /// every entity.
        /// </summary>
        public static DataTable GetLicencaValidas(int codParceiro)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "select CertificacaoTrunfo.codigo, Modulos.descricao, Licencas.descricao as Licencas, CertificacaoTrunfo.preco,Licencas.qtdade, CertificacaoTrunfo.Ano, ";
                sql += "Entidades.Nome, CertificacaoTrunfo.Data from CertificacaoTrunfo join Licencas on Licencas.codigo=CertificacaoTrunfo.codlicenca join ";
                sql += "Entidades on Entidades.Codigo=CertificacaoTrunfo.CodEntidade join Modulos on Modulos.codigo=CertificacaoTrunfo.codmodulo ";
                sql += "where CertificacaoTrunfo.status=1";
                if (Motor.UtizadorCodPerfilRemoto > 1) {
                    sql += " and CertificacaoTrunfo.CodEntidade=" + codParceiro;
                }
                tabela = Motor.conexaoRemota.Select(sql);
            }
            catch (Exception) { }
            return tabela;

        }
        /// <summary>
        /// Same join as GetLicencaValidas without the Data column, but always narrowed to
        /// codParceiro and to the running Motor.Modulo, whatever the profile.
        /// </summary>
        public static DataTable GetLicencaValidasParceiro(int codParceiro)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "select CertificacaoTrunfo.codigo, Modulos.descricao, Licencas.descricao as Licencas, CertificacaoTrunfo.preco,Licencas.qtdade, CertificacaoTrunfo.Ano, ";
                sql += "Entidades.Nome from CertificacaoTrunfo join Licencas on Licencas.codigo=CertificacaoTrunfo.codlicenca join ";
                sql += "Entidades on Entidades.Codigo=CertificacaoTrunfo.CodEntidade join Modulos on Modulos.codigo=CertificacaoTrunfo.codmodulo ";
                sql += "where CertificacaoTrunfo.status=1";
                sql += " and CertificacaoTrunfo.CodEntidade=" + codParceiro + " and Modulos.Codigo=" + Motor.Modulo;
                tabela = Motor.conexaoRemota.Select(sql);
            }
            catch (Exception) { }
            return tabela;

        }

        /// <summary>
        /// Counts activations per TrunfoB group, highest count first; the column named Codigo holds
        /// that count, not a record code. The partner filter is appended to the ON clause of an
        /// inner join, which drops the same rows a WHERE filter would.
        /// </summary>
        public static DataTable getLicencaActivadas(int codParceiro)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "SELECT COUNT(CertificacaoActivas.Codigo) as Codigo, CertificacaoActivas.Descricao, CertificacaoActivas.Provincia, ";
                sql += "CertificacaoActivas.Telefone FROM CertificacaoActivas join CertificacaoTrunfo on ";
                sql += "CertificacaoTrunfo.codigo=CertificacaoActivas.CodCertificacao";
                if (Motor.UtizadorCodPerfilRemoto >1) {
                    sql += " and CertificacaoTrunfo.CodEntidade=" + codParceiro;
                }
                sql += " GROUP by CertificacaoActivas.TrunfoB ORDER by Codigo desc";
                tabela = Motor.conexaoRemota.Select(sql);
            }
            catch (Exception) { }
            return tabela;

        }

        /// <summary>
        /// Activations dated from Inicio to Fim, both ends included by BETWEEN, with dates
        /// formatted by Motor.GetDataMysql. Here the partner filter depends on codParceiro being
        /// above 0, not on the profile, so passing 0 returns every entity.
        /// </summary>
        public static DataTable getLicencaActivadas(int codParceiro, DateTime Inicio, DateTime Fim)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "SELECT Entidades.Nome, CertificacaoActivas.Descricao, Modulos.Descricao as Modulo, CertificacaoActivas.Provincia, ";
                sql += "CertificacaoActivas.Telefone, CertificacaoActivas.data FROM CertificacaoActivas join CertificacaoTrunfo on ";
                sql += "CertificacaoTrunfo.codigo=CertificacaoActivas.CodCertificacao join Modulos on Modulos.Codigo=CertificacaoTrunfo.CodModulo ";
                sql += "JOIN Entidades on Entidades.Codigo=CertificacaoTrunfo.CodEntidade";
                sql += " where CertificacaoActivas.data between '" + Motor.GetDataMysql(Inicio) + "' and '" + Motor.GetDataMysql(Fim) + "'";
                if (codParceiro>0) {
                    sql += " and CertificacaoTrunfo.CodEntidade=" + codParceiro;
                }
                tabela = Motor.conexaoRemota.Select(sql);
            }
            catch (Exception) { }
            return tabela;

        }

        /// <summary>
        /// Number of activations under codParceiro's certifications, read from the single Total
        /// row; 0 when no row comes back or the query throws.
        /// </summary>
        public static double getLicencaActivadasParceiro(int codParceiro)
        {
            double total = 0;
            try
            {
                string sql = "SELECT count(CertificacaoActivas.Codigo) as Total FROM CertificacaoActivas join CertificacaoTrunfo on ";
                sql += "CertificacaoTrunfo.codigo=CertificacaoActivas.CodCertificacao JOIN Entidades on Entidades.Codigo=CertificacaoTrunfo.CodEntidade";
                sql += " where CertificacaoTrunfo.CodEntidade=" + codParceiro;
                DataTable tabela = Motor.conexaoRemota.Select(sql);
                if (tabela.Rows.Count > 0)
                {
                    total = Conversor.GetDouble(tabela.Rows[0]["Total"]);
                }
            }
            catch (Exception) { }
            return total;

        }
        /// <summary>
        /// Number of certifications of the entity, whatever their status; 0 when no row comes back
        /// or the query throws.
        /// </summary>
        public static double getTotalLicencaParceiro(int codParceiro)
        {
            double total = 0;
            try
            {
                string sql = "SELECT count(CertificacaoTrunfo.Codigo) as Total FROM CertificacaoTrunfo JOIN Entidades on Entidades.Codigo=CertificacaoTrunfo.CodEntidade";
                sql += " where CertificacaoTrunfo.CodEntidade=" + codParceiro;
                DataTable tabela = Motor.conexaoRemota.Select(sql);
                if (tabela.Rows.Count > 0)
                {
                    total = Conversor.GetDouble(tabela.Rows[0]["Total"]);
                }
            }
            catch (Exception) { }
            return total;

        }
        /// <summary>
        /// Activations across every entity flagged Parceiro=1; takes no partner argument.
        /// </summary>
        public static double getTotalLicencaActivadasParceiro()
        {
            double total = 0;
            try
            {
                string sql = "SELECT count(CertificacaoActivas.Codigo) as Total FROM CertificacaoActivas join CertificacaoTrunfo on ";
                sql += "CertificacaoTrunfo.codigo=CertificacaoActivas.CodCertificacao JOIN Entidades on Entidades.Codigo=CertificacaoTrunfo.CodEntidade";
                sql += " where Entidades.Parceiro=1";
                DataTable tabela = Motor.conexaoRemota.Select(sql);
                if (tabela.Rows.Count > 0)
                {
                    total = Conversor.GetDouble(tabela.Rows[0]["Total"]);
                }
            }
            catch (Exception) { }
            return total;

        }
        /// <summary>
        /// Returns the code of the certification the licence belongs to, or 0 when no status-1
        /// certification matches, any part differs, or anything throws, including a string too
        /// short for the substrings below. The licence is encrypted and compared with LIKE to the
        /// stored Descricao; only the first matching row is checked.
        /// </summary>
        public static int VerificarLicenca(string Licenca)
        {
            int retorno = 0;
            try
            {
                string criterio = "Descricao like '" + NPSolucoes.Criptografia.criptografar(Licenca, true) + "' and status =1";
                DataTable rst = Motor.BuscarTabela_com_CriterioRemoto(CertificacaoCentral.Tabela, criterio);
                if (rst.Rows.Count > 0)
                {
                    CertificacaoCentral aux = new CertificacaoCentral(Conversor.GetNumero(rst.Rows[0][0])).Get(1);
                    // Fixed layout: characters 0 to 5 hold the code, 6 to 14 the key, 15 to 19 the
                    // company and 20 the module. A 21-character licence therefore yields all four
                    // parts.
                    int codigo = Conversor.GetNumero(Licenca.Substring(0, 6));
                    int Empresa = Conversor.GetNumero(Licenca.Substring(15, 5));
                    int Chave = Conversor.GetNumero(Licenca.Substring(6, 9));
                    int Modulo = Conversor.GetNumero(Licenca.Substring(20, 1));

                    // The module width follows the running module, not the licence: when
                    // Motor.Modulo is 10 or more, two characters (20 and 21) are read, so the
                    // licence must be at least 22 characters long.
                    if (Motor.Modulo > 9)
                    {
                        Modulo = Conversor.GetNumero(Licenca.Substring(20, 2));
                    }

                    // All three checks must pass: the code against the decrypted Referencia
                    // description, the module against the certification's module code, and the key
                    // against characters 6 to 14 of the certification's own decrypted description.
                    if (codigo != Conversor.GetNumero(NPSolucoes.Criptografia.decriptografar(aux.Referencia.Descricao, true)))
                    {
                        return 0;
                    }
                    if (Modulo != aux.Modulo.Codigo)
                    {
                        return 0;
                    }
                    if (Chave != Conversor.GetNumero(NPSolucoes.Criptografia.decriptografar(aux.Descricao, true).Substring(6, 9)))
                    {
                        return 0;
                    }
                    retorno = aux.Codigo;
                }
            }
            catch (Exception) { }
            return retorno;
        }

        /// <summary>
        /// Activations with no vencimento yet, with their TrunfoG value.
        /// </summary>
        public static DataTable getLicencaActivadasRenovar()
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "SELECT codigo, TrunfoG FROM CertificacaoActivas where vencimento is null";
                tabela = Motor.conexaoRemota.Select(sql);
            }
            catch (Exception) { }
            return tabela;
        }


        /// <summary>
        /// Activations whose vencimento falls between now and 30 days from now, soonest first,
        /// using MySQL's now() and DATE_ADD. With a profile above 1 the filter uses the logged-in
        /// entity Motor.UtilizadorCodEntidadeRemoto, not a parameter.
        /// </summary>
        public static DataTable GetLicencasPorRenovar()
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql = "SELECT CertificacaoActivas.Descricao, Provincia, Rua, Telefone, Vencimento, Entidades.Nome FROM CertificacaoActivas join CertificacaoTrunfo on CertificacaoTrunfo.Codigo=CertificacaoActivas.CodCertificacao join Entidades on Entidades.codigo=CertificacaoTrunfo.CodEntidade  WHERE vencimento>=now() and Vencimento<=DATE_ADD(now(),INTERVAL 30 DAY)";
                if (Motor.UtizadorCodPerfilRemoto >1) {
                    sql += " and CertificacaoTrunfo.CodEntidade=" + Motor.UtilizadorCodEntidadeRemoto;
                }
                sql += " order by Vencimento asc";
                tabela = Motor.conexaoRemota.Select(sql);
            }
            catch (Exception) { }
            return tabela;
        }
    }
}
