/*
 * Sends a Base64-encoded invoice XML to the receiving web service with a token supplied by the
 * caller. upload wraps the invoice's key, the issuer and receiver identifications, the send time
 * and the XML in a Recepcion and passes it to WebServiceFacturacion. The outcome comes back as a
 * bool, with the reason left in LogErrores.
 */
using Model.Entities;
using System;
using System.Threading.Tasks;

namespace Model.Concrete
{
    public class UploaderFacturaElectronica
    {
        private bool isProduccion;

        public string LogErrores { get; set; }
        public UploaderFacturaElectronica(bool isProduccion)
        {
            this.isProduccion = isProduccion;
        }



        /// <summary>
        /// Returns true only when sendDocument reports success. An empty token, a failed send or an
        /// exception all return false, each with its own text in LogErrores, which is reset at the
        /// start of every call.
        /// </summary>
        public async Task<bool> upload(FacturaElectronica factura, string xmlFacturaInBase64, string token, string url)
        {            
            bool isUpload = false;
            LogErrores = "";
            try
            {
                // The Recepcion is built before the token check, so missing issuer or receiver
                // data throws into the catch even when the token is empty.
                var recepcion = createRecepcion(factura, xmlFacturaInBase64);

                if (!string.IsNullOrEmpty(token))
                {
                    var wServices = new WebServiceFacturacion();
                    wServices.URL_RECEPCION = url;
                    isUpload = await wServices.sendDocument(token, recepcion);
                    if (!isUpload)
                    {
                        LogErrores = wServices.LOG;
                    }
                }
                else
                {
                    LogErrores = "Token Vacio";
                }
            }
            catch (Exception ex)
            {
                LogErrores = "Error al subir la factura electrónica: " + ex.ToString() ;
                Console.WriteLine("upload: " + ex.ToString());                
            }
  
            return isUpload;
        }

        private Recepcion createRecepcion(FacturaElectronica factura, string xmlInBase64)
        {
            var recepcion = new Recepcion();
            var emisor = createEmisor(factura);
            var receptor = createReceptor(factura);
            recepcion.emisor = emisor;
            recepcion.receptor = receptor;
            recepcion.clave = factura.Clave;
            // The send time is local time with its UTC offset, so the value ends like
            // "T14:05:09-06:00"; the T is copied literally between date and time.
            recepcion.fecha = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            recepcion.comprobanteXml = xmlInBase64;
            return recepcion;
        }

        private Emisor createEmisor(FacturaElectronica factura)
        {
            var emisor = new Emisor();
            emisor.numeroIdentificacion = factura.Emisor.Identificacion.Numero.ToString();
            emisor.TipoIdentificacion = factura.Emisor.Identificacion.Tipo.ToString();
            return emisor;
        }

        private Receptor createReceptor(FacturaElectronica factura)
        {
            var receptor = new Receptor();
            // The receiver is always identified here, unlike the credit-note uploader, which sends
            // sinReceptor as true with no identification.
            receptor.sinReceptor = false;            
            receptor.numeroIdentificacion = factura.Receptor.Identificacion.Numero.ToString();
            receptor.TipoIdentificacion = factura.Receptor.Identificacion?.Tipo?.ToString();
            return receptor;
        }

    }
}
