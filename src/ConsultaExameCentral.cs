/*
 * Links an exam to a consultation and a lab technician, holds the link's status, and offers static
 * queries over the ConsultaExames and Resultados tables. Get reads the link row and sets only the
 * Codigo of the three related objects; when ciclo is non-zero, it then asks each of them to load
 * itself. Inserir returns the generated code and stores it in Codigo, while Actualizar returns 1
 * or 0, so the integer result means different things on each path. GetCampos and GetValores test
 * the same fields in the same order to produce matching column and value lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using NPSolucoes.Constante;
using NPSolucoes;
using NPSolucoesSGBD;
using Entidades = SyneVo.Entidades;
using Hospitalar = SyneVo.Hospitalar;

namespace SyneVo
{
   public class ConsultaExameCentral
    {
        /// <summary>
        /// These column names index the fetched row in Get and fill the column list in GetCampos.
        /// </summary>
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string status = Constante.Campo.status;
            public static string CodExame = Constante.Campo.CodExame;
            public static string CodTecnico = Constante.Campo.CodTecnico;
            public static string CodConsulta = Constante.Campo.CodConsulta;
        }
        public static string Tabela = Constante.Tabela.ConsultaExames;

        public int Codigo { get; set; }
        public int status { get; set; }
        /// <summary>
        /// The three related objects are created eagerly, so Get and GetCampos can read and set
        /// Codigo directly. A zero Codigo means nothing is linked, and that column is then left out
        /// of writes.
        /// </summary>
        public ExameCentral Exame = new ExameCentral ();
        public Entidades.TecnicoLaboratorioCentral TecnicoLaboratorio = new Entidades.TecnicoLaboratorioCentral();
        public Hospitalar.ConsultaCentral Consulta = new Hospitalar.ConsultaCentral();
        public ConsultaExameCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        public ConsultaExameCentral()
        {
        }
        /// <summary>
        /// Only a ciclo of exactly zero stops the nested loading, so a negative value also loads
        /// the related objects. ciclo is passed on unchanged, which leaves depth control to the
        /// related classes' Get. A zero Codigo, a missing row or an exception returns a new empty
        /// object.
        /// </summary>
        public ConsultaExameCentral Get(int ciclo)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new  ConsultaExameCentral();
                }
                // The criterion is the code column, then " =" and the number. For example, 12
                // gives "... =12".
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if(dt.Rows.Count <=0)
                {
                    return new ConsultaExameCentral();
                }
                this.status = Conversor.GetNumero( dt.Rows[0][ConsultaExameCentral.Campos.status]);  
                this.Exame.Codigo = Conversor.GetNumero(dt.Rows[0][ConsultaExameCentral.Campos.CodExame]);  
                this.TecnicoLaboratorio.Codigo = Conversor.GetNumero(dt.Rows[0][ConsultaExameCentral.Campos.CodTecnico]);
                this.Consulta.Codigo = Conversor.GetNumero(dt.Rows[0][ConsultaExameCentral.Campos.CodConsulta]);
                // At this point the three related objects carry only their codes.
                if(ciclo == 0)
                {
                    return this;
                }
                // The return values of these Get calls are discarded, so only what each call
                // writes into its own instance appears here.
                Exame.Get(ciclo);
                Consulta.Get(ciclo);
                TecnicoLaboratorio.Get(ciclo);
                return this;
            }
            catch (Exception )
            {
                return new ConsultaExameCentral();
            }
        }        
        private List<string> GetCampos()
        {
            List<string> Lista = new List<string>();
            try
            {
                // status is always zero or more unless it was set negative, so it is normally
                // written. The three foreign codes are written only when they are positive.
                if (status >= 0)
                {
                    Lista.Add(ConsultaExameCentral.Campos.status);
                }
                if (this.Exame.Codigo > 0)
                {
                    Lista.Add(ConsultaExameCentral.Campos.CodExame);
                }
                if (this.TecnicoLaboratorio.Codigo > 0)
                {
                    Lista.Add(ConsultaExameCentral.Campos.CodTecnico);
                }
                if (this.Consulta.Codigo > 0)
                {
                    Lista.Add(ConsultaExameCentral.Campos.CodConsulta);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        private List<Object> GetValores()
        {
            List<Object> Lista = new List<Object>();
            try
            {                
                if (status >= 0)
                {
                    Lista.Add(status);
                }
                if (this.Exame.Codigo > 0)
                {
                    Lista.Add(Exame.Codigo);
                }
                if (this.TecnicoLaboratorio.Codigo > 0)
                {
                    Lista.Add(TecnicoLaboratorio.Codigo);
                }
                if (this.Consulta.Codigo > 0)
                {
                    Lista.Add(Consulta.Codigo);
                }
            }
            catch (Exception)
            {
            }
            return Lista;
        }
        /// <summary>
        /// The result is the new record code after an insert. When Codigo was already positive, the
        /// result is instead Actualizar's 1 or 0.
        /// </summary>
        public Int32 Inserir()
        {
           
            Int32 Codigo = 0;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            // Every new link is written with status 0, the value that GetExamesLancarlaboratorio
            // filters on.
            status = 0;
            try
            {
                // The inserted key is converted with Conversor.GetNumero and stored, so a later
                // Inserir call goes to Actualizar instead of inserting again. Any exception gives
                // 0.
                Codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = Codigo;
            }
            catch (Exception )
            {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Actualizar returns 1 when Update reports success and 0 when it reports failure or
        /// throws. It never returns the record code.
        /// </summary>
        public Int32 Actualizar()
        {
            Int32 Codigo = 0;
            try
            {
                bool Actualizou = (Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
                if (Actualizou)
                {
                    Codigo = 1; ;
                }
            }
            catch (Exception )
            {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// The loop visits every matching row but keeps overwriting resposta, so the Resposta of
        /// the last returned row wins. No rows or an error give "".
        /// </summary>
        public static string BuscarResposta(int codigo)
        {
            DataTable dt = new DataTable();
            string resposta = "";
            try
            {
                string sql = string.Format("select * from Resultados where CodQuestionarioProduto = {0};", codigo);
                dt = Motor.Conexao.Select(sql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    resposta = Conversor.GetString(dt.Rows[i]["Resposta"]);                    
                }
		    }		
		    catch 
            {
		    }
		    return resposta;
	    }
        /// <summary>
        /// Returns the number of result rows for the consultation, or 0 if the query throws.
        /// </summary>
        public static int BuscarResultado(int codigo)
        {
		    DataTable dt = new DataTable();
            int  Contador = 0;
		    try 
            {
                string sql = string.Format("select * from Resultados where CodConsulta = {0};", codigo);
                Contador = Motor.Conexao.Select(sql).Rows.Count;
		    }		
		    catch 
            {
		    }
		    return Contador;
	    }
         public  static DataTable BuscarTriagem(string text)
        {
            DataTable dt = new DataTable();
            try
            {
                // Single quotes are doubled before the text is placed inside the quoted like
                // pattern, so D'Ana becomes D''Ana. A null argument is treated as empty, which
                // matches every name.
                string filtro = (text ?? "").Replace("'", "''");
                // The inner joins drop results whose questionnaire product, questionnaire,
                // consultation or client entity row is missing.
                string sql = @"select Resultados.Codigo, Resultados.Resposta, Questionario.Descricao, Entidades.Nome as Cliente  from Resultados 
                                join QuestionarioProduto on QuestionarioProduto.Codigo = Resultados.CodQuestionarioProduto
                                join Questionario on Questionario.Codigo = QuestionarioProduto.CodQuestionario
                                join Consulta on Consulta.Codigo = Resultados.CodConsulta
                                join Entidades on Entidades.Codigo = Consulta.CodEntidade
                                where Entidades.Nome like '%" + filtro +"%';";
                dt = Motor.Conexao.Select(sql);
            }
            catch
            {
            }
            return dt;
        }
         /// <summary>
         /// Lists each exam linked to the consultation with its description and link status. An
         /// empty table is returned if the query fails.
         /// </summary>
         public static DataTable GetExames(int CodConsulta)
         {
             DataTable Dados = new DataTable();
             try
             {
                 string sql = "select ConsultaExames.Codigo, Exames.Descricao, ConsultaExames.status from ConsultaExames";
                 sql += " join Exames on Exames.Codigo = ConsultaExames.CodExame where ConsultaExames.CodConsulta = " + CodConsulta;
                 Dados = Motor.Conexao.Select(sql);
             }
             catch (Exception)
             {
                 return Dados;
             }
             return Dados;
         }

         public static DataTable GetExamesLancarlaboratorio(int CodConsulta)
         {
             DataTable Dados = new DataTable();
             try
             {
                 string sql = "select ConsultaExames.Codigo, Exames.Descricao, Exames.Preco from ConsultaExames";
                 // Only links with status 0, the value Inserir writes, are listed, together with
                 // each exam's price.
                 sql += " join Exames on Exames.Codigo = ConsultaExames.CodExame where ConsultaExames.CodConsulta = " + CodConsulta + " and status=0";
                 Dados = Motor.Conexao.Select(sql);
             }
             catch (Exception)
             {
                 return Dados;
             }
             return Dados;
         }

        public static DataTable GetExames2(int CodConsulta)
         {
            DataTable Dados = new DataTable();
            try
            {
                 // Resposta and the technician's entity name are aliased as nome and Titulo.
                 // Because of the inner joins, results whose technician cannot be followed through
                 // TecnicoLaboratorio, Funcionarios and Entidades are omitted.
                 string sql = @"select Resultados.Codigo, Produtos.Descricao, Resultados.Resposta as nome, Resultados.Observacao, Entidades.Nome as Titulo from Resultados";
                sql += " join QuestionarioProduto on QuestionarioProduto.Codigo=Resultados.CodQuestionarioProduto ";
                sql += @" join Produtos on Produtos.Codigo=QuestionarioProduto.CodProduto 
                            join TecnicoLaboratorio on TecnicoLaboratorio.Codigo = Resultados.CodTecnico
				            join Funcionarios on Funcionarios.Codigo = TecnicoLaboratorio.CodFuncionario
				            join Entidades on Entidades.Codigo = Funcionarios.CodEntidade  where Resultados.CodConsulta=" + CodConsulta;
                Dados = Motor.Conexao.Select(sql);
             }
             catch (Exception)
             {
                 return Dados;
             }
             return Dados;
         }
    }
}
