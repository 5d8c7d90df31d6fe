/*
 * Request and response shapes for listing invoices over a date range. The response keeps
 * statusResult and retorno as raw Newtonsoft JToken values. StatusResult, ResultEntryList and
 * DocumentEntryResult give typed shapes for a result count and for entries that each hold one
 * document's id, type, number, date, status and net total.
 */
using Newtonsoft.Json.Linq;

namespace AGT.Interfaces.ListarFacturas
{
    public class ListarFacturas
    {
        public string schemaVersion { get; set; }
        public string taxRegistrationNumber { get; set; }
        public string submissionTimeStamp { get; set; }
        public AGT.Interfaces.RegistrarFatura.SoftwareInfo softwareInfo { get; set; }
        public string jwsSignature { get; set; }
        public string queryStartDate { get; set; }
        public string queryEndDate { get; set; }
    }


    public class ResponseListarFacturas
    {
        public JToken statusResult { get; set; }
        public JToken retorno { get; set; }
    }

	public class StatusResult
	{
	    public int documentResultCount { get; set; }
		/// <summary>
		/// Held as a raw JToken rather than a typed list, so callers convert it themselves, for
		/// example with ToObject.
		/// </summary>
		public JToken resultEntryList { get; set; }
		
	}
    
	public class ResultEntryList
    {
        public DocumentEntryResult documentEntryResult { get; set; }
    }

    public class DocumentEntryResult
    {
        public string id { get; set; }
        public string documentType { get; set; }
        public string documentNo { get; set; }
        public string documentDate { get; set; }
        public string documentStatus { get; set; }
        public string documentStatusDescription { get; set; }
        /// <summary>
        /// Kept as a string, so any arithmetic needs a parse by the caller.
        /// </summary>
        public string netTotal { get; set; }

    }

}
