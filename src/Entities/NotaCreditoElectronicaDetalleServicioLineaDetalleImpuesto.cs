/*
 * XML-serializable tax entry of a credit note detail line. It holds a tax code, a rate and an
 * amount, each a plain get/set property over a private field with no checks.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    public class NotaCreditoElectronicaDetalleServicioLineaDetalleImpuesto
    {
        /// <summary>
        /// As a byte, Codigo limits codes to 0 to 255; Tarifa and Monto are decimal, so money
        /// values avoid binary rounding.
        /// </summary>
        private byte codigoField;

        private decimal tarifaField;

        private decimal montoField;
        public byte Codigo
        {
            get
            {
                return this.codigoField;
            }
            set
            {
                this.codigoField = value;
            }
        }

        public decimal Tarifa
        {
            get
            {
                return this.tarifaField;
            }
            set
            {
                this.tarifaField = value;
            }
        }

        public decimal Monto
        {
            get
            {
                return this.montoField;
            }
            set
            {
                this.montoField = value;
            }
        }

    }

}
