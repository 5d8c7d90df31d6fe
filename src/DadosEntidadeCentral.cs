/*
 * Holds one person's identity record as plain string properties, covering identification, birth
 * and parentage, document issue and expiry, and residence. There is no validation or behaviour, so
 * any value, null included, is accepted as set.
 */
namespace SyneVo
{
    public class DadosEntidadeCentral
    {
        public string ID_NUMBER { get; set; }
        public string FIRST_NAME { get; set; }
        public string LAST_NAME { get; set; }
        public string GENDER_NAME { get; set; }
        public string BIRTH_DATE { get; set; }
        public string FATHER_FIRST_NAME { get; set; }
        public string FATHER_LAST_NAME { get; set; }
        public string MOTHER_FIRST_NAME { get; set; }
        public string MOTHER_LAST_NAME { get; set; }
        public string MARITAL_STATUS_NAME { get; set; }
        public string BIRTH_PROVINCE_NAME { get; set; }
        public string BIRTH_MUNICIPALITY_NAME { get; set; }
        /// <summary>
        /// Dates such as BIRTH_DATE, ISSUE_DATE and EXPIRY_DATE are strings, so no date format is
        /// enforced here.
        /// </summary>
        public string ISSUE_DATE { get; set; }
        public string EXPIRY_DATE { get; set; }
        public string ISSUE_PLACE { get; set; }
        public string RESIDENCE_COUNTRY_NAME { get; set; }
        public string RESIDENCE_PROVINCE_NAME { get; set; }
        public string RESIDENCE_MUNICIPALITY_NAME { get; set; }
        public string RESIDENCE_COMMUNE_NAME { get; set; }
        public string RESIDENCE_NEIGHBOR { get; set; }
        public string RESIDENCE_ADDRESS { get; set; }
    }
}
