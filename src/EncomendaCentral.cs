using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    /// <summary>
    /// An order row that holds a document, a status, an address and a contact. Zero and empty
    /// values count as "not set" throughout this class.
    /// </summary>
    public class EncomendaCentral
    {
        #region Mapeamento

        /// <summary>
        /// The table and column names come from shared constants, so renaming a column there
        /// changes every query built here.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Encomendas;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string CodEstado = NPSolucoes.Constante.Campo.CodEstado;
            public static string Morada = NPSolucoes.Constante.Campo.Morada;
            public static string Contacto = NPSolucoes.Constante.Campo.Contacto;
        }

        #endregion

        #region Variaveis

        public int Codigo { get; set; }
        public string Morada { get; set; }
        public string Contacto { get; set; }
        /// <summary>
        /// Documento and Estado are created up front so their Codigo can be assigned in Get without
        /// a null check. Only their codes are loaded by default.
        /// </summary>
        public DocumentoCentral Documento = new DocumentoCentral();
        public EstadoEncomendaCentral Estado = new EstadoEncomendaCentral();

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor vazio
        /// </summary>
        public EncomendaCentral()
        {
        }

        /// <summary>
        /// Construtor que recebe um codigo
        /// </summary>
        /// <param name="Codigo"></param>
        public EncomendaCentral(object Codigo)
        {
            // The incoming object is converted with NPSolucoes.Conversor.GetNumero, so the caller
            // can pass a raw cell value.
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Método para retorna a Encomenda
        /// </summary>
        /// <param name="ciclos">Representa o número de ciclo de busca interna</param>
        /// <returns>Retorna a Encomenda com todas as variaveis preenchidas</returns>
        public EncomendaCentral Get(int ciclos)
        {
            try
            {
                // Code 0 means "no order". A fresh empty object is returned instead of this, so
                // callers should use the return value.
                if (this.Codigo == 0)
                {
                    return new EncomendaCentral();
                }

                // The criterion is built by joining strings, and the code is an int. With code 42
                // the filter reads "<Codigo column> =42".
                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (Tab.Rows.Count <= 0)
                {
                    return new EncomendaCentral();
                }
                // Only the first returned row is read. Codes are assumed to be unique.
                this.Documento.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][Campos.CodDocumento]);
                this.Estado.Codigo = NPSolucoes.Conversor.GetNumero(Tab.Rows[0][Campos.CodEstado]);
                this.Morada = Tab.Rows[0][Campos.Morada].ToString();
                this.Contacto = Tab.Rows[0][Campos.Contacto].ToString();
                // When ciclos is 0 or less, the linked document keeps only its code. This limits
                // how deep chained loads go.
                if (ciclos <= 0)
                {
                    return this;
                }
                // Estado is never loaded past its code here, so Estado.Descricao stays unset after
                // Get.
                this.Documento.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                // On any failure the caller gets an empty order. This object may still hold fields
                // that were already copied before the error.
                return new EncomendaCentral();
            }
        }

        /// <summary>
        /// Método para retorna a lista de campos da tabela para fim de insert e update
        /// </summary>
        /// <returns>Retorna os campos</returns>
        List<string> GetCampos()
        {
            // GetCampos and GetValores must test the same conditions in the same order. Insert and
            // Update pair the columns and values by position.
            List<string> Lst = new List<string>();
            try
            {
                // Codes of 0 or less and empty strings are left out. An update can therefore never
                // clear a column back to empty or zero.
                if (this.Documento.Codigo > 0)
                {
                    Lst.Add(Campos.CodDocumento);
                }
                if (this.Estado.Codigo > 0)
                {
                    Lst.Add(Campos.CodEstado);
                }
                if (!String.IsNullOrEmpty(this.Morada))
                {
                    Lst.Add(Campos.Morada);
                }
                if (!String.IsNullOrEmpty(this.Contacto))
                {
                    Lst.Add(Campos.Contacto);
                }
            }
            catch (Exception)
            {
            }
            return Lst;
        }

        /// <summary>
        /// Método para retorna a lista de valores da Encomenda
        /// </summary>
        /// <returns>Retorna os valores</returns>
        List<object> GetValores()
        {
            // For a status of 3 and an address of "Rua A", with no document and no contact, this
            // list holds [3, "Rua A"], matching the columns [CodEstado, Morada].
            List<object> Lst = new List<object>();
            try
            {
                if (this.Documento.Codigo > 0)
                {
                    Lst.Add(this.Documento.Codigo);
                }
                if (this.Estado.Codigo > 0)
                {
                    Lst.Add(this.Estado.Codigo);
                }
                if (!String.IsNullOrEmpty(this.Morada))
                {
                    Lst.Add(this.Morada);
                }
                if (!String.IsNullOrEmpty(this.Contacto))
                {
                    Lst.Add(this.Contacto);
                }
            }
            catch (Exception)
            {
            }
            return Lst;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Método para inserir a Encomenda
        /// </summary>
        /// <returns>Retorna true para insert com sucesso, caso contrário false</returns>
        public bool Inserir()
        {
            bool Resultado = false;
            // An order that already has a code is updated instead of inserted, so calling Inserir
            // twice does not create a second row.
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                // The new row's code is not read back into this.Codigo. The object still looks
                // unsaved after a successful insert.
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        /// <summary>
        /// Método para actualizar a Encomenda
        /// </summary>
        /// <returns>Retorna true para update com sucesso, caso contrário false</returns>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                // Only the columns that are set are sent, and the row is chosen by this.Codigo.
                Resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        #endregion
    }

    /// <summary>
    /// An order status: a code with its description text.
    /// </summary>
    public class EstadoEncomendaCentral
    {
        #region Mapeamento

        public static string Tabela = NPSolucoes.Constante.Tabela.EstadoEncomenda;

        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
        }

        #endregion

        #region Variaveis

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor vazio
        /// </summary>
        public EstadoEncomendaCentral()
        {

        }

        /// <summary>
        /// Construtor que recebe um codigo
        /// </summary>
        /// <param name="Codigo"></param>
        public EstadoEncomendaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Método para retorna a EstadoEncomenda
        /// </summary>
        /// <returns>Retorna o EstadoEncomenda com todas as variaveis preenchidas</returns>
        public EstadoEncomendaCentral Get()
        {
            try
            {
                // Code 0 returns an empty status instead of running a query.
                if (this.Codigo == 0)
                {
                    return new EstadoEncomendaCentral();
                }

                DataTable Tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + this.Codigo.ToString());

                if (Tab.Rows.Count <= 0)
                {
                    return new EstadoEncomendaCentral();
                }
                this.Descricao = Tab.Rows[0][Campos.Descricao].ToString();
                return this;
            }
            catch (Exception)
            {
                return new EstadoEncomendaCentral();
            }
        }

        /// <summary>
        /// Método para retorna a lista de campos da tabela para fim de insert e update
        /// </summary>
        /// <returns>Retorna os campos</returns>
        List<string> GetCampos()
        {
            List<string> Lst = new List<string>();
            try
            {
                // An empty Descricao gives empty column and value lists, so the insert has no
                // columns to write.
                if (!String.IsNullOrEmpty(this.Descricao))
                {
                    Lst.Add(Campos.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return Lst;
        }

        /// <summary>
        /// Método para retorna a lista de valores da EstadoEncomenda
        /// </summary>
        /// <returns>Retorna os valores</returns>
        List<object> GetValores()
        {
            List<object> Lst = new List<object>();
            try
            {
                if (!String.IsNullOrEmpty(this.Descricao))
                {
                    Lst.Add(this.Descricao);
                }
            }
            catch (Exception)
            {
            }
            return Lst;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Método para inserir a EstadoEncomenda
        /// </summary>
        /// <returns>Retorna true para insert com sucesso, caso contrário false</returns>
        public bool Inserir()
        {
            bool Resultado = false;
            try
            {
                // There is no update path here. A status that already has a code is inserted again
                // as a new row.
                Resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }

        #endregion
    }
}
