/*
 * Converts credit-note data between XML text and NotaCreditoElectronica objects. createFromXml
 * deserializes a string with XmlSerializer and returns null on any failure. createXml builds the
 * element tree by calling one helper each for Emisor, Receptor, the detail lines and the summary.
 * Every element name is qualified with the namespaceFE field. Amounts in the detail lines and the
 * summary pass through MyHelpers.toRound with 2 as its second argument before being written. Some
 * nested parts fall back to default values when they are null.
 */
using Model.Entities;
using Model.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Model.Concrete
{
    public class XmlNotaCreditoElectronica
    {
        /// <summary>
        /// Default namespace for every element created by createXml and its helpers. It is declared
        /// as xmlns on the root, so child elements are written without a prefix.
        /// </summary>
        XNamespace namespaceFE = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica";
        /// <summary>
        /// This and xsd are only declared on the root under the xsi and xsd prefixes. No element or
        /// attribute built here uses them.
        /// </summary>
        XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
        XNamespace xsd = "http://www.w3.org/2001/XMLSchema";

        /// <summary>
        /// Reads the whole string through an XmlTextReader and lets XmlSerializer map it onto
        /// NotaCreditoElectronica. Callers must check for null, which signals failure.
        /// </summary>
        public NotaCreditoElectronica createFromXml(string xml)
        {
            // These start as null so the finally block can tell which readers were created, and so
            // a failure leaves notaCredito null.
            NotaCreditoElectronica notaCredito = null;
            StringReader stringReader = null;
            XmlSerializer serializer = null;
            XmlTextReader reader = null;

            try
            {
                stringReader = new StringReader(xml);
                serializer = new XmlSerializer(typeof(NotaCreditoElectronica));
                reader = new XmlTextReader(stringReader);
                // With DTDs prohibited, a document containing a DOCTYPE makes the reader throw.
                // The catch below turns that into a null result. The null resolver stops external
                // resources from being fetched.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                notaCredito = (NotaCreditoElectronica)serializer.Deserialize(reader);
            }
            catch (Exception e)
            {
                // Exceptions are printed and swallowed, so malformed XML, a DTD, or content that
                // does not match the class all end the same way, with a null return.
                Console.WriteLine("Error: " + e);
            }
            finally
            {
                //Librerar recursos
                if (reader != null) reader.Close();
                // Closes the reader first, then the StringReader under it. Both are null-checked
                // because construction may have stopped partway through.
                if (stringReader != null) stringReader.Close();
            }

            return notaCredito;
        }

        /// <summary>
        /// Emisor, DetalleServicio and ResumenFactura are dereferenced without null checks, so all
        /// three must be set, or a NullReferenceException escapes. Receptor must also be set, and
        /// so must its Ubicacion. Unlike createFromXml, this method does not catch errors.
        /// </summary>
        public XElement createXml(NotaCreditoElectronica notaCredito)
        {
            // The xmlns attribute matches the element's own namespace, so the output declares it
            // as the default namespace instead of inventing a prefix.
            XElement root = new XElement(namespaceFE + "NotaCreditoElectronica",
                new XAttribute("xmlns", namespaceFE),
                new XAttribute(XNamespace.Xmlns + "xsd", xsd),
                new XAttribute(XNamespace.Xmlns + "xsi", xsi)
            );

            XElement clave = new XElement(namespaceFE + "Clave", notaCredito.Clave);
            XElement numeroConsecutivo = new XElement(namespaceFE + "NumeroConsecutivo", notaCredito.NumeroConsecutivo);
            XElement fechaEmision = new XElement(namespaceFE + "FechaEmision", notaCredito.FechaEmision);
            XElement emisor = createEmisor(notaCredito.Emisor);
            XElement receptor = createReceptor(notaCredito.Receptor);
            XElement condicionVenta = new XElement(namespaceFE + "CondicionVenta", notaCredito.CondicionVenta);
            // Copies DetalleServicio into a List for the helper. An empty collection yields an
            // empty DetalleServicio element.
            XElement detalleServicio = getDetalleServicio(notaCredito.DetalleServicio.ToList());
            XElement resumenFactura = getResumenFactura(notaCredito.ResumenFactura);

            // Children are appended in this order, and the output keeps that sequence: Clave,
            // NumeroConsecutivo, FechaEmision, Emisor, Receptor, CondicionVenta, DetalleServicio,
            // ResumenFactura.
            root.Add(clave);
            root.Add(numeroConsecutivo);
            root.Add(fechaEmision);
            root.Add(emisor);
            root.Add(receptor);
            root.Add(condicionVenta);
            root.Add(detalleServicio);
            root.Add(resumenFactura);

            return root;
        }

        /// <summary>
        /// Identificacion, Ubicacion and Telefono are read without null checks, so all three must
        /// be present. Each nested group is filled before it is appended under Emisor.
        /// </summary>
        private XElement createEmisor(NotaCreditoElectronicaEmisor emisor)
        {
            XElement root = new XElement(namespaceFE + "Emisor");

            XElement nombre = new XElement(namespaceFE + "Nombre", emisor.Nombre);
            XElement identificacion = new XElement(namespaceFE + "Identificacion");
            XElement tipo = new XElement(namespaceFE + "Tipo", emisor.Identificacion.Tipo);
            XElement numero = new XElement(namespaceFE + "Numero", emisor.Identificacion.Numero);
            XElement ubicacion = new XElement(namespaceFE + "Ubicacion");
            XElement provincia = new XElement(namespaceFE + "Provincia", emisor.Ubicacion.Provincia);
            XElement canton = new XElement(namespaceFE + "Canton", emisor.Ubicacion.Canton);
            XElement distrito = new XElement(namespaceFE + "Distrito", emisor.Ubicacion.Distrito);
            XElement barrio = new XElement(namespaceFE + "Barrio", emisor.Ubicacion.Barrio);
            XElement otrasSenas = new XElement(namespaceFE + "OtrasSenas", emisor.Ubicacion.OtrasSenas);
            XElement telefono = new XElement(namespaceFE + "Telefono");
            XElement codigoPais = new XElement(namespaceFE + "CodigoPais", emisor.Telefono.CodigoPais);
            XElement numTelefono = new XElement(namespaceFE + "NumTelefono", emisor.Telefono.NumTelefono);
            XElement correoElectronico = new XElement(namespaceFE + "CorreoElectronico", emisor.CorreoElectronico);

            identificacion.Add(tipo);
            identificacion.Add(numero);
            ubicacion.Add(provincia);
            ubicacion.Add(canton);
            ubicacion.Add(distrito);
            ubicacion.Add(barrio);
            ubicacion.Add(otrasSenas);
            telefono.Add(codigoPais);
            telefono.Add(numTelefono);
            root.Add(nombre);
            root.Add(identificacion);
            root.Add(ubicacion);
            root.Add(telefono);
            root.Add(correoElectronico);

            return root;
        }

        /// <summary>
        /// Unlike createEmisor, a null Identificacion is tolerated and gives empty Tipo and Numero
        /// elements. Ubicacion has no such guard. Only Provincia, Canton and Distrito are written,
        /// and no Telefono group is produced.
        /// </summary>
        private XElement createReceptor(NotaCreditoElectronicaReceptor receptor)
        {
            XElement root = new XElement(namespaceFE + "Receptor");

            XElement nombre = new XElement(namespaceFE + "Nombre", receptor.Nombre);
            XElement identificacion = new XElement(namespaceFE + "Identificacion");
            XElement tipo = new XElement(namespaceFE + "Tipo", receptor.Identificacion?.Tipo ?? "");
            XElement numero = new XElement(namespaceFE + "Numero", receptor.Identificacion?.Numero ?? "");
            XElement ubicacion = new XElement(namespaceFE + "Ubicacion");
            XElement provincia = new XElement(namespaceFE + "Provincia", receptor.Ubicacion.Provincia);
            XElement canton = new XElement(namespaceFE + "Canton", receptor.Ubicacion.Canton);
            XElement distrito = new XElement(namespaceFE + "Distrito", receptor.Ubicacion.Distrito);
            // A null email is replaced by a fixed literal, so CorreoElectronico is never empty for
            // null input. An empty string is still written as-is.
            XElement correoElectronico = new XElement(namespaceFE + "CorreoElectronico", receptor.CorreoElectronico ?? "prueba@correo.example");
            identificacion.Add(tipo);
            identificacion.Add(numero);

            ubicacion.Add(provincia);
            ubicacion.Add(canton);
            ubicacion.Add(distrito);

            root.Add(nombre);
            root.Add(identificacion);
            root.Add(ubicacion);
            root.Add(correoElectronico);

            return root;
        }

        /// <summary>
        /// Emits one LineaDetalle per list item, in list order. NumeroLinea comes from the item
        /// itself, not from its position, so gaps or duplicates pass through unchanged.
        /// </summary>
        private XElement getDetalleServicio(List<NotaCreditoElectronicaDetalleServicioLineaDetalle> detalles)
        {
            XElement root = new XElement(namespaceFE + "DetalleServicio");

            foreach (NotaCreditoElectronicaDetalleServicioLineaDetalle detalle in detalles)
            {
                XElement lineaDetalle = new XElement(namespaceFE + "LineaDetalle");

                XElement numeroLinea = new XElement(namespaceFE + "NumeroLinea", detalle.NumeroLinea);
                XElement codigoInterno = new XElement(namespaceFE + "Codigo");
                // When Codigo is null, the Codigo group is still written, with both Tipo and
                // Codigo set to 0.
                XElement codigoInternoTipo = new XElement(namespaceFE + "Tipo", detalle.Codigo?.Tipo ?? 0);
                XElement codigoInternoCodigo = new XElement(namespaceFE + "Codigo", detalle.Codigo?.Codigo ?? 0);
                XElement cantidad = new XElement(namespaceFE + "Cantidad", detalle.Cantidad);
                XElement unidadMedida = new XElement(namespaceFE + "UnidadMedida", detalle.UnidadMedida);
                XElement detalle_ = new XElement(namespaceFE + "Detalle", detalle.Detalle);
                // Unit price, totals and tax values all pass through MyHelpers.toRound with 2 as
                // the second argument. Cantidad is written without it.
                XElement precioUnitario = new XElement(namespaceFE + "PrecioUnitario", Helpers.MyHelpers.toRound(detalle.PrecioUnitario, 2));

                XElement montoTotal = new XElement(namespaceFE + "MontoTotal", Helpers.MyHelpers.toRound(detalle.MontoTotal, 2));
                XElement subTotal = new XElement(namespaceFE + "SubTotal", Helpers.MyHelpers.toRound(detalle.SubTotal, 2));
                XElement impuesto = new XElement(namespaceFE + "Impuesto");
                XElement impuestoCodigo = new XElement(namespaceFE + "Codigo", detalle.Impuesto?.Codigo ?? 0);
                // A null Impuesto still produces an Impuesto group, with Codigo 0 and Tarifa and
                // Monto both 0m.
                XElement impuestoTarifa = new XElement(namespaceFE + "Tarifa", detalle.Impuesto != null ? Helpers.MyHelpers.toRound(detalle.Impuesto.Tarifa, 2) : 0m);
                XElement impuestoMonto = new XElement(namespaceFE + "Monto", detalle.Impuesto != null ? Helpers.MyHelpers.toRound(detalle.Impuesto.Monto, 2) : 0m);
                XElement montoTotalLinea = new XElement(namespaceFE + "MontoTotalLinea", Helpers.MyHelpers.toRound(detalle.MontoTotalLinea, 2));

                codigoInterno.Add(codigoInternoTipo);
                codigoInterno.Add(codigoInternoCodigo);

                impuesto.Add(impuestoCodigo);
                impuesto.Add(impuestoTarifa);
                impuesto.Add(impuestoMonto);



                // Ten children per line in a fixed sequence, from NumeroLinea down to
                // MontoTotalLinea.
                lineaDetalle.Add(numeroLinea);
                lineaDetalle.Add(codigoInterno);
                lineaDetalle.Add(cantidad);
                lineaDetalle.Add(unidadMedida);
                lineaDetalle.Add(detalle_);
                lineaDetalle.Add(precioUnitario);
                lineaDetalle.Add(montoTotal);
                lineaDetalle.Add(subTotal);
                lineaDetalle.Add(impuesto);
                lineaDetalle.Add(montoTotalLinea);


                root.Add(lineaDetalle);
            }

            return root;
        }

        /// <summary>
        /// resumenFactura itself must be non-null. A null CodigoMoneda becomes an empty element.
        /// The seven totals pass through toRound with 2 and are appended after it in a fixed order.
        /// </summary>
        private XElement getResumenFactura(NotaCreditoElectronicaResumenFactura resumenFactura)
        {
            XElement root = new XElement(namespaceFE + "ResumenFactura");

            XElement codigoMoneda = new XElement(namespaceFE + "CodigoMoneda", resumenFactura.CodigoMoneda ?? "");
            XElement totalMercanciasGravadas = new XElement(namespaceFE + "TotalMercanciasGravadas", Helpers.MyHelpers.toRound(resumenFactura.TotalMercanciasGravadas, 2));
            XElement totalGravado = new XElement(namespaceFE + "TotalGravado", Helpers.MyHelpers.toRound(resumenFactura.TotalGravado, 2));
            XElement totalVenta = new XElement(namespaceFE + "TotalVenta", Helpers.MyHelpers.toRound(resumenFactura.TotalVenta, 2));
            XElement totalDescuentos = new XElement(namespaceFE + "TotalDescuentos", Helpers.MyHelpers.toRound(resumenFactura.TotalDescuentos, 2));
            XElement totalVentaNeta = new XElement(namespaceFE + "TotalVentaNeta", Helpers.MyHelpers.toRound(resumenFactura.TotalVentaNeta, 2));
            XElement totalImpuesto = new XElement(namespaceFE + "TotalImpuesto", Helpers.MyHelpers.toRound(resumenFactura.TotalImpuesto, 2));
            XElement totalComprobante = new XElement(namespaceFE + "TotalComprobante", Helpers.MyHelpers.toRound(resumenFactura.TotalComprobante, 2));

            root.Add(codigoMoneda);
            root.Add(totalMercanciasGravadas);
            root.Add(totalGravado);
            root.Add(totalVenta);
            root.Add(totalDescuentos);
            root.Add(totalVentaNeta);
            root.Add(totalImpuesto);
            root.Add(totalComprobante);

            return root;
        }
    }
}
