/*
 * Request and response shapes for looking up a taxpayer by document type and number.
 * ConsultarDocumento carries the query, and both response wrappers hold an ObterContribuinte with
 * a message and the Contribuinte found. Contribuinte keeps any JSON property it does not declare
 * in ExtraFields, and AcceptsTypes holds a fixed list of nine document-type codes.
 */
using System.Collections.Generic;

namespace AGT.Interfaces.ConsultarDocumento
{
    public class ConsultarDocumento
    {
        public string tipoDocumento { get; set; }
        public string numeroDocumento { get; set; }
    }

    public class ResponseObterDocumento
    {
       public ObterContribuinte ObterContribuinte { get; set; } 
    }

    public class ResponseConsultarDocumento
    {
        public ObterContribuinte ObterContribuinte { get; set; }
    }
    
    public class ObterContribuinte
    {
        public string mensagem { get; set; }
        public Contribuinte contribuinte { get; set; }
    }
    
	public class Contribuinte
	{
		public string numeroNIF { get; set; }
		public string nome { get; set; }
		public string tipoContribuinte { get; set; }
		public string estadoActividade { get; set; }
		public string regimeIva { get; set; }
		public string indicadorNaoResidente { get; set; }
        
        // Campos dinâmicos
        [System.Text.Json.Serialization.JsonExtensionData]
        public Dictionary<string, System.Text.Json.JsonElement> ExtraFields { get; set; }
	}


	public class AcceptsTypes
    {
		public static string[] vetorTipoDocumentos = new string[] { "NIF", "AID", "REF", "RES", "BCER", "PASS", "FID", "ONIF", "OTHR" };
    }

}
