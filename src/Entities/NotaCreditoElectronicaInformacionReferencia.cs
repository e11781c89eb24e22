using System;

namespace Model.Entities
{
    /// <summary>
    /// Reference from the credit note to the document it corrects or cancels.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    public class NotaCreditoElectronicaInformacionReferencia
    {

        private byte tipoDocField;

        private ulong numeroField;

        private System.DateTime fechaEmisionField;

        private byte codigoField;

        private string razonField;
        
        /// <summary>
        /// max:2:N.tipo de documento al que se está referenciando
        /// 01 Factura
        /// 02 Nota Débito
        /// 03 Nota de Crédito
        /// 04 Tiquete
        /// 05 Nota despacho
        /// 06 Contrato
        /// 07 Procedimiento
        /// 08 Comprobante emitido en contingencia
        /// 0 factura que se corrige por error en el consecutivo
        /// 99 Otro
        /// </summary>
        public byte TipoDoc {
            // Stored as a byte, so 01 is written as 1; every listed code fits the range 0–255.
            get {
                return this.tipoDocField;
            }
            set {
                this.tipoDocField = value;
            }
        }

        /// <summary>
        /// A ulong drops leading zeros, so the 20-digit consecutive 00100001010000000001 is stored
        /// as 100001010000000001. Values above 18446744073709551615 do not fit.
        /// </summary>
        public ulong Numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }

        /// <summary>
        /// Serialized as xs:dateTime, with the DateTime's Kind deciding whether an offset is
        /// written.
        /// </summary>
        public System.DateTime FechaEmision {
            get {
                return this.fechaEmisionField;
            }
            set {
                this.fechaEmisionField = value;
            }
        }

        public byte Codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }

        public string Razon {
            get {
                return this.razonField;
            }
            set {
                this.razonField = value;
            }
        }
    }
}
