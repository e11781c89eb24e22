/*
 * Issues electronic credit notes from a CreditMemo and checks their status, following the same
 * steps as the invoice service. Facturar builds and signs the XML and checks that Clave has 50
 * characters and NumeroConsecutivo has 20. It then gets a TokenHacienda from the first company's
 * API credentials and sends the Base64 of the UTF-8 XML. On success it saves a RegistroHistorial
 * and an incremented NumeroComprobanteActual with one SaveChanges. Consultar uses the status
 * client created in the constructor to copy the current state into an existing record in memory,
 * and results come back as a bool or a nullable record, with reasons in LogErrores.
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
    public class NotaCreditoElectronicaServices : INotaCreditoElectronicaServices
    {
        private IEmpresaCRRepository empresaRepository;
        private IConfiguracionRepository configRepository;
        /// <summary>
        /// Built once from the UrlFacturacion read in the constructor; its result properties are
        /// read right after each Consultar call.
        /// </summary>
        private WebServiceEstatusFacturacion webServicesEstatus;

        public NotaCreditoElectronicaServices(IEmpresaCRRepository empresaRepository, IConfiguracionRepository configRepository)
        {
            this.empresaRepository = empresaRepository;
            this.configRepository = configRepository;
            var url = configRepository.getConfiguracion().UrlFacturacion;

            webServicesEstatus = new WebServiceEstatusFacturacion(url);
        }    

        /// <summary>
        /// Reset to empty at the start of Consultar and Facturar, so it describes only the latest
        /// call.
        /// </summary>
        public string LogErrores
        {
            get;set;
        }        

        /// <summary>
        /// Returns true only when a token was obtained and the status query succeeded; the record
        /// is then updated in memory.
        /// </summary>
        public async Task<bool> Consultar(RegistroHistorial registroHistorial)
        {
            bool consultadoConExito = true;
            LogErrores = "";

            // Fetched before the try block, so exceptions raised while getting the token reach the
            // caller.
            var tokenHacienda = consultarTokenHacienda();
            bool isProduccion = configRepository.getConfiguracion().Produccion;

            try
            {

                if(!tokenHacienda.IsFail)
                {

                    consultadoConExito = await webServicesEstatus.Consultar(tokenHacienda.accessToken, registroHistorial.Clave, isProduccion);
                    if (consultadoConExito)
                    {
                        // State and code go into separate fields here: with state x and code y,
                        // EstadoFactura becomes x and EstatusFactura y. Nothing here saves the
                        // record, and a null XmlRespuesta throws, which the catch turns into
                        // false.
                        registroHistorial.EstadoFactura = webServicesEstatus.EstadoFactura;
                        registroHistorial.EstatusFactura = webServicesEstatus.EstatusCode;
                        registroHistorial.JsonRespuesta = webServicesEstatus.JsonRespuesta;
                        registroHistorial.RespuestaXml = webServicesEstatus.XmlRespuesta.OuterXml;
                    }
                    else
                    {
                        LogErrores = webServicesEstatus.LogErrores;
                    }
                } else
                {
                    LogErrores = "Error al obtener token";
                    consultadoConExito = false;
                }

            }
            catch(Exception e)
            {
                LogErrores = $"Error: {e}";
                consultadoConExito = false;
            }


            return consultadoConExito;
        }

        /// <summary>
        /// Returns the saved record, or null with the reason in LogErrores when validation, XML
        /// building, token, upload or saving fails.
        /// </summary>
        public async Task<RegistroHistorial> Facturar(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo)
        {

            RegistroHistorial registroHistorial = null;
      
            LogErrores = "";

            var empresaEmisor = getMiEmpresa();
            Configuracion configuracion = configRepository.getConfiguracion();
            var uploader = new UploaderNotaCreditoElectronica(configuracion.Produccion);
            // Signed XML built before the try; BuildXml returns null on failure, and the null
            // check below then throws.
            var xml = BuildXml(notaCreditoElectronica, creditMemo, true);

            try
            {
                
                // For example, a NumeroConsecutivo of 19 characters passes this Clave check but
                // throws at the next one, so null is returned with nothing sent.
                if(notaCreditoElectronica.Clave.Length != 50)
                {
                    throw new Exception($"Revise la configuracion de su empresa. Error al general la clave. Length: {notaCreditoElectronica.Clave}");
                }

                if (notaCreditoElectronica.NumeroConsecutivo.Length != 20)
                {
                    throw new Exception($"Revise la configuracion de su empresa. Error al general la clave. Length: {notaCreditoElectronica.NumeroConsecutivo}");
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
                    // The UTF-8 string is kept for the stored record; only its Base64 form is
                    // uploaded.
                    string xmlInUtf8 = encodeDocument.parseToUtf8(xml);
                    string xmlInBase64 = encodeDocument.parseBase64(xmlInUtf8);

                    var isUpload = await uploader.upload(notaCreditoElectronica, xmlInBase64, token, configuracion.UrlFacturacion);

                    if (isUpload )
                    {
                        using (var context = new EFDbContext())
                        {

                            // A null response gives empty JSON fields, the text "null" for
                            // RespuestaXml, and null states, for Consultar to fill in later.
                            registroHistorial = createRegistro(notaCreditoElectronica, creditMemo, null, xmlInUtf8);

                            // This is the same NumeroComprobanteActual counter that invoice
                            // issuing increments; the counter and the insert are written by one
                            // SaveChanges.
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
                    // LogErrores is empty at this point, so it receives only the token's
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
        /// Adds a UTF-8 standalone declaration and signs only when includeSign is passed as true.
        /// Exceptions give null and go only to the console, not to LogErrores.
        /// </summary>
        public XDocument BuildXml(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo, bool includeSign=false)
        {

            XDocument xml = null;

            try
            {

                var xmlFactura = new XmlNotaCreditoElectronica();

                XElement xFactura =  xmlFactura.createXml(notaCreditoElectronica);

                xml = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), xFactura);

              
                if (includeSign)
                {                    
                    xml = signXml(xml);
                }


            }
            catch(Exception e)
            {

                xml = null;
                Console.WriteLine($"Error: {e}");
            }


            return xml;
        }

        /// <summary>
        /// Copies the note, the credit memo and an optional response into a new record with
        /// TipoDocumento TIPO_DOC_NOTACREDITO. MedioPago is left empty, and respuesta may be null
        /// because of the ?? fallbacks.
        /// </summary>
        private RegistroHistorial createRegistro(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo, RespuestasFacturacion respuesta, string xml)
        {
            var registroHistorial = new RegistroHistorial();

            registroHistorial.Clave = notaCreditoElectronica.Clave;
            registroHistorial.NumeroConsecutivo = notaCreditoElectronica.NumeroConsecutivo;

            registroHistorial.JsonEnvio = respuesta?.JsonEnvio ?? "";
            registroHistorial.JsonRespuesta = respuesta?.JsonRespuesta ?? "";
            registroHistorial.RespuestaXml = respuesta?.XmlRespuesta?.OuterXml ?? "null";
            registroHistorial.EstadoFactura = respuesta?.EstadoFactura;
            registroHistorial.EstatusFactura = respuesta?.EstatusFactura;
            registroHistorial.FacturaXml = xml;
            registroHistorial.TxnID = creditMemo.TxnID;

            registroHistorial.FechaCreacion = DateTime.Now;
            registroHistorial.TipoDocumento = RegistroHistorial.TIPO_DOC_NOTACREDITO;
            registroHistorial.FechaEmision = DateTime.Now;
            registroHistorial.NombreEmpresaEmisor = notaCreditoElectronica.Emisor.Nombre;
            registroHistorial.TipoIdentificacion = notaCreditoElectronica.Emisor.Identificacion.Tipo.ToString();
            registroHistorial.NombreEmpresaReceptor = notaCreditoElectronica.Receptor.Nombre;

            registroHistorial.CedulaJuridica = notaCreditoElectronica.Emisor.Identificacion.Numero.ToString();
            registroHistorial.CorreoElectronico = notaCreditoElectronica.Emisor.CorreoElectronico;


            registroHistorial.InvoiceQbs = creditMemo.RefNumber;
            registroHistorial.CustomerRef = creditMemo.CustomerRef;
            registroHistorial.NumeroItems = creditMemo.Items.Count;

            registroHistorial.Total = creditMemo.Total;
            registroHistorial.Moneda = creditMemo.Moneda;
            registroHistorial.CondicionVenta = notaCreditoElectronica.CondicionVenta;
            registroHistorial.MedioPago = "";
            registroHistorial.Terminos = creditMemo.Terminos;

            return registroHistorial;
        }        

        /// <summary>
        /// Creates a new TokenHacienda on every call from the first company's credentials and the
        /// Produccion flag; callers check IsFail.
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
        /// Signs with the first Empresa's certificate path and password, and returns the document
        /// produced by firmar.
        /// </summary>
        private XDocument signXml(XDocument xDocument)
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
