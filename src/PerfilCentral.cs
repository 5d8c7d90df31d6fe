/*
 * Reads, writes and deletes rows of the table named by Tabela, each holding a code, a description
 * and a Pos number, against either Motor's local connection or its remote one. Get fills Descricao
 * and Pos from the first row matching the code, while GetRemoto runs the same lookup through the
 * remote search but fills only Descricao. Inserir chooses insert or update on either side from the
 * Remoto flag and the code. GetCampos and GetValores supply the position-paired column and value
 * lists for every write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class PerfilCentral
    {
        public static String Tabela = NPSolucoes.Constante.Tabela.Perfil;
        public class Campos
        {
            public static String Codigo = Campo.Codigo;
            public static String Descricao = Campo.Descricao;
            public static String Pos = Campo.Pos;
        }

        public int Codigo { get; set; }

        public String Descricao { get; set; }

        public int Pos { get; set; }

        public PerfilCentral()
        {
        }

        public PerfilCentral(Object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        public PerfilCentral Get()
        {
            try
            {
                if (Codigo == 0)
                {
                    // A zero code returns an empty object without querying, as GetRemoto does too.
                    return new PerfilCentral();
                }

                DataTable TabelaResultado = Motor.BuscarTabela_com_Criterio(Tabela, Campo.Codigo + " =" + this.Codigo);

                if (TabelaResultado.Rows.Count <= 0)
                {
                    return new PerfilCentral();
                }

                Descricao = TabelaResultado.Rows[0][Campos.Descricao].ToString();
                // Pos goes through the number converter because the cell arrives as an untyped
                // object.
                Pos = NPSolucoes.Conversor.GetNumero(TabelaResultado.Rows[0][Campos.Pos]);

                return this;
            }
            catch (Exception)
            {
                return new PerfilCentral();
            }
        }

        public PerfilCentral GetRemoto()
        {
            try
            {
                if (Codigo == 0)
                {
                    return new PerfilCentral();
                }

                DataTable TabelaResultado = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Campo.Codigo + " =" + this.Codigo);

                if (TabelaResultado.Rows.Count <= 0)
                {
                    return new PerfilCentral();
                }

                Descricao = TabelaResultado.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new PerfilCentral();
            }
        }

        private List<string> GetCampos()
        {
            List<string> ListaCampos = new List<string>();
            try
            {
                if (!(String.IsNullOrEmpty(Descricao)))
                {
                    ListaCampos.Add(Campos.Descricao);
                }
                // Pos defaults to 0, which passes this test, so Pos is written on every save
                // unless it was set negative.
                if (Pos >= 0)
                {
                    ListaCampos.Add(Campos.Pos);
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
                if (!(String.IsNullOrEmpty(Descricao)))
                {
                    Lista.Add(Descricao == null ? "" : Descricao);
                }

                if (Pos >= 0)
                {
                    Lista.Add(Pos);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }

        public Boolean Inserir(Boolean Remoto)
        {
            Boolean Resultado = false;

            // Worked cases: code 5 local goes to Actualizar; code 5 remote updates row 5 on the
            // remote side; code 0, local or remote, inserts on that side. A negative code is
            // handled like 0.
            if (Codigo > 0 && !Remoto)
            {
                return this.Actualizar();
            }

            try
            {
                if (!Remoto)
                {
                    Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
                }
                else if (Codigo > 0)
                {
                    Resultado = Motor.conexaoRemota.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
                }
                else
                {
                    Resultado = Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores());
                }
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
                // The code is passed as a separate key argument, so it is not among the written
                // columns.
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        public Boolean Eliminar()
        {
            Boolean estado = false;
            try
            {
                // The filter is built as text, e.g. code 4 gives the code column name followed by
                // " = 4"; a false from the connection and any exception both give false.
                estado = Motor.Conexao.Delete(Tabela, Campos.Codigo + " = " + this.Codigo);
            }
            catch
            {
                return false;
            }

            return estado;
        }
    }
}
