/*
 * Models the v4.2 electronic credit note for XmlSerializer, with the root and its type in the
 * credit-note namespace instead of the invoice one. Compared with FacturaElectronica, it has
 * InformacionReferencia and lacks MedioPago and Otros. DetalleServicio still serializes as a
 * wrapper of LineaDetalle items, and a null InformacionReferencia writes no element.
 */
using System;
using System.Xml.Serialization;

namespace Model.Entities
{
    /// <summary>
    /// Electronic credit note (v4.2) as XmlNotaCreditoElectronica writes and reads it.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    [XmlRoot(Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica", IsNullable = false)]
    public class NotaCreditoElectronica
    {
        public string Clave { get; set; }

        public string NumeroConsecutivo { get; set; }

        public DateTime FechaEmision { get; set; }

        public NotaCreditoElectronicaEmisor Emisor { get; set; }

        public NotaCreditoElectronicaReceptor Receptor { get; set; }

        public string CondicionVenta { get; set; }

        [XmlArrayItem("LineaDetalle", IsNullable = false)]
        public NotaCreditoElectronicaDetalleServicioLineaDetalle[] DetalleServicio { get; set; }

        public NotaCreditoElectronicaResumenFactura ResumenFactura { get; set; }

        public NotaCreditoElectronicaInformacionReferencia InformacionReferencia { get; set; }

        public NotaCreditoElectronicaNormativa Normativa { get; set; }
    }
}
