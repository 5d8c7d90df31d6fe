/*
 * Reads and writes single rows of the message table by their own Codigo, unlike the company-keyed
 * configuration classes. Get and GetRemoto apply the same column mapping but query through
 * different Motor functions. GetCampos and GetValores produce paired lists for Inserir and
 * Actualizar. BuscarMensagem builds its own SQL to list active messages for a module name.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Sistema
{
    public class MensagemCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.Mensagem;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string Titulo = NPSolucoes.Constante.Campo.Titulo;
            public static string CodModulo = NPSolucoes.Constante.Campo.CodModulo;
            public static string Status = NPSolucoes.Constante.Campo.status;


        }

        public int Codigo { get; set; }
        /// <summary>
        /// Created eagerly so that Get and GetCampos can use Modulo.Codigo without a null check.
        /// </summary>
        public ModuloCentral Modulo = new ModuloCentral();
        public string Descricao { get; set; }

        public string Titulo { get; set; }
        public int Status { get; set; }

        public MensagemCentral()
        {
        }
        public MensagemCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// A Codigo of 0 returns a blank instance without querying. Otherwise it fills Descricao,
        /// Titulo, Modulo.Codigo and Status from the first matching row and keeps Codigo. No rows
        /// or an exception also gives a blank instance.
        /// </summary>
        public MensagemCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new MensagemCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Campos.Codigo + " =" + this.Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new MensagemCentral();
                }

                this.Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                this.Titulo = tabela.Rows[0][Campos.Titulo].ToString();
                this.Modulo.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodModulo]);
                this.Status = NPSolucoes.Conversor.GetNumero( tabela.Rows[0][Campos.Status]);
              
                return this;
            }
            catch (Exception)
            {
                return new MensagemCentral();
            }
        }
        /// <summary>
        /// Same steps and mapping as Get, but the row comes from BuscarTabela_com_CriterioRemoto; a
        /// change to the mapping should be made in both.
        /// </summary>
        public MensagemCentral GetRemoto()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new MensagemCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Campos.Codigo + " =" + this.Codigo.ToString());
                if (tabela.Rows.Count <= 0)
                {
                    return new MensagemCentral();
                }

                this.Descricao = tabela.Rows[0][Campos.Descricao].ToString();
                this.Titulo = tabela.Rows[0][Campos.Titulo].ToString();
                this.Modulo.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodModulo]);
                this.Status = NPSolucoes.Conversor.GetNumero (tabela.Rows[0][Campos.Status]);

                return this;
            }
            catch (Exception)
            {
                return new MensagemCentral();
            }
        }
        /// <summary>
        /// Descricao and Titulo are left out when null or empty, and CodModulo when 0. Status is
        /// sent unless it is negative, so a default 0 is written. Example: Titulo "Aviso",
        /// Descricao "", Modulo.Codigo 0 and Status 1 give [Titulo, Status] against ["Aviso", 1].
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> tabela = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    tabela.Add(Campos.Descricao);
                }
                if (!string.IsNullOrEmpty(this.Titulo))
                {
                    tabela.Add(Campos.Titulo);
                }
            
                if (this.Modulo.Codigo >0)
                {
                    tabela.Add(Campos.CodModulo);
                }

                       
                    if (this.Status >= 0 )
                    {
                        tabela.Add(Campos.Status);
                    }
                

            }
            catch (Exception)
            {
            }
            return tabela;
        }

        /// <summary>
        /// Follows GetCampos condition for condition so names and values stay aligned.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> tabela = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                {
                    tabela.Add(this.Descricao);
                }
                if (!string.IsNullOrEmpty(this.Titulo))
                {
                    tabela.Add(this.Titulo);
                }
            
                if (this.Modulo.Codigo >0)
                {
                    tabela.Add(this.Modulo.Codigo);
                }

                    if (this.Status >= 0 )
                    {
                        tabela.Add(this.Status);
                    }
                
            }
            catch (Exception)
            {
            }
            return tabela;
        }
        /// <summary>
        /// A positive Codigo sends the call to Actualizar. Otherwise the row is inserted, but
        /// Codigo is not set from it, so calling Inserir again on the same object inserts another
        /// row.
        /// </summary>
        public bool Inserir()
        {
            bool state = false;

            if (this.Codigo > 0)
            {
                return Actualizar();
            }

            try
            {
                state = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }

         
            

            return state;
        }

        public bool Actualizar()
        {
            bool state = false;
            try
            {
                state = Motor.Conexao.Update(MensagemCentral.Tabela, this.GetCampos(), this.GetValores(), this.Codigo);

               
            }
            catch (Exception)
            {
                return false;
            }
            return state;
        }

        /// <summary>
        /// Returns rows with status 1 that either belong to a module whose Descricao contains
        /// Modulo or have a null CodModulo. The left join keeps messages without a module so the OR
        /// can include them. Example: "Vendas" produces like '%Vendas%'. A null or empty Modulo
        /// produces '%%', which matches every module with a non-null Descricao.
        /// </summary>
        public static DataTable BuscarMensagem(string Modulo)
        {
            DataTable tabela = new DataTable();
            try
            {
                // Apostrophes are doubled so a name containing one stays inside the quoted LIKE
                // text.
                string filtro = (Modulo ?? string.Empty).Replace("'", "''");
                string sql = " select * from Mensagens" +
                "\r\n                                    left join modulos on modulos.Codigo=Mensagens.CodModulo" +
                "\r\n                                    where  Mensagens.status = 1 and (Modulos.Descricao like '%" + filtro+"%' or Mensagens.CodModulo is null); ";

                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }
       
    }
}
