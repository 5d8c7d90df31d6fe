/*
 * Request and response shapes for listing invoice series. The request combines the common envelope
 * of schema version, taxpayer number, timestamp, signature and software info with filters on
 * series code, year, document type, status and establishment. The response gives a result code, a
 * count, a list of SeriesInfo entries and errors typed with RegistrarFatura.Error.
 */
using System.Collections.Generic;

namespace AGT.Interfaces.ListarSeries
{
    public class ListarSeries
    {
        public string schemaVersion { get; set; }
        public string taxRegistrationNumber { get; set; }
        public string submissionTimeStamp { get; set; }
        public string jwsSignature { get; set; }
        public AGT.Interfaces.RegistrarFatura.SoftwareInfo softwareInfo { get; set; }
        public string seriesCode { get; set; }
        public string seriesYear { get; set; }
        public string documentType { get; set; }
        public string seriesStatus { get; set; }
        public string establishmentNumber { get; set; }
    }


    public class ResponseListarSeries
    {
        public string resultCode { get; set; }
        /// <summary>
        /// The count is text, not int, so it must be parsed before it is compared with
        /// seriesInfo.Count.
        /// </summary>
        public string seriesResultCount { get; set; }
        public List<SeriesInfo> seriesInfo { get; set; }
        public List<AGT.Interfaces.RegistrarFatura.Error> errorList { get; set; }
    }

    public class SeriesInfo
    {
        public string id { get; set; }
        public string seriesCode { get; set; }
        public string seriesYear { get; set; }
        public string seriesStatus { get; set; }
        public string documentType { get; set; }
        public string seriesCreationDate { get; set; }
        public string firstDocumentCreated { get; set; }
        public string lastDocumentCreated { get; set; }
        public string firstDocumentNumber { get; set; }
        public string invoicingMethod { get; set; }
        public string nif { get; set; }
        public string nome { get; set; }
        public string dataAdesao { get; set; }
        public string tipoAdesao { get; set; }
    }
}
