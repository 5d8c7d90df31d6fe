/*
 * Queries a government web service with the given number and turns the JSON reply into a list of
 * DadosEntidadeCentral. GetEntidade escapes the number into the query URL, calls the private Get
 * for the raw body, strips line feeds and hands the text to NPSolucoes.Conversor for parsing. When
 * the request fails, Get shows the error text in a message box and returns null, so the Trim call
 * in GetEntidade throws and GetEntidade returns null as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json;


namespace SyneVo
{
    public class AGTCentral
    {
        /// <summary>
        /// Returns null rather than an empty list whenever the request or the parse fails. A null
        /// argument is sent as an empty query value.
        /// </summary>
        public static List<DadosEntidadeCentral> GetEntidade(string binamber)
        {
            List<DadosEntidadeCentral> entidade = new List<DadosEntidadeCentral>();
            try
            {
                MessageBox.Show("Get 1");
                string Dados = Get("https://api.gov.ao/consultarBI/v2/?bi=" + Uri.EscapeDataString(binamber ?? string.Empty));
                MessageBox.Show("Get "+Dados);
                Dados = Dados.Trim().Replace("\n", ""); ;
                return NPSolucoes.Conversor.ConverteJSonParaObject<List<DadosEntidadeCentral>>(Dados);
            }
            catch (Exception e)
            {

                return null;
            }
            
        }



        private static string Get(string uri)
        {
            try
            {
                System.Net.ServicePointManager.Expect100Continue = true;
                // These are process-wide ServicePointManager settings, so setting them before each
                // request also limits every later connection made through that class to TLS 1.2.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
          
        }
    }
}
