// Stand-in for SAT's ConsultaCFDIService (Mexico), which cannot be reached from here: a SOAP 1.1
// endpoint (basicHttpBinding, action http://tempuri.org/IConsultaCFDIService/Consulta) on
// 127.0.0.1, on the port it is given. It reads the printed expression (?re=..&rr=..&tt=..&id=..),
// looks the CFDI up in the data file of issued CFDIs that ships beside it (cfdis.csv), and
// answers the Acuse with its state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Stubs;

namespace SatCfdi
{
    public class SatCfdiServer : ServidorLocal
    {
        private const string Action = "http://tempuri.org/IConsultaCFDIService/Consulta";
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace tempuri = "http://tempuri.org/";
        private static readonly XNamespace acuse = "http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio";

        private readonly string[][] cfdis;

        public SatCfdiServer(int port) : base(port)
        {
            cfdis = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "cfdis.csv")).Skip(1)
                .Select(l => l.Split(',')).ToArray();
        }

        protected override void atender(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST" || context.Request.Headers["SOAPAction"]?.Trim('"') != Action)
            {
                responder(context, 404, "text/plain", "");
                return;
            }
            XDocument peticion = XDocument.Load(context.Request.InputStream);
            string expresion = peticion.Descendants(tempuri + "expresionImpresa").Single().Value;
            var parametros = expresion.TrimStart('?').Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
                .ToDictionary(p => p[0], p => p[1]);
            string[] cfdi = cfdis.FirstOrDefault(c => igual(c[0], parametros, "id") && igual(c[1], parametros, "re")
                && igual(c[2], parametros, "rr") && mismoTotal(c[3], parametros));
            // The Acuse built here holds only CodigoEstatus and Estado, while SAT's also carries
            // cancellation fields such as EsCancelable and EstatusCancelacion, so a caller reading
            // those fields gets nothing from this stub.
            var respuesta = new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap),
                new XElement(soap + "Body",
                    new XElement(tempuri + "ConsultaResponse",
                        new XElement(tempuri + "ConsultaResult", new XAttribute(XNamespace.Xmlns + "a", acuse),
                            new XElement(acuse + "CodigoEstatus", cfdi == null ? "N - 602: Comprobante no encontrado." : "S - Comprobante obtenido satisfactoriamente."),
                            new XElement(acuse + "Estado", cfdi == null ? "No Encontrado" : cfdi[4]))))));
            responder(context, 200, "text/xml; charset=utf-8", respuesta.ToString(SaveOptions.DisableFormatting));
        }

        private static bool igual(string valor, Dictionary<string, string> parametros, string nombre)
        {
            return parametros.ContainsKey(nombre) && string.Equals(valor, parametros[nombre], StringComparison.OrdinalIgnoreCase);
        }

        private static bool mismoTotal(string valor, Dictionary<string, string> parametros)
        {
            decimal total;
            return parametros.ContainsKey("tt") && decimal.TryParse(parametros["tt"], NumberStyles.Number, CultureInfo.InvariantCulture, out total)
                && total == decimal.Parse(valor, CultureInfo.InvariantCulture);
        }
    }
}
