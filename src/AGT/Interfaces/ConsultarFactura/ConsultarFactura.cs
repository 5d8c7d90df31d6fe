/*
 * Request and response shapes for querying one invoice by its number. The request repeats the
 * submission envelope used by the other requests and reuses SoftwareInfo from RegistrarFatura,
 * while the response keeps the document, status list and errors as untyped objects.
 */
namespace AGT.Interfaces.ConsultarFactura
{
    public class ConsultarFactura
    {
        public string schemaVersion { get; set; }
        public string submissionUUID { get; set; }
        public string taxRegistrationNumber { get; set; }
        public string submissionTimeStamp { get; set; }
        public AGT.Interfaces.RegistrarFatura.SoftwareInfo softwareInfo { get; set; }
        public string jwsSignature { get; set; }
        public string invoiceNo { get; set; }
      
    }


    public class ResponseConsultarFactura
    {
        public string documentNo { get; set; }
        public string documentStatus { get; set; }
        public object document { get; set; }
        public object documentStatusList { get; set; }
        public object errorList { get; set; }
    }
}
