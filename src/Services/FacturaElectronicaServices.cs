/*
 * Issues electronic invoices and debit notes and checks their status. Facturar builds the XML
 * through BuildXml, which adds an Otros node for some receivers and signs through signXml. It then
 * validates the key lengths, obtains a TokenHacienda, turns the XML into UTF-8 and then Base64,
 * uploads it, and on success saves a RegistroHistorial and a bumped company counter with one
 * SaveChanges. Consultar reuses the token step and the status client built in the constructor to
 * refresh an existing record. Company data always comes from the first Empresa in the repository,
 * and failures end in false or null with the reason in LogErrores.
 */
using Model.Abstract;
using Model.Concrete;
using Model.Entities;
using Model.ServiceCFDI;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Model.Services
{
    public class FacturaElectronicaServices : IFacturaElectronicaServices
    {
        private IEmpresaCRRepository empresaRepository;
        private IConfiguracionRepository configRepository;
        /// <summary>
        /// Status client built once per service instance; Consultar reads its EstadoFactura,
        /// EstatusCode, JsonRespuesta and XmlRespuesta right after each call to it.
        /// </summary>
        private WebServiceEstatusFacturacion webServicesEstatus;

        public FacturaElectronicaServices(IEmpresaCRRepository empresaRepository, IConfiguracionRepository configRepository)
        {
            this.empresaRepository = empresaRepository;
            this.configRepository = configRepository;
            // The configured URL is read only here, so a later configuration change affects status
            // queries only on service instances created afterwards.
            var url = configRepository.getConfiguracion().UrlFacturacion;

            webServicesEstatus = new WebServiceEstatusFacturacion(url);
        }    

        /// <summary>
        /// Error text of the most recent operation. Consultar and Facturar reset it to empty when
        /// they start, so read it right after the call that failed.
        /// </summary>
        public string LogErrores
        {
            get;set;
        }        

        public async Task<bool> Consultar(RegistroHistorial registroHistorial)
        {
            bool consultadoConExito = true;
            LogErrores = "";

            // The token is requested before the try block, so an exception thrown while fetching
            // it reaches the caller instead of being logged here.
            var tokenHacienda = consultarTokenHacienda();
            bool isProduccion = configRepository.getConfiguracion().Produccion;


            try
            {

                if(!tokenHacienda.IsFail)
                {

                    // A false result leaves registroHistorial untouched and copies the status
                    // client's LogErrores instead.
                    consultadoConExito = await webServicesEstatus.Consultar(tokenHacienda.accessToken, registroHistorial.Clave, isProduccion);
                    if (consultadoConExito)
                    {
                        // Both state fields receive the same combined text: with EstadoFactura x
                        // and EstatusCode y, each becomes "x-y". The record changes only in
                        // memory, and nothing here saves it. A null XmlRespuesta throws below, and
                        // the catch turns that into a false result.
                        registroHistorial.EstadoFactura = $"{webServicesEstatus.EstadoFactura}-{webServicesEstatus.EstatusCode}";
                        registroHistorial.EstatusFactura = $"{webServicesEstatus.EstadoFactura}-{webServicesEstatus.EstatusCode}";
                        registroHistorial.JsonRespuesta = webServicesEstatus.JsonRespuesta;
                        registroHistorial.RespuestaXml = webServicesEstatus.XmlRespuesta.OuterXml;

                        Console.WriteLine($"Consultado con exito. Produccion: {isProduccion}");
                    }
                    else
                    {
                        LogErrores = webServicesEstatus.LogErrores;
                        Console.WriteLine($"No consultado con exito: {LogErrores}");
                    }
                } else
                {
                    LogErrores = "Error al obtener token";
                    Console.WriteLine("Error con el token");
                    consultadoConExito = false;
                }

            }
            catch(Exception e)
            {
                LogErrores = $"Error: {e}";
                Console.WriteLine($"ex: {e}");
                consultadoConExito = false;
            }


            return consultadoConExito;
        }

        /// <summary>
        /// Returns the saved RegistroHistorial, or null when validation, XML building, token,
        /// upload or saving fails, with the reason in LogErrores. isNotaDebito switches both the
        /// XML builder and the stored TipoDocumento.
        /// </summary>
        public async Task<RegistroHistorial> Facturar(FacturaElectronica facturaElectronica, Invoice invoice, bool isNotaDebito=false)
        {

            RegistroHistorial registroHistorial = null;
      
            LogErrores = "";

            var empresaEmisor = getMiEmpresa();
            Configuracion configuracion = configRepository.getConfiguracion();
            var uploader = new UploaderFacturaElectronica(configuracion.Produccion);
            // Built and signed before the try block. BuildXml catches its own errors and returns
            // null, and the null check below turns that null into an exception.
            var xml = BuildXml(facturaElectronica, invoice, true, isNotaDebito);

            try
            {
                
                // Clave must be exactly 50 characters and NumeroConsecutivo exactly 20. For
                // example, a 49-character Clave throws here, the catch logs it, and null is
                // returned before any token request or upload.
                if(facturaElectronica.Clave.Length != 50)
                {
                    throw new Exception($"Revise la configuracion de su empresa. Error al general la clave. Length: {facturaElectronica.Clave}");
                }

                if (facturaElectronica.NumeroConsecutivo.Length != 20)
                {
                    throw new Exception($"Revise la configuracion de su empresa. Error al general la clave. Length: {facturaElectronica.NumeroConsecutivo}");
                }

                if (xml == null)
                {
                    throw new Exception("No se pudo generar el xml, Revise que la factura contenga datos");
                }

                var tokenHacienda = consultarTokenHacienda();

                if(!tokenHacienda.IsFail)
                {

                    string token = tokenHacienda.accessToken;

                    var encodeDocument = new EncodeDocument();
                    // The UTF-8 text is what gets stored in the record, while only its Base64 form
                    // is sent to the uploader.
                    string xmlInUtf8 = encodeDocument.parseToUtf8(xml);
                    string xmlInBase64 = encodeDocument.parseBase64(xmlInUtf8);

                    var isUpload = await uploader.upload(facturaElectronica, xmlInBase64, token, configuracion.UrlFacturacion);

                    if (isUpload )
                    {
                        using (var context = new EFDbContext())
                        {

                            // The response passed is null, so the record starts with empty JSON
                            // fields, the text "null" as RespuestaXml, and no state until
                            // Consultar fills them in.
                            registroHistorial = createRegistro(facturaElectronica, invoice, null, xmlInUtf8, isNotaDebito);

                            // The counter increment and the history insert both go through this
                            // fresh EFDbContext and are written by the single SaveChanges below.
                            // The row taken is the first Empresa, the same choice getMiEmpresa
                            // makes.
                            var empresa = context.Empresas.FirstOrDefault();
                            empresa.NumeroComprobanteActual++;

                            context.HistorialFactura.Add(registroHistorial);
                            context.SaveChanges();
                        }
                    }
                    else
                    {
                        LogErrores = uploader.LogErrores;
                    }
                } else
                {
                    // LogErrores was reset at the start, so it ends up holding only the token's
                    // FailDescription.
                    LogErrores = LogErrores + tokenHacienda.FailDescription;
                }

            } catch(Exception e)
            {
                LogErrores = e.ToString();
                registroHistorial = null;
                Console.WriteLine($"Error: {e}");
            }


            return registroHistorial;
        }


        /// <summary>
        /// Produces the invoice XML, or the debit/credit note XML when isNotaDebito is set, and
        /// signs it only if includeSign is passed as true, as Facturar does. Any exception gives
        /// null, with its text in LogErrores.
        /// </summary>
        public XDocument BuildXml(FacturaElectronica facturaElectronica, Invoice invoice, bool includeSign=false, bool isNotaDebito=false)
        {

            XDocument xml = null;

            try
            {

                var xmlFactura = new XmlFacturaElectronica();
                var xmlNotaDeDebito = new XmlNotaDeDebitoCredito();

                XElement xFactura = isNotaDebito ? xmlNotaDeDebito.createXml(facturaElectronica) : xmlFactura.createXml(facturaElectronica);

                xml = new XDocument(xFactura);

                // Otros is appended before signing, so it is already part of the document handed
                // to signXml.
                if(includeNodeOtros(facturaElectronica))
                {
                    var xmlOtros = new XmlOtros();
                    xmlOtros.appendOtros(xml, facturaElectronica.Otros);
                }

                if (includeSign)
                {                    
                    xml = signXml(xml);
                }


            }
            catch(Exception e)
            {

                xml = null;

                LogErrores = e.ToString();
                Console.WriteLine($"Error: {e}");
            }


            return xml;
        }

        private bool includeNodeOtros(FacturaElectronica facturaElectronica)
        {
            // Upper-casing makes the match ignore letter case: any receiver name containing the
            // fixed phrase gets the Otros node. A null Nombre throws, and BuildXml catches that.
            bool isSendOtros = facturaElectronica.Receptor.Nombre.ToUpper().Contains("COMERCIAL EJEMPLO LTDA");
            return isSendOtros;
        }

        /// <summary>
        /// Copies the document, the invoice and an optional response onto a new record. When
        /// respuesta is null, the ?? fallbacks give empty JSON strings, the text "null" for the
        /// XML, and null states. FechaCreacion and FechaEmision both take the local time of this
        /// call.
        /// </summary>
        private RegistroHistorial createRegistro(FacturaElectronica facturaElectronica, Invoice invoice, RespuestasFacturacion respuesta, string xml, bool isNotaDebito)
        {
            var registroHistorial = new RegistroHistorial();

            registroHistorial.Clave = facturaElectronica.Clave;
            registroHistorial.NumeroConsecutivo = facturaElectronica.NumeroConsecutivo;

            registroHistorial.JsonEnvio = respuesta?.JsonEnvio ?? "";
            registroHistorial.JsonRespuesta = respuesta?.JsonRespuesta ?? "";
            registroHistorial.RespuestaXml = respuesta?.XmlRespuesta?.OuterXml ?? "null"; 
            registroHistorial.EstadoFactura = respuesta?.EstadoFactura;
            registroHistorial.EstatusFactura = respuesta?.EstatusFactura;
            registroHistorial.FacturaXml = xml;
            registroHistorial.TxnID = invoice.TxnID;

            registroHistorial.FechaCreacion = DateTime.Now;
            registroHistorial.TipoDocumento = isNotaDebito ? RegistroHistorial.TIPO_DOC_NOTADEBITO : RegistroHistorial.TIPO_DOC_FACTURA;
            registroHistorial.FechaEmision = DateTime.Now;
            registroHistorial.NombreEmpresaEmisor = facturaElectronica.Emisor.Nombre;
            registroHistorial.TipoIdentificacion = facturaElectronica.Emisor.Identificacion.Tipo.ToString();
            registroHistorial.NombreEmpresaReceptor = facturaElectronica.Receptor.Nombre;

            registroHistorial.CedulaJuridica = facturaElectronica.Emisor.Identificacion.Numero.ToString();
            registroHistorial.CorreoElectronico = facturaElectronica.Emisor.CorreoElectronico;


            registroHistorial.InvoiceQbs = invoice.RefNumber;
            registroHistorial.CustomerRef = invoice.CustomerRef;
            registroHistorial.NumeroItems = invoice.Items.Count;

            registroHistorial.Total = invoice.Total;
            registroHistorial.Moneda = invoice.Moneda;
            registroHistorial.CondicionVenta = facturaElectronica.CondicionVenta;
            registroHistorial.MedioPago = facturaElectronica.MedioPago;
            registroHistorial.Terminos = invoice.Terminos;

            return registroHistorial;
        }        

        /// <summary>
        /// Creates a new TokenHacienda on every call from the first company's ApiUsuario and
        /// ApiClave and the Produccion flag. Callers check IsFail before they use accessToken.
        /// </summary>
        private TokenHacienda consultarTokenHacienda()
        {
            Empresa empresaEmisor = getMiEmpresa();
            Configuracion configuracion = configRepository.getConfiguracion();

            var tokenGenerator = new TokenHacienda();
            tokenGenerator.consultar(empresaEmisor.ApiUsuario, empresaEmisor.ApiClave, configuracion.Produccion);
            return tokenGenerator;            
        }

        

        /// <summary>
        /// Signs with the certificate path and password stored on the first Empresa, and returns
        /// the document from firmar, which callers use in place of the input.
        /// </summary>
        public XDocument signXml(XDocument xDocument)
        {
            var firmaElectronica = new AlgoritmoFirmaElectronica(xDocument);

            var empresa = getMiEmpresa();
            var rutaCertificado = empresa.RutaCertificado;
            var passwordCertificado = empresa.PasswordCertificado;

            XDocument xml = firmaElectronica.firmar(rutaCertificado, passwordCertificado);

            return xml;
        }

        /// <summary>
        /// First Empresa from the repository, or null when there is none.
        /// </summary>
        private Empresa getMiEmpresa()
        {
            var empresaEmisor = empresaRepository.Empresas.FirstOrDefault();
            return empresaEmisor;
        }

    }
}
