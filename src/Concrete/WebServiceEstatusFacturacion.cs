/*
 * Queries the state of one submitted document by its key. Consultar sends a bearer-token GET to
 * the reception endpoint and parses the JSON reply. It stores the outcome in the public
 * properties, which callers read after awaiting the call. The constructor's URL replaces the
 * default base and is joined directly with "recepcion/", so it must end with a slash. Exceptions
 * are not thrown; their text is kept in LogErrores.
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
    public class WebServiceEstatusFacturacion
    {

        private string URL_RECEPCION = "https://api.comprobanteselectronicos.go.cr/recepcion-sandbox/v1/";
        public WebServiceEstatusFacturacion(string url)
        {
            URL_RECEPCION = url;
        }
        /// <summary>
        /// Returns true for any 200 or 202 reply, even when the body has no respuesta_xml and no
        /// status property changes. An empty or null token, any other status or any exception
        /// returns false.
        /// </summary>
        public async Task<Boolean> Consultar(string token, String claveConsultar,Boolean isProduccion)
        {
            Boolean isSend = false;
            try
            {
                if (!String.IsNullOrEmpty(token))
                {
                    HttpClient http = new HttpClient();
                    http.DefaultRequestHeaders.Add("authorization", "Bearer " + token);

                    HttpResponseMessage response = http.GetAsync(this.URL_RECEPCION + "recepcion/" + claveConsultar).Result;
                    if (response.StatusCode == HttpStatusCode.Accepted || response.StatusCode == HttpStatusCode.OK)
                    {
                        string content = await response.Content.ReadAsStringAsync();
                        // The raw body is stored before deserializing, so JsonRespuesta still
                        // holds it when parsing throws and the catch below runs.
                        JsonRespuesta = content;
                        RespuestaHacienda respuestaHaciendaObj = Newtonsoft.Json.JsonConvert.DeserializeObject<RespuestaHacienda>(JsonRespuesta);
                        // A null respuesta_xml passes this test, since null differs from "". In
                        // that case the inner null check stops decoding: XmlRespuesta keeps its
                        // earlier value while EstadoFactura and EstatusCode are still set.
                        if (respuestaHaciendaObj != null && respuestaHaciendaObj.respuesta_xml != "")
                        {
                            System.Console.WriteLine("respuesta xml: " + respuestaHaciendaObj.respuesta_xml);
                            System.Console.WriteLine("ind_estado" + respuestaHaciendaObj.ind_estado);
                            System.Console.WriteLine("Status code: " + response.StatusCode);
                            if (respuestaHaciendaObj.respuesta_xml != null)
                            {
                                XmlRespuesta = Codificador.DecodeBase64ToXML(respuestaHaciendaObj.respuesta_xml);
                            }
                            EstadoFactura = (respuestaHaciendaObj?.ind_estado ?? "Error al consultar la clave.");
                            EstatusCode = (response?.StatusCode.ToString() ?? "Codigo no disponible");
                        }
                        
                        // Retorno de Exito
                        isSend = true;
                    }
                       
                }
            }
            catch (Exception ex)
            {
                LogErrores = ex.ToString();
                isSend = false;
            }
            return isSend;
        }
        public string EstadoFactura { get; set; }
        public string EstatusCode { get; set; }
        public string JsonRespuesta { get; set; }
        public System.Xml.XmlDocument XmlRespuesta { get; set; }
        public string LogErrores { get; set; }

    }
}
