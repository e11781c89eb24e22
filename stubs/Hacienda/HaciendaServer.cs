// Stand-in for the Costa Rican tax authority's servers, which cannot be reached from here: its
// identity server (OpenID Connect password grant) and its reception API (recepcion, status,
// logout). An HTTP server on 127.0.0.1, on the port it is given. It issues real tokens for the
// credentials it was started with, keeps every document it receives, and decides each one: a
// document is accepted when it carries its XML signature inside (enveloped), the signature
// verifies and its Clave is the one posted.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml;
using System.Xml.Linq;
using Stubs;

namespace Hacienda
{
    public class HaciendaServer : ServidorLocal
    {
        private readonly string usuario;
        private readonly string clave;
        private readonly ConcurrentDictionary<string, bool> tokens = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentDictionary<string, JsonObject> documentos = new ConcurrentDictionary<string, JsonObject>();

        public HaciendaServer(int port, string usuario, string clave) : base(port)
        {
            this.usuario = usuario;
            this.clave = clave;
        }

        protected override void atender(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            if (request.HttpMethod == "POST" && path.StartsWith("/auth/realms/") && path.EndsWith("/protocol/openid-connect/token"))
            {
                emitirToken(context, path.Split('/')[3], body);
                return;
            }
            string token = request.Headers["authorization"] ?? "";
            token = token.StartsWith("Bearer ") ? token.Substring(7) : "";
            if (!tokens.ContainsKey(token))
            {
                responder(context, 401, "");
            }
            else if (request.HttpMethod == "POST" && path.EndsWith("/recepcion"))
            {
                recibir(context, body);
            }
            else if (request.HttpMethod == "GET" && path.Contains("/recepcion/"))
            {
                JsonObject documento;
                if (documentos.TryGetValue(path.Substring(path.LastIndexOf('/') + 1), out documento))
                {
                    responder(context, 200, documento.ToJsonString());
                }
                else
                {
                    responder(context, 404, "");
                }
            }
            else if (request.HttpMethod == "POST" && path.EndsWith("/logout"))
            {
                bool revocado;
                tokens.TryRemove(token, out revocado);
                responder(context, 200, "");
            }
            else
            {
                responder(context, 404, "");
            }
        }

        /// <summary>Password grant: the credentials it was started with, and a client id that fits the realm.</summary>
        private void emitirToken(HttpListenerContext context, string realm, string body)
        {
            var form = body.Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p[1]));
            string clientId = realm == "rut-stag" ? "api-stag" : realm == "rut" ? "api-prod" : null;
            // This stub accepts only the password grant and never stores the refresh token it
            // hands out, so a refresh_token grant gets 401, while the real identity server honours
            // it.
            if (form.GetValueOrDefault("grant_type") != "password" || form.GetValueOrDefault("username") != usuario
                || form.GetValueOrDefault("password") != clave || clientId == null || form.GetValueOrDefault("client_id") != clientId)
            {
                responder(context, 401, "{\"error\":\"invalid_grant\"}");
                return;
            }
            string accessToken = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
            tokens[accessToken] = true;
            // The tokens issued here never expire and the reply has no expires_in, unlike the real
            // identity server, whose access tokens expire.
            var respuesta = new JsonObject
            {
                ["access_token"] = accessToken,
                ["refresh_token"] = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32))
            };
            responder(context, 200, respuesta.ToJsonString());
        }

        private void recibir(HttpListenerContext context, string body)
        {
            JsonObject recepcion = JsonNode.Parse(body) as JsonObject;
            string claveDocumento = (string)recepcion?["clave"];
            JsonObject emisor = recepcion?["emisor"] as JsonObject;
            string comprobante = (string)recepcion?["comprobanteXml"];
            if (string.IsNullOrEmpty(claveDocumento) || emisor == null || string.IsNullOrEmpty(comprobante))
            {
                responder(context, 400, "{\"error\":\"clave, emisor y comprobanteXml son requeridos\"}");
                return;
            }
            // A second document with the same clave quietly replaces the first here, while the
            // real reception API refuses a clave it has already received.
            documentos[claveDocumento] = decidir(claveDocumento, (string)emisor["numeroIdentificacion"], comprobante);
            responder(context, 202, "");
        }

        /// <summary>
        /// Accepted when the document carries its signature inside, the signature verifies and its
        /// Clave is the one posted; the answer is a MensajeHacienda document, in Base64.
        /// </summary>
        private static JsonObject decidir(string claveDocumento, string cedulaEmisor, string comprobante)
        {
            string detalle = "";
            string total = null;
            try
            {
                var documento = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
                documento.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(comprobante)));
                total = documento.GetElementsByTagName("TotalComprobante").Cast<XmlNode>().FirstOrDefault()?.InnerText;
                XmlElement firma = documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).Cast<XmlElement>().FirstOrDefault();
                string claveXml = documento.GetElementsByTagName("Clave").Cast<XmlNode>().FirstOrDefault()?.InnerText;
                if (firma == null)
                {
                    detalle = "El comprobante no esta firmado.";
                }
                else if (firma.ParentNode != documento.DocumentElement)
                {
                    detalle = "La firma no esta dentro del comprobante.";
                }
                else if (claveXml != claveDocumento)
                {
                    detalle = "La clave del comprobante no coincide con la clave enviada.";
                }
                else
                {
                    var signedXml = new SignedXml(documento);
                    signedXml.LoadXml(firma);
                    if (!signedXml.CheckSignature())
                    {
                        detalle = "La firma del comprobante no es valida.";
                    }
                }
            }
            catch (Exception e)
            {
                detalle = "El comprobante no es un XML valido: " + e.Message;
            }
            // This stub decides at once and never validates against the schema, so a status query
            // always gets aceptado or rechazado, while the real service can first report recibido
            // or procesando.
            bool aceptado = detalle == "";
            XNamespace ns = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/mensajeHacienda";
            // This stub only ever answers Mensaje 1 or 3 and never 2, the partial acceptance that
            // the real service can send.
            var mensaje = new XElement(ns + "MensajeHacienda",
                new XElement(ns + "Clave", claveDocumento),
                new XElement(ns + "NumeroCedulaEmisor", cedulaEmisor),
                new XElement(ns + "Mensaje", aceptado ? 1 : 3),
                new XElement(ns + "DetalleMensaje", aceptado ? "Comprobante aceptado." : detalle),
                total == null ? null : new XElement(ns + "TotalFactura", total));
            return new JsonObject
            {
                ["clave"] = claveDocumento,
                ["fecha"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                ["ind-estado"] = aceptado ? "aceptado" : "rechazado",
                ["respuesta-xml"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(mensaje.ToString(SaveOptions.DisableFormatting)))
            };
        }

        private static void responder(HttpListenerContext context, int status, string json)
        {
            responder(context, status, "application/json", json);
        }
    }
}
