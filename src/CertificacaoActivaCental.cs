/*
 * Maps one row of the CertificacaoActivas table on the remote connection to an object and back.
 * The two static queries find rows by encrypted identifiers and return a DataTable, which is empty
 * on failure. One query uses the company Nif alone; the other also uses the values from
 * PC.GetCPUId and PC.GetMotherBoardId. Get loads one row by Codigo into the instance. Inserir and
 * Actualizar write it back through GetCampos and GetValores, which build parallel lists of column
 * names and values, keeping only the properties that hold a value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class CertificacaoActivaCental
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.CertificacaoActivas;

        /// <summary>
        /// Column names come from the shared Campo constants, so each property is tied to its
        /// column here and not by matching names; telefone maps to the Telefone property and
        /// Edificio to Edifico.
        /// </summary>
        public class Campos
        {
            public static string Codigo = Campo.Codigo;
            public static string CodCertificacao = Campo.CodCertificacao;
            public static string Descricao = Campo.Descricao;
            public static string telefone = Campo.Telefone;
            public static string Email = Campo.Email;
            public static string Provincia = Campo.Provincia;
            public static string Cidade = Campo.Cidade;
            public static string Rua = Campo.Rua;
            public static string Edificio = Campo.Edificio;
            public static string TrunfoA = Campo.TrunfoA;
            public static string TrunfoB = Campo.TrunfoB;
            public static string TrunfoC = Campo.TrunfoC;
            public static string TrunfoD = Campo.TrunfoD;
            public static string TrunfoE = Campo.TrunfoE;
            public static string TrunfoF = Campo.TrunfoF;
            public static string TrunfoG = Campo.TrunfoG;
            public static string TrunfoH = Campo.TrunfoH;
            public static string TrunfoI = Campo.TrunfoI;
            public static string Vencimento = Campo.Vencimento;
            public static string Ano = Campo.Ano;
            public static string CodEmpresa = Campo.CodEmpresa;
        }

        public int Codigo { get; set; }
        public string TrunfoA { get; set; }
        public string Descricao { get; set; }
        public string TrunfoB { get; set; }
        public string TrunfoC { get; set; }
        public string TrunfoD { get; set; }
        public string TrunfoE { get; set; }
        public string TrunfoF { get; set; }
        public string TrunfoG { get; set; }
        public string TrunfoH { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Provincia { get; set; }
        public string Cidade { get; set; }
        public string Rua { get; set; }
        public string Edifico { get; set; }
        public DateTime Vencimento { get; set; }
        public int Ano { get; set; }
        public int CodEmpresa { get; set; }
        /// <summary>
        /// Its Codigo is written as CodCertificacao. It starts as an empty instance, so that column
        /// is skipped until a caller sets a positive code on it.
        /// </summary>
        public CertificacaoCentral certifica = new CertificacaoCentral();
        public CertificacaoActivaCental()
        {

        }

        /// <summary>
        /// Sets only the key; call Get to load the rest of the row.
        /// </summary>
        public CertificacaoActivaCental(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        public static System.Data.DataTable RecuperarMinhaLinceca() {
            System.Data.DataTable dt = new System.Data.DataTable();
            try { 
            // Each identifier is encrypted with the same call and flag, then escaped, so the LIKE
            // compares encrypted text with encrypted text; a row is returned only when trunfob,
            // trunfoc and trunfod all match.
            string sqlConsultaLicenca = "SELECT*FROM " + NPSolucoes.Constante.Tabela.CertificacaoActivas + " where trunfob like '" + EscaparTexto(NPSolucoes.Criptografia.criptografar(Motor.Empresa.Nif, false)) + "' and trunfoc like '" + EscaparTexto(NPSolucoes.Criptografia.criptografar(NPSolucoes.PC.GetCPUId(), false)) + "' and trunfod like '" + EscaparTexto(NPSolucoes.Criptografia.criptografar(NPSolucoes.PC.GetMotherBoardId(), false)) + "'";
            // The cast expects Select to return a DataTable. Any failure here, such as a failed
            // cast or a lost connection, lands in the empty catch, and the method returns the
            // empty table created above.
            dt =(System.Data.DataTable)Motor.conexaoRemota.Select(sqlConsultaLicenca);
            return dt;
            } catch (Exception) {
            }
            return dt;
        }

        /// <summary>
        /// Filters only on trunfob, so it returns every row for the current company's Nif, whatever
        /// values the machine columns hold.
        /// </summary>
        public static System.Data.DataTable RecuperarMinhaLincecaEmpresa() {
            System.Data.DataTable dt = new System.Data.DataTable();
            try { 
            string sqlConsultaLicenca = "SELECT*FROM " + NPSolucoes.Constante.Tabela.CertificacaoActivas + " where trunfob like '" + EscaparTexto(NPSolucoes.Criptografia.criptografar(Motor.Empresa.Nif, false)) + "'";
            dt =(System.Data.DataTable)Motor.conexaoRemota.Select(sqlConsultaLicenca);
            return dt;
            } catch (Exception) {
            }
            return dt;
        }

        /// <summary>
        /// Doubles single quotes, and backslashes on MySQL, so a value cannot close the SQL string literal. Null passes
        /// through unchanged, and concatenating it then yields an empty pattern.
        /// </summary>
        static string EscaparTexto(string valor)
        {
            if (valor != null && NPSolucoesSGBD.Definicoes.SGBD == NPSolucoes.Constante.SGBD.MySQL) valor = valor.Replace("\\", "\\\\");
            // For the input it's, the result on any SGBD is it''s; on MySQL each backslash is also
            // doubled first.
            return valor == null ? valor : valor.Replace("'", "''");
        }

        /// <summary>
        /// Returns this with its fields filled when the row exists. For Codigo 0, no row or any
        /// exception it returns a fresh instance whose Codigo is 0, which is how a caller can tell
        /// that the load failed.
        /// </summary>
        public CertificacaoActivaCental Get()
        {
            try
            {
                if (Codigo == 0)
                    return new CertificacaoActivaCental();

                // Codigo is an int, so the criterion needs no quoting; only the first row returned
                // is read.
                DataTable dt_certificacaoActiva = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Campo.Codigo + " =" + Codigo.ToString());

                if (dt_certificacaoActiva.Rows.Count <= 0)
                    return new CertificacaoActivaCental();

                // Only Descricao, Trunfo A to H, Vencimento, Ano and CodEmpresa are read back;
                // Telefone, Email, the address fields and certifica keep whatever they held before
                // the call.
                TrunfoA = dt_certificacaoActiva.Rows[0][Campos.TrunfoA].ToString();
                Descricao = dt_certificacaoActiva.Rows[0][Campos.Descricao].ToString();
                TrunfoB = dt_certificacaoActiva.Rows[0][Campos.TrunfoB].ToString();
                TrunfoC = dt_certificacaoActiva.Rows[0][Campos.TrunfoC].ToString();
                TrunfoD = dt_certificacaoActiva.Rows[0][Campos.TrunfoD].ToString();
                TrunfoE = dt_certificacaoActiva.Rows[0][Campos.TrunfoE].ToString();
                TrunfoF = dt_certificacaoActiva.Rows[0][Campos.TrunfoF].ToString();
                TrunfoG = dt_certificacaoActiva.Rows[0][Campos.TrunfoG].ToString();
                TrunfoH = dt_certificacaoActiva.Rows[0][Campos.TrunfoH].ToString();
                Vencimento = Conversor.GetDate(dt_certificacaoActiva.Rows[0][Campos.Vencimento]);
                Ano = Conversor.GetNumero(dt_certificacaoActiva.Rows[0][Campos.Ano]);
                CodEmpresa = Conversor.GetNumero(dt_certificacaoActiva.Rows[0][Campos.CodEmpresa]);
                return this;
            }
            catch (Exception)
            {

                return new CertificacaoActivaCental();
            }
        }
        /// <summary>
        /// Each check here has a twin in GetValores in the same order, so name i and value i
        /// describe the same column. Adding, removing or reordering a check in only one of the two
        /// shifts every later value onto the wrong column.
        /// </summary>
        List<string> GetCampos()
        {
            var listaCampos = new List<string>();

            try
            {
                // The value comes from certifica.Codigo, not from a property of this class.
                if (certifica.Codigo > 0)
                    listaCampos.Add(Campos.CodCertificacao);

                if (!string.IsNullOrEmpty(Descricao))
                    listaCampos.Add(Campos.Descricao);

                if (!string.IsNullOrEmpty(Telefone))
                    listaCampos.Add(Campos.telefone);

                if (!string.IsNullOrEmpty(Email))
                    listaCampos.Add(Campos.Email);

                if (!string.IsNullOrEmpty(Provincia))
                    listaCampos.Add(Campos.Provincia);

                if (!string.IsNullOrEmpty(Cidade))
                    listaCampos.Add(Campos.Cidade);

                if (!string.IsNullOrEmpty(Rua))
                    listaCampos.Add(Campos.Rua);
                if (!string.IsNullOrEmpty(Edifico))
                    listaCampos.Add(Campos.Edificio);

                if (!string.IsNullOrEmpty(TrunfoA))
                    listaCampos.Add(Campos.TrunfoA);

                if (!string.IsNullOrEmpty(TrunfoB))
                    listaCampos.Add(Campos.TrunfoB);

                if (!string.IsNullOrEmpty(TrunfoC))
                    listaCampos.Add(Campos.TrunfoC);
                if (!string.IsNullOrEmpty(TrunfoD))
                    listaCampos.Add(Campos.TrunfoD);
                if (!string.IsNullOrEmpty(TrunfoE))
                    listaCampos.Add(Campos.TrunfoE);
                if (!string.IsNullOrEmpty(TrunfoF))
                    listaCampos.Add(Campos.TrunfoF);
                if (!string.IsNullOrEmpty(TrunfoG))
                    listaCampos.Add(Campos.TrunfoG);
                if (!string.IsNullOrEmpty(TrunfoH))
                    listaCampos.Add(Campos.TrunfoH);


                // A Vencimento that converts to default(DateTime) counts as unset and is left out.
                if (Conversor.GetDateTime(Vencimento) != default(DateTime))
                    listaCampos.Add(Campos.Vencimento);

                // Ano and CodEmpresa are written only when positive, so this list never carries a
                // 0 for them.
                if (Ano > 0)
                    listaCampos.Add(Campos.Ano);

                if (CodEmpresa > 0)
                    listaCampos.Add(Campos.CodEmpresa);

            }
            catch (Exception)
            {
            }

            return listaCampos;
        }

        /// <summary>
        /// Builds the values in exactly the order GetCampos builds the names, under the same
        /// conditions.
        /// </summary>
        List<dynamic> GetValores()
        {
            var listaValores = new List<dynamic>();

            try
            {

                if (certifica.Codigo > 0)
                    listaValores.Add(certifica.Codigo);

                if (!string.IsNullOrEmpty(Descricao))
                    listaValores.Add(Descricao);

                if (!string.IsNullOrEmpty(Telefone))
                    listaValores.Add(Telefone);

                if (!string.IsNullOrEmpty(Email))
                    listaValores.Add(Email);

                if (!string.IsNullOrEmpty(Provincia))
                    listaValores.Add(Provincia);

                if (!string.IsNullOrEmpty(Cidade))
                    listaValores.Add(Cidade);

                if (!string.IsNullOrEmpty(Rua))
                    listaValores.Add(Rua);
                if (!string.IsNullOrEmpty(Edifico))
                    listaValores.Add(Edifico);

                if (!string.IsNullOrEmpty(TrunfoA))
                    listaValores.Add(TrunfoA);

                if (!string.IsNullOrEmpty(TrunfoB))
                    listaValores.Add(TrunfoB);

                if (!string.IsNullOrEmpty(TrunfoC))
                    listaValores.Add(TrunfoC);

                if (!string.IsNullOrEmpty(TrunfoD))
                    listaValores.Add(TrunfoD);

                if (!string.IsNullOrEmpty(TrunfoE))
                    listaValores.Add(TrunfoE);

                if (!string.IsNullOrEmpty(TrunfoF))
                    listaValores.Add(TrunfoF);

                if (!string.IsNullOrEmpty(TrunfoG))
                    listaValores.Add(TrunfoG);

                if (!string.IsNullOrEmpty(TrunfoH))
                    listaValores.Add(TrunfoH);


                if (Conversor.GetDateTime(Vencimento) != default(DateTime))
                    listaValores.Add(Vencimento);

                if (Ano > 0)
                    listaValores.Add(Ano);

                if (CodEmpresa > 0)
                    listaValores.Add(CodEmpresa);

            }
            catch (Exception)
            {
            }

            return listaValores;
        }

        void VerificarUso(string Licenca) {
          
        }
        /// <summary>
        /// Unlike CertificacaoCentral.Inserir, this does not check Codigo first, so calling it on a
        /// loaded object adds another row; any exception yields false.
        /// </summary>
        public bool Inserir()

        {
            try
            {
                return Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
        }
        public bool Actualizar()
        {
            try
            {
                // The row is chosen by Codigo. Empty strings, non-positive numbers and an unset
                // date are dropped from both lists, so this path can change a field but never set
                // it back to empty or zero.
                return Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
