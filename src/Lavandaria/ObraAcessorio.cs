/*
 * Stores the link between an accessory and an obra, together with a quantity, as one row. Inserir
 * and Actualizar both build parallel lists of columns and values. The two foreign keys are sent
 * only when they are positive, but Qtdade is always sent. The class has no load method, so Codigo
 * must be set by the caller before Actualizar.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;

namespace SyneVo.Lavandaria
{
    public class ObraAcessorio
    {
        /// <summary>
        /// Only the Codigo of Acessorio and of Obra is used here, as the foreign key columns.
        /// </summary>
        public AcessorioCentral Acessorio = new AcessorioCentral();
        public ObraCentral Obra = new ObraCentral();
        public static string Tabela = NPSolucoes.Constante.Tabela.ObraAcessorio;

        public static class Campos
        {
            public static string CodAcessorio = Constante.Campo.CodAcessorio;
            public static string CodObra = Constante.Campo.CodObra;
            public static string Codigo = Constante.Campo.Codigo;
            public static string Qtdade = Constante.Campo.Qtdade;
        }

        public int Codigo { get; set; }
        public double Qtdade { get; set; }

        /// <summary>
        /// Qtdade is added without a condition, so a quantity of 0 is written too. Both lists end
        /// with it, which keeps them aligned with GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            var oCampos = new List<string>();
            try
            {
                if (Acessorio.Codigo > 0)
                {
                    oCampos.Add(Campos.CodAcessorio);
                }
                if (Obra.Codigo > 0)
                {
                    oCampos.Add(Campos.CodObra);
                }
                oCampos.Add(Campos.Qtdade);
            }
            catch (Exception)
            {
            }
            return oCampos;
        }

        private List<object> GetValores()
        {
            var oValores = new List<object>();
            try
            {
                if (Acessorio.Codigo > 0)
                {
                    oValores.Add(Acessorio.Codigo);
                }
                if (Obra.Codigo > 0)
                {
                    oValores.Add(Obra.Codigo);
                }
                oValores.Add(Qtdade);
            }
            catch (Exception)
            {
            }
            return oValores;
        }

        /// <summary>
        /// Returns the bool result of the insert, or false if an exception is thrown. Codigo is not
        /// set afterwards.
        /// </summary>
        public bool Inserir()
        {
            bool Resultado = false;
            try
            {
                var oCampos = GetCampos();
                var oValores = GetValores();
                Resultado = Motor.Conexao.Insert(Tabela, oCampos, oValores);
            }
            catch (Exception)
            {
                return Resultado;
            }
            return Resultado;
        }

        /// <summary>
        /// Updates the row keyed by Codigo. A Codigo of 0 is passed through unchanged.
        /// </summary>
        public bool Actualizar()
        {
            bool Resultado = false;
            try
            {
                var oCampos = GetCampos();
                var oValores = GetValores();
                Resultado = Motor.Conexao.Update(Tabela, oCampos, oValores, Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return Resultado;
        }
    }
}
