namespace Model.Entities
{
    /// <summary>
    /// Totals summary of a credit note. The setters do no arithmetic, so callers must keep the
    /// documented relations. Example: TotalVenta 1000 and TotalDescuentos 100 give TotalVentaNeta
    /// 900; with TotalImpuesto 117, TotalComprobante is 1017.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    public class NotaCreditoElectronicaResumenFactura {
        
        /// <summary>
        /// Private fields are not serialized. Element order follows the public properties below,
        /// which XmlSerializer in practice writes in declaration order, so moving a property
        /// changes the output.
        /// </summary>
        private string codigoMonedaField;

        private decimal tipoCambioField;

        private decimal totalMercanciasExentasField;

        private decimal totalMercanciasGravadasField;

        private decimal totalGravadoField;

        private decimal totalExentoField;

        private decimal totalVentaField;

        private decimal totalDescuentosField;

        private decimal totalVentaNetaField;
        
        private decimal totalImpuestoField;
        
        private decimal totalComprobanteField;
        
        /// <summary>
        /// max:3. Indicar el tipo de moneda utilizada en la transacción
        /// ej: CRC colones(localMoneda) USD gringos
        /// </summary>
        public string CodigoMoneda {
            get {
                return this.codigoMonedaField;
            }
            set {
                this.codigoMonedaField = value;
            }
        }
        
        /// <summary>
        /// max: 14:5.Factor de conversión aplicado a la fecha de la factura de la moneda extranjera.Localmoneda1 moneda extranjera
        /// </summary>
        public decimal TipoCambio {
            // Decimal keeps every digit it is given; limiting values to the 14:5 size in the notes
            // is left to the caller.
            get {
                return this.tipoCambioField;
            }
            set {
                this.tipoCambioField = value;
            }
        }
        
        /// <summary>
        /// max:14:5.suma total de las mercancias gravadas
        /// </summary>
        public decimal TotalMercanciasGravadas {
            // Gravadas is written before Exentas, even though the fields are declared the other
            // way round.
            get {
                return this.totalMercanciasGravadasField;
            }
            set {
                this.totalMercanciasGravadasField = value;
            }
        }
        
        /// <summary>
        /// max:14:5.suma total de las mercancias exentas
        /// </summary>
        public decimal TotalMercanciasExentas {
            get {
                return this.totalMercanciasExentasField;
            }
            set {
                this.totalMercanciasExentasField = value;
            }
        }
        
        /// <summary>
        /// max:14:5.La sumatoria total de las lineas gravadas
        /// </summary>
        public decimal TotalGravado {
            get {
                return this.totalGravadoField;
            }
            set {
                this.totalGravadoField = value;
            }
        }
        
        /// <summary>
        /// max:14:5.La sumatoria total de las lineas exentas
        /// </summary>
        public decimal TotalExento {
            get {
                return this.totalExentoField;
            }
            set {
                this.totalExentoField = value;
            }
        }
        
        /// <summary>
        /// max:14:5.la suma de todos los precios totales de cada linea del documento
        /// </summary>
        public decimal TotalVenta {
            get {
                return this.totalVentaField;
            }
            set {
                this.totalVentaField = value;
            }
        }
        
        /// <summary>
        /// max:14:5.Indicar la sumatoria aritmetica de los montos de los descuentos en cada linea
        /// </summary>
        public decimal TotalDescuentos {
            get {
                return this.totalDescuentosField;
            }
            set {
                this.totalDescuentosField = value;
            }
        }
        
        /// <summary>
        /// max:14:5.A la venta total se le restan los descuentos. 
        /// </summary>
        public decimal TotalVentaNeta {
            get {
                return this.totalVentaNetaField;
            }
            set {
                this.totalVentaNetaField = value;
            }
        }
        
        /// <summary>
        /// max:14:5.Indicar la sumatoria de todos los montos de impuestos de cada linea
        /// </summary>
        public decimal TotalImpuesto {
            get {
                return this.totalImpuestoField;
            }
            set {
                this.totalImpuestoField = value;
            }
        }
        
        /// <summary>
        /// max:14:5.la suma de la venta neta + el total de impuestos
        /// </summary>
        public decimal TotalComprobante {
            get {
                return this.totalComprobanteField;
            }
            set {
                this.totalComprobanteField = value;
            }
        }
        
    }
}
