/*
 * Maps a comprobante XML document for System.Xml.Serialization. Emisor, Receptor, Conceptos,
 * Impuestos and Complemento become child elements. The version, serie, folio, fecha, payment,
 * totals, currency, place, certificate number, certificate and sello values become attributes of
 * the root element. Each mapped property reads or writes a private backing field directly, with no
 * checks. Three extra auto-properties at the end carry processing state alongside the parsed data.
 */
namespace Model.Entities
{
    using System;
    using System.Xml.Serialization;

    public class ComprobanteXml
    {

        private ComprobanteEmisorXml emisorField;

        private ComprobanteReceptorXml receptorField;

        private ComprobanteConceptoXml[] conceptosField;

        private ComprobanteImpuestosXml impuestosField;

        private ComprobanteComplementoXml complementoField;

        private decimal versionField;

        private string serieField;

        private uint folioField;

        private System.DateTime fechaField;

        private string formaDePagoField;

        private decimal subTotalField;

        private decimal totalField;

        private string metodoDePagoField;

        private string tipoDeComprobanteField;

        private decimal tipoCambioField;

        private string monedaField;

        private string lugarExpedicionField;

        private ulong noCertificadoField;

        private string certificadoField;

        private string selloField;


        /// <summary>
        /// Element named Emisor; a null value is left out of the output.
        /// </summary>
        public ComprobanteEmisorXml Emisor
        {
            get
            {
                return this.emisorField;
            }
            set
            {
                this.emisorField = value;
            }
        }

        public ComprobanteReceptorXml Receptor
        {
            get
            {
                return this.receptorField;
            }
            set
            {
                this.receptorField = value;
            }
        }

        /// <summary>
        /// Serializes as a Conceptos wrapper element with one Concepto child per array entry;
        /// IsNullable = false means null entries are skipped rather than written as nil.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Concepto", IsNullable = false)]
        public ComprobanteConceptoXml[] Conceptos
        {
            get
            {
                return this.conceptosField;
            }
            set
            {
                this.conceptosField = value;
            }
        }

        public ComprobanteImpuestosXml Impuestos
        {
            get
            {
                return this.impuestosField;
            }
            set
            {
                this.impuestosField = value;
            }
        }

        public ComprobanteComplementoXml Complemento
        {
            get
            {
                return this.complementoField;
            }
            set
            {
                this.complementoField = value;
            }
        }

        /// <summary>
        /// XmlSerializer formats decimals culture-invariantly, so version is written with a dot as
        /// the separator.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string serie
        {
            get
            {
                return this.serieField;
            }
            set
            {
                this.serieField = value;
            }
        }

        /// <summary>
        /// folio is unsigned, so a negative or non-numeric folio attribute makes deserialization
        /// fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint folio
        {
            get
            {
                return this.folioField;
            }
            set
            {
                this.folioField = value;
            }
        }

        /// <summary>
        /// The value is written in XML dateTime form; a DateTime whose Kind is Unspecified is
        /// written without an offset, while Utc and Local values carry one.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime fecha
        {
            get
            {
                return this.fechaField;
            }
            set
            {
                this.fechaField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formaDePago
        {
            get
            {
                return this.formaDePagoField;
            }
            set
            {
                this.formaDePagoField = value;
            }
        }

        /// <summary>
        /// subTotal and total are stored exactly as given; nothing here computes them from the
        /// Conceptos entries.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal subTotal
        {
            get
            {
                return this.subTotalField;
            }
            set
            {
                this.subTotalField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal total
        {
            get
            {
                return this.totalField;
            }
            set
            {
                this.totalField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string metodoDePago
        {
            get
            {
                return this.metodoDePagoField;
            }
            set
            {
                this.metodoDePagoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tipoDeComprobante
        {
            get
            {
                return this.tipoDeComprobanteField;
            }
            set
            {
                this.tipoDeComprobanteField = value;
            }
        }

        /// <summary>
        /// TipoCambio, Moneda and LugarExpedicion keep their capitalized names in the XML, because
        /// the attribute uses the property name as written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal TipoCambio
        {
            get
            {
                return this.tipoCambioField;
            }
            set
            {
                this.tipoCambioField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Moneda
        {
            get
            {
                return this.monedaField;
            }
            set
            {
                this.monedaField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LugarExpedicion
        {
            get
            {
                return this.lugarExpedicionField;
            }
            set
            {
                this.lugarExpedicionField = value;
            }
        }

        /// <summary>
        /// noCertificado is an unsigned 64-bit number, so a certificate number with leading zeros
        /// loses them on a round trip.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong noCertificado
        {
            get
            {
                return this.noCertificadoField;
            }
            set
            {
                this.noCertificadoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string certificado
        {
            get
            {
                return this.certificadoField;
            }
            set
            {
                this.certificadoField = value;
            }
        }

        /// <summary>
        /// sello and certificado are plain strings; the serializer writes them as given, escaping
        /// only the characters XML requires.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sello
        {
            get
            {
                return this.selloField;
            }
            set
            {
                this.selloField = value;
            }
        }

        /// <summary>
        /// IsValid, MotivoDescarte and Descuento have no serialization attributes, so XmlSerializer
        /// treats them as ordinary child elements of the root, both when reading and when writing.
        /// </summary>
        public bool IsValid { get; set; }

        public string MotivoDescarte { get; set; }

        public decimal Descuento { get; set; }

    }
}
