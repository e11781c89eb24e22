/*
 * Sends a Base64-encoded credit note XML to the receiving web service with a token supplied by the
 * caller. upload wraps the note's key, the issuer identification, the send time and the XML in a
 * Recepcion marked as having no receiver, and passes it to WebServiceFacturacion. Success comes
 * back as a bool, and any reason in LogErrores.
 */
using Model.Entities;
using System;
using System.Threading.Tasks;

namespace Model.Concrete
{
    public class UploaderNotaCreditoElectronica
    {
        private bool isProduccion;

        public string LogErrores { get; set; }
        public UploaderNotaCreditoElectronica(bool isProduccion)
        {
            this.isProduccion = isProduccion;
        }



        /// <summary>
        /// Same contract as the invoice uploader: false on an empty token ("Token Vacio"), on a
        /// failed send (the service's LOG) or on an exception, which here is recorded only in
        /// LogErrores and not written to the console.
        /// </summary>
        public async Task<bool> upload(NotaCreditoElectronica notaCredito, string xmlFacturaInBase64, string token, string url)
        {            
            bool isUpload = false;
            LogErrores = "";
            try
            {
                var recepcion = createRecepcion(notaCredito, xmlFacturaInBase64);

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
            }
  
            return isUpload;
        }

        private Recepcion createRecepcion(NotaCreditoElectronica notaCredito, string xmlInBase64)
        {
            var recepcion = new Recepcion();
            var emisor = createEmisor(notaCredito);
            var receptor = createReceptor(notaCredito);
            recepcion.emisor = emisor;
            recepcion.receptor = receptor;
            recepcion.clave = notaCredito.Clave;
            // Local time with its UTC offset, in the same format as the other uploaders.
            recepcion.fecha = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            recepcion.comprobanteXml = xmlInBase64;
            return recepcion;
        }

        private Emisor createEmisor(NotaCreditoElectronica notaCredito)
        {
            var emisor = new Emisor();
            emisor.numeroIdentificacion = notaCredito.Emisor.Identificacion.Numero.ToString();
            emisor.TipoIdentificacion = notaCredito.Emisor.Identificacion.Tipo.ToString();
            return emisor;
        }

        private Receptor createReceptor(NotaCreditoElectronica notaCredito)
        {
            var receptor = new Receptor();
            // Only sinReceptor is set, so the request carries no receiver identification even when
            // the note has one.
            receptor.sinReceptor = true;            
            return receptor;
        }

    }
}
