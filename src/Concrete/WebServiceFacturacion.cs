/*
 * Talks to the document reception service with a bearer token. sendDocument builds a JSON body
 * from a Recepcion and POSTs it, queryStatus GETs the state of a key, and closeConnection posts a
 * logout. URL_RECEPCION must be set before any call. Results are stored in the public properties,
 * and LOG holds the last status or error text.
 */
using System;
using Model.Entities;
using System.Threading.Tasks;

using System.Net;
using System.Net.Http;
using System.Web;

using System.Xml;
using System.Xml.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Model.Concrete
{
    /// <summary>
    /// 
    /// Esta clase se encarga de enviar los documentos electronicos haciendo uso de los servicios web de
    /// ministerio.  Así mismo, se encargar de verificar el estado de dichos documentos. Estos procesos se hacen
    /// con base alos reglamentos establecidos. 
    /// 
    /// </summary>
    public class WebServiceFacturacion
    {
        public XmlDocument xmlRespuesta { get; set; }
        public String jsonEnvio { get; set; }
        public String jsonRespuesta { get; set; }
        public String mensajeRespuesta { get; set; }
        public String estadoFactura { get; set; }
        public String statusCode { get; set; }
        /// <summary>
        /// Base address for every request; "recepcion", "recepcion/" plus key and "logout" are
        /// appended directly, so it must end with a slash.
        /// </summary>
        public String URL_RECEPCION { get; set; }
        public String LOG { get; set; }

        /// <summary>
        /// Returns true only for 202 Accepted; any other status, 200 included, returns false
        /// without an exception. Errors while building the body, such as a receptor without
        /// identification, or while sending are caught, and their text goes to LOG.
        /// </summary>
        public async Task<Boolean> sendDocument(String TK, Recepcion objRecepcion)
        {
            Boolean isSend = false;
            String jsonResponse = "";
            JObject jsonObject = null;
            try
            {

                LOG = "";
                
                HttpClient http = new HttpClient();
                

                // ---- Creación del Objeto:  
                jsonObject = createObjetoRecepcion(objRecepcion);

                
                var stringContent = new StringContent(jsonObject.ToString());
                
                http.DefaultRequestHeaders.Add("authorization", "Bearer " + TK);
                
                HttpResponseMessage response = http.PostAsync(URL_RECEPCION+"recepcion", stringContent).Result;
                jsonResponse = await response.Content.ReadAsStringAsync();
                System.Console.WriteLine("StatusCode: " + response.StatusCode);


                // ------------- ASIGNACIÓN de variables correspondientes las variables de las propiedades
                isSend = response.StatusCode == HttpStatusCode.Accepted;
                // Example: a 202 reply whose reason phrase is Accepted leaves LOG as
                // "Accepted-Accepted".
                LOG = String.Format("{0}-{1}", response.ReasonPhrase, response.StatusCode);
                System.Console.WriteLine("Fin: "+LOG);
                
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Ex"+ex);
                LOG = ex.ToString();
                isSend = false;
            }
            
            finally
            {
                // jsonEnvio and jsonRespuesta change only on success, so after a failed send they
                // still hold the last successful exchange. jsonObject is non-null here because
                // isSend becomes true only after the body was built.
                if (isSend)
                {
                    jsonEnvio = jsonObject.ToString() ?? "null";
                    jsonRespuesta = jsonResponse;
                }
            }
            return (isSend);
        }

        /// <summary>
        /// Returns the parsed reply only for 200 OK. Any other status, 202 included, gives null
        /// with the reason in LOG; a body that deserializes to null gives null with a decode
        /// message. Nothing is caught, so network or JSON errors reach the caller, and on success
        /// LOG is left as it was.
        /// </summary>
        public async Task<RespuestaHacienda> queryStatus(String TK, String clave)
        {
            // ---- Obtención del documento Electronico:

            RespuestaHacienda respuestaHacienda = null;
            HttpClient http = new HttpClient();
            http.DefaultRequestHeaders.Add("authorization", "Bearer " + TK);

            HttpResponseMessage response = http.GetAsync(URL_RECEPCION + "recepcion/" + clave).Result;
            if (response.StatusCode == HttpStatusCode.OK)
            {
                string res = await response.Content.ReadAsStringAsync();
                respuestaHacienda = Newtonsoft.Json.JsonConvert.DeserializeObject<RespuestaHacienda>(res);
                if (respuestaHacienda == null)
                {
                    LOG = "No se pudo decodificar el json.";
                }
                
            }
            else
            {
                LOG = String.Format("Sin respuesta XML: {0}", response.ReasonPhrase);

            }
            return respuestaHacienda;
        }
        /// <summary>
        /// Posts an empty body to logout with the token and counts 200 or 202 as success. It waits
        /// on the call synchronously and lets exceptions propagate.
        /// </summary>
        public bool closeConnection(String TK){
            
           
            HttpClient http = new HttpClient();
            http.DefaultRequestHeaders.Add("authorization", "Bearer " + TK);
            StringContent queryString = new StringContent("");
            HttpResponseMessage response = http.PostAsync(URL_RECEPCION + "logout", queryString).Result;
            return response.StatusCode.Equals(HttpStatusCode.OK) || response.StatusCode.Equals(HttpStatusCode.Accepted);
        }

        /// <summary>
        /// Builds the body with the properties clave, fecha, emisor, receptor and comprobanteXml,
        /// in that order. The receptor object is omitted when sinReceptor is true; otherwise an
        /// empty type or number throws an Exception, which sendDocument catches. comprobanteXml is
        /// copied as given.
        /// </summary>
        private static JObject createObjetoRecepcion(Recepcion objRecepcion)
        {
            JObject jsonObject = new JObject();
            jsonObject.Add(new JProperty("clave", objRecepcion.clave));
            jsonObject.Add(new JProperty("fecha", objRecepcion.fecha));
            jsonObject.Add(new JProperty("emisor", new JObject(new JProperty("tipoIdentificacion",  objRecepcion.emisor.TipoIdentificacion), new JProperty("numeroIdentificacion", objRecepcion.emisor.numeroIdentificacion))));
            if (!objRecepcion.receptor.sinReceptor)
            {
                if (String.IsNullOrEmpty(objRecepcion.receptor.TipoIdentificacion) || String.IsNullOrEmpty(objRecepcion.receptor.numeroIdentificacion))
                {
                    throw new Exception("Sin tipo de identificación o sin numero de identificación");
                }
                jsonObject.Add(new JProperty("receptor", new JObject(new JProperty("tipoIdentificacion", objRecepcion.receptor.TipoIdentificacion), new JProperty("numeroIdentificacion", objRecepcion.receptor.numeroIdentificacion))));
            }
            jsonObject.Add(new JProperty("comprobanteXml", objRecepcion.comprobanteXml));

            return (jsonObject);
        }



    }
}
