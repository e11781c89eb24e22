/*
 * XML-serializable code pair for a credit note detail line, mapped as an anonymous type in the
 * credit note schema namespace.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    public class NotaCreditoElectronicaDetalleServicioLineaDetalleCodigo
    {
        /// <summary>
        /// As a byte, Tipo is capped at 0 to 255, and as a uint, Codigo can never be negative.
        /// </summary>
        private byte tipoField;

        private uint codigoField;

        public byte Tipo
        {
            get
            {
                return this.tipoField;
            }
            set
            {
                this.tipoField = value;
            }
        }

        public uint Codigo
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
    }
}
