/*
 * Feeds hand-built QBFC records, made with the TestSupport builders, into QBReadInvoice,
 * QBReadCreditMemo, QBReadCustomer and AdapterCreditMemoToInvoice. It checks how each field is
 * mapped: the currency picked from the exchange rate, custom fields read by name, parsing of the
 * FECHA OC date, line filtering, and what a read keeps when it fails partway.
 */
using Interop.QBFC13;
using Model.Concrete;
using Model.Entities;
using System;
using Xunit;
using static Model.Tests.TestSupport;

namespace Model.Tests
{
    public class QuickBooksTests
    {
        /// <summary>
        /// Four lines: a real item, a SUBTOTAL line, a zero-price line, and an entry with no
        /// InvoiceLineRet set. Only the first is expected to survive.
        /// </summary>
        private static InvoiceRet crearInvoiceRet(params string[] camposPersonalizados)
        {
            var lineas = new ORInvoiceLineRetList();
            lineas.Add(new ORInvoiceLineRet { InvoiceLineRet = linea("Servicio", 2, 5000, 10000) });
            lineas.Add(new ORInvoiceLineRet { InvoiceLineRet = linea("SUBTOTAL", 0, 0, 10000) });
            lineas.Add(new ORInvoiceLineRet { InvoiceLineRet = linea("Regalo", 1, 0, 0) });
            lineas.Add(new ORInvoiceLineRet());
            return new InvoiceRet
            {
                TxnID = valor("TXN-1"), RefNumber = valor("1001"), TxnDate = valor(new DateTime(2026, 12, 1)),
                CustomerRef = referencia("Cliente de Prueba"), ExchangeRate = valor(1.0), Subtotal = valor(10000.0),
                SalesTaxTotal = valor(1300.0), SalesTaxPercentage = valor(13.0), PONumber = valor("OC-9"),
                DueDate = valor(new DateTime(2026, 12, 31)), TermsRef = referencia("Contado"),
                DataExtRetList = TestSupport.camposPersonalizados(camposPersonalizados), ORInvoiceLineRetList = lineas
            };
        }

        [Fact]
        public void FacturaDeQuickBooksConCamposPersonalizadosYLineasFiltradas()
        {
            // Name and value pairs; the name "OTRO" is not read by the reader and has no effect.
            InvoiceRet invoiceRet = crearInvoiceRet("TIPO DE ID", "02", "MEDIO DE PAGO", "04 Transferencia",
                "FECHA OC", "03-15-2019", "NO PROVEEDOR", "P-77", "NO RECIBO", "R-5", "OTRO", "ignorado");

            Invoice invoice = QBReadInvoice.readInvoiceFromInvoiceRet(invoiceRet);

            Assert.Equal("1001", invoice.RefNumber);
            Assert.Equal("Cliente de Prueba", invoice.CustomerRef);
            // An exchange rate of 1.0 gives CRC; the 540.5 rate further down gives USD.
            Assert.Equal("CRC", invoice.Moneda);
            // No total field is set on the record: 11300 is Subtotal 10000 plus SalesTaxTotal
            // 1300.
            Assert.Equal(11300m, invoice.Total);
            Assert.Equal(13m, invoice.PorcentajeIVA);
            // FechaOrdenCompra is taken from the record's DueDate.
            Assert.Equal(new DateTime(2026, 12, 31), invoice.FechaOrdenCompra);
            Assert.Equal("Contado", invoice.Terminos);
            // A record with no ship method and no template gives empty strings, not null.
            Assert.Equal("", invoice.ShipMethod);
            Assert.Equal("", invoice.Template);
            Assert.Equal("02", invoice.TipoId);
            Assert.Equal("04 Transferencia", invoice.MedioPago);
            // The FECHA OC text is read as month-day-year, in dash-separated parts.
            Assert.Equal(new DateTime(2019, 3, 15), invoice.FechaRecepcion);
            Assert.Equal("P-77", invoice.NoProveedor);
            Assert.Equal("R-5", invoice.NoRecibo);
            // The subtotal line, the zero-amount line and the group line are dropped.
            InvoiceItem item = Assert.Single(invoice.Items);
            Assert.Equal("Servicio", item.Concepto);
            Assert.Equal(2m, item.Cantidad);
            Assert.Equal(5000m, item.PrecioUnitario);
            // QuickBookID is the item reference's full name, which linea builds as "ITEM-" plus
            // the description.
            Assert.Equal("ITEM-Servicio", item.QuickBookID);
            Assert.Equal("IVA", item.SalesTaxCode);
        }

        [Fact]
        public void FechaOCEnCadaFormaQueLeeElLector()
        {
            // Taken before the reads, so the current-time fallback can be checked with InRange.
            DateTime antes = DateTime.Now;
            // Only the first three parts count, so a trailing "-extra" does not change the date.
            Assert.Equal(new DateTime(2019, 3, 15), QBReadInvoice.readInvoiceFromInvoiceRet(crearInvoiceRet("FECHA OC", "03-15-2019-extra")).FechaRecepcion);
            // Fewer than three parts, or a part that is not a number: the current time.
            Assert.InRange(QBReadInvoice.readInvoiceFromInvoiceRet(crearInvoiceRet("FECHA OC", "2019/03/15")).FechaRecepcion, antes, DateTime.Now);
            Assert.InRange(QBReadInvoice.readInvoiceFromInvoiceRet(crearInvoiceRet("FECHA OC", "03-xx-2019")).FechaRecepcion, antes, DateTime.Now);

            InvoiceRet sinLineas = crearInvoiceRet();
            sinLineas.ORInvoiceLineRetList = null;
            sinLineas.DataExtRetList = null;
            sinLineas.ExchangeRate = valor(540.5);
            Invoice invoice = QBReadInvoice.readInvoiceFromInvoiceRet(sinLineas);
            // A null line list gives null Items, not an empty list.
            Assert.Null(invoice.Items);
            // The exchange rate 540.5 is not 1, so the currency is USD.
            Assert.Equal("USD", invoice.Moneda);
        }

        [Fact]
        public void NotaDeCreditoDeQuickBooksYSuAdaptacionAFactura()
        {
            var lineas = new ORCreditMemoLineRetList();
            lineas.Add(new ORCreditMemoLineRet { CreditMemoLineRet = linea("Devolucion", 1, 2500, 2500) });
            // A line with an empty description is dropped even though its amount is 10.
            lineas.Add(new ORCreditMemoLineRet { CreditMemoLineRet = linea("", 1, 10, 10) });
            lineas.Add(new ORCreditMemoLineRet());
            var creditMemoRet = new CreditMemoRet
            {
                TxnID = valor("TXN-CM"), RefNumber = valor("55"), TxnDate = valor(new DateTime(2026, 12, 2)),
                CustomerRef = referencia("Cliente de Prueba"), ExchangeRate = valor(540.0), TotalAmount = valor(2825.0),
                Subtotal = valor(2500.0), SalesTaxTotal = valor(325.0), ShipMethodRef = referencia("Mensajero"),
                DataExtRetList = camposPersonalizados("MEDIO DE PAGO", "01", "FECHA OC", "no es fecha"),
                ORCreditMemoLineRetList = lineas
            };

            CreditMemo creditMemo = QBReadCreditMemo.readCreditMemoFromCreditMemoRet(creditMemoRet);

            Assert.Equal("55", creditMemo.RefNumber);
            Assert.Equal(2825m, creditMemo.Total);
            Assert.Equal("USD", creditMemo.Moneda);
            // A missing PONumber becomes "N/D" and missing terms become "".
            Assert.Equal("N/D", creditMemo.OrdenVenta);
            Assert.Equal("", creditMemo.Terminos);
            Assert.Equal("Mensajero", creditMemo.ShipMethod);
            Assert.Equal("01", creditMemo.MedioPago);
            // In this reader an unreadable FECHA OC gives DateTime.MinValue, while the invoice
            // reader falls back to the current time.
            Assert.Equal(DateTime.MinValue, creditMemo.FechaRecepcion);
            Assert.Equal(0m, creditMemo.Descuento);
            Assert.Equal("Devolucion", Assert.Single(creditMemo.Items).Concepto);

            Invoice invoice = AdapterCreditMemoToInvoice.convert(creditMemo);

            Assert.Equal(TipoInvoice.notaCredito, invoice.Tipo);
            Assert.Equal("Nota de credito", invoice.NombreDocumento);
            // The adapter hands over the same list instance, not a copy.
            Assert.Same(creditMemo.Items, invoice.Items);
            Assert.Equal("TXN-CM", invoice.TxnID);
            Assert.Equal(2825m, invoice.Total);
            // A fresh Invoice defaults to the factura type.
            Assert.Equal(TipoInvoice.factura, new Invoice().Tipo);
        }

        [Fact]
        public void NotaDeCreditoConUnErrorGuardaLoLeidoAntes()
        {
            // A custom field without a value fails the read after the header.
            var creditMemoRet = new CreditMemoRet
            {
                RefNumber = valor("56"),
                DataExtRetList = new QBList<IDataExtRet> { new DataExtRet { DataExtName = valor("TIPO DE ID") } }
            };

            // No exception reaches the caller. RefNumber, read before the failure, is kept, the
            // missing exchange rate yields USD, and Items is never filled.
            CreditMemo creditMemo = QBReadCreditMemo.readCreditMemoFromCreditMemoRet(creditMemoRet);

            Assert.Equal("56", creditMemo.RefNumber);
            Assert.Equal("USD", creditMemo.Moneda);
            Assert.Null(creditMemo.Items);
        }

        [Fact]
        public void ClienteDeQuickBooks()
        {
            var customerRet = new CustomerRet
            {
                FullName = valor("Cliente de Prueba"), Email = valor("cliente@cliente.example"), AltPhone = valor("22223333"),
                CustomerTypeRef = referencia("Mayorista"),
                BillAddressBlock = new AddressBlock { Addr1 = valor("San José"), Addr2 = valor("Centro") }
            };

            Customer customer = QBReadCustomer.readCustomerFromCustomerRet(customerRet);

            Assert.Equal("Cliente de Prueba", customer.Nombre);
            Assert.Equal("cliente@cliente.example", customer.CorreoElectronico);
            // AltPhone is parsed as a whole number; "2222-3333" does not parse and gives 0.
            Assert.Equal(22223333, customer.NumTelefono);
            Assert.Equal("", customer.AccountNo);
            Assert.Equal("Mayorista", customer.CustomerType);
            // Addr1 and Addr2 are joined by spaces, with trailing spaces standing for the address
            // lines left unset.
            Assert.Equal("San José Centro    ", customer.OtrasSenas);

            customerRet.AltPhone = valor("2222-3333");
            Assert.Equal(0, QBReadCustomer.readCustomerFromCustomerRet(customerRet).NumTelefono);
        }
    }
}
