/*
 * Exercises model helpers with fixed inputs and exact expected outputs, including amounts in
 * words, addenda built from one invoice, configuration and catalogue lookups, password hashing and
 * payment checks. Each fact creates its own objects. The one fact that changes the current culture
 * restores it in a finally block, so later code on the same thread is not affected.
 */
using Model.Concrete;
using Model.Entities;
using Model.Mocks;
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace Model.Tests
{
    public class CatalogueTests
    {
        [Fact]
        public void MontosEnLetras()
        {
            var convertidor = new ConvertNumberToLetter();

            Assert.Equal("TRESCIENTOS PESOS 00/100", convertidor.parse(300));
            Assert.Equal("CIEN PESOS 50/100", convertidor.parse(100.5));
            Assert.Equal("UN PESO 00/100", convertidor.parse(1));
            // Cents always come out as two digits, so .07 gives 07/100, and 2,500,045 is spelled
            // as millions, then thousands, then units.
            Assert.Equal("DOS MILLONES QUINIENTOS MIL CUARENTA Y CINCO PESOS 07/100", convertidor.parse(2500045.07));
            Assert.Equal("DIECISIETE MIL DOSCIENTOS ONCE PESOS 00/100", convertidor.parse(17211));
            Assert.Equal("UN MILLON PESOS 00/100", convertidor.parse(1000000));
            Assert.Equal("DOS MILLONES TRESCIENTOS PESOS 00/100", convertidor.parse(2000300));
            Assert.Equal("CIEN MIL PESOS 00/100", convertidor.parse(100000));

            // The cents do not depend on the decimal separator of the current culture.
            CultureInfo cultura = CultureInfo.CurrentCulture;
            // es-CR writes decimals with a comma, so a converter that took the cents from
            // culture-formatted text of 12.5 would misread them.
            CultureInfo.CurrentCulture = new CultureInfo("es-CR");
            try
            {
                Assert.Equal("DOCE PESOS 50/100", convertidor.parse(12.5));
            }
            finally
            {
                CultureInfo.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void AddendasDesdeUnaFactura()
        {
            var invoice = new Invoice
            {
                PorcentajeIVA = 16, Iva = 1.12m, Total = 8.12m,
                Items = new List<InvoiceItem>
                {
                    new InvoiceItem { Cantidad = 2, PrecioUnitario = 3.50m, Importe = 7m, Unidad = "PZ", Concepto = "Tornillo", QuickBookID = "T-1" },
                    new InvoiceItem { Cantidad = 1, PrecioUnitario = 10.005m, Importe = 10.005m }
                }
            };

            var addendaGF = new AddendaGF();
            addendaGF.createElements(invoice);
            addendaGF.createTotales(invoice);
            Assert.Equal(2, addendaGF.Elements.Count);
            // 1.12 equals both the invoice's Iva and 16 % of the 7.00 line, so either source would
            // pass this check.
            Assert.Equal("1.12", addendaGF.Elements[0].TaxAmount);
            Assert.Equal("7.00", addendaGF.Elements[0].GrossAmount);
            Assert.Equal("T-1", addendaGF.Elements[0].AlternateTradeItemIdentification);
            // 7 + 10.005 = 17.005, which is expected as 17.00, and PayableAmount is the invoice
            // Total written as text.
            Assert.Equal("17.00", addendaGF.Totales.TotalAmount);
            Assert.Equal("8.12", addendaGF.Totales.PayableAmount);
            // 60 is expected even though nothing set on the invoice feeds TimeValuePeriod.
            Assert.Equal("60", addendaGF.Header.TimeValuePeriod);

            var addendaSO = new AddendaSO();
            addendaSO.createElements(invoice);
            // Line numbers go up by ten and are zero-padded to four digits.
            Assert.Equal("0010", addendaSO.Elements[0].NumeroLinea);
            Assert.Equal("0020", addendaSO.Elements[1].NumeroLinea);
            // The importe of 10.005 is expected as 10.00, and its IVA as 1.60, which is 10.00 × 16
            // %.
            Assert.Equal(10.00m, addendaSO.Elements[1].Importe);
            Assert.Equal(1.60m, addendaSO.Elements[1].ImporteIva);

            var sinLineas = new AddendaSO();
            // An invoice built with no items must still give an empty list of elements.
            sinLineas.createElements(new Invoice());
            Assert.Empty(sinLineas.Elements);
        }

        [Fact]
        public void LecturaDeEnterosDeLaConfiguracion()
        {
            // This depends on a NumeroDePrueba setting of 42 in the test configuration, and a key
            // that is missing reads as 0.
            Assert.Equal(42, SConfiguration.ReadAsInt("NumeroDePrueba"));
            Assert.Equal(0, SConfiguration.ReadAsInt("NoExiste"));
        }

        [Fact]
        public void BusquedasEnLosCatalogos()
        {
            Assert.Equal("Cartago", new MockProvinciaRepository().search(3).Nombre);
            Assert.Null(new MockProvinciaRepository().search(8));
            Assert.Equal("Escazú", new MockCantonRepository().search(2).Nombre);
            Assert.Null(new MockCantonRepository().search(21));
            Assert.Equal("DIMEX", new MockTipoEmpresaRepository().search("03").Descripcion);
            // Type codes are matched as exact strings, so "3" does not find "03".
            Assert.Null(new MockTipoEmpresaRepository().search("3"));
        }

        [Fact]
        public void ClaveDelUsuarioEnMD5()
        {
            // The expected value is the 32-character lower-case hexadecimal MD5 digest of the
            // text.
            Assert.Equal("5f933566e6a228758725650790720349", new User().GetPasswordInMD5("password"));
        }

        [Fact]
        public void PagoValidoSoloConTodosSusDatos()
        {
            var pago = new Pago { FormaPago = "Contado", ClaveMetodoPago = "01", CondicionPago = "Contado", Moneda = "CRC" };
            Assert.True(pago.isValid());
            // Clearing ClaveMetodoPago alone is enough to make the payment invalid.
            pago.ClaveMetodoPago = null;
            Assert.False(pago.isValid());
        }
    }
}
