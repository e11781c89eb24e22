/*
 * Round-trip tests for the XML writers and readers of electronic invoices, credit notes, debit
 * notes and receiver messages, plus signing through FacturaElectronicaServices. Every test draws
 * its Clave and consecutive number from one shared static numeros, so the values checked after a
 * round trip are known in advance. The plain tests write a model with createXml and parse the text
 * back with createFromXml. They also check how null fields and bad input are handled. The service
 * tests call TestSupport.prepararEmpresa before building the service, and then check the
 * signature, namespaces and error logging of BuildXml.
 */
using Model.Concrete;
using Model.Entities;
using Model.Services;
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace Model.Tests
{
    public class XmlDocumentTests
    {
        /// <summary>
        /// Built once per test run from a fixed company and invoice reference. The same numbers
        /// appear in every document below, so assertions can compare Clave and NumeroConsecutivo
        /// against this object rather than literals.
        /// </summary>
        private static readonly FacturaNumerosGenerados numeros = new AlgoritmoClave(new Empresa
        {
            Numero = "3101123456", Matriz = "1", CodigoPuntoVenta = "1", NumeroComprobanteActual = 7
        }).createNumeros(new Invoice { RefNumber = "1001" });

        [Fact]
        public void FacturaSeEscribeYSeLeeDeVuelta()
        {
            FacturaElectronica factura = TestSupport.crearFactura(numeros);
            var xml = new XmlFacturaElectronica();

            // The writer's output is turned into a string before parsing, so this test covers
            // serialization and the text reader, not just an in-memory element.
            string texto = xml.createXml(factura).ToString();
            FacturaElectronica leida = xml.createFromXml(texto);

            Assert.Equal(numeros.Clave, leida.Clave);
            Assert.Equal(numeros.NumeroConsecutivo, leida.NumeroConsecutivo);
            Assert.Equal(factura.FechaEmision, leida.FechaEmision);
            Assert.Equal("01", leida.MedioPago);
            Assert.Equal("3101123456", leida.Emisor.Identificacion.Numero);
            Assert.Equal(3, leida.Emisor.Ubicacion.Canton);
            Assert.Equal(22223333, leida.Emisor.Telefono.NumTelefono);
            Assert.Equal("112340567", leida.Receptor.Identificacion.Numero);
            // Assert.Single both checks that the invoice keeps exactly one detail line and returns
            // it. Its 11300 line total equals the document total in the next assertions.
            var linea = Assert.Single(leida.DetalleServicio);
            Assert.Equal(123u, linea.Codigo.Codigo);
            Assert.Equal(1300m, linea.Impuesto.Monto);
            Assert.Equal(11300m, linea.MontoTotalLinea);
            Assert.Equal(11300m, leida.ResumenFactura.TotalComprobante);
            Assert.Equal("DGT-R-48-2016", leida.Normativa.NumeroResolucion);
        }

        [Fact]
        public void FacturaSinIdentificacionDelReceptorNiMedioDePagoCompleto()
        {
            FacturaElectronica factura = TestSupport.crearFactura(numeros);
            // A one-digit payment code is expected to come out as an empty MedioPago. The
            // two-digit "01" from the default invoice round-trips unchanged.
            factura.MedioPago = "1";
            // Each null here is expected to be replaced on write rather than dropped.
            // Identificacion gets an empty Numero, the email falls back to a fixed address, Codigo
            // gets Tipo "01" and Impuesto gets Monto "0".
            factura.Receptor.Identificacion = null;
            factura.Receptor.CorreoElectronico = null;
            factura.DetalleServicio[0].Codigo = null;
            factura.DetalleServicio[0].Impuesto = null;

            XElement xml = new XmlFacturaElectronica().createXml(factura);
            XNamespace ns = xml.Name.Namespace;

            Assert.Equal("", xml.Element(ns + "MedioPago").Value);
            XElement receptor = xml.Element(ns + "Receptor");
            Assert.Equal("", receptor.Element(ns + "Identificacion").Element(ns + "Numero").Value);
            Assert.Equal("prueba@mail.com", receptor.Element(ns + "CorreoElectronico").Value);
            XElement linea = xml.Descendants(ns + "LineaDetalle").Single();
            Assert.Equal("01", linea.Element(ns + "Codigo").Element(ns + "Tipo").Value);
            Assert.Equal("0", linea.Element(ns + "Impuesto").Element(ns + "Monto").Value);
            // Truncated XML is expected to yield null instead of throwing.
            Assert.Null(new XmlFacturaElectronica().createFromXml("<FacturaElectronica>"));
        }

        [Fact]
        public void NotaDeCreditoSeEscribeYSeLeeDeVuelta()
        {
            var nota = new NotaCreditoElectronica
            {
                Clave = numeros.Clave, NumeroConsecutivo = numeros.NumeroConsecutivo,
                FechaEmision = new DateTime(2026, 12, 14), CondicionVenta = "01",
                Emisor = new NotaCreditoElectronicaEmisor
                {
                    Nombre = "Empresa de Prueba",
                    Identificacion = new NotaCreditoElectronicaIdentificacion { Tipo = "02", Numero = "3101123456" },
                    Ubicacion = new NotaCreditoElectronicaUbicacion { Provincia = 1, Canton = 1, Distrito = 1, Barrio = 1 },
                    Telefono = new NotaCreditoElectronicaTelefono { CodigoPais = 506, NumTelefono = 22223333 }
                },
                Receptor = new NotaCreditoElectronicaReceptor
                {
                    Nombre = "Cliente", Ubicacion = new NotaCreditoElectronicaUbicacion { Provincia = 2, Canton = 1, Distrito = 1 }
                },
                DetalleServicio = new[]
                {
                    new NotaCreditoElectronicaDetalleServicioLineaDetalle
                    {
                        // Worked numbers: 13 percent of 2500.555 is 325.07215, given as 325.07.
                        // Adding it gives 2500.555 + 325.07 = 2825.625, given as 2825.63. The
                        // reader is expected to return PrecioUnitario as 2500.56, so amounts keep
                        // two decimals through the round trip.
                        NumeroLinea = 1, Cantidad = 1, Detalle = "Devolucion", PrecioUnitario = 2500.555m, MontoTotal = 2500.555m,
                        SubTotal = 2500.555m, MontoTotalLinea = 2825.63m,
                        Impuesto = new NotaCreditoElectronicaDetalleServicioLineaDetalleImpuesto { Codigo = 1, Tarifa = 13, Monto = 325.07m }
                    }
                },
                ResumenFactura = new NotaCreditoElectronicaResumenFactura { CodigoMoneda = "CRC", TotalComprobante = 2825.63m }
            };
            var xml = new XmlNotaCreditoElectronica();

            NotaCreditoElectronica leida = xml.createFromXml(xml.createXml(nota).ToString());

            Assert.Equal(numeros.Clave, leida.Clave);
            Assert.Equal("3101123456", leida.Emisor.Identificacion.Numero);
            // The receptor has no Identificacion and the line has no Codigo, yet both are expected
            // to read back as empty defaults, an empty Numero and Tipo 0, rather than null.
            Assert.Equal("", leida.Receptor.Identificacion.Numero);
            Assert.Equal(2500.56m, leida.DetalleServicio[0].PrecioUnitario);
            Assert.Equal(0, leida.DetalleServicio[0].Codigo.Tipo);
            Assert.Equal(325.07m, leida.DetalleServicio[0].Impuesto.Monto);
            Assert.Equal(2825.63m, leida.ResumenFactura.TotalComprobante);
            // Text that is not XML at all also yields null.
            Assert.Null(xml.createFromXml("no es xml"));
        }

        [Fact]
        public void NotaDeCreditoRecibidaConservaSuReferenciaYNormativa()
        {
            // The input holds only Clave, InformacionReferencia and Normativa, so the reader must
            // tolerate every other element being absent.
            string ns = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica";
            string texto = "<NotaCreditoElectronica xmlns=\"" + ns + "\"><Clave>X</Clave>"
                + "<InformacionReferencia><TipoDoc>1</TipoDoc><Numero>50614</Numero><Codigo>1</Codigo><Razon>Anula</Razon></InformacionReferencia>"
                + "<Normativa><NumeroResolucion>DGT-R-1</NumeroResolucion><FechaResolucion>01-01-2020 00:00:00</FechaResolucion></Normativa>"
                + "</NotaCreditoElectronica>";

            NotaCreditoElectronica leida = new XmlNotaCreditoElectronica().createFromXml(texto);

            // The reference number is parsed into an unsigned long, hence the ul suffix.
            Assert.Equal(50614ul, leida.InformacionReferencia.Numero);
            Assert.Equal("Anula", leida.InformacionReferencia.Razon);
            Assert.Equal("DGT-R-1", leida.Normativa.NumeroResolucion);
        }

        [Fact]
        public void MensajeReceptorLlevaLaCedulaDelReceptor()
        {
            var mensaje = new MensajeReceptor
            {
                Clave = numeros.Clave, CedulaEmisor = "3101999999", CedulaReceptor = "3101123456", Mensaje = 1,
                FechaEmision = new DateTime(2026, 12, 1), MontoTotalImpuestos = 130, Total = 1130, NumeroConsecutivoReceptor = "00100001050000000005"
            };

            XElement xml = new XmlMensajeReceptor().createXml(mensaje);
            XNamespace ns = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/mensajeReceptor";

            Assert.Equal(ns + "MensajeReceptor", xml.Name);
            // Comparing the full sequence checks both element order and that no extra children
            // exist. Model names map to different element names: CedulaEmisor becomes
            // NumeroCedulaEmisor, FechaEmision becomes FechaEmisionDoc, and Total becomes
            // TotalFactura.
            Assert.Equal(new[] { "Clave", "NumeroCedulaEmisor", "FechaEmisionDoc", "Mensaje", "MontoTotalImpuestos", "TotalFactura", "NumeroCedulaReceptor", "NumeroConsecutivoReceptor" },
                xml.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("3101123456", xml.Element(ns + "NumeroCedulaReceptor").Value);
            // The decimal total 1130 is expected to be written without a fractional part.
            Assert.Equal("1130", xml.Element(ns + "TotalFactura").Value);
        }

        [Fact]
        public void FacturaFirmadaVerificaYLlevaOtrosParaElReceptorQueLosPide()
        {
            TestSupport.prepararEmpresa();
            var servicio = new FacturaElectronicaServices(new EFEmpresaCRRepository(), new EFConfiguracionRepository());
            // This receptor name is the one expected to produce an Otros node carrying code "OC".
            FacturaElectronica factura = TestSupport.crearFactura(numeros, "Comercial Ejemplo Ltda");

            XDocument firmado = servicio.BuildXml(factura, TestSupport.crearInvoice(), true);
            string texto = new EncodeDocument().parseToUtf8(firmado);

            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", texto);
            // Whitespace is preserved because any change to the text alters the canonical form and
            // would make CheckSignature fail on a valid signature.
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(texto);
            // Enveloped: the signature is the last child of the document, which stays the root.
            XmlNode nodoFirma = documento.DocumentElement.LastChild;
            Assert.Equal("FacturaElectronica", documento.DocumentElement.LocalName);
            var firma = new SignedXml(documento);
            firma.LoadXml((XmlElement)nodoFirma);
            var certificado = X509CertificateLoader.LoadPkcs12FromFile(TestSupport.RutaCertificado, TestSupport.PasswordCertificado);
            // Passing true to CheckSignature checks the signature value only and skips certificate
            // chain validation.
            Assert.True(firma.CheckSignature(certificado, true));
            Assert.Equal(2, firma.SignedInfo.References.Count);

            XNamespace ns = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica";
            XElement otros = firmado.Descendants(ns + "Otros").Single();
            Assert.Equal("OC", otros.Element(ns + "OtroTexto").Attribute("codigo").Value);
            Assert.Equal(numeros.Clave, firmado.Descendants(ns + "Clave").Single().Value);
            XNamespace xades = "http://uri.etsi.org/01903/v1.3.2#";
            Assert.Contains("DGT_R_51_2016", firmado.Descendants(xades + "Identifier").Single().Value);
            Assert.NotNull(firmado.Descendants(xades + "SigningTime").SingleOrDefault());

            // A signed document whose content changes no longer verifies.
            XmlNode clave = documento.GetElementsByTagName("Clave")[0];
            // SignedXml keeps a reference to documento, so editing the loaded document changes
            // what the next CheckSignature digests. The edit changes the document only if the
            // Clave contains a '5'.
            clave.InnerText = clave.InnerText.Replace('5', '4');
            Assert.False(firma.CheckSignature(certificado, true));
        }

        [Fact]
        public void NotaDeDebitoYReceptorSinOtros()
        {
            TestSupport.prepararEmpresa();
            var servicio = new FacturaElectronicaServices(new EFEmpresaCRRepository(), new EFConfiguracionRepository());

            // With the fourth argument true, the factura is written as a debit note. The third
            // argument is false and the default receptor name is used, so no Otros node is
            // expected.
            XDocument notaDebito = servicio.BuildXml(TestSupport.crearFactura(numeros), TestSupport.crearInvoice(), false, true);

            XNamespace nd = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaDebitoElectronica";
            Assert.Equal(nd + "NotaDebitoElectronica", notaDebito.Root.Name);
            Assert.Equal(numeros.Clave, notaDebito.Root.Element(nd + "Clave").Value);
            // The explicit decimal conversion parses the element's text, so the check does not
            // depend on how the number is formatted.
            Assert.Equal(11300m, (decimal)notaDebito.Root.Element(nd + "ResumenFactura").Element(nd + "TotalComprobante"));
            Assert.Empty(notaDebito.Root.Elements(nd + "Otros"));
            // Every element built from the factura must carry the debit-note namespace, not only
            // the root.
            Assert.All(notaDebito.Root.Descendants(), e => Assert.Equal(nd, e.Name.Namespace));

            // A receptor without a name cannot be checked for the Otros node: no XML.
            FacturaElectronica sinNombre = TestSupport.crearFactura(numeros, null);
            Assert.Null(servicio.BuildXml(sinNombre, TestSupport.crearInvoice()));
            // The failure is caught inside BuildXml and recorded as text in LogErrores rather than
            // thrown to the caller.
            Assert.Contains("NullReferenceException", servicio.LogErrores);
        }
    }
}
