/*
 * Maps one row of the bank table to an object holding a numeric code and a description, and writes
 * such an object back. Get loads the row whose code field equals Codigo. Inserir adds a row, or
 * hands off to Actualizar when Codigo is already positive. Both write paths send the column list
 * from GetCampos paired with the value list from GetValores. Errors are caught and reported as an
 * empty object or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneVo
{
    public class BancoCentral
    {

        public static string Tabela = NPSolucoes.Constante.Tabela.Bancos;


        public class Campos
        {
            public Campos()
            {

            }

            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;

        }


        //propriedades
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        //construtor
        public BancoCentral() { }

        public BancoCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        //metodo get
        public BancoCentral Get()
        {
            try
            {
                // A zero code has no row to look up, so an empty object comes back without
                // querying.
                if (Codigo == 0)
                {
                    return new BancoCentral();
                }
                System.Data.DataTable DT_Resultado = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (DT_Resultado.Rows.Count <= 0)
                {
                    return new BancoCentral();
                }

                Descricao = DT_Resultado.Rows[0][Campos.Descricao].ToString();

                // On a hit, this same instance is filled and returned; a miss or an error returns
                // a fresh empty object instead, so callers must use the return value.
                return this;
            }
            catch (Exception ex)
            {
                return new BancoCentral();
            }
        }

        //metodos de apoio
        private List<string> GetCampos()
        {
            List<string> lstCampos = new List<string>();

            // Descricao is sent only when non-empty, so an empty description gives empty column
            // and value lists; GetValores applies the same test so the two lists stay aligned.
            try { if (!string.IsNullOrEmpty(Descricao)) { lstCampos.Add(Campos.Descricao); } } catch (Exception ex) { }

            return lstCampos;
        }

        private List<object> GetValores()
        {
            List<object> lstValores = new List<object>();

            try { if (!string.IsNullOrEmpty(Descricao)) { lstValores.Add(Descricao); } } catch (Exception ex) { }

            return lstValores;
        }

        //metodo de inserção
        public bool Inserir()
        {
            bool Resultado = false;
            // A positive code means the row already exists, so the call becomes an update keyed on
            // that code.
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());


            }
            catch (Exception ex)
            {
                return false;
            }
            return Resultado;
        }
        //metodo de actualizar
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);


            }
            catch (Exception ex)
            {
                return false;
            }
            return Resultado;
        }

    }
}
