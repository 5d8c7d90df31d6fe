/*
 * Maps a NumeroPiso row, which points to a Piso through CodPiso and carries a description. Get
 * loads the row and, when ciclos is positive, loads the Piso, which in turn loads its Pratileira.
 * Inserir either inserts or, for an existing Codigo, delegates to Actualizar. Both send the
 * parallel column and value lists built by GetCampos and GetValores.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo
{
    public class NumeroPisoCentral
    {
        public int Codigo { get; set; }
        public static string Tabela = Constante.Tabela.NumeroPiso;
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodPiso = Constante.Campo.CodPiso;
            public static string Descricao = Constante.Campo.Descricao;
        }
        /// <summary>
        /// Created eagerly so Get can set Piso.Codigo directly; it stays a code-only object unless
        /// Get is called with ciclos above zero.
        /// </summary>
        public PisoCentral Piso = new PisoCentral();
        public String Descricao { get; set; }
        public NumeroPisoCentral() { }
        public NumeroPisoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this on success, and a new empty instance on a zero code, a missing row or an
        /// exception. ciclos is forwarded unchanged to Piso.Get.
        /// </summary>
        public NumeroPisoCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new NumeroPisoCentral();
                }
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo);
                if (Dt.Rows.Count <= 0)
                {
                    return new NumeroPisoCentral();
                }
                this.Piso.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodPiso]);
                this.Descricao = Dt.Rows[0][Campos.Descricao].ToString();
                if (ciclos>0)
                {
                    Piso.Get(ciclos);
                }
                return this;
            }
            catch (Exception)
            {
                return new NumeroPisoCentral();
            }
        }
        /// <summary>
        /// Piso is written only with a positive code, and Descricao only when it is non-empty;
        /// GetValores must apply the same tests in the same order.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> lista = new List<string>();
            try
            {
                if (Piso.Codigo > 0)
                {
                    lista.Add(Campos.CodPiso);
                }
                if (!String.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Campos.Descricao);
                }
            }
            catch (Exception)
            { }
            return lista;
        }
        private List<Object> GetValores()
        {
            List<Object> lista = new List<Object>();
            try
            {
                if (Piso.Codigo > 0)
                {
                    lista.Add(Piso.Codigo);
                }
                if (!String.IsNullOrEmpty(Descricao))
                {
                    lista.Add(Descricao);
                }
            }
            catch (Exception)
            { }
            return lista;
        }

        /// <summary>
        /// A positive Codigo means the row already exists, so the call becomes an update; otherwise
        /// a row is inserted. Unlike LivrosCentral, no code is read back, so Codigo stays 0 after
        /// an insert.
        /// </summary>
        public bool Inserir()
        {
            bool Inserido = false;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                Inserido = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return Inserido;
        }

        /// <summary>
        /// Updates the row with this Codigo using only the set properties, so an empty Descricao or
        /// a zero Piso code leaves the stored value unchanged. Returns false if Update throws.
        /// </summary>
        public bool Actualizar()
        {
            bool Actualizado = false;
            try
            {
                Actualizado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Actualizado;
        }
    }
}
