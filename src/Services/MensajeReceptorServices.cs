/*
 * Sends a signed receiver message about a received document and records it. Consultar validates
 * the key lengths, builds and signs the XML through BuildXml and signXml using the first company's
 * certificate, and hands it to UploaderMensajeReceptor. When a response comes back, it saves a
 * RegistroHistorial together with an incremented NumeroComprobanteActualRecepcionDocumento. A
 * failure gives a null result, with the reason in LogErrores when one is captured.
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
    public class MensajeReceptorServices : IMensajeReceptorServices
    {

        private IEmpresaCRRepository empresaRepository;
        private IConfiguracionRepository configRepository;

        public MensajeReceptorServices(IEmpresaCRRepository empresaRepository, IConfiguracionRepository configRepository)
        {
            this.empresaRepository = empresaRepository;
            this.configRepository = configRepository;

        }
     
        /// <summary>
        /// Cleared at the start of each Consultar call; it holds the exception text or the
        /// uploader's error text from that call.
        /// </summary>
        public string LogErrores
        {
            get;set;
        }

        /// <summary>
        /// Validates, signs and uploads the message, then returns the saved record. It returns null
        /// on any failure.
        /// </summary>
        public async Task<RegistroHistorial> Consultar(MensajeReceptor mensajeReceptor)
        {
            LogErrores = "";
            RegistroHistorial registroHistorial = null;
       

            try
            {

                // Clave must be 50 characters and NumeroConsecutivoReceptor 20. Otherwise the
                // throw is caught below, and nothing is built or sent.
                if(mensajeReceptor.Clave.Length != 50)
                {
                    throw new Exception($"Revise la configuracion de su empresa. Error al general la clave. Length: {mensajeReceptor.Clave}");
                }

                if (mensajeReceptor.NumeroConsecutivoReceptor.Length != 20)
                {
                    throw new Exception($"Revise la configuracion de su empresa. Error al general la clave. Length: {mensajeReceptor.NumeroConsecutivoReceptor}");
                }

                var empresaEmisor = getMiEmpresa();
                Configuracion configuracion = configRepository.getConfiguracion();
                var uploader = new UploaderMensajeReceptor(configuracion.Produccion);
                // Signed by default. BuildXml returns null instead of throwing when building or
                // signing fails.
                var xml = BuildXml(mensajeReceptor, true);

                // The uploader gets the company and the XDocument itself, and returns a
                // RespuestasFacturacion or null. Null means failure, with the reason in
                // uploader.LogErrores.
                var respuesta = await uploader.upload(empresaEmisor, mensajeReceptor, xml, configuracion.UrlFacturacion);

                if (respuesta!=null)
                {
                    using (var context = new EFDbContext())
                    {

                        registroHistorial = createRegistro(mensajeReceptor, respuesta, xml.ToString());

                        var empresa = context.Empresas.FirstOrDefault();
                        // This counter is separate from the NumeroComprobanteActual that invoices
                        // and notes increment. Both changes are written by the one SaveChanges.
                        empresa.NumeroComprobanteActualRecepcionDocumento++;
                        context.HistorialFactura.Add(registroHistorial);
                        context.SaveChanges();
                    }
                } else
                {
                    LogErrores = uploader.LogErrores;
                }

            } catch(Exception e)
            {
                LogErrores = e.ToString();
                Console.WriteLine($"Error: {e}");
            }
           

            return registroHistorial;
        }

        /// <summary>
        /// Here respuesta is dereferenced directly, so it must not be null, which Consultar checks
        /// before calling. Fields that a receiver message has no source for get "ND", or 0 for
        /// NumeroItems.
        /// </summary>
        private RegistroHistorial createRegistro(MensajeReceptor mensajeReceptor, RespuestasFacturacion respuesta, string xml)
        {
            var registroHistorial = new RegistroHistorial();

            registroHistorial.Clave = mensajeReceptor.Clave;
            registroHistorial.NumeroConsecutivo = mensajeReceptor.NumeroConsecutivoReceptor;

            registroHistorial.JsonEnvio = respuesta.JsonEnvio;
            registroHistorial.JsonRespuesta = respuesta.JsonRespuesta;
            registroHistorial.RespuestaXml = respuesta.XmlRespuesta?.OuterXml ?? "null";
            registroHistorial.EstadoFactura = respuesta.EstadoFactura;
            registroHistorial.EstatusFactura = respuesta.EstatusFactura;
            registroHistorial.FacturaXml = xml;
            registroHistorial.TxnID = "ND";

            registroHistorial.FechaCreacion = DateTime.Now;
            registroHistorial.TipoDocumento = RegistroHistorial.TIPO_RECEPCION;
            registroHistorial.TipoDocumentoRecepcion = mensajeReceptor.TipoDocumento;
            registroHistorial.FechaEmision = DateTime.Now;
            registroHistorial.NombreEmpresaEmisor = mensajeReceptor.NombreEmisor;
            registroHistorial.TipoIdentificacion = mensajeReceptor.TipoIdentificacionEmisor;
            registroHistorial.NombreEmpresaReceptor = mensajeReceptor.NombreReceptor;

            registroHistorial.CedulaJuridica = mensajeReceptor.CedulaEmisor;
            registroHistorial.CorreoElectronico = mensajeReceptor.CorreoElectronicoReceptor;


            registroHistorial.InvoiceQbs = "ND";
            registroHistorial.CustomerRef = "ND";
            registroHistorial.NumeroItems = 0;

            registroHistorial.Total = mensajeReceptor.Total;
            registroHistorial.Moneda = "ND";
            registroHistorial.CondicionVenta = "ND";
            registroHistorial.MedioPago = "ND";
            registroHistorial.Terminos = "ND";

            return registroHistorial;
        }

        /// <summary>
        /// Adds a version 1.0, UTF-8, standalone declaration and signs unless includeSign is false.
        /// On any exception it returns null and only writes to the console, leaving LogErrores as
        /// it was.
        /// </summary>
        public XDocument BuildXml(MensajeReceptor mensajeReceptor, bool includeSign = true)
        {
            XDocument xml = null;

            try
            {

                var xmlFactura = new XmlMensajeReceptor();

                XElement xFactura = xmlFactura.createXml(mensajeReceptor);

                xml = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), xFactura);

                if (includeSign)
                {
                    xml = signXml(xml);
                }


            }
            catch (Exception e)
            {

                xml = null;
                Console.WriteLine($"Error: {e}");
            }


            return xml;
        }

        /// <summary>
        /// Uses the first Empresa's certificate path and password, and returns the document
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
        /// First Empresa, or null when the repository has none.
        /// </summary>
        private Empresa getMiEmpresa()
        {
            var empresaEmisor = empresaRepository.Empresas.FirstOrDefault();
            return empresaEmisor;
        }
    }
}
