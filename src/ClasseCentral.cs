/*
 * Maps one row of the classes table to an object and back, with a course type attached by its
 * code. Get fills the instance from its Codigo and can also load the course type. GetCampos and
 * GetValores turn the set properties into matching column and value lists for Inserir and
 * Actualizar. The static methods run a search and a reference check directly through
 * Motor.Conexao. Every method swallows exceptions and reports failure as an empty object, 0, false
 * or an empty table.
 */
using SyneVo.Escolar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace SyneVo
{
    public class ClasseCentral
    {
        /// <summary>
        /// Table name shared by every instance and by the static queries.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Classes;

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// After Get with ciclos 0 this holds only the course type's code; its Descricao is filled
        /// only when ciclos is above 0.
        /// </summary>
        public TipoCursoCentral TipoCurso = new TipoCursoCentral();

        public ClasseCentral()
        { }
        public ClasseCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this, filled in, on success. When Codigo is not positive, no row matches or
        /// anything throws, it returns a fresh empty ClasseCentral instead, so callers must use the
        /// returned object rather than the one they called on.
        /// </summary>
        public ClasseCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo <= 0)
                { return new ClasseCentral(); } 
                DataTable tab = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " = " + this.Codigo.ToString());
                if (tab.Rows.Count <= 0)
                { return new ClasseCentral(); }
                TipoCurso.Codigo = NPSolucoes.Conversor.GetNumero( tab.Rows[0][Campos.CodTipoCurso]);
                this.Descricao = tab.Rows[0][Campos.Descricao].ToString();
                if (ciclos <= 0)
                { return this; }
                // The return value is dropped. On success TipoCursoCentral.Get fills the same
                // object in place; otherwise that object keeps only its code.
                TipoCurso.Get();
                return this;
            }
            catch (Exception)
            {
                return new ClasseCentral();
            }
        }

        /// <summary>
        /// Builds the column list in the same order and under the same conditions as GetValores.
        /// Both lists go together to Insert and Update, so the n-th name lines up with the n-th
        /// value only while the two stay identical. An empty Descricao or a course type code of 0
        /// leaves that column out.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                { campos.Add(Campos.Descricao); }
                if (this.TipoCurso.Codigo > 0)
                { campos.Add(Campos.CodTipoCurso); }          
            }
            catch (Exception)
            {}
            return campos;
        }
        List<object> GetValores()
        {
            List<object> campos = new List<object>();
            try
            {
                if (!string.IsNullOrEmpty(this.Descricao))
                { campos.Add(this.Descricao); }
                if (this.TipoCurso.Codigo > 0)
                { campos.Add(this.TipoCurso.Codigo); }


            }
            catch (Exception)
            { }
            return campos;
        }

        public int Inserir()
        {
            int Cod = 0;
            // An instance that already has a key is updated instead of inserted, and Actualizar's
            // result is returned.
            if (this.Codigo > 0) { return this.Actualizar(); }
            try
            {
                Cod = NPSolucoes.Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
            }
            catch (Exception)
            { return 0; }         
            return Cod;
        }
        public int Actualizar()
        {
            int Cod = 0;
            try
            {
                // A positive numeric result from Update is replaced by Codigo; a zero or negative
                // result is returned unchanged.
                Cod = NPSolucoes.Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
                if (Cod > 0)
                { Cod = this.Codigo; }
            }
            catch (Exception)
            { return 0; }
            return Cod;
        }

        public bool Eliminar()
        {
            bool Confirmacao = false;
            try
            {
                // Returns whatever Delete reports, or false when it throws.
                Confirmacao = Motor.Conexao.Delete(Tabela, Campos.Codigo + "=" + this.Codigo.ToString());
            }
            catch (Exception)
            { return false; }
            return Confirmacao;
        }

        #region METODOS ESTATICOS

        
        public static DataTable BuscarClasse(string Descricao)
        {
            DataTable tb = new DataTable();
            try
            {
                // Quotes are doubled so the text stays inside the literal. A null description
                // becomes empty, which makes the pattern '%%' and matches every class. The inner
                // join drops classes whose CodTipoCurso has no tipocurso row.
                string Sql = @"select classes.Codigo, classes.Descricao, tipocurso.Descricao as Tipo from classes
                                join tipocurso on tipocurso.Codigo=classes.CodTipoCurso 
                                where classes.Descricao like '%" + (Descricao ?? string.Empty).Replace("'", "''") + "%'";

                tb = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {
            }
            return tb;

        }

        public static bool VerifacarReferencias(object CodClasse)
        {
            DataTable tb = new DataTable();
            bool Verificacao = false;

            try
            {
                // True when any CursoClasses row uses this class code; any error reports false.
                string sqlComplemento = string.Format(@"select * from CursoClasses where CursoClasses.CodClasse={0};", NPSolucoes.Conversor.GetNumero(CodClasse));
                    
                if (((DataTable)Motor.Conexao.Select(sqlComplemento)).Rows.Count > 0)
                { Verificacao = true; }               
               
            }
            catch
            {
            }
            return Verificacao;
        }

        #endregion
        public static class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string Descricao = NPSolucoes.Constante.Campo.Descricao;
            public static string CodTipoCurso = NPSolucoes.Constante.Campo.CodTipoCurso;
        }
    }
}
