/*
 * Runs the billing services end to end against a HaciendaServer started in-process once for the
 * class, on the port taken from the IDT_URI setting. Before each test the stored company is reset
 * and the stored configuration is pointed at that server. Each test builds a document from the
 * stored company's counters and sends it through a service. It then checks the history row, the
 * company counters and the status that the server reports when queried with a fresh token. The
 * failure tests check the LogErrores text, and that counters and history stay unchanged.
 */
using Hacienda;
using Model.Concrete;
using Model.Entities;
using Model.Services;
using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Model.Tests
{
    /// <summary>
    /// The tax authority stand-in, started in-process on the port that the identity setting names.
    /// </summary>
    public class HaciendaFixture : IDisposable
    {
        /// <summary>
        /// The password the server is started with; status queries log in with it, not with the
        /// company's stored ApiClave.
        /// </summary>
        public const string Clave = "secreto";

        public readonly string UrlFacturacion;
        private readonly HaciendaServer server;

        public HaciendaFixture()
        {
            // Only the port of the IDT_URI setting is used, so the server listens where that
            // setting points and also serves reception under that port.
            int port = new Uri(ConfigurationManager.AppSettings["IDT_URI"]).Port;
            UrlFacturacion = "http://127.0.0.1:" + port + "/recepcion-sandbox/v1/";
            // The server accepts only this user with Clave, the same credentials prepararEmpresa
            // stores on the company.
            server = new HaciendaServer(port, "cpj-3-101-123456@stag.comprobanteselectronicos.go.cr", Clave);
            server.Start();
        }

        public void Dispose()
        {
            // xUnit calls this once, after every test in the class has run.
            server.Dispose();
        }
    }

    public class HaciendaTests : IClassFixture<HaciendaFixture>
    {
        private readonly HaciendaFixture hacienda;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from counters 7, 3 and 5
        /// and a configuration that points at this server.
        /// </summary>
        public HaciendaTests(HaciendaFixture hacienda)
        {
            this.hacienda = hacienda;
            TestSupport.prepararEmpresa(hacienda.UrlFacturacion);
        }

        private static Empresa empresa()
        {
            // Single throws unless exactly one company exists. Each call reads again, so counters
            // advanced by a service are seen.
            return new EFEmpresaCRRepository().Empresas.Single();
        }

        private static FacturaElectronicaServices servicioFacturas()
        {
            return new FacturaElectronicaServices(new EFEmpresaCRRepository(), new EFConfiguracionRepository());
        }

        private static FacturaElectronica facturaNueva()
        {
            // The numbers come from the stored counter 7, so the consecutive number ends in
            // 0000000007.
            return TestSupport.crearFactura(new AlgoritmoClave(empresa()).createNumeros(TestSupport.crearInvoice()));
        }

        private async Task<RespuestaHacienda> estadoEnHacienda(string clave)
        {
            var token = new TokenHacienda();
            // The fixture's password is used so the query still works after a test stores a
            // different ApiClave.
            token.consultar(empresa().ApiUsuario, HaciendaFixture.Clave);
            var webService = new WebServiceFacturacion { URL_RECEPCION = hacienda.UrlFacturacion };
            return await webService.queryStatus(token.accessToken, clave);
        }

        [Fact]
        public async Task FacturaSeEmiteYQuedaEnElHistorial()
        {
            FacturaElectronica factura = facturaNueva();
            FacturaElectronicaServices servicio = servicioFacturas();

            RegistroHistorial registro = await servicio.Facturar(factura, TestSupport.crearInvoice());

            // An empty LogErrores marks a send with no error.
            Assert.Equal("", servicio.LogErrores);
            Assert.NotNull(registro);
            using (var context = new EFDbContext())
            {
                RegistroHistorial guardado = context.HistorialFactura.Single(r => r.RegistroHistorialId == registro.RegistroHistorialId);
                Assert.Equal(factura.Clave, guardado.Clave);
                Assert.Equal(RegistroHistorial.TIPO_DOC_FACTURA, guardado.TipoDocumento);
                // 11300 is the total of crearInvoice: 10000 plus 1300 tax.
                Assert.Equal(11300m, guardado.Total);
                Assert.Contains("<FacturaElectronica", guardado.FacturaXml);
            }
            // A successful invoice advances the counter from 7 to 8.
            Assert.Equal(8, empresa().NumeroComprobanteActual);
            Assert.Equal("aceptado", (await estadoEnHacienda(factura.Clave)).ind_estado);
        }

        [Fact]
        public async Task NotaDeDebitoSeEmite()
        {
            FacturaElectronica factura = facturaNueva();

            // The third argument true sends the same invoice as a debit note. It advances the same
            // counter, 7 to 8.
            RegistroHistorial registro = await servicioFacturas().Facturar(factura, TestSupport.crearInvoice(), true);

            Assert.Contains("<NotaDebitoElectronica", registro.FacturaXml);
            Assert.Equal(RegistroHistorial.TIPO_DOC_NOTADEBITO, registro.TipoDocumento);
            Assert.Equal(8, empresa().NumeroComprobanteActual);
            Assert.Equal("aceptado", (await estadoEnHacienda(factura.Clave)).ind_estado);
        }

        private static NotaCreditoElectronica notaNueva(CreditMemo creditMemo)
        {
            FacturaNumerosGenerados numeros = new AlgoritmoClave(empresa()).createNumeros(creditMemo);
            // Only the fields the note needs are set; its 2825 total matches the credit memo built
            // in the test below.
            return new NotaCreditoElectronica
            {
                Clave = numeros.Clave, NumeroConsecutivo = numeros.NumeroConsecutivo, FechaEmision = DateTime.Now, CondicionVenta = "01",
                Emisor = new NotaCreditoElectronicaEmisor
                {
                    Nombre = "Empresa de Prueba",
                    Identificacion = new NotaCreditoElectronicaIdentificacion { Tipo = "02", Numero = "3101123456" },
                    Ubicacion = new NotaCreditoElectronicaUbicacion { Provincia = 1, Canton = 1, Distrito = 1, Barrio = 1 },
                    Telefono = new NotaCreditoElectronicaTelefono { CodigoPais = 506, NumTelefono = 22223333 }
                },
                Receptor = new NotaCreditoElectronicaReceptor { Nombre = "Cliente", Ubicacion = new NotaCreditoElectronicaUbicacion { Provincia = 1 } },
                DetalleServicio = new[] { new NotaCreditoElectronicaDetalleServicioLineaDetalle { NumeroLinea = 1, Cantidad = 1, Detalle = "Devolucion", MontoTotalLinea = 2825 } },
                ResumenFactura = new NotaCreditoElectronicaResumenFactura { CodigoMoneda = "CRC", TotalComprobante = 2825 }
            };
        }

        [Fact]
        public async Task NotaDeCreditoSeEmiteFirmada()
        {
            // The items are borrowed from crearInvoice; only Total is set to match the note.
            var creditMemo = new CreditMemo { RefNumber = "55", TxnID = "TXN-CM", Total = 2825, Items = TestSupport.crearInvoice().Items };
            NotaCreditoElectronica nota = notaNueva(creditMemo);
            var servicio = new NotaCreditoElectronicaServices(new EFEmpresaCRRepository(), new EFConfiguracionRepository());

            RegistroHistorial registro = await servicio.Facturar(nota, creditMemo);

            Assert.Equal(RegistroHistorial.TIPO_DOC_NOTACREDITO, registro.TipoDocumento);
            Assert.Contains("SignatureValue", registro.FacturaXml);
            // Sending the credit note moves NumeroComprobanteActual from 7 to 8.
            Assert.Equal(8, empresa().NumeroComprobanteActual);
            RespuestaHacienda estado = await estadoEnHacienda(nota.Clave);
            Assert.Equal("aceptado", estado.ind_estado);
        }

        [Fact]
        public async Task MensajeReceptorSeEnviaFirmado()
        {
            var mensaje = new MensajeReceptor
            {
                Mensaje = 1, CedulaEmisor = "3101999999", TipoIdentificacionEmisor = "02", CedulaReceptor = "3101123456",
                TipoIdentificacionReceptor = "02", FechaEmision = DateTime.Now, MontoTotalImpuestos = 130, Total = 1130, NombreEmisor = "Proveedor"
            };
            // For a receptor message the numbers come from the receptor counter, 5.
            FacturaNumerosGenerados numeros = new AlgoritmoClave(empresa()).createNumeros(mensaje);
            mensaje.Clave = numeros.Clave;
            mensaje.NumeroConsecutivoReceptor = numeros.NumeroConsecutivo;
            var servicio = new MensajeReceptorServices(new EFEmpresaCRRepository(), new EFConfiguracionRepository());

            RegistroHistorial registro = await servicio.Consultar(mensaje);

            Assert.Equal(RegistroHistorial.TIPO_RECEPCION, registro.TipoDocumento);
            Assert.Contains("\"comprobanteXml\"", registro.JsonEnvio);
            // Only the receptor counter moves, 5 to 6, and the invoice counter stays at 7.
            Assert.Equal(6, empresa().NumeroComprobanteActualRecepcionDocumento);
            Assert.Equal(7, empresa().NumeroComprobanteActual);
            RespuestaHacienda estado = await estadoEnHacienda(mensaje.Clave);
            Assert.Equal("aceptado", estado.ind_estado);
        }

        [Fact]
        public async Task EstadoDeLosDocumentosEnviados()
        {
            FacturaElectronica factura = facturaNueva();
            RegistroHistorial registro = await servicioFacturas().Facturar(factura, TestSupport.crearInvoice());

            FacturaElectronicaServices servicio = servicioFacturas();
            // The invoice service writes the state and the status joined as "aceptado-OK" into
            // both fields.
            Assert.True(await servicio.Consultar(registro));
            Assert.Equal("aceptado-OK", registro.EstadoFactura);
            Assert.Equal("aceptado-OK", registro.EstatusFactura);
            Assert.Contains("\"ind-estado\":\"aceptado\"", registro.JsonRespuesta);
            Assert.Contains("<Mensaje>1</Mensaje>", registro.RespuestaXml);
            Assert.Contains("<TotalFactura>11300</TotalFactura>", registro.RespuestaXml);

            var servicioNotas = new NotaCreditoElectronicaServices(new EFEmpresaCRRepository(), new EFConfiguracionRepository());
            // A record holding only Clave is enough to query. The credit note service splits the
            // state and the status into separate fields.
            var otro = new RegistroHistorial { Clave = factura.Clave };
            Assert.True(await servicioNotas.Consultar(otro));
            Assert.Equal("aceptado", otro.EstadoFactura);
            Assert.Equal("OK", otro.EstatusFactura);

            var token = new TokenHacienda();
            token.consultar(empresa().ApiUsuario, HaciendaFixture.Clave);
            var webService = new WebServiceFacturacion { URL_RECEPCION = hacienda.UrlFacturacion };
            RespuestaHacienda respuesta = await webService.queryStatus(token.accessToken, factura.Clave);
            Assert.Equal(factura.Clave, respuesta.clave);
            // respuesta_xml comes base64-encoded, and once decoded it carries the issuer's tax
            // number.
            Assert.Contains("3101123456", Codificador.DecodeBase64ToString(respuesta.respuesta_xml));
            // Closing the connection with the token returns true.
            Assert.True(webService.closeConnection(token.accessToken));
            // The token is revoked once the connection is closed.
            Assert.Null(await webService.queryStatus(token.accessToken, factura.Clave));
            Assert.Equal("Sin respuesta XML: Unauthorized", webService.LOG);
        }

        [Fact]
        public async Task CredencialesEquivocadasNoEmitenNada()
        {
            Empresa actual = empresa();
            // The services read the company from the repository, so the stored wrong ApiClave
            // makes the token request fail.
            actual.ApiClave = "equivocada";
            new EFEmpresaCRRepository().update(actual);
            FacturaElectronicaServices servicio = servicioFacturas();
            // History rows are counted before the send, to show afterwards that a failed send adds
            // none.
            int filas = new EFDbContext().HistorialFactura.Count();

            RegistroHistorial registro = await servicio.Facturar(facturaNueva(), TestSupport.crearInvoice());

            Assert.Null(registro);
            Assert.StartsWith("Error: Unauthorized", servicio.LogErrores);
            // The counter stays at 7 when nothing was issued.
            Assert.Equal(7, empresa().NumeroComprobanteActual);
            Assert.Equal(filas, new EFDbContext().HistorialFactura.Count());
            Assert.False(await servicio.Consultar(new RegistroHistorial { Clave = "x" }));
            // Consultar replaces LogErrores with its own message instead of appending to it.
            Assert.Equal("Error al obtener token", servicio.LogErrores);
            var servicioNotas = new NotaCreditoElectronicaServices(new EFEmpresaCRRepository(), new EFConfiguracionRepository());
            Assert.False(await servicioNotas.Consultar(new RegistroHistorial { Clave = "x" }));
        }

        [Fact]
        public async Task ClaveIncompletaClaveDesconocidaYTokenVacio()
        {
            FacturaElectronica factura = facturaNueva();
            // Dropping the first character leaves a 49-character key. The send is refused before
            // it reaches the server, and the counter stays at 7.
            factura.Clave = factura.Clave.Substring(1);
            FacturaElectronicaServices servicio = servicioFacturas();

            Assert.Null(await servicio.Facturar(factura, TestSupport.crearInvoice()));
            Assert.Contains("Error al general la clave", servicio.LogErrores);
            Assert.Equal(7, empresa().NumeroComprobanteActual);

            // A 50-character key the server never issued makes Consultar return false and leaves
            // EstadoFactura unset.
            var desconocido = new RegistroHistorial { Clave = new string('9', 50) };
            Assert.False(await servicio.Consultar(desconocido));
            Assert.Null(desconocido.EstadoFactura);

            var uploader = new UploaderFacturaElectronica(false);
            // An empty token is refused with "Token Vacio" before any request goes out.
            Assert.False(await uploader.upload(facturaNueva(), "PGE+PC9hPg==", "", hacienda.UrlFacturacion));
            Assert.Equal("Token Vacio", uploader.LogErrores);

            // A receptor without identification is refused before anything is sent.
            FacturaElectronica sinIdentificacion = facturaNueva();
            sinIdentificacion.Receptor.Identificacion.Tipo = null;
            Assert.False(await uploader.upload(sinIdentificacion, "PGE+PC9hPg==", "token", hacienda.UrlFacturacion));
            Assert.Contains("Sin tipo de identificación", uploader.LogErrores);
        }
    }
}
