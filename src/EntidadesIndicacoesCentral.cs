/*
 * Stores a link row that joins one entity to one indication by their codes. Inserir sends only the
 * codes that are positive and keeps the new key in Codigo, or hands off to Actualizar when Codigo
 * is already set. Both methods build their lists from GetCampos and GetValores, which must stay in
 * matching order.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;

namespace SyneVo
{
    public class EntidadesIndicacoesCentral
    {
        public static string Tabela = Constante.Tabela.EntidadeIndicacao;
        public int Codigo { get; set; }
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string CodIndicacao = Constante.Campo.CodIndicacao;
        }

        /// <summary>
        /// Only Entidade.Codigo and Indicacao.Codigo are read here; nothing else in either object
        /// is saved.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();
        public IndicacaoCentral Indicacao = new IndicacaoCentral();

        /// <summary>
        /// A code of 0 or below is left out, so a link with neither code set sends empty lists.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();
            try
            {
                if (this.Entidade.Codigo > 0)
                    Campos.Add(EntidadesIndicacoesCentral.Campos.CodEntidade);
                if (this.Indicacao.Codigo > 0)
                    Campos.Add(EntidadesIndicacoesCentral.Campos.CodIndicacao);
            }
            catch (Exception)
            {

            }

            return Campos;
        }
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
            try
            {
                if (this.Entidade.Codigo > 0)
                    Valores.Add(this.Entidade.Codigo);
                if (this.Indicacao.Codigo > 0)
                    Valores.Add(this.Indicacao.Codigo);
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        /// <summary>
        /// On success the new key is stored in Codigo, so a second call updates instead of
        /// inserting. Errors are shown to the user in a message box with the exception text and
        /// return 0.
        /// </summary>
        public int Inserir()
        {
            int Resultado = 0;
            if (this.Codigo > 0)
                return Actualizar();
            try
            {
                Resultado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = Resultado;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("erro " + e.Message);
                return 0;
            }
            return Resultado;
        }

        /// <summary>
        /// A positive result from the connection becomes Codigo; exceptions give 0.
        /// </summary>
        public int Actualizar()
        {
            int Resultado = 0;
            try
            {
                Resultado = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));

                if (Resultado > 0)
                    Resultado = this.Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return Resultado;
        }
    }
}
