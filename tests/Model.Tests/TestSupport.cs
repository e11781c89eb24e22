/*
 * Shared setup for the tests: a self-signed PKCS#12 certificate written once per run, a reset of
 * the stored company and configuration, and sample documents whose amounts agree (2 × 5000 =
 * 10000, 13% tax 1300, total 11300). It also provides builders that wrap plain values into QBFC
 * record types. prepararEmpresa must run before anything that reads the company or configuration
 * from the database.
 */
using Interop.QBFC13;
using Model.Concrete;
using Model.Entities;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Xunit;

// The library keeps a static configuration cache and one SQLite file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Model.Tests
{
    /// <summary>
    /// What a caller sets up: a company with a test certificate, the stored configuration, and
    /// the documents and QuickBooks records it starts from.
    /// </summary>
    public static class TestSupport
    {
        public const string PasswordCertificado = "clave-de-prueba";

        /// <summary>
        /// The static initializer runs once per test process, so every company shares one
        /// certificate file.
        /// </summary>
        public static readonly string RutaCertificado = crearCertificado();

        private static string crearCertificado()
        {
            using (RSA rsa = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=Empresa de Prueba", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // The certificate is valid from a day back to a year ahead, so it is already valid
                // when documents are signed.
                using (X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
                {
                    // A GUID in the file name keeps each run's certificate apart in the temp
                    // folder.
                    string path = Path.Combine(Path.GetTempPath(), "model-tests-" + Guid.NewGuid().ToString("N") + ".p12");
                    // It is exported with the same password the company stores in
                    // PasswordCertificado, so signing can open it.
                    File.WriteAllBytes(path, certificate.Export(X509ContentType.Pkcs12, PasswordCertificado));
                    return path;
                }
            }
        }

        /// <summary>
        /// Leaves exactly one company, stored through EFEmpresaCRRepository, and points the stored
        /// configuration at urlFacturacion.
        /// </summary>
        public static Empresa prepararEmpresa(string urlFacturacion = "http://127.0.0.1:1/")
        {
            var empresas = new EFEmpresaCRRepository();
            // ToList copies the companies first, so removing them does not change the sequence
            // being enumerated.
            foreach (var vieja in empresas.Empresas.ToList())
            {
                empresas.remove(vieja);
            }
            // Counters 7, 3 and 5 are the starting values the tests check against, for example 7
            // becoming 8 after an invoice.
            var empresa = new Empresa
            {
                Numero = "3101123456",
                Matriz = "1",
                CodigoPuntoVenta = "1",
                ApiUsuario = "cpj-3-101-123456@stag.comprobanteselectronicos.go.cr",
                ApiClave = "secreto",
                RutaCertificado = RutaCertificado,
                PasswordCertificado = PasswordCertificado,
                NumeroComprobanteActual = 7,
                NumeroComprobanteActualCreditMemo = 3,
                NumeroComprobanteActualRecepcionDocumento = 5
            };
            // Save runs before the configuration update, so the company exists even if the update
            // fails.
            empresas.save(empresa);

            var configuraciones = new EFConfiguracionRepository();
            Configuracion configuracion = configuraciones.getConfiguracion();
            configuracion.UrlFacturacion = urlFacturacion;
            configuraciones.update(configuracion);
            return empresa;
        }

        /// <summary>
        /// Clave and NumeroConsecutivo come from AlgoritmoClave. The emission date is fixed, so the
        /// XML content stays the same from run to run.
        /// </summary>
        public static FacturaElectronica crearFactura(FacturaNumerosGenerados numeros, string receptor = "Cliente de Prueba S.A.")
        {
            return new FacturaElectronica
            {
                Clave = numeros.Clave,
                NumeroConsecutivo = numeros.NumeroConsecutivo,
                FechaEmision = new DateTime(2026, 12, 14, 10, 30, 0),
                CondicionVenta = "01",
                MedioPago = "01 Efectivo",
                Emisor = new FacturaElectronicaEmisor
                {
                    Nombre = "Empresa de Prueba",
                    Identificacion = new FacturaElectronicaIdentificacion { Tipo = "02", Numero = "3101123456" },
                    Ubicacion = new FacturaElectronicaUbicacion { Provincia = 1, Canton = 3, Distrito = 1, Barrio = 2, OtrasSenas = "Frente al parque" },
                    Telefono = new FacturaElectronicaTelefono { CodigoPais = 506, NumTelefono = 22223333 },
                    CorreoElectronico = "facturas@empresa.example"
                },
                Receptor = new FacturaElectronicaReceptor
                {
                    Nombre = receptor,
                    Identificacion = new FacturaElectronicaIdentificacion { Tipo = "01", Numero = "112340567" },
                    Ubicacion = new FacturaElectronicaUbicacion { Provincia = 2, Canton = 1, Distrito = 4 },
                    CorreoElectronico = "cliente@cliente.example"
                },
                DetalleServicio = new[]
                {
                    new FacturaElectronicaLineaDetalle
                    {
                        // The line adds up: 2 × 5000 = 10000, 13% tax on 10000 is 1300, and the
                        // line total is 11300.
                        NumeroLinea = 1, Cantidad = 2, UnidadMedida = "Unid", Detalle = "Servicio de prueba",
                        PrecioUnitario = 5000, MontoTotal = 10000, SubTotal = 10000, MontoTotalLinea = 11300,
                        Codigo = new FacturaElectronicaLineaDetalleCodigo { Tipo = 1, Codigo = 123 },
                        Impuesto = new FacturaElectronicaLineaDetalleImpuesto { Codigo = 1, Tarifa = 13, Monto = 1300 }
                    }
                },
                ResumenFactura = new FacturaElectronicaResumenFactura
                {
                    CodigoMoneda = "CRC", TipoCambio = 1, TotalServGravados = 10000, TotalGravado = 10000,
                    TotalVenta = 10000, TotalVentaNeta = 10000, TotalImpuesto = 1300, TotalComprobante = 11300
                },
                Normativa = new FacturaElectronicaNormativa(),
                Otros = new[] { new FacturaElectronicaOtroTexto { codigo = "OC", Value = "Orden 4500" } }
            };
        }

        public static Invoice crearInvoice()
        {
            // Totals match crearFactura, so history rows record 11300.
            return new Invoice
            {
                RefNumber = "1001", TxnID = "TXN-1001", CustomerRef = "Cliente de Prueba S.A.",
                Moneda = "CRC", Total = 11300, Subtotal = 10000, Iva = 1300, PorcentajeIVA = 13, Terminos = "Contado",
                Items = new System.Collections.Generic.List<InvoiceItem>
                {
                    new InvoiceItem { Cantidad = 2, PrecioUnitario = 5000, Importe = 10000, Concepto = "Servicio de prueba", Unidad = "Unid", QuickBookID = "SERV-1" }
                }
            };
        }

        /// <summary>
        /// Wraps any plain value in the QBValue holder the readers expect.
        /// </summary>
        public static QBValue<T> valor<T>(T value)
        {
            return new QBValue<T>(value);
        }

        public static QBRef referencia(string fullName)
        {
            return new QBRef { FullName = valor(fullName) };
        }

        /// <summary>
        /// The tax is 13% of the amount, and the item reference is "ITEM-" plus the description.
        /// The same builder fills both invoice and credit memo lines.
        /// </summary>
        public static ILineRet linea(string desc, double cantidad, double precio, double monto)
        {
            return new LineRet
            {
                Desc = valor(desc), Quantity = valor(cantidad), ORRate = new ORRate { Rate = valor(precio) },
                Amount = valor(monto), UnitOfMeasure = valor("Unid"), ItemRef = referencia("ITEM-" + desc),
                TaxAmount = valor(monto * 0.13), SalesTaxCodeRef = referencia("IVA")
            };
        }

        public static QBList<IDataExtRet> camposPersonalizados(params string[] nombresYValores)
        {
            var campos = new QBList<IDataExtRet>();
            // Reads names and values in pairs; an odd count throws when nombresYValores[i + 1]
            // runs past the end.
            for (int i = 0; i < nombresYValores.Length; i += 2)
            {
                campos.Add(new DataExtRet { DataExtName = valor(nombresYValores[i]), DataExtValue = valor(nombresYValores[i + 1]) });
            }
            return campos;
        }
    }
}
