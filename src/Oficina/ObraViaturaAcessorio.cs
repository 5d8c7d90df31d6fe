/*
 * Stores the pairing of an accessory with a work-order vehicle entry in its own table. An instance
 * holds the two related objects, and only their codes are written, through column and value lists
 * built in the same order. Inserir adds a new row whatever Codigo holds. Actualizar changes the
 * row named by Codigo, which is set only through its public setter.
 */
namespace SyneVo.Oficina
{
    using SyneVo;
    using SyneVo.Financeiro;


    using NPSolucoes;
    using NPSolucoes.Constante;
    using System;
    using System.Collections.Generic;

    public class ObraViaturaAcessorio
    {
        public static string Tabela;

        public int Codigo { get; set; }

        public AcessorioCentral Acessorio = new AcessorioCentral();

        public ObraViaturaCentral ObraViatura = new ObraViaturaCentral();

        public ObraViaturaAcessorio()
        {
        }

        /// <summary>
        /// Accessory comes first, then the work-order vehicle, each only when its code is above 0.
        /// GetValores must keep this order and these conditions so the two lists stay aligned.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> s = new List<string>();
            try
            {
                if (this.Acessorio.Codigo > 0)
                {
                    s.Add(ObraViaturaAcessorio.Campos.CodAcessorio);
                }
                if (this.ObraViatura.Codigo > 0)
                {
                    s.Add(ObraViaturaAcessorio.Campos.CodObraViatura);
                }
            }
            catch (Exception)
            {
            }
            return s;
        }

        private List<object> GetValores()
        {
            List<object> s = new List<object>();
            try
            {
                if (this.Acessorio.Codigo > 0)
                {
                    s.Add(this.Acessorio.Codigo);
                }
                if (this.ObraViatura.Codigo > 0)
                {
                    s.Add(this.ObraViatura.Codigo);
                }
            }
            catch (Exception)
            {
            }
            return s;
        }

        /// <summary>
        /// s is assigned only when Insert returns, so the catch hands back its initial false.
        /// </summary>
        public bool Inserir()
        {
            bool s = false;

            try
            {
                s = Motor.Conexao.Insert(Tabela, this.GetCampos(), this.GetValores());
            }
            catch (Exception)
            {
                return s;
            }
            return s;
        }

        /// <summary>
        /// Codigo is never set inside this class, so the caller must assign it before updating.
        /// </summary>
        public bool Actualizar()
        {
            bool s = false;
            try
            {
                s = Motor.Conexao.Update(Tabela, this.GetCampos(), this.GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return s;
        }


        static ObraViaturaAcessorio()
        {
            ObraViaturaAcessorio.Tabela = NPSolucoes.Constante.Tabela.ObraViaturaAcessorio;

        }

        public static class Campos
        {
            public static string CodAcessorio;

            public static string CodObraViatura;

            public static string Codigo;

            static Campos()
            {
                ObraViaturaAcessorio.Campos.CodAcessorio = Campo.CodAcessorio;
                ObraViaturaAcessorio.Campos.CodObraViatura = Campo.CodObraViatura;
                ObraViaturaAcessorio.Campos.Codigo = Campo.Codigo;
            }

          
        }
    }
}
