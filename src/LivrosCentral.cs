/*
 * Represents a book row and its links to author, publisher, genre, CDU code and shelf position,
 * each held as a nested object whose Codigo mirrors a foreign-key column. Get loads the row and,
 * when asked, cascades into the nested objects' own Get methods, down through NumeroPiso, Piso and
 * Pratileira. Inserir and Actualizar share GetCampos and GetValores, which emit matching column
 * and value lists from whichever properties are set. The two static searches build joined SQL
 * queries that return title, author name and location columns.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace SyneVo
{
    public class LivrosCentral
    {
        public static string Tabela = Constante.Tabela.Livros;
        /// <summary>
        /// The nested objects are created eagerly so Get can assign their Codigo without null
        /// checks; until their own Get runs, only Codigo is filled.
        /// </summary>
        public AutoresCentral Autor = new AutoresCentral();
        public EditoraCentral Editora = new EditoraCentral();
        public GeneroLiterarioCentral Genero = new GeneroLiterarioCentral();
        public CodigoCDUCentral CDU = new CodigoCDUCentral();
        public NumeroPisoCentral Numero = new NumeroPisoCentral();
        public LivrosCentral() { }
        public LivrosCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        public class Campos
        {
            public Campos() { }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Titulo = Constante.Campo.Titulo;
            public static string Resumo = Constante.Campo.Resumo;
            public static string CodAutor = Constante.Campo.CodAutor;
            public static string CodEditora = Constante.Campo.CodEditora;
            public static string CodGenero = Constante.Campo.CodGenero;
            public static string CodCDU = Constante.Campo.CodCDU;
            public static string CodNumero = Constante.Campo.CodNumero;
            public static string Edicao = Constante.Campo.Edicao;
            public static string Ano = Constante.Campo.Ano;
            public static string Pagina = Constante.Campo.Pagina;
            public static string Capa = Constante.Campo.Capa;
            public static string Nota = Constante.Campo.Nota;
            public static string Qtdade = Constante.Campo.Qtdade;
        }
        public int Codigo { get; set; }
        public string Titulo { get; set; }
        public string Resumo { get; set; }
        public int Edicao { get; set; }
        public int Ano { get; set; }
        public Image Capa { get; set; }
        public int Pagina { get; set; }
        public double Qtdade { get; set; }
        public string Nota { get; set; }
        /// <summary>
        /// ciclos controls whether related objects are loaded: 0 reads only this row and leaves the
        /// nested objects holding just their codes, while any positive value loads them too. The
        /// value is passed on unchanged rather than decremented, so Get(1) and Get(5) behave the
        /// same: Numero.Get(1) calls Piso.Get(1), which loads the Pratileira.
        /// </summary>
        public LivrosCentral Get(int ciclos)
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new LivrosCentral();
                }
                DataTable Dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + this.Codigo);
                if (Dt.Rows.Count <= 0)
                {
                    return new LivrosCentral();
                }
                this.Titulo = Dt.Rows[0][Campos.Titulo].ToString();
                this.Resumo = Dt.Rows[0][Campos.Resumo].ToString();
                this.Autor.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodAutor]);
                this.Editora.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodEditora]);
                this.Genero.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodGenero]);
                this.CDU.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodCDU]);
                this.Numero.Codigo = Conversor.GetNumero(Dt.Rows[0][Campos.CodNumero]);
                this.Edicao = Conversor.GetNumero(Dt.Rows[0][Campos.Edicao]);
                this.Ano = Conversor.GetNumero(Dt.Rows[0][Campos.Ano]);
                // Capa is rebuilt as an Image from the stored bytes through
                // Conversor.ImageFromBytes.
                this.Capa = Conversor.ImageFromBytes(Dt.Rows[0][Campos.Capa]);
                this.Pagina = Conversor.GetNumero(Dt.Rows[0][Campos.Pagina]);
                this.Qtdade = Conversor.GetDouble(Dt.Rows[0][Campos.Qtdade]);
                this.Nota = Dt.Rows[0][Campos.Nota].ToString();
                // Genero and CDU are loaded without a depth argument. The return values are
                // ignored, so if a nested lookup finds no row, that nested object keeps only the
                // code set above.
                if (ciclos > 0)
                {
                    Autor.Get(ciclos);
                    Editora.Get(ciclos);
                    Genero.Get();
                    Numero.Get(ciclos);
                    CDU.Get();
                }
                return this;
            }
            catch (Exception)
            {
                // An exception part-way through still leaves the fields assigned so far on this
                // instance, but the caller receives a new empty object.
                return new LivrosCentral();
            }
        }
        /// <summary>
        /// Order and conditions must stay identical to GetValores. For example, with Titulo "X",
        /// Autor.Codigo 3 and every other property left at its default, the result is the Titulo,
        /// CodAutor, Ano and Qtdade column names, paired with the values "X", 3, 0 and 0.
        /// </summary>
        private List<String> GetCampos()
        {
            List<String> lista = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(Titulo))
                {
                    lista.Add(Campos.Titulo);
                }
                if (!string.IsNullOrEmpty(Resumo))
                {
                    lista.Add(Campos.Resumo);
                }
                if (Autor.Codigo > 0)
                {
                    lista.Add(Campos.CodAutor);
                }
                if (Editora.Codigo > 0)
                {
                    lista.Add(Campos.CodEditora);
                }
                if (Genero.Codigo > 0)
                {
                    lista.Add(Campos.CodGenero);
                }
                if (CDU.Codigo > 0)
                {
                    lista.Add(Campos.CodCDU);
                }
                if (Numero.Codigo > 0)
                {
                    lista.Add(Campos.CodNumero);
                }
                if (Edicao > 0)
                {
                    lista.Add(Campos.Edicao);
                }
                // Ano and Qtdade use >= 0, so their default of 0 is always sent, while Edicao and
                // Pagina need a positive value to be included.
                if (Ano >= 0)
                {
                    lista.Add(Campos.Ano);
                }
                if (Qtdade >= 0)
                {
                    lista.Add(Campos.Qtdade);
                }
                if (Capa != null)
                {
                    lista.Add(Campos.Capa);
                }
                if (Pagina > 0)
                {
                    lista.Add(Campos.Pagina);
                }
                if (!string.IsNullOrEmpty(Nota))
                {
                    lista.Add(Campos.Nota);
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
                if (!string.IsNullOrEmpty(Titulo))
                {
                    lista.Add(Titulo);
                }
                if (!string.IsNullOrEmpty(Resumo))
                {
                    lista.Add(Resumo);
                }
                if (Autor.Codigo > 0)
                {
                    lista.Add(Autor.Codigo);
                }
                if (Editora.Codigo > 0)
                {
                    lista.Add(Editora.Codigo);
                }
                if (Genero.Codigo > 0)
                {
                    lista.Add(Genero.Codigo);
                }
                if (CDU.Codigo > 0)
                {
                    lista.Add(CDU.Codigo);
                }
                if (Numero.Codigo > 0)
                {
                    lista.Add(Numero.Codigo);
                }
                if (Edicao > 0)
                {
                    lista.Add(Edicao);
                }
                if (Ano >= 0)
                {
                    lista.Add(Ano);
                }
                if (Qtdade >= 0)
                {
                    lista.Add(Qtdade);
                }
                // The Image object itself is added as the value, so Capa reaches Conexao as an
                // Image rather than as bytes.
                if (Capa != null)
                {
                    lista.Add(Capa);
                }
                if (Pagina > 0)
                {
                    lista.Add(Pagina);
                }
                if (!string.IsNullOrEmpty(Nota))
                {
                    lista.Add(Nota);
                }
            }
            catch (Exception)
            { }
            return lista;
        }
        /// <summary>
        /// Works as a save. A positive Codigo routes to Actualizar; otherwise a new row is
        /// inserted, and the code returned by InsertGetCodigo is stored in Codigo, so calling
        /// Inserir again on the same object updates that row. Returns 0 when the insert throws.
        /// </summary>
        public int Inserir()
        {
            int Codigo = 0;
            if (this.Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                Codigo = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                this.Codigo = Codigo;
            }
            catch (Exception)
            {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Rewrites only the columns that GetCampos selects, on the row identified by Codigo.
        /// Properties left empty or zero are not cleared in the database, except Ano and Qtdade,
        /// which are always written. Returns Conexao.Update's result converted by
        /// Conversor.GetNumero, or 0 when Update throws.
        /// </summary>
        public int Actualizar()
        {
            int Codigo = 0;
            try
            {
                Codigo = Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), this.Codigo));
            }
            catch (Exception)
            {
                return 0;
            }
            return Codigo;
        }
        /// <summary>
        /// Lists books whose quantity is above zero, optionally filtered by a title substring. The
        /// query joins through Autores and Entidades for the author name, and through NumeroPiso,
        /// Pisos and Pratileira for the location.
        /// </summary>
        public static DataTable BuscarLivroLivres(String Titulo)
        {
            DataTable Tabela = new DataTable();
            try
            {
                String Cr = "select Livros.Codigo, Livros.Titulo, Entidades.Nome, Pratileira.Descricao as Pratileira, Pisos.Descricao as Piso, NumeroPiso.Descricao as Numero from Livros";
                // These are inner joins, so a book whose author or shelf position has no matching
                // row is left out of the result. Livros.CodAutor is matched against
                // Autores.CodEntidade.
                Cr += " join Autores on Autores.CodEntidade=Livros.CodAutor join Entidades on Entidades.Codigo=Autores.CodEntidade";
                Cr += " join NumeroPiso on NumeroPiso.Codigo=Livros.CodNumero join Pisos on Pisos.Codigo=NumeroPiso.CodPiso join Pratileira on Pratileira.Codigo=Pisos.CodPratileira";
                Cr += " where Livros.qtdade>0";
                // A null Titulo throws here, and the catch turns that into an empty table. A blank
                // or whitespace title skips the filter and lists every book with qtdade above
                // zero.
                if (!string.IsNullOrEmpty(Titulo.Trim()))
                {
                    // Single quotes are doubled so that a title such as d'Arte stays inside the
                    // SQL string literal; the untrimmed Titulo is what gets matched.
                    Cr += " and Livros.Titulo like '%" + Titulo.Replace("'", "''") + "%'";
                }
                Tabela = Motor.Conexao.Select(Cr);
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
        /// <summary>
        /// Uses the same joins as BuscarLivroLivres and adds the Qtdade column, but has no quantity
        /// filter, so books with zero copies are listed too. A null title is treated as empty,
        /// which gives the pattern '%%' and matches any non-null title; failures return an empty
        /// table.
        /// </summary>
        public static DataTable BuscarLivroLocalizacao(String Titulo)
        {
            DataTable Tabela = new DataTable();
            try
            {
                String Cr = "select Livros.Codigo, Livros.Titulo, Entidades.Nome, Pratileira.Descricao as Pratileira, Pisos.Descricao as Piso, NumeroPiso.Descricao as Numero,Livros.Qtdade from Livros";
                Cr += " join Autores on Autores.CodEntidade=Livros.CodAutor join Entidades on Entidades.Codigo=Autores.CodEntidade";
                Cr += " join NumeroPiso on NumeroPiso.Codigo=Livros.CodNumero join Pisos on Pisos.Codigo=NumeroPiso.CodPiso join Pratileira on Pratileira.Codigo=Pisos.CodPratileira";
                Cr += " where Livros.Titulo like '%" + (Titulo ?? "").Replace("'", "''") + "%'";
                Tabela = Motor.Conexao.Select(Cr);
            }
            catch (Exception)
            {
            }
            return Tabela;
        }
    }
}
