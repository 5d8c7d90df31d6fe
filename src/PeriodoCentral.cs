/*
 * Reads and saves rows of the periods table, each holding only a code and a description. Get fills
 * the instance from the row matching Codigo, and Inserir adds a new row or, when Codigo is already
 * set, hands over to Actualizar to update that row.
 */
using NPMultiSGBD;
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace SyneVo
{
    public class PeriodoCentral
    {

        public static string Tabela = Constante.Tabela.Periodos;
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }


        /// <summary>
        /// Returns a new empty instance when Codigo is 0, no row matches or an error occurs;
        /// otherwise fills Descricao and returns this instance.
        /// </summary>
        public PeriodoCentral Get()
        {
            try
            {
                //VERIFICA SE O CÓDIGO É ZERO
                if (Codigo == 0)
                {
                    return new PeriodoCentral();
                }
                //DECLARAÇÕES
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + "=" + Codigo.ToString());

                //VERIFICANDO
                if (dt.Rows.Count <= 0)
                {
                    return new PeriodoCentral();
                }

                //ATRIBUIÇÕES
                this.Descricao = Conversor.GetString(dt.Rows[0][Campos.Descricao]);

                return this;
            }
            catch (Exception) { return new PeriodoCentral(); }
        }

        /// <summary>
        /// Descricao is the only column sent, and only when non-empty, so an empty description
        /// gives empty column and value lists for the save.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) lista.Add(Campos.Descricao);
            }
            catch (Exception)
            {
            }
            return lista;
        }
        private List<Object> GetValores()
        {
            List<Object> lista = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(Descricao)) lista.Add(Descricao);
            }
            catch (Exception)
            {
            }
            return lista;
        }

        /// <summary>
        /// Returns the code produced by the insert, or 0 on error; existing records are updated
        /// instead.
        /// </summary>
        public int Inserir()
        {
            int actualizado = 0;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {

                actualizado = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            {
                return 0;
            }
            return actualizado;
        }
        public int Actualizar()
        {
            int actualizado = 0;

            try
            {

                actualizado = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));

            }
            catch (Exception)
            {
                return 0;
            }
            return actualizado;
        }

    }
}
