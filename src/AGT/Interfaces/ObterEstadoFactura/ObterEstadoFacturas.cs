/*
 * Request and response shapes for asking the status of an earlier submission by its requestID. The
 * response echoes the requestID and taxpayer number, adds a result code and lists one
 * DocumentStatus per document, each with its number, status and untyped error list.
 */
using System.Collections.Generic;

namespace AGT.Interfaces.ObterEstadoFactura
{
    public class ObterEstadoFactura
    {
        public string schemaVersion { get; set; }
        public string taxRegistrationNumber { get; set; }
        public string submissionTimeStamp { get; set; }
        public AGT.Interfaces.RegistrarFatura.SoftwareInfo softwareInfo { get; set; }
        public string requestID { get; set; }
    }


    public class ResponseObterEstadoFactura
    {
        public string requestID { get; set; }
        public string resultCode { get; set; }
        public string taxRegistrationNumber { get; set; }
        public List<DocumentStatus> documentStatusList { get; set; }
        public object requestErrorList { get; set; }
    }

    public class DocumentStatus
    {
        public string documentNo { get; set; }
        public string documentStatus { get; set; }
		public object errorList { get; set; }
    }




}
