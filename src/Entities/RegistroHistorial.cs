/*
 * History entry for one electronic document: its identifiers, the payloads as text, its state, the
 * parties and the totals. Only EstadoFactura and EstatusFactura raise PropertyChanged, and only
 * when the new value differs, so listeners hear about just those two.
 */
using System;
using System.ComponentModel;

namespace Model.Entities
{
     /**
     *
     * Historial de comprobantes electronicos   
     */
    public class RegistroHistorial : INotifyPropertyChanged
    {
        public RegistroHistorial()
        {

        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Private, so only the two notifying setters below can raise events.
        /// </summary>
        private void notify(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        public int RegistroHistorialId { get; set; }
        public string NumeroConsecutivo { get; set; }
        public string Clave { get; set; }
        public string JsonEnvio { get; set; }
        public string JsonRespuesta { get; set; }
        public String RespuestaXml { get; set; }
        String estadoFactura;
        public String EstadoFactura {
            get { return estadoFactura; }
            set {
                // Strings are compared by value, so assigning an equal string raises nothing.
                if (estadoFactura != value)
                {
                    this.estadoFactura = value;
                    this.notify("EstadoFactura");
                }
            } }
        String estatusFactura;
        public String EstatusFactura { get { return estatusFactura; } set {
                if (estatusFactura != value)
                {
                    this.estatusFactura = value;
                    this.notify("EstatusFactura");
                }
            } }
        public String FacturaXml { get; set; }
        public string TxnID { get; set; }
        public DateTime FechaCreacion { get; set; }
        /// <summary>
        /// Static mutable fields shared by every instance, so changing one changes the label
        /// everywhere; they are not part of any single record's data.
        /// </summary>
        public static string TIPO_DOC_FACTURA = "Factura";
        public static string TIPO_DOC_NOTACREDITO = "Nota de Crédito";
        public static string TIPO_DOC_NOTADEBITO = "Nota de Débito";
        public static string TIPO_RECEPCION = "Recepcion de documento";        
        public string TipoDocumento { get; set; }
        public string TipoDocumentoRecepcion { get; set; }
        public DateTime FechaEmision { get; set; }
        public string NombreEmpresaEmisor { get; set; }
        public string NombreEmpresaReceptor { get; set; }
        public string TipoIdentificacion { get; set; }
        public string CedulaJuridica { get; set; }        
        public string CorreoElectronico { get; set; }
        public string InvoiceQbs { get; set; }
        public string CustomerRef { get; set; }
        public int NumeroItems { get; set; }
        public decimal Total { get; set; }
        public string Moneda { get; set; }

        public string CondicionVenta { get; set; }

        public string MedioPago { get; set; }
        public string Terminos { get; set; }

    }
}
