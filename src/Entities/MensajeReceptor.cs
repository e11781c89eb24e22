/*
 * Holds the data of a receiver's message about a received electronic document. Only Mensaje,
 * NumeroConsecutivoReceptor and NumeroConsecutivoEmisor raise PropertyChanged; the other
 * properties are plain and raise nothing. AlgoritmoClave reads Mensaje as the two-digit type code
 * in the consecutive number.
 */
using System;
using System.ComponentModel;

namespace Model.Entities
{
    public class MensajeReceptor : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so other code can raise a notification for any property name; nothing happens
        /// when no handler is attached.
        /// </summary>
        public void notify(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        public string TipoDocumento { get; set; }
        #region Column
        public string Clave { get; set; }
        public string CedulaEmisor { get; set; }
        public string CedulaReceptor { get; set; }
        public DateTime FechaEmision { get; set; }
        private int mensaje;
        /// <summary>
        /// Notifies only on a real change, so setting the same value twice raises one event.
        /// </summary>
        public int Mensaje { get { return this.mensaje; } set
            {
                if (value != this.mensaje)
                {
                    this.mensaje = value;
                    this.notify("Mensaje");

                }
            } }

        //De los totales de impuesto indicados en la factura 
        public decimal MontoTotalImpuestos { get; set; }

        public decimal Total { get; set; }

        private string numeroConsecutivoReceptor;
        public string NumeroConsecutivoReceptor
        {
            get { return this.numeroConsecutivoReceptor; }
            set
            {
                // Strings are compared by value, and assigning null over null raises nothing.
                if (value != this.numeroConsecutivoReceptor)
                {
                    this.numeroConsecutivoReceptor = value;
                    this.notify("NumeroConsecutivoReceptor");
                }
            }
        }
        private string numeroConsecutivoEmisor;
        public string NumeroConsecutivoEmisor
        {
            get { return this.numeroConsecutivoEmisor; }
            set
            {
                if (value != this.numeroConsecutivoEmisor)
                {
                    this.numeroConsecutivoEmisor = value;
                    this.notify("NumeroConsecutivoEmisor");
                }
            }
        }

        //Cedula juridica: Entre 4 y 20
        //Cedula fisica: entre 9 y 20
        //DIMEX: entre 11 y 20

        public string TipoIdentificacionEmisor { get; set; }
        public string TipoIdentificacionReceptor { get; set; }
        public string NombreEmisor { get; set; }
        public string NombreReceptor { get; set; }
        public string CorreoElectronicoReceptor { get; set; }

        #endregion
    }
}
