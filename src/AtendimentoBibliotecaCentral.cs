/*
 * Maps a library service record, linking a document to a book with a title, entry and exit times
 * and an occupied flag, between one database row and an object, and runs the report queries over
 * those records. Get loads the row for Codigo and can then load the linked document and book.
 * Inserir and Actualizar build two parallel lists, column names from GetCampos and values from
 * GetValores, and hand both to Motor.Conexao. Callers read results from the returned object or
 * table; any failure yields an empty object, an empty DataTable or false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPSolucoes.Constante;

namespace SyneVo
{
    public class AtendimentoBibliotecaCentral
    {
        public static string Tabela = NPSolucoes.Constante.Tabela.AtendimentoBiblioteca;
     
        public int Codigo { get; set; }
        /// <summary>
        /// Documento and Livro are created up front so Get can assign their Codigo without null
        /// checks; only that code is filled until Get is called with ciclos above zero.
        /// </summary>
        public  DocumentoCentral Documento = new DocumentoCentral();
        public LivrosCentral Livro = new LivrosCentral();
        public String Titulo { get; set; }
        public DateTime Entrada { get; set; }
        public DateTime Saida { get; set; }
        /// <summary>
        /// Inserir forces this to 1, and BuscarSolicitacoes lists only rows with Ocupado=1. Because
        /// GetCampos writes it whenever it is zero or more, the default 0 is also written.
        /// </summary>
        public int Ocupado { get; set; }

        /// <summary>
        /// Column names come from the shared constant table, so the same names serve reading in Get
        /// and writing through GetCampos.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string CodLivro = NPSolucoes.Constante.Campo.CodLivro;
            public static string Titulo = NPSolucoes.Constante.Campo.Titulo;
            public static string Entrada = NPSolucoes.Constante.Campo.Entrada;
            public static string Saida = NPSolucoes.Constante.Campo.Saida;
            public static string Ocupado = NPSolucoes.Constante.Campo.Ocupado;
        }

        public AtendimentoBibliotecaCentral()
        {
        }

        /// <summary>
        /// Only sets Codigo, using GetNumero to accept any boxed value such as a grid cell. Nothing
        /// is read until Get is called.
        /// </summary>
        public AtendimentoBibliotecaCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// Fills this object from the row whose code is Codigo and returns it; with ciclos above
        /// zero it also loads the linked document and book. Use the returned object: when Codigo is
        /// 0, no row matches or anything throws, a new empty instance is returned instead.
        /// </summary>
        public AtendimentoBibliotecaCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new AtendimentoBibliotecaCentral();
                }

                // The filter is the Codigo column constant followed by " =" and the number, for
                // example " =7" when Codigo is 7. Only the first returned row is read.
                var tabela = Motor.BuscarTabela_com_Criterio(AtendimentoBibliotecaCentral.Tabela, Campo.Codigo + " =" + this.Codigo.ToString());
                if (tabela.Rows.Count > 0)
                {
                    this.Documento.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodDocumento]);
                    this.Ocupado = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.Ocupado]);
                    this.Livro.Codigo = NPSolucoes.Conversor.GetNumero(tabela.Rows[0][Campos.CodLivro]);
                    this.Titulo = tabela.Rows[0][Campos.Titulo].ToString();
                    this.Entrada = NPSolucoes.Conversor.GetDateTime(tabela.Rows[0][Campos.Entrada]);
                    this.Saida = NPSolucoes.Conversor.GetDateTime(tabela.Rows[0][Campos.Saida]);

                }
                else
                {
                    return new AtendimentoBibliotecaCentral();
                }


                // With ciclos at zero or below, the document and book keep only their codes, which
                // avoids further queries.
                if (ciclos <= 0)
                {
                    return this;
                }

                // The same ciclos value is passed on unchanged; how deep the nested loads go
                // depends on those classes.
                this.Documento.Get(ciclos);
                this.Livro.Get(ciclos);

                return this;
            }
            catch (Exception)
            {

                // If the exception came after some fields were assigned, this object stays partly
                // filled, but the caller gets a fresh empty instance.
                return new AtendimentoBibliotecaCentral();
            }
        }

        /// <summary>
        /// Lists the columns to write, skipping any value that counts as unset. GetValores must
        /// test the same conditions in the same order so names and values stay matched by index.
        /// Example: document 5, book 0, Ocupado 1, title "X", Entrada set and Saida default gives
        /// CodDocumento, Ocupado, Titulo and Entrada.
        /// </summary>
        private List<String> GetCampos()
        {
            var resultado = new List<string>();
            try
            {
                if (Documento.Codigo > 0)
                {
                    resultado.Add(Campos.CodDocumento);
                }
                if (Livro.Codigo > 0)
                {
                    resultado.Add(Campos.CodLivro);
                }
                if (Ocupado >= 0)
                {
                    resultado.Add(Campos.Ocupado);
                }
                if (!string.IsNullOrEmpty(this.Titulo))
                {
                    resultado.Add(Campos.Titulo);
                }
                // default(DateTime), which is DateTime.MinValue, marks an unset date, so that
                // column is left out of the write.
                if (Entrada != default(DateTime))
                {
                    resultado.Add(Campos.Entrada);
                }
                if (Saida != default(DateTime))
                {
                    resultado.Add(Campos.Saida);
                }
            }
            catch (Exception)
            {
            }
            return resultado;
        }

        /// <summary>
        /// Mirror of GetCampos. For the example there, the values are 5, 1, "X" and Entrada, in
        /// that order.
        /// </summary>
        private List<Object> GetValores()
        {
            var resultado = new List<Object>();
            try
            {
                if (Documento.Codigo > 0)
                {
                    resultado.Add(Documento.Codigo);
                }
                if (Livro.Codigo > 0)
                {
                    resultado.Add(Livro.Codigo);
                }
                if (Ocupado >= 0)
                {
                    resultado.Add(Ocupado);
                }
                if (!string.IsNullOrEmpty(this.Titulo))
                {
                    resultado.Add(this.Titulo);
                }
                if (Entrada != default(DateTime))
                {
                    resultado.Add(Entrada);
                }
                if (Saida != default(DateTime))
                {
                    resultado.Add(Saida);
                }
            }
            catch (Exception)
            {
            }
            return resultado;
        }

        /// <summary>
        /// Adds a new record, or updates the existing one when Codigo is already set. Returns false
        /// if the insert throws.
        /// </summary>
        public bool Inserir()
        {
            bool resultado = false;

            if (Codigo > 0)
            {
                return Actualizar();
            }
            // New records always start occupied. Saida is copied from Entrada before the lists are
            // built, so both dates are written, or both are omitted when Entrada is unset.
            Ocupado = 1;
            Saida = Entrada;
            try
            {
                resultado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }

        /// <summary>
        /// Writes the current non-empty fields to the row identified by Codigo. Fields skipped by
        /// GetCampos keep their stored values.
        /// </summary>
        public bool Actualizar()
        {
            bool resultado = false;

            try
            {
                resultado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return resultado;
        }

      
        /// <summary>
        /// Lists occupied records (Ocupado=1) whose document is in state FECHADO, with the entity
        /// name from the document and the user name as Utilizador. Inner joins drop records that
        /// lack a matching document, entity or user. Errors give an empty table.
        /// </summary>
        public static DataTable BuscarSolicitacoes()
        {
            var resultado = new DataTable();
            try
            {
                string Sql = "select AtendimentoBiblioteca.Codigo, Entidades.Nome, AtendimentoBiblioteca.Titulo, AtendimentoBiblioteca.Entrada, Usuarios.Nome as Utilizador from AtendimentoBiblioteca";
                Sql += " join Documentos on Documentos.Codigo=AtendimentoBiblioteca.CodDocumento join Entidades on Entidades.Codigo=Documentos.CodEntidade join Usuarios on Usuarios.Codigo=Documentos.CodUsuario where Documentos.Estado like 'FECHADO' and AtendimentoBiblioteca.Ocupado=1";
                resultado = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {

            }
            return resultado;
        }


        /// <summary>
        /// Lists the books of one document with the author's name and the entry and exit times. The
        /// joins go through Livros and Autores, so books with no matching author row are left out.
        /// </summary>
        public static DataTable ListarLivroSolicitacao(int CodDocumento)
        {
            var resultado = new DataTable();
            try
            {
                string Sql = "select Livros.Titulo as Descricao, Entidades.Nome, AtendimentoBiblioteca.Entrada, AtendimentoBiblioteca.Saida from AtendimentoBiblioteca join Livros on Livros.Codigo=AtendimentoBiblioteca.CodLivro";
                Sql+= " join Autores on Autores.CodEntidade=Livros.CodAutor join Entidades on Entidades.Codigo=Autores.CodEntidade where AtendimentoBiblioteca.CodDocumento="+CodDocumento.ToString();
                resultado = (DataTable)Motor.Conexao.Select(Sql);
            }
            catch (Exception)
            {

            }
            return resultado;
        }


        /// <summary>
        /// Returns true when at least one record links this document to this book. A query error
        /// also returns false, so false does not prove the pair is absent.
        /// </summary>
        public static bool VerificarLivro(int CodDocumento, int Codlivro)
        {
            bool Estado = false;
            try
            {
                string Sql = "SELECT  * FROM AtendimentoBiblioteca where CodDocumento=" + CodDocumento.ToString()+" and CodLivro="+Codlivro.ToString();
                var resultado = (DataTable)Motor.Conexao.Select(Sql);
                if (resultado.Rows.Count > 0)
                {
                    Estado = true;
                }

            }catch(Exception)
            {

            }
            return Estado;
        }

    }
}
