/*
 * Maps one advert row, read and written through Motor's remote connection, to an object holding an
 * image, a date and a status. Get reads the row with the current Codigo and turns the stored bytes
 * into an Image. Inserir writes a new row with status 1 and converts the image back to bytes.
 * VerAnuncio returns the adverts whose date equals the database's current date.
 */
using NPSolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace SyneVo.Remoto
{
    public class AnuncioRemotoCentral
    {
        public int Codigo { get; set; }
        public Image Foto { get; set; }
        public DateTime Data { get; set; }
        public int status { get; set; }
        public static string Tabela = Constante.Tabela.Anuncios;
        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Foto = Constante.Campo.Foto;
            public static string Data = Constante.Campo.Data;
            public static string status = Constante.Campo.status;
        }

        public AnuncioRemotoCentral()
        {

        }
        public AnuncioRemotoCentral(Object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Only a zero Codigo returns early. A missing row or any exception, including a failed
        /// image conversion, gives a fresh empty object instead of this.
        /// </summary>
        public AnuncioRemotoCentral Get()
        {
            try
            {
                if (this.Codigo == 0)
                {
                    return new AnuncioRemotoCentral();
                }
                DataTable dt = Motor.BuscarTabela_com_CriterioRemoto(Tabela, Constante.Campo.Codigo + " =" + this.Codigo.ToString());
                if (dt.Rows.Count <= 0)
                {
                    return new AnuncioRemotoCentral();
                }
                this.Foto = Conversor.ImageFromBytes(dt.Rows[0][Campos.Foto]);
                this.Data = Conversor.GetDate(dt.Rows[0][Campos.Data]);
                this.status = Conversor.GetNumero(dt.Rows[0][Campos.status]);

                return this;
            }
            catch (Exception err )
            {
                return new AnuncioRemotoCentral();

            }
        }

        /// <summary>
        /// The image is listed only when set, the date only when it isn't DateTime.MinValue, and
        /// status whenever it is zero or more. GetValores keeps the same tests and order,
        /// converting Foto to bytes at its position.
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> campos = new List<string>();
            try
            {
                if (this.Foto != null)
                {
                    campos.Add(Campos.Foto);
                }
                if (this.Data != DateTime.MinValue)
                {
                    campos.Add(Campos.Data);
                }
                if (this.status>=0)
                {
                    campos.Add(Campos.status);
                }
            }
            catch (Exception err)
            {
            }
            return campos;
        }
        private List<object> GetValores()
        {
            List<object> valores = new List<object>();
            try
            {
                if (this.Foto != null)
                {
                    valores.Add(Conversor.ImagemParaByte(this.Foto));
                }
                if (this.Data != DateTime.MinValue)
                {
                    valores.Add(this.Data);
                }
                if (this.status >= 0)
                {
                    valores.Add(this.status);
                }
            }
            catch (Exception err)
            {
            }
            return valores;
        }
        public static DataTable VerAnuncio()
        {
            DataTable resultado = new DataTable();
            try
            {
                // Compares DATA with the server's CURRENT_DATE, so which day counts as today
                // follows the database clock, not the client's.
                string sql = "SELECT * FROM Anuncios WHERE DATA=CURRENT_DATE";
                resultado = Motor.conexaoRemota.Select(sql);
            }
            catch (Exception err)
            {
            }
            return resultado;

        }
        public bool Inserir()
        {
            bool sucesso = false;
            // Set before the lists are built, so every inserted advert is stored with status 1.
            this.status =1;
            try
            {
                sucesso =Motor.conexaoRemota.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception err)
            {
                return false;
            }
            return sucesso;
        }
        
    }
}
