// The caller's part, and no more: store the company and the settings, map a QuickBooks invoice,
// issue it to the tax authority, query its status, and ask SAT for a CFDI's state.
// Usage: Example CERTIFICADO.p12 PASSWORD (run.sh starts the stand-ins it talks to).
using Interop.QBFC13;
using Model.Concrete;
using Model.Entities;
using Model.Services;
using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;

namespace Example
{
    /// <summary>
    /// Runs the whole flow once from the command line, each step feeding the next: the stored
    /// company and settings, a mapped invoice, its numbers, the issued document, and then a CFDI
    /// status query.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Returns 0 only when the document ends up accepted and the CFDI status is not ND, and 1
        /// otherwise. args[0] is the certificate path and args[1] its password; fewer than two
        /// arguments throw IndexOutOfRangeException.
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            var empresas = new EFEmpresaCRRepository();
            // A company is seeded only when the table is empty, so later runs reuse the stored one
            // with whatever counter it has reached.
            if (!empresas.Empresas.Any())
            {
                empresas.save(new Empresa { Numero = "3101123456", Matriz = "1", CodigoPuntoVenta = "1", NumeroComprobanteActual = 1 });
            }
            // Empresas reads without tracking, so this is a detached copy and the edits below
            // persist only through update.
            Empresa empresa = empresas.Empresas.First();
            empresa.RutaCertificado = args[0];
            empresa.PasswordCertificado = args[1];
            empresa.ApiUsuario = ConfigurationManager.AppSettings["ApiUsuario"];
            empresa.ApiClave = ConfigurationManager.AppSettings["ApiClave"];
            // update copies the counters too, so calling it after numbering would write back the
            // values read above.
            empresas.update(empresa);

            var configuraciones = new EFConfiguracionRepository();
            Configuracion configuracion = configuraciones.getConfiguracion();
            configuracion.UrlFacturacion = ConfigurationManager.AppSettings["UrlFacturacion"];
            configuraciones.update(configuracion);

            Invoice invoice = QBReadInvoice.readInvoiceFromInvoiceRet(invoiceDeQuickBooks());
            // The key and consecutive come from the stored company and this invoice; crearFactura
            // copies both into the document unchanged.
            FacturaNumerosGenerados numeros = new AlgoritmoClave(empresa).createNumeros(invoice);
            FacturaElectronica factura = crearFactura(invoice, empresa, numeros);

            var servicio = new FacturaElectronicaServices(empresas, configuraciones);
            RegistroHistorial registro = await servicio.Facturar(factura, invoice);
            // A null record means nothing was issued; LogErrores holds whatever the service
            // reported, and the run exits with 1.
            if (registro == null)
            {
                Console.WriteLine("No se emitio la factura: " + servicio.LogErrores);
                return 1;
            }
            // Awaited before printing, so the output shows registro as the status query leaves it.
            await servicio.Consultar(registro);
            Console.WriteLine("Clave: " + registro.Clave);
            Console.WriteLine("Consecutivo: " + registro.NumeroConsecutivo);
            Console.WriteLine("Historial: " + registro.RegistroHistorialId);
            Console.WriteLine("Estado: " + registro.EstadoFactura);

            var sat = new CFDISat();
            StatusAcuse acuse = sat.getSatus(sat.getCompleteUUID("AAA010101AAA", "XAXX010101000", "6F1A2B3C-4D5E-4F60-8A7B-9C0D1E2F3A4B", "1130.00"));
            Console.WriteLine("CFDI: " + acuse.Estado + " (" + acuse.CodigoEstatus + ")");
            // StartsWith is case-sensitive, so a state that begins with a capital A counts as
            // failure; a null EstadoFactura throws here.
            return registro.EstadoFactura.StartsWith("aceptado") && acuse.Estado != "ND" ? 0 : 1;
        }

        /// <summary>The invoice record that QuickBooks would hand over.</summary>
        private static IInvoiceRet invoiceDeQuickBooks()
        {
            // One line: 2 units at 5000 give the 10000 amount, and its 1300 tax is 13% of that,
            // matching the header below.
            var lineas = new ORInvoiceLineRetList();
            lineas.Add(new ORInvoiceLineRet
            {
                InvoiceLineRet = new LineRet
                {
                    Desc = new QBValue<string>("Servicio de consultoria"), Quantity = new QBValue<double>(2),
                    ORRate = new ORRate { Rate = new QBValue<double>(5000) }, Amount = new QBValue<double>(10000),
                    UnitOfMeasure = new QBValue<string>("Sp"), TaxAmount = new QBValue<double>(1300)
                }
            });
            // The header totals agree with the line: subtotal 10000, tax 1300 at 13% and exchange
            // rate 1. The payment method travels as a custom field.
            return new InvoiceRet
            {
                TxnID = new QBValue<string>("TXN-1001"), RefNumber = new QBValue<string>("1001"),
                TxnDate = new QBValue<DateTime>(DateTime.Today), CustomerRef = new QBRef { FullName = new QBValue<string>("Cliente de Ejemplo S.A.") },
                ExchangeRate = new QBValue<double>(1), Subtotal = new QBValue<double>(10000), SalesTaxTotal = new QBValue<double>(1300),
                SalesTaxPercentage = new QBValue<double>(13), ORInvoiceLineRetList = lineas,
                DataExtRetList = new QBList<IDataExtRet> { new DataExtRet { DataExtName = new QBValue<string>("MEDIO DE PAGO"), DataExtValue = new QBValue<string>("01 Efectivo") } }
            };
        }

        /// <summary>
        /// Only MedioPago, CustomerRef, Items and the totals come from the invoice. The issuer
        /// details and the receiver's identification are fixed values, and the issuer number comes
        /// from the company.
        /// </summary>
        private static FacturaElectronica crearFactura(Invoice invoice, Empresa empresa, FacturaNumerosGenerados numeros)
        {
            // One location instance is shared by issuer and receiver, so a change to it shows in
            // both.
            var ubicacion = new FacturaElectronicaUbicacion { Provincia = 1, Canton = 1, Distrito = 1, Barrio = 1, OtrasSenas = "Centro" };
            // Lines are numbered from 1 by their position in Items, and each takes the
            // invoice-wide PorcentajeIVA as its rate, not the item's Tarifa. MontoTotalLinea adds
            // tax to amount, so Importe 10000 with MontoImpuesto 1300 gives 11300. The four sale
            // totals all equal Subtotal, which leaves the exempt and discount totals at 0.
            return new FacturaElectronica
            {
                Clave = numeros.Clave,
                NumeroConsecutivo = numeros.NumeroConsecutivo,
                FechaEmision = DateTime.Now,
                CondicionVenta = "01",
                MedioPago = invoice.MedioPago,
                Emisor = new FacturaElectronicaEmisor
                {
                    Nombre = "Empresa de Ejemplo S.A.",
                    Identificacion = new FacturaElectronicaIdentificacion { Tipo = "02", Numero = empresa.Numero },
                    Ubicacion = ubicacion,
                    Telefono = new FacturaElectronicaTelefono { CodigoPais = 506, NumTelefono = 22223333 },
                    CorreoElectronico = "facturas@empresa.example"
                },
                Receptor = new FacturaElectronicaReceptor
                {
                    Nombre = invoice.CustomerRef,
                    Identificacion = new FacturaElectronicaIdentificacion { Tipo = "02", Numero = "3101654321" },
                    Ubicacion = ubicacion
                },
                DetalleServicio = invoice.Items.Select((item, i) => new FacturaElectronicaLineaDetalle
                {
                    NumeroLinea = i + 1, Cantidad = item.Cantidad, UnidadMedida = item.Unidad, Detalle = item.Concepto,
                    PrecioUnitario = item.PrecioUnitario, MontoTotal = item.Importe, SubTotal = item.Importe,
                    Impuesto = new FacturaElectronicaLineaDetalleImpuesto { Codigo = 1, Tarifa = invoice.PorcentajeIVA, Monto = item.MontoImpuesto },
                    MontoTotalLinea = item.Importe + item.MontoImpuesto
                }).ToArray(),
                ResumenFactura = new FacturaElectronicaResumenFactura
                {
                    CodigoMoneda = invoice.Moneda, TipoCambio = invoice.TipoCambio, TotalServGravados = invoice.Subtotal,
                    TotalGravado = invoice.Subtotal, TotalVenta = invoice.Subtotal, TotalVentaNeta = invoice.Subtotal,
                    TotalImpuesto = invoice.Iva, TotalComprobante = invoice.Total
                },
                Normativa = new FacturaElectronicaNormativa()
            };
        }
    }
}
