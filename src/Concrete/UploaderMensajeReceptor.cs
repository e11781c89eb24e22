/*
 * Sends a receiver message to the receiving web service and collects the service's answers. upload
 * builds the Recepcion from the message's issuer and receiver ids and the Base64 text of the XML.
 * It then gets its own token through TokenHacienda with the company's API credentials. Finally it
 * copies the request JSON, the response JSON and XML, and the status fields from
 * WebServiceFacturacion into a RespuestasFacturacion.
 */
using Model.Entities;
using System;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Model.Concrete
{
    public class UploaderMensajeReceptor
    {
        /// <summary>
        /// Chooses the production or the test token endpoint in getToken.
        /// </summary>
        private bool isProduccion;

        public string LogErrores { get; set; }
        public UploaderMensajeReceptor(bool isProduccion)
        {
            this.isProduccion = isProduccion;
        }

        /// <summary>
        /// Has three outcomes. An exception returns null with LogErrores set. An empty token
        /// returns a RespuestasFacturacion with nothing copied into it. Otherwise the service's
        /// fields are copied whatever the send reported, since the result of sendDocument is not
        /// used.
        /// </summary>
        public async Task<RespuestasFacturacion> upload(Empresa empresa, MensajeReceptor mensajeReceptor, XDocument xmlFactura, string url)
        {
            var respuestas = new RespuestasFacturacion();
            LogErrores = "";
            try
            {
                // The XML is encoded before the token is requested, so a bad document fails
                // without any call to the token endpoint.
                var recepcion = createRecepcion(mensajeReceptor, xmlFactura);
                var token = getToken(empresa);

                if (!string.IsNullOrEmpty(token))
                {
                    var wServices = new WebServiceFacturacion();
                    wServices.URL_RECEPCION = url;
                    await wServices.sendDocument(token, recepcion);

                    respuestas.JsonEnvio = wServices.jsonEnvio;
                    respuestas.JsonRespuesta = wServices.jsonRespuesta;
                    respuestas.XmlRespuesta = wServices.xmlRespuesta;
                    respuestas.EstadoFactura = wServices.estadoFactura;
                    respuestas.EstatusFactura = wServices.statusCode;
                    
                }
            }
            catch (Exception ex)
            {
                LogErrores = "Error al subir la factura electronica: " + ex.ToString();
                Console.WriteLine("upload(): " + ex.ToString());
                respuestas = null;
            }

            return respuestas;
        }

        /// <summary>
        /// Returns the access token, or "" when the request failed; in that case FailDescription is
        /// kept in LogErrores for the caller of upload.
        /// </summary>
        private string getToken(Empresa empresa)
        {
            var h = new TokenHacienda();
            try
            {
                h.consultar(empresa.ApiUsuario, empresa.ApiClave, isProduccion);

                if (h.IsFail)
                {
                    LogErrores = h.FailDescription;
                }
            }
            catch(Exception e)
            {
                throw e;
            }

            return h.accessToken;
        }
        
        private Recepcion createRecepcion(MensajeReceptor mensajeReceptor, XDocument xmlFactura)
        {
            var recepcion = new Recepcion();
            var emisor = createEmisor(mensajeReceptor);
            var receptor = createReceptor(mensajeReceptor);
            recepcion.emisor = emisor;
            recepcion.receptor = receptor;
            recepcion.clave = mensajeReceptor.Clave;
            recepcion.fecha = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            // XDocument.ToString() leaves out the XML declaration, and this text is what gets
            // Base64-encoded. It is written without re-indenting, which would break the signature.
            recepcion.comprobanteXml = Codificador.EncodeStrToBase64(xmlFactura.ToString(SaveOptions.DisableFormatting));
            return recepcion;
        }

        private Emisor createEmisor(MensajeReceptor mensajeReceptor)
        {
            var emisor = new Emisor();
            // Identification numbers and types are taken as text straight from the message, with
            // no conversion.
            emisor.numeroIdentificacion = mensajeReceptor.CedulaEmisor;
            emisor.TipoIdentificacion = mensajeReceptor.TipoIdentificacionEmisor;            
            return emisor;
        }

        private Receptor createReceptor(MensajeReceptor mensajeReceptor)
        {
            var receptor = new Receptor();
            receptor.sinReceptor = false;
            receptor.numeroIdentificacion = mensajeReceptor.CedulaReceptor;
            receptor.TipoIdentificacion = mensajeReceptor.TipoIdentificacionReceptor;            
            return receptor;
        }
    }
}
