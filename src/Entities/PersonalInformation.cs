/*
 * Holds a party's fiscal and contact details, with setDataFrom to overwrite them from another
 * instance.
 */
namespace Model.Entities
{
    public class PersonalInformation
    {
        public int PersonalInformationId { get; set; }
        public string RazonSocial { get; set; }
        public string Rfc { get; set; }        
        public string Direccion { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        public string DomicilioPostal { get; set; }
        public string DomicilioFiscal { get; set; }

        /// <summary>
        /// Copies every field except PersonalInformationId, so the record keeps its own key. A null
        /// argument throws, because no check is made.
        /// </summary>
        public void setDataFrom(PersonalInformation personalInformation)
        {
            this.RazonSocial = personalInformation.RazonSocial;
            this.Rfc = personalInformation.Rfc;
            this.Direccion = personalInformation.Direccion;
            this.Email = personalInformation.Email;
            this.Telefono = personalInformation.Telefono;
            this.DomicilioPostal = personalInformation.DomicilioPostal;
            this.DomicilioFiscal = personalInformation.DomicilioFiscal;
        }
    }
}
