// Stand-in for the Angolan government identity-card service, GET https://api.gov.ao/consultarBI/v2/?bi=<BI>,
// which SyneVo.AGTCentral.GetEntidade calls and which cannot be reached here. It is a small HTTP server on
// 127.0.0.1 (a free port) that answers GET /consultarBI/v2/?bi=X from the people it holds (pessoas.json, with
// the fields of SyneVo.DadosEntidadeCentral): a JSON list with the matching person, or an empty list.
// Iniciar also maps the prefix "https://api.gov.ao/" to this server (WebRequest.RegisterPrefix), so the
// caller's address stays as written. After Parar the mapping stays and the requests find nobody listening.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ConsultaBI
{
    public static class ServicoConsultaBI
    {
        private static HttpListener ouvinte;
        private static bool registado;

        public static int Porta { get; private set; }

        public static void Iniciar()
        {
            Parar();
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            Porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            ouvinte = new HttpListener();
            ouvinte.Prefixes.Add("http://127.0.0.1:" + Porta + "/");
            ouvinte.Start();
            new Thread(Atender) { IsBackground = true }.Start(ouvinte);
            if (!registado)
            {
                registado = WebRequest.RegisterPrefix("https://api.gov.ao/", new Redireccionar());
            }
        }

        public static void Parar()
        {
            if (ouvinte == null) return;
            ouvinte.Close();
            ouvinte = null;
        }

        private static void Atender(object estado)
        {
            var servidor = (HttpListener)estado;
            JArray pessoas;
            using (var leitor = new StreamReader(typeof(ServicoConsultaBI).Assembly.GetManifestResourceStream("pessoas.json")))
            {
                pessoas = JArray.Parse(leitor.ReadToEnd());
            }
            while (servidor.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = servidor.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string resposta = "";
                contexto.Response.StatusCode = 404;
                if (contexto.Request.HttpMethod == "GET" && contexto.Request.Url.AbsolutePath.TrimEnd('/') == "/consultarBI/v2")
                {
                    string bi = contexto.Request.QueryString["bi"] ?? "";
                    resposta = new JArray(pessoas.Where(p => string.Equals((string)p["ID_NUMBER"], bi.Trim(), StringComparison.OrdinalIgnoreCase))).ToString();
                    contexto.Response.StatusCode = 200;
                    contexto.Response.ContentType = "application/json; charset=utf-8";
                }
                byte[] corpo = Encoding.UTF8.GetBytes(resposta);
                contexto.Response.ContentLength64 = corpo.Length;
                contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                contexto.Response.Close();
            }
        }

        /// <summary>
        /// The same path and query on this server, as a plain HttpWebRequest.
        /// </summary>
        private class Redireccionar : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                return (HttpWebRequest)WebRequest.CreateDefault(new Uri("http://127.0.0.1:" + Porta + uri.PathAndQuery));
            }
        }
    }
}
