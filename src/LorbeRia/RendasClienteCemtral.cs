/*
 * Maps rows of the RendasCliente table to objects and back; each row has a description and a value
 * and links to an EntidadeCentral through CodEntidade. Get reads one row by Codigo and can load
 * the linked entity. Inserir, Actualizar and Eliminar write or delete through Motor.Conexao using
 * that key. BuscarRendas returns all rows for one entity code as a DataTable.
 */
namespace SyneVo.LorbeRia
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using NPSolucoes;
    using NPSolucoes.Constante;

    public class RendasClienteCemtral
    {
        public static string Tabela = Constante.Tabela.RendasCliente;
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public double Valor { get; set; }

        /// <summary>
        /// Get fills only this object's Codigo unless Ciclos is positive; writes use only this
        /// Codigo.
        /// </summary>
        public EntidadeCentral Entidade = new EntidadeCentral();

    
        public class Campos
        {
            public Campos()
            {

            }
            
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodEntidade = Constante.Campo.CodEntidade;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Valor = Constante.Campo.Valor;
        }

        public RendasClienteCemtral()
        {

        }

        public RendasClienteCemtral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Returns this instance filled from the row keyed by Codigo, or a new empty instance when
        /// Codigo is 0, no row matches or anything throws.
        /// </summary>
        public RendasClienteCemtral Get(int Ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new RendasClienteCemtral();
                }

                DataTable _Tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (_Tabela.Rows.Count <= 0)
                {
                    return new RendasClienteCemtral();
                }

                this.Entidade.Codigo = Conversor.GetNumero(_Tabela.Rows[0][Campos.CodEntidade]);
                this.Descricao = Conversor.GetString(_Tabela.Rows[0][Campos.Descricao]);
                this.Valor = Conversor.GetDouble(_Tabela.Rows[0][Campos.Valor]);

                // Here only a positive Ciclos loads the linked entity, so a negative value does
                // not, unlike the non-zero tests in the parcel classes.
                if (Ciclos > 0)
                {
                    Entidade.Get(Ciclos);
                }

                return this;
            }
            catch (Exception)
            {
                return new RendasClienteCemtral();
            }
        }

        /// <summary>
        /// Skips a non-positive entity code, an empty description and a Valor of 0 or less. For
        /// example, Entidade 7, an empty Descricao and Valor 250 writes CodEntidade and Valor.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();

            try
            {
                if (Entidade.Codigo > 0)
                {
                    Lista.Add(Campos.CodEntidade);
                }

                if (!string.IsNullOrEmpty(Descricao))
                {
                    Lista.Add(Campos.Descricao);
                }

                if (Valor > 0)
                {
                    Lista.Add(Campos.Valor);
                }
                
            }
            catch (Exception)
            {

            }

            return Lista;
        }

        /// <summary>
        /// Same conditions and order as GetCampos, since Insert and Update pair names and values by
        /// position.
        /// </summary>
        private List<Object> GetValores()
        {
            List<Object> Valores = new List<Object>();

            try
            {
                if (Entidade.Codigo > 0)
                {
                    Valores.Add(Entidade.Codigo);
                }

                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }

                if (Valor > 0)
                {
                    Valores.Add(Valor);
                }
            }
            catch (Exception)
            {

            }
            return Valores;
        }

        //Função para Inserir um determinado Registo na respectiva Tabela na Base de Dados
        public bool Inserir()
        {
            bool Resultado = false;

            // A positive key sends the call to Actualizar. After a fresh Insert, Codigo stays 0
            // because Insert returns only success.
            if (Codigo > 0)
            {
                return Actualizar();
            }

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

        //Função para Actualizar um determinado Registo na respectiva Tabela na Base de Dados
        public bool Actualizar()
        {
            bool Resultado = false;

            try
            {
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception)
            {
                return false;
            }

            return Resultado;
        }

        //Função para Eliminar um determinado Registo na respectiva Tabela na Base de Dados
        public bool Eliminar()
        {
            // With Codigo 0 the criterion becomes the key column followed by "=0"; the result is
            // whatever Delete reports, or false if it throws.
            bool Resultado = false;

            try
            {
                Resultado = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + Codigo.ToString());

            }
            catch (Exception)
            {
                return false;
            }

            return Resultado;
        }

        // Função para Buscar Dados para a Tabela na Base de Dados
        public static DataTable BuscarRendas(string CodEntidade)
        {
            DataTable tabela = new DataTable();

            try
            {
                int _CodEntidade;
                // TryParse leaves 0 for text that is not an integer. For example, "12" gives 12,
                // but "abc" or null gives 0, so the query then filters on CodEntidade = 0; only
                // digits reach the SQL text.
                int.TryParse(CodEntidade, out _CodEntidade);
                string sql = @"select * from RendasCliente where CodEntidade = " + _CodEntidade.ToString() + ";";
                tabela = Motor.Conexao.Select(sql);

            }
            catch (Exception)
            {

            }

            return tabela;
        }

    }
}
