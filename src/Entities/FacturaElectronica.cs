/*
 * Models the v4.2 electronic invoice for XmlSerializer. The attributes place the root and its type
 * in the invoice namespace, and DetalleServicio and Otros serialize as wrapper elements holding
 * LineaDetalle and OtroTexto items. crearFactura fills every property except Otros, and a null
 * Otros array writes no Otros element. FechaEmision serializes as an xs:dateTime value.
 */
using System;
using System.Xml.Serialization;

namespace Model.Entities
{
    /// <summary>
    /// Electronic invoice (v4.2) as XmlFacturaElectronica writes and reads it.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica")]
    [XmlRoot(Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica", IsNullable = false)]
    public class FacturaElectronica
    {
        public string Clave { get; set; }

        public string NumeroConsecutivo { get; set; }

        public DateTime FechaEmision { get; set; }

        public FacturaElectronicaEmisor Emisor { get; set; }

        public FacturaElectronicaReceptor Receptor { get; set; }

        public string CondicionVenta { get; set; }

        public string MedioPago { get; set; }

        [XmlArrayItem("LineaDetalle", IsNullable = false)]
        public FacturaElectronicaLineaDetalle[] DetalleServicio { get; set; }

        public FacturaElectronicaResumenFactura ResumenFactura { get; set; }

        public FacturaElectronicaNormativa Normativa { get; set; }

        [XmlArrayItem("OtroTexto", IsNullable = false)]
        public FacturaElectronicaOtroTexto[] Otros { get; set; }
    }
}
