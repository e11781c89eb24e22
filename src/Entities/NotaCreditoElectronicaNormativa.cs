/*
 * XML-serializable block naming the regulation that a credit note follows. The constructor fills
 * both values with fixed defaults, so a new instance serializes them without further setup, and
 * callers can still overwrite them.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    public class NotaCreditoElectronicaNormativa {
    
        private string numeroResolucionField;

        /// <summary>
        /// The date is kept as a preformatted string, so the serializer writes it as is rather than
        /// as an XML dateTime.
        /// </summary>
        private string fechaResolucionField;
        
        public NotaCreditoElectronicaNormativa(){
            NumeroResolucion = "DGT-R-48-2016";
            FechaResolucion = "07-10-2016 01:00:00";
        }
        
        /// <summary>
        /// max:20
        /// </summary>
        public string NumeroResolucion {
            get {
                return this.numeroResolucionField;
            }
            set {
                this.numeroResolucionField = value;
            }
        }
        
        /// <summary>
        /// max:19
        /// </summary>
        public string FechaResolucion {
            get {
                return this.fechaResolucionField;
            }
            set {
                this.fechaResolucionField = value;
            }
        }
    }  
}
