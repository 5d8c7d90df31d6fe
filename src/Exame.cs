/*
 * Keeps one C# class per database table (exams, exam types, families, stock reservations and
 * product photos), each mapping one row onto an object's properties. Get reads the row whose key
 * equals Codigo through Motor.BuscarTabela_com_Criterio and fills the current instance. Where a
 * ciclos argument exists, a value above zero also loads the linked object. GetCampos and
 * GetValores build a column-name list and a value list that Motor.Conexao uses to insert or
 * update, and Inserir switches to Actualizar whenever Codigo is already above zero. Exceptions are
 * caught and turned into an empty object, 0, false or an empty DataTable.
 */
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System;
using NPSolucoes;
using NPSolucoesSGBD;

/////////////////EXAMES PARA O CENTRAL
namespace SyneVo
{
    /// <summary>
    /// Exam row; Codigo is the table key and TipoExame carries the linked exam type, whose
    /// Descricao is filled only when Get is called with ciclos above zero.
    /// </summary>
    public class ExameCentral
    {
        //H E A D E R

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Metodo { get; set; }
        public string Abreviatura { get; set; }
        public double Preco { get; set; }


        //F I E L D S
        public static string Tabela = Constante.Tabela.Exames;

        //M   T Y P E  B   A S E S

        public TipoExameCentral TipoExame = new TipoExameCentral();

        //C L A S S E S -----------------------------------------------------T O G R I D   O N L I N E
        public class Campos
        {
            public Campos()
            {

            }
            /// <summary>
            /// Column names used both to read DataRow values in Get and to build the column lists
            /// passed to Insert and Update.
            /// </summary>
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
            public static string Metodo = Constante.Campo.Metodo;
            public static string Abreviatura = Constante.Campo.Abreviatura;
            public static string Preco = Constante.Campo.Preco;
            public static string CodTipoExame = Constante.Campo.CodTipoExame;
        }
        public ExameCentral() { }

        /// <summary>
        /// Sets only the key; call Get afterwards to load the other properties from the table.
        /// </summary>
        public ExameCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        //M E T H O D S
        public ExameCentral Get(int ciclos)
        {

            try
            {
                // A key of 0 never reaches the database; a new empty instance is returned and this
                // one is left untouched, so callers must use the return value.
                if (Codigo == 0)
                {
                    return new ExameCentral();
                }

                // The criterion is the key column name followed by " =" and the number, so Codigo
                // 7 gives the column name plus " =7".
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new ExameCentral();
                }

                // Only the first returned row is read; Codigo is the key, so normally at most one
                // row matches.
                Descricao = dt.Rows[0][Campos.Descricao].ToString();
                Metodo = dt.Rows[0][Campos.Metodo].ToString();
                Abreviatura = dt.Rows[0][Campos.Abreviatura].ToString();
                Preco = Conversor.GetDouble(dt.Rows[0][Campos.Preco]);
                TipoExame.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodTipoExame]);


                // With ciclos 0 or below, TipoExame holds only its code and its Descricao stays
                // empty.
                if (ciclos <= 0)
                {
                    return this;
                }

                // TipoExameCentral.Get fills TipoExame in place when its row exists; its return
                // value is ignored here, so if no row is found TipoExame keeps its code and no
                // description. ciclos is not passed on, because that Get takes no depth argument.
                TipoExame.Get();

                return this;
            }
            catch (Exception)
            {
                // Any failure while reading, including a missing column, gives an empty exam
                // instead of an exception.
                return new ExameCentral();
            }
        }

        /// <summary>
        /// Must add names under the same conditions and in the same order as GetValores adds
        /// values, since names and values are paired by index. Example: empty Descricao,
        /// TipoExame.Codigo 0, Preco 12.5 gives [Abreviatura, Metodo, Preco] here and [Abreviatura,
        /// Metodo, 12.5] there.
        /// </summary>
        private List<string>  GetCampos()
        {
            List<string> Campos = new List<string>();
            

            try
            {
                // An empty description is left out, so an update keeps the stored description
                // instead of blanking it.
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Campos.Add(ExameCentral.Campos.Descricao);
                }
                // Abreviatura and Metodo are always sent, even when null.
                Campos.Add(ExameCentral.Campos.Abreviatura);
                
                Campos.Add(ExameCentral.Campos.Metodo);

                // A type code of 0 means no type chosen, so the column is not written.
                if (TipoExame.Codigo > 0)
                {
                    Campos.Add(ExameCentral.Campos.CodTipoExame);
                }
            

                // Zero counts as a price and is written; only a negative Preco leaves the column
                // out.
                if (Preco >= 0)
                {
                    Campos.Add(ExameCentral.Campos.Preco);
                }

            }
            catch (Exception)
            {
                
            }

            return Campos;
        }


        /// <summary>
        /// Values in the same order and under the same tests as the names from GetCampos.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();
           
               try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }
                Valores.Add(Abreviatura);
                Valores.Add(Metodo);

                if (TipoExame.Codigo > 0)
                {
                    Valores.Add(TipoExame.Codigo);
                }

                if (Preco >= 0)
                {
                    Valores.Add(Preco);
                }
            }
            catch (Exception)
            {
                
            }

            return Valores;
        }



        /// <summary>
        /// Returns the new key on insert, the converted Update result when Codigo is already set,
        /// and 0 on failure.
        /// </summary>
        public int Inserir()
        {
            int cod = 0;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                // InsertGetCodigo hands back the generated key; storing it in Codigo means a
                // second Inserir call on this object goes to Actualizar.
                cod = Conversor.GetNumero(Motor.Conexao.InsertGetCodigo(Tabela, GetCampos(), GetValores()));
                Codigo = cod;
            }
            catch (Exception)
            {
                // On failure Codigo keeps its previous value of 0.
                return 0;
            }
            return cod;
        }

        public int Actualizar()
        {
            int cod = 0;
            try
            {
                // The row to change is chosen by Codigo; the Update result is turned into an int
                // by Conversor.GetNumero.
                cod= Conversor.GetNumero(Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo));
            }
            catch (Exception)
            {
                // Exceptions from the update give 0.
                return 0;
            }
            return cod;
        }


        //N O VA S  M E T H O D S


        public static DataTable BuscarExames(string Descricao)
        {
            DataTable dt = new DataTable();
            try
            {
                // The inner join leaves out exams whose CodTipoExame has no matching TipoExames
                // row, and the type description is returned under the alias Tipo.
                string sql = "SELECT Exames.Codigo, Exames.Descricao, Exames.Abreviatura, TipoExames.Descricao as Tipo, Exames.Metodo, Exames.Preco FROM Exames join TipoExames on TipoExames.Codigo=Exames.CodTipoExame";
                // Single quotes are doubled so the search text stays inside the SQL literal, for
                // example ab'c becomes ab''c. A null search is treated as empty, giving the
                // pattern '%%', which matches every non-null description.
                sql += " where Exames.Descricao like '%" + (Descricao ?? "").Replace("'", "''") + "%'";

                // If the query fails, the empty DataTable created above, with no columns, is
                // returned.
                dt = Motor.Conexao.Select(sql);

            }
            catch (Exception)
            {

            }
            return dt;
        }


        /// <summary>
        /// Same join as BuscarExames but with no filter and without Abreviatura and Preco, so every
        /// exam with a matching type is listed.
        /// </summary>
        public static DataTable BuscarExamesLaboratorio()
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "SELECT Exames.Codigo, Exames.Descricao, TipoExames.Descricao as Tipo, Exames.Metodo FROM Exames join TipoExames on TipoExames.Codigo=Exames.CodTipoExame";
                dt = Motor.Conexao.Select(sql);


            }
            catch (Exception)
            {

            }
            return dt;
        }

    }



    //TipoExame
    public class TipoExameCentral
    {
        //H E A D E R

        public int Codigo { get; set; }
        /// <summary>
        /// Filled by Get from the table, or set before Inserir or Actualizar.
        /// </summary>
        public string Descricao { get; set; }


        //F I E L D S
        public static string Tabela = Constante.Tabela.TipoExames;


        //C L A S S E S -----------------------------------------------------T O G R I D   O N L I N E
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }
        public TipoExameCentral() { }

        /// <summary>
        /// Sets only the key; Get loads Descricao.
        /// </summary>
        public TipoExameCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        //M E T H O D S
        public TipoExameCentral Get()
        {

            try
            {
                // Key 0 returns a new empty type and leaves this instance as it was.
                if (Codigo == 0)
                {
                    return new TipoExameCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new TipoExameCentral();
                }

                // Only the description is read; this instance is returned so callers such as
                // ExameCentral.Get can rely on it being filled in place.
                Descricao = dt.Rows[0][Campos.Descricao].ToString();
                return this;
            }
            catch (Exception)
            {
                return new TipoExameCentral();
            }
        }

        /// <summary>
        /// Descricao is the only writable column, and it is left out when empty, so in that case
        /// Insert and Update receive empty lists.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();


            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Campos.Add(TipoExameCentral.Campos.Descricao);
                }

            }
            catch (Exception)
            {

            }

            return Campos;
        }


        /// <summary>
        /// Mirrors GetCampos, so the single name and its value stay at the same index.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }
            }
            catch (Exception)
            {

            }

            return Valores;
        }

        /// <summary>
        /// Builds a function that takes a description and looks up an existing code for it with
        /// BuscarCodigoPelaDescricao. When that lookup returns a key above zero, Inserir updates
        /// that row; otherwise it inserts a new one. Inserir's bool is paired with the success text
        /// by Motor.RetornaPar.
        /// </summary>
        public static Func<string, object> Gravar() => (Descricao) =>
        {
            if (!string.IsNullOrEmpty(Descricao))
            {
                return Motor.RetornaPar(
                    new TipoExameCentral()
                    {
                        Codigo = Motor.BuscarCodigoPelaDescricao(Tabela, Descricao),
                        Descricao = Descricao
                    }.Inserir(), "Dados inseridos com sucesso!"
               );
            }
            // A null or empty description gives false with the error text, and nothing is written.
            return Motor.RetornaPar(false, "Erro ao inserir dados!");
        };







        /// <summary>
        /// Codigo above zero updates the existing row; otherwise the cleaned description is
        /// inserted. Returns the Insert or Update result, or false on an exception.
        /// </summary>
        public bool Inserir()
        {
            bool executado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                // Cleaning happens only on the insert path and before GetCampos and GetValores
                // run, so the stored text and this object's Descricao both hold the cleaned form.
                Descricao = Motor.RetirarCaracteresEspeciais(Descricao);
                // Insert returns only a bool, so Codigo stays 0 after a new row is added.
                executado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());


            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }

        public bool Actualizar()
        {
            bool executado = false;
            try
            {
                // The row is chosen by Codigo, and the description is written as it is, without
                // the cleaning done on insert.
                executado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }


    }


    //FAMILIA
    public class FamiliaCentral
    {
        //H E A D E R
        //-----------
        public int Codigo { get; set; }
        /// <summary>
        /// Family description, the only column written by Inserir and Actualizar.
        /// </summary>
        public string Descricao { get; set; }


        //F I E L D S
        //-----------
        public static string Tabela = Constante.Tabela.Familia;

        

        //C L A S S E S
        //-------------
        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string Descricao = Constante.Campo.Descricao;
        }


        /// <summary>
        /// Empty family with key 0.
        /// </summary>
        public FamiliaCentral() { }

        /// <summary>
        /// Sets only the key; Get loads Descricao.
        /// </summary>
        public FamiliaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        //M E T H O D S
        //-------------
        public FamiliaCentral Get()
        {

            try
            {
                // Key 0 returns a new empty family instead of querying.
                if (Codigo == 0)
                {
                    return new FamiliaCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new FamiliaCentral();
                }

                // First matching row only; this instance is filled and returned.
                Descricao = dt.Rows[0][Campos.Descricao].ToString();

                return this;
            }
            catch (Exception)
            {
                return new FamiliaCentral();
            }
        }

        /// <summary>
        /// Adds the description column only when it is non-empty, at the same index as the value
        /// from GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campo = new List<string>();

            try
            {

                if (!string.IsNullOrEmpty(Descricao))
                {
                    campo.Add(Campos.Descricao);
                }



            }
            catch (Exception)
            {

            }

            return campo;
        }

        /// <summary>
        /// Paired by index with GetCampos: at most one value.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {
                if (!string.IsNullOrEmpty(Descricao))
                {
                    Valores.Add(Descricao);
                }



            }
            catch (Exception)
            {

            }

            return Valores;
        }

        //F U N C T I O N S
        //----------

        public static Func<string, object> Gravar() => (Descricao) =>
        {
            // Same flow as TipoExameCentral.Gravar: an existing row with this description is
            // updated, otherwise a new family is inserted, and the bool is paired with the success
            // text.
            if (!string.IsNullOrEmpty(Descricao))
            {
                return Motor.RetornaPar(
                    new FamiliaCentral()
                    {
                        Codigo = Motor.BuscarCodigoPelaDescricao(Tabela, Descricao),
                        Descricao = Descricao
                    }.Inserir(), "Dados inseridos com sucesso!"
               );
            }
            // An empty description gives false with the error text.
            return Motor.RetornaPar(false, "Erro ao inserir dados!");
        };





        //M E T H O D S
        //----------
        public bool Inserir()
        {
            // Codigo above zero updates; otherwise the description is cleaned by
            // RetirarCaracteresEspeciais and inserted.
            bool executado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {
                
                // Runs before the lists are built, so the cleaned value is both stored and kept on
                // the object.
                Descricao = Motor.RetirarCaracteresEspeciais(Descricao);
                executado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }

        public bool Actualizar()
        {
            bool executado = false;
            try
            {
                // Updates the row with key Codigo; the description is not cleaned on this path.
                executado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }

        /// <summary>
        /// Lists the families that have at least one product with a stock row in a warehouse of the
        /// current company, Motor.Empresa.Codigo.
        /// </summary>
        public static DataTable MostrarFamiliaEmpresa()
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select familia.codigo, familia.descricao from familia join produtos on produtos.codfamilia=familia.codigo";
                sql += " join stock on stock.codproduto = produtos.codigo join Armazem on armazem.codigo = stock.codarmazem where armazem.codempresa = " + Motor.Empresa.Codigo.ToString();
                // A family with several products or stock rows would appear once per row; grouping
                // by code and description returns it only once.
                sql += " group by familia.codigo, familia.descricao";

                dt = Motor.Conexao.Select(sql);
              
            }
            catch (Exception)
            {

            }

            return dt;
        }

        /// <summary>
        /// Returns every product column for the given family code, or an empty DataTable on
        /// failure.
        /// </summary>
        public static DataTable MostrarProdutosFamila(int CodFamilia)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "SELECT*from produtos where codfamilia=" + CodFamilia.ToString();
                dt = Motor.Conexao.Select(sql);
               

            }
            catch (Exception)
            {

            }
            return dt;
        }



    }


    //GESTAORESERVACENTRAL
    public class GestaoReservaCentral
    {
        //H E A D E R
        //-----------
        public int Codigo { get; set; }
        /// <summary>
        /// The four stock values default to 0 and are written whenever they are 0 or above.
        /// </summary>
        public int StockMax { get; set; }
        public int StockMin { get; set; }
        public int StockLimitado { get; set; }
        public int StockQtdade { get; set; }




        //F I E L D S
        //-----------
        public static string Tabela = Constante.Tabela.PromocaoProduto;

        //M  A  I   N  T  Y  P  E   B   A   S   E    S
        public ProdutoCentral Produto = new ProdutoCentral();



        //C L A S S E S
        //-------------
      

        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodProduto = Constante.Campo.CodProduto;
            public static string StockMax = Constante.Campo.StockMax;
            public static string StockMin = Constante.Campo.StockMin;
            public static string StockLimitado = Constante.Campo.StockLimitado;
            public static string StockQtdade = Constante.Campo.StockQtdade;
        }


        /// <summary>
        /// Empty record with key 0 and a Produto with no key.
        /// </summary>
        public GestaoReservaCentral() { }

        /// <summary>
        /// Sets only the key; Get loads the stock values and the product code.
        /// </summary>
        public GestaoReservaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        //M E T H O D S
        //-------------
        public GestaoReservaCentral Get(int ciclos)
        {

            try
            {
                // Key 0 returns a new empty record and skips the query.
                if (Codigo == 0)
                {
                    return new GestaoReservaCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new GestaoReservaCentral();
                }

                // Only the product key is set here; the rest of Produto is loaded below when
                // ciclos allows.
                Produto.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodProduto]);
                StockMax = Conversor.GetNumero(dt.Rows[0][Campos.StockMax]);
                StockMin = Conversor.GetNumero(dt.Rows[0][Campos.StockMin]);
                StockLimitado = Conversor.GetNumero(dt.Rows[0][Campos.StockLimitado]);
                StockQtdade = Conversor.GetNumero(dt.Rows[0][Campos.StockQtdade]);



                // ciclos is the remaining load depth: at 0 or below only this row's columns are
                // read.
                if (ciclos <= 0)
                {
                    return this;
                }
                if (ciclos > 0)
                {
                    // The depth is lowered before going down a level, so Get(2) calls
                    // Produto.Get(1), which bounds how far linked objects are loaded.
                    ciclos--;
                    Produto.Get(ciclos);
                }

                return this;
            }
            catch (Exception)
            {
                return new GestaoReservaCentral();
            }
        }

        private List<string> GetCampos()
        {
            List<string> campo = new List<string>();

            try
            {


                // A product key of 0 means no product, so the column is left out.
                if (Produto.Codigo > 0)
                {
                    campo.Add(Campos.CodProduto);
                }


                // Because the int properties start at 0, a new object sends 0 for all four stock
                // columns unless a value is set negative.
                if (StockMax >= 0)
                {
                    campo.Add(Campos.StockMax);
                }


                if (StockMin >= 0)
                {
                    campo.Add(Campos.StockMin);
                }

                if (StockLimitado >= 0)
                {
                    campo.Add(Campos.StockLimitado);
                }

                if (StockQtdade >= 0)
                {
                    campo.Add(Campos.StockQtdade);
                }


                // On an exception the names added so far are returned by the return after the
                // catch.
                return campo;
            }
            catch (Exception)
            {

            }

            return campo;
        }

        /// <summary>
        /// Same tests in the same order as GetCampos, so each value lines up with its column name.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {




                if (Produto.Codigo > 0)
                {
                    Valores.Add(Produto.Codigo);
                }


                if (StockMax >= 0)
                {
                    Valores.Add(StockMax);
                }


                if (StockMin >= 0)
                {
                    Valores.Add(StockMin);
                }

                if (StockLimitado >= 0)
                {
                    Valores.Add(StockLimitado);
                }

                if (StockQtdade >= 0)
                {
                    Valores.Add(StockQtdade);
                }
            }
            catch (Exception)
            {

            }

            return Valores;
        }



        //M E T H O D S
        //----------
        public bool Inserir()
        {
            // Codigo above zero updates the row with that key; otherwise a new row is inserted and
            // Codigo stays 0.
            bool executado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {

                executado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }

        public bool Actualizar()
        {
            bool executado = false;
            try
            {
                // Returns the Update result, or false if it throws.
                executado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }



    }



    //PRODUTOBARRACENTRAL
    public class ProdutoBarraCentral
    {
        //H E A D E R

        public int Codigo { get; set; }

        /// <summary>
        /// Loaded from the stored bytes with Conversor.ImageFromBytes and written only when not
        /// null.
        /// </summary>
        public Image Foto { get; set; }

        //F I E L D S
        //------------
        public static string Tabela = Constante.Tabela.ProdutoBarra;



        //M   T Y P E   B   A S  E S
        //--------------------------
        public ProdutoCentral Produto = new ProdutoCentral();



        //C L A S S E S
        //--------------

        public class Campos
        {
            public Campos()
            {

            }
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodProduto = Constante.Campo.CodProduto;
            public static string Foto = Constante.Campo.Foto;

        }
        /// <summary>
        /// Empty record with key 0.
        /// </summary>
        public ProdutoBarraCentral() { }

        /// <summary>
        /// Sets only the key; Get loads the product code and photo.
        /// </summary>
        public ProdutoBarraCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        //M E T H O D S
        public ProdutoBarraCentral Get(int ciclos)
        {

            try
            {
                // Key 0 returns a new empty record without querying.
                if (Codigo == 0)
                {
                    return new ProdutoBarraCentral();
                }

                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());

                if (dt.Rows.Count <= 0)
                {
                    return new ProdutoBarraCentral();
                }
                Produto.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodProduto]);
                // The photo cell is turned into an Image by Conversor.ImageFromBytes.
                Foto = Conversor.ImageFromBytes(dt.Rows[0][ProdutoCentral.Campos.Foto]);

                if (ciclos <= 0)
                {
                    return this;
                }

                // The depth is lowered before loading the product, so Get(1) calls Produto.Get(0).
                if (ciclos > 0)
                {
                    ciclos--;
                    Produto.Get(ciclos);
                }

                return this;
            }
            catch (Exception)
            {
                return new ProdutoBarraCentral();
            }
        }


        /// <summary>
        /// Finds the record by product code instead of by its own key and fills a new object, not
        /// the caller's. Only the first matching row is used.
        /// </summary>
        public static ProdutoBarraCentral GetCodProduto(int ciclos, int CodProduto)
        {

            try
            {
                ProdutoBarraCentral Barra = new ProdutoBarraCentral();
                // Product code 0 returns an empty record without querying.
                if (CodProduto == 0)
                {
                    return new ProdutoBarraCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_Criterio(Tabela, Campos.CodProduto + " =" + CodProduto.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new ProdutoBarraCentral();
                }
                Barra.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.Codigo]);
                Barra.Produto.Codigo = Conversor.GetNumero(dt.Rows[0][Campos.CodProduto]);
                Barra.Foto = Conversor.ImageFromBytes(dt.Rows[0][Campos.Foto]);

                if (ciclos <= 0)
                {
                    return Barra;
                }

                // Unlike Get, ciclos is passed to Produto.Get without being lowered, so Get(1)
                // here loads the product at depth 1.
                Barra.Produto.Get(ciclos);

                return Barra;
            }
            catch (Exception)
            {
                return new ProdutoBarraCentral();
            }
        }




        /// <summary>
        /// Adds the product column when a product key is set and the photo column when Foto is not
        /// null, in the same order as GetValores.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> Campos = new List<string>();

            try
            {



                if (Produto.Codigo > 0)
                {
                    Campos.Add(ProdutoBarraCentral.Campos.CodProduto);
                }



                // A null photo is left out, so an update keeps the stored image.
                if (Foto != null)
                {
                    Campos.Add(ProdutoBarraCentral.Campos.Foto);
                }

            }
            catch (Exception)
            {

            }

            return Campos;
        }

        /// <summary>
        /// Values match GetCampos by index; the photo is passed as the Image object itself.
        /// </summary>
        private List<object> GetValores()
        {
            List<object> Valores = new List<object>();

            try
            {


                if (Produto.Codigo > 0)
                {
                    Valores.Add(Produto.Codigo);
                }



                if (Foto != null)
                {
                    Valores.Add(Foto);
                }
            }
            catch (Exception)
            {

            }

            return Valores;
        }



        /// <summary>
        /// Codigo above zero updates the row; otherwise a new row is inserted, whose key is not
        /// read back into Codigo.
        /// </summary>
        public bool Inserir()
        {
            bool executado = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            try
            {

                executado = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }

        public bool Actualizar()
        {
            bool executado = false;
            try
            {
                // Writes the product code and photo to the row with key Codigo; returns false if
                // the update throws.
                executado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);

            }
            catch (Exception)
            {
                return false;
            }
            return executado;
        }

    }
}
