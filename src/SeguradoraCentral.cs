/*
 * Links an entity to the insurer table by the entity's code and a date, and looks insurer entities
 * up by name. Get reads the row for the code, puts the code into the embedded Entidade and the
 * date into Data, and loads that entity only while ciclos is above 0. Inserir stamps Data with
 * Motor's current date before building the paired column and value lists. Actualizar rewrites the
 * row matched on the entity-code column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class SeguradoraCentral
    {
        public static String Tabela = NPSolucoes.Constante.Tabela.Seguradoras;
        public static class Campos
        {
            /// <summary>
            /// The key column here is the entity code, not a separate insurer code.
            /// </summary>
            public static String Codigo = Campo.CodEntidade;
            public static String Data = Campo.Data;
        }

        public int Codigo { get; set; }
        public DateTime Data { get; set; }

        /// <summary>
        /// Created with every instance, so Get can write its code without a null check.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();

        public SeguradoraCentral()
        {
        }

        public SeguradoraCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        public SeguradoraCentral Get(int ciclos)
        {
            try
            {
                // Negative codes are refused here too, not only 0.
                if (Codigo <= 0)
                {
                    return new SeguradoraCentral();
                }

                DataTable TabelaResultado = Motor.BuscarTabela_com_Criterio(NPSolucoes.Constante.Tabela.Seguradoras, Campo.CodEntidade + " = " + this.Codigo);

                if (TabelaResultado.Rows.Count <= 0)
                {
                    return new SeguradoraCentral();
                }

                Entidade.Codigo = NPSolucoes.Conversor.GetNumero(TabelaResultado.Rows[0][Campos.Codigo]);
                Data = NPSolucoes.Conversor.GetDateTime(TabelaResultado.Rows[0][Campos.Data]);

                if (ciclos > 0)
                {
                    // ciclos is passed on unchanged to the entity load.
                    Entidade.Get(ciclos);
                }

                return this;
            }
            catch (Exception)
            {
                return new SeguradoraCentral();
            }
        }
        private List<string> GetCampos()
        {
            List<string> ListaCampos = new List<string>();
            try
            {
                if (Codigo > 0)
                {
                    ListaCampos.Add(Campos.Codigo);
                }

                // A default DateTime means no date was set, so the column is left out.
                if (Data != new DateTime())
                {
                    ListaCampos.Add(Campos.Data);
                }
            }
            catch (Exception)
            {
            }
            return ListaCampos;
        }

        private List<Object> GetValores()
        {
            List<Object> Lista = new List<Object>();
            try
            {
                if (Codigo > 0)
                {
                    Lista.Add(Codigo);
                }

                if (Data != new DateTime())
                {
                    Lista.Add(Data);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }

        public Boolean Inserir()
        {
            Boolean Resultado = false;
            // Set before GetCampos and GetValores run, so every insert carries the current date.
            Data = Motor.getDataActual();
            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        public Boolean Actualizar()
        {
            Boolean Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Campos.Codigo + "=" + this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        //Devolve as entidades que sao seguradoras...
        public static DataTable BuscarEntidade(String Descricao)
        {
            DataTable Tabela = new DataTable();

            try
            {
                String proc = "select seguradoras.CodEntidade as Codigo, entidades.nome, entidades.contribuinte from seguradoras";
                // Keeps only active entities of the current company with a code above 3; the name
                // is uppercased and single quotes doubled, so d'ouro is matched as '%D''OURO%'.
                proc += " join entidades on entidades.codigo = seguradoras.codentidade where entidades.codigo > 3 and entidades.codempresa=" + Motor.Empresa.Codigo + " and entidades.status = 1 and entidades.nome like '%" + Descricao.ToUpper().Replace("'", "''") + "%'";

                // Any error, including a null Descricao, leaves the returned table empty rather
                // than throwing.
                Tabela = (DataTable)Motor.Conexao.Select(proc);

            }
            catch (Exception)
            {
            }

            return Tabela;
        }

    }
}
