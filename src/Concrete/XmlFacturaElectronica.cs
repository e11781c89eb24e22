/*
 * Converts between FacturaElectronica objects and invoice XML. createFromXml deserializes a string
 * with XmlSerializer. createXml builds an XElement tree from an object, calling one private
 * builder per block (issuer, receiver, detail lines, summary, regulation) and appending the blocks
 * in a fixed order that sets the element order of the output. Every element is named in
 * nameSpace.namespaceFE, from the NameSpaceFactura created in the constructor. Amounts pass
 * through MyHelpers.toRound with 2, and location and code values pass through MyHelpers.addZeros
 * with 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Newtonsoft.Json;

using System.Xml.Linq;
using System.Xml.XPath;
using Model.Helpers;
using Model.Entities;

namespace Model.Concrete
{
    /// <summary>
    /// 
    /// Es la clase encargada de tomar un XML, ya sea en un string o en un objeto XmlDocument, y crear un objeto con 
    /// las propiedades de la factura electronica que contiene el archivo XML.  De igual manera se encarga de 
    /// crear un objeto XmlDocument con las propiedades contenidas de un objeto FacturaElectronica.  En resumen 
    /// esta clase se encargar de serializar y deserializar las facturas electronicas obteniendo objetos y 
    /// archivos XML.
    /// 
    /// </summary>
    public class XmlFacturaElectronica
    {
        /// <summary>
        /// Shared by every builder; element names come from namespaceFE, and the root also declares
        /// ds, xsd and xsi from it. Replacing this object before createXml changes the namespaces
        /// of the whole output.
        /// </summary>
        public NameSpaceFactura nameSpace;
        public XmlFacturaElectronica()
        {
            nameSpace = new NameSpaceFactura();
        }
        /// <summary>
        /// 
        /// Método que se encarga de toma un xml y crear un objeto completamente instanciado.
        /// 
        /// </summary>
        /// <param name="xml">el xml en formato string</param>
        /// <returns>retorna un objeto FacturaElectronica</returns>
        public FacturaElectronica createFromXml(String xml){
            // Stays null when deserialization throws, so a null result means the input could not
            // be read as a FacturaElectronica. A null xml argument ends the same way, because the
            // StringReader constructor throws inside the try.
            FacturaElectronica factura=null;
            StringReader strreader = null;
            XmlSerializer serializador = null;
            XmlTextReader reader = null;
            try
            {
                // Primero se crea un objeto StringReader que reciibe de parámetro el xml en formato string.
                strreader = new StringReader(xml);
                // Se genera el serializador XmlSerializer de la clase que se desea crear el objeto.
                serializador = new XmlSerializer(typeof(FacturaElectronica));
                // Se genera el objeto XmlTextReader pasando de parámetro el string reader
                reader = new XmlTextReader(strreader);
                // With no resolver, external resources such as a DTD that the document references
                // are not fetched while reading.
                reader.XmlResolver = null;
                // Se genera el objeto haciendo uso de la función Deserializando el xml.
                factura = (FacturaElectronica)serializador.Deserialize(reader);
            }
            catch (Exception e)
            {
                // Any exception, from malformed XML or a root that does not match
                // FacturaElectronica, is only written to the console and the method returns null.
                System.Console.WriteLine("Error: "+e);
            }
            finally
            {
                // Both readers are closed whether or not deserialization worked. The null checks
                // cover a constructor that threw before assignment, and the XmlTextReader is
                // closed before the StringReader it wraps.
                if (reader != null)
                {
                    reader.Close();
                }
                if (strreader != null)
                {
                    strreader.Close();
                }
            }
            return (factura);
        }
        /// <summary>
        /// Emisor, Receptor, DetalleServicio, ResumenFactura and Normativa are all dereferenced, so
        /// a null in any of them throws instead of producing an element; nothing is caught here.
        /// The result is an XElement, not an XmlDocument.
        /// </summary>
        public XElement createXml(FacturaElectronica factura) {
            // Keeps only the first two characters of MedioPago: "0104" gives "01", while "1" or
            // null gives "", which leaves the MedioPago element empty.
            String medioPago = factura.MedioPago?.Length >= 2 ? factura.MedioPago?.Substring(0, 2) : ""  ;
            //Se crean los elementos internos.
            XElement elementFactura = new XElement(nameSpace.namespaceFE +"FacturaElectronica",
                                                        new XAttribute("xmlns", nameSpace.namespaceFE),
                                                        new XAttribute(XNamespace.Xmlns + "ds", nameSpace.ds),
                                                        new XAttribute(XNamespace.Xmlns + "xsd", nameSpace.xsd),
                                                        new XAttribute(XNamespace.Xmlns + "xsi", nameSpace.xsi),
                                                        new XAttribute(nameSpace.xsi + "schemaLocation", nameSpace.schemaLocation));
            // Children are created in namespaceFE, the namespace the root declares as its default
            // xmlns, so they serialize without a prefix.
            XElement Clave= new XElement(nameSpace.namespaceFE + "Clave", factura.Clave);
            XElement NumeroConsecutivo= new XElement(nameSpace.namespaceFE + "NumeroConsecutivo",factura.NumeroConsecutivo);
            XElement FechaEmision = new XElement(nameSpace.namespaceFE + "FechaEmision",factura.FechaEmision);
            XElement Emisor = createEmisor(factura.Emisor);
            XElement Receptor = createReceptor(factura.Receptor);
            XElement CondicionVenta = new XElement(nameSpace.namespaceFE+ "CondicionVenta",factura.CondicionVenta);
            XElement MedioPago = new XElement(nameSpace.namespaceFE + "MedioPago", medioPago);
            // ToList hands the builder a List; a null DetalleServicio throws here.
            XElement DetalleServicio= getDetalleServicio(factura.DetalleServicio.ToList());
            XElement ResumenFactura = getResumenFactura(factura.ResumenFactura);
            // getNormativa is declared to return object, so Normativa is typed object, but Add
            // still receives the XElement it built and nests it as a child.
            var Normativa = getNormativa(factura.Normativa);
            // Se agrega los elementos internos al objeto que se devolverá
            elementFactura.Add(Clave);
            // Children appear in the output in the order they are added, so this sequence, from
            // Clave to Normativa, fixes the element order of the invoice.
            elementFactura.Add(NumeroConsecutivo);
            elementFactura.Add(FechaEmision);
            elementFactura.Add(Emisor);
            elementFactura.Add(Receptor);
            elementFactura.Add(CondicionVenta);
            elementFactura.Add(MedioPago);
            elementFactura.Add(DetalleServicio);
            elementFactura.Add(ResumenFactura);
            elementFactura.Add(Normativa);
            return elementFactura;

        }

        /// <summary>
        /// 
        /// Función que se encarga de generar un objeto XElement con las propiedades del Emisor de la factura
        /// electronica, el cuál será agregado al objeto factura.
        /// 
        /// </summary>
        /// <param name="emisor">El objeto Emisor de la factura electronica</param>
        /// <returns>Retorna el elemento a utilizarse en el objeto Factura</returns>
        private XElement createEmisor(FacturaElectronicaEmisor emisor)
        {
            // Unlike createReceptor, this builder has no null fallbacks, so emisor and its
            // Identificacion, Ubicacion and Telefono must be non-null. The indentation of the
            // declarations mirrors the nesting that the Add calls below build.
            XElement Emisor = new XElement(nameSpace.namespaceFE +"Emisor");
                XElement Nombre = new XElement(nameSpace.namespaceFE +"Nombre",emisor.Nombre);
                XElement Identificacion = new XElement(nameSpace.namespaceFE +"Identificacion");
                    XElement TipoIdentificacion = new XElement(nameSpace.namespaceFE +"Tipo",emisor.Identificacion.Tipo);
                    XElement NumeroIdentificacion = new XElement(nameSpace.namespaceFE +"Numero",emisor.Identificacion.Numero);
                XElement Ubicacion = new XElement(nameSpace.namespaceFE +"Ubicacion");
                    XElement Provincia = new XElement(nameSpace.namespaceFE +"Provincia",emisor.Ubicacion.Provincia);
                    // Canton, Distrito and Barrio are turned into strings and passed to
                    // MyHelpers.addZeros with 2, while Provincia is written as given.
                    XElement Canton = new XElement(nameSpace.namespaceFE +"Canton",MyHelpers.addZeros(emisor.Ubicacion.Canton.ToString(),2));
                    XElement Distrito = new XElement(nameSpace.namespaceFE +"Distrito",MyHelpers.addZeros(emisor.Ubicacion.Distrito.ToString(),2));
                    XElement Barrio = new XElement(nameSpace.namespaceFE +"Barrio",MyHelpers.addZeros(emisor.Ubicacion.Barrio.ToString(),2));
                    XElement OtrasSenas = new XElement(nameSpace.namespaceFE +"OtrasSenas",emisor.Ubicacion.OtrasSenas);
                XElement Telefono = new XElement(nameSpace.namespaceFE +"Telefono");
                    XElement CodigoPais = new XElement(nameSpace.namespaceFE +"CodigoPais",emisor.Telefono.CodigoPais);
                    XElement NumTelefono = new XElement(nameSpace.namespaceFE +"NumTelefono",emisor.Telefono.NumTelefono);
                XElement CorreoElectronico = new XElement(nameSpace.namespaceFE +"CorreoElectronico",emisor.CorreoElectronico);
            // Construyendo el objeto Emisor
            Identificacion.Add(TipoIdentificacion);
            Identificacion.Add(NumeroIdentificacion);
            Ubicacion.Add(Provincia);
            Ubicacion.Add(Canton);
            Ubicacion.Add(Distrito);
            Ubicacion.Add(Barrio);
            Ubicacion.Add(OtrasSenas);
            Telefono.Add(CodigoPais);
            Telefono.Add(NumTelefono);
            // Agregando los elementos al objeto Emisor
            Emisor.Add(Nombre);
            Emisor.Add(Identificacion);
            Emisor.Add(Ubicacion);
            Emisor.Add(Telefono);
            Emisor.Add(CorreoElectronico);
            return Emisor;
        }
        /// <summary>
        /// Builds the same shape as the issuer block, without Telefono. A null Identificacion
        /// yields empty Tipo and Numero elements instead of an error. Ubicacion is read directly
        /// for Provincia, Canton and Distrito, so it must be non-null.
        /// </summary>
        private XElement createReceptor(FacturaElectronicaReceptor receptor)
        {
            XElement Receptor = new XElement(nameSpace.namespaceFE +"Receptor");
                XElement Nombre = new XElement(nameSpace.namespaceFE +"Nombre",receptor.Nombre);
                XElement Identificacion = new XElement(nameSpace.namespaceFE +"Identificacion");
                    XElement TipoIdentificacion = new XElement(nameSpace.namespaceFE +"Tipo",receptor.Identificacion?.Tipo ?? "");
                    XElement NumeroIdentificacion = new XElement(nameSpace.namespaceFE +"Numero",receptor.Identificacion?.Numero ?? "");
                XElement Ubicacion = new XElement(nameSpace.namespaceFE +"Ubicacion");
                    XElement Provincia = new XElement(nameSpace.namespaceFE +"Provincia",receptor.Ubicacion.Provincia);
                    XElement Canton = new XElement(nameSpace.namespaceFE +"Canton",MyHelpers.addZeros(receptor.Ubicacion.Canton.ToString(),2));
                    XElement Distrito = new XElement(nameSpace.namespaceFE +"Distrito",MyHelpers.addZeros(receptor.Ubicacion.Distrito.ToString(),2));
                    XElement Barrio = new XElement(nameSpace.namespaceFE +"Barrio",(receptor.Ubicacion != null ? MyHelpers.addZeros(receptor.Ubicacion.Barrio.ToString(),2) : null) ?? "00");
                    // A null OtrasSenas becomes an empty element rather than being left out.
                    XElement OtrasSenas = new XElement(nameSpace.namespaceFE +"OtrasSenas",receptor.Ubicacion?.OtrasSenas ?? "");
                XElement CorreoElectronico = new XElement(nameSpace.namespaceFE +"CorreoElectronico", receptor.CorreoElectronico ?? "prueba@mail.com");
            // Construyendo el objeto Receptor
            Identificacion.Add(TipoIdentificacion);
            Identificacion.Add(NumeroIdentificacion);
            Ubicacion.Add(Provincia);
            Ubicacion.Add(Canton);
            Ubicacion.Add(Distrito);
            Ubicacion.Add(Barrio);
            Ubicacion.Add(OtrasSenas);
            // Agregando datos al elemento que se va a construir.
            Receptor.Add(Nombre);
            Receptor.Add(Identificacion);
            Receptor.Add(Ubicacion);
            Receptor.Add(CorreoElectronico);
            return Receptor;
        }

        /// <summary>
        /// Adds one LineaDetalle per list item, in list order; an empty list gives an empty
        /// DetalleServicio element. NumeroLinea is copied from each item rather than taken from its
        /// position, so numbering is whatever the caller set.
        /// </summary>
        private XElement getDetalleServicio(List<FacturaElectronicaLineaDetalle> detalles)
        {
            XElement elementDetalles= new XElement(nameSpace.namespaceFE + "DetalleServicio");
            foreach (var Lineadetalle in detalles)
            {
                XElement LineaDetalle = new XElement(nameSpace.namespaceFE + "LineaDetalle");
                XElement NumeroLinea = new XElement(nameSpace.namespaceFE + "NumeroLinea", Lineadetalle.NumeroLinea);
                XElement Codigo =  new XElement(nameSpace.namespaceFE + "Codigo");
                // A line with no Codigo gets Tipo "01" and inner Codigo 0; otherwise Tipo goes
                // through MyHelpers.addZeros with 2. The name Codigo is used for the wrapper, the
                // inner value and the tax code, each under a different parent.
                XElement Tipo= new XElement(nameSpace.namespaceFE + "Tipo",(Lineadetalle.Codigo != null ? MyHelpers.addZeros(Lineadetalle.Codigo.Tipo.ToString(),2) : null) ?? "01");
                XElement codigo = new XElement(nameSpace.namespaceFE + "Codigo",Lineadetalle.Codigo?.Codigo ??0);
                XElement Cantidad= new XElement(nameSpace.namespaceFE + "Cantidad", Lineadetalle.Cantidad);
                XElement UnidadMedida = new XElement(nameSpace.namespaceFE + "UnidadMedida", Lineadetalle.UnidadMedida);
                XElement Detalle= new XElement(nameSpace.namespaceFE + "Detalle", Lineadetalle.Detalle);
                // Money values are rounded with MyHelpers.toRound to 2 decimals. MontoDescuento
                // and NaturalezaDescuento are emitted for every line, NaturalezaDescuento as an
                // empty element when null.
                XElement PrecioUnitario = new XElement(nameSpace.namespaceFE + "PrecioUnitario", MyHelpers.toRound(Lineadetalle.PrecioUnitario,2));
                XElement MontoTotal = new XElement(nameSpace.namespaceFE + "MontoTotal", MyHelpers.toRound(Lineadetalle.MontoTotal,2));
                XElement MontoDescuento = new XElement(nameSpace.namespaceFE + "MontoDescuento", MyHelpers.toRound(Lineadetalle.MontoDescuento,2));
                XElement NaturalezaDescuento = new XElement(nameSpace.namespaceFE + "NaturalezaDescuento", Lineadetalle.NaturalezaDescuento ?? "");
                XElement SubTotal = new XElement(nameSpace.namespaceFE + "SubTotal", MyHelpers.toRound(Lineadetalle.SubTotal,2));
                // The Impuesto block is always emitted. A line without Impuesto gets Codigo "01"
                // with Tarifa and Monto of 0m, so it still carries a zero tax entry.
                XElement Impuesto = new XElement(nameSpace.namespaceFE + "Impuesto");
                XElement CodigoImpuesto = new XElement(nameSpace.namespaceFE + "Codigo",(Lineadetalle.Impuesto != null ? MyHelpers.addZeros(Lineadetalle.Impuesto.Codigo.ToString(),2) : null) ?? "01");
                XElement Tarifa = new XElement(nameSpace.namespaceFE + "Tarifa",Lineadetalle.Impuesto != null ? MyHelpers.toRound(Lineadetalle.Impuesto.Tarifa,2) : 0m);
                XElement Monto = new XElement(nameSpace.namespaceFE + "Monto",Lineadetalle.Impuesto != null ? MyHelpers.toRound(Lineadetalle.Impuesto.Monto,2) : 0m);
                XElement MontoTotalLinea = new XElement(nameSpace.namespaceFE + "MontoTotalLinea",MyHelpers.toRound(Lineadetalle.MontoTotalLinea,2));

                //Construyendo el codigo
                Codigo.Add(Tipo);
                Codigo.Add(codigo);
                //Construyendo el impuesto
                Impuesto.Add(CodigoImpuesto);
                Impuesto.Add(Tarifa);
                Impuesto.Add(Monto);
                //Construyendo el detalle
                LineaDetalle.Add(NumeroLinea);
                // LineaDetalle children follow this Add order, NumeroLinea first and
                // MontoTotalLinea last, with the Codigo and Impuesto blocks already filled above.
                LineaDetalle.Add(Codigo);
                LineaDetalle.Add(Cantidad);
                LineaDetalle.Add(UnidadMedida);
                LineaDetalle.Add(Detalle);
                LineaDetalle.Add(PrecioUnitario);
                LineaDetalle.Add(MontoTotal);
                LineaDetalle.Add(MontoDescuento);
                LineaDetalle.Add(NaturalezaDescuento);
                LineaDetalle.Add(SubTotal);
                LineaDetalle.Add(Impuesto);
                LineaDetalle.Add(MontoTotalLinea);


                // Se agrega los detalles
                elementDetalles.Add(LineaDetalle);
            }
            return elementDetalles;

        }

        /// <summary>
        /// resumenFactura must be non-null. A null CodigoMoneda becomes an empty element, and every
        /// other value, TipoCambio included, is rounded to 2 decimals. Totals are copied from the
        /// object as given, not recomputed from the detail lines.
        /// </summary>
        private XElement getResumenFactura(FacturaElectronicaResumenFactura resumenFactura)
        {
            XElement ResumenFactura = new XElement(nameSpace.namespaceFE +"ResumenFactura"); 
                XElement CodigoMoneda = new XElement(nameSpace.namespaceFE +"CodigoMoneda", resumenFactura.CodigoMoneda ?? "");
                XElement TipoCambio = new XElement(nameSpace.namespaceFE +"TipoCambio", MyHelpers.toRound(resumenFactura.TipoCambio,2));
                XElement TotalServGravados = new XElement(nameSpace.namespaceFE +"TotalServGravados", MyHelpers.toRound(resumenFactura.TotalServGravados,2));
                XElement TotalServExentos = new XElement(nameSpace.namespaceFE +"TotalServExentos", MyHelpers.toRound(resumenFactura.TotalServExentos,2));
                XElement TotalMercanciasGravadas = new XElement(nameSpace.namespaceFE +"TotalMercanciasGravadas", MyHelpers.toRound(resumenFactura.TotalMercanciasGravadas,2));
                XElement TotalMercanciasExentas = new XElement(nameSpace.namespaceFE +"TotalMercanciasExentas", MyHelpers.toRound(resumenFactura.TotalMercanciasExentas,2));
                XElement TotalGravado = new XElement(nameSpace.namespaceFE +"TotalGravado", MyHelpers.toRound(resumenFactura.TotalGravado,2));
                XElement TotalExento = new XElement(nameSpace.namespaceFE +"TotalExento", MyHelpers.toRound(resumenFactura.TotalExento,2));
                XElement TotalVenta = new XElement(nameSpace.namespaceFE +"TotalVenta", MyHelpers.toRound(resumenFactura.TotalVenta,2));
                XElement TotalDescuentos = new XElement(nameSpace.namespaceFE +"TotalDescuentos", MyHelpers.toRound(resumenFactura.TotalDescuentos,2));
                XElement TotalVentaNeta = new XElement(nameSpace.namespaceFE +"TotalVentaNeta", MyHelpers.toRound(resumenFactura.TotalVentaNeta,2));
                XElement TotalImpuesto = new XElement(nameSpace.namespaceFE +"TotalImpuesto", MyHelpers.toRound(resumenFactura.TotalImpuesto,2));
                XElement TotalComprobante = new XElement(nameSpace.namespaceFE +"TotalComprobante", MyHelpers.toRound(resumenFactura.TotalComprobante,2));

            // Summary children follow this Add order, from CodigoMoneda to TotalComprobante.
            ResumenFactura.Add(CodigoMoneda);
            ResumenFactura.Add(TipoCambio);
            ResumenFactura.Add(TotalServGravados);
            ResumenFactura.Add(TotalServExentos);
            ResumenFactura.Add(TotalMercanciasGravadas);
            ResumenFactura.Add(TotalMercanciasExentas);
            ResumenFactura.Add(TotalGravado);
            ResumenFactura.Add(TotalExento);
            ResumenFactura.Add(TotalVenta);
            ResumenFactura.Add(TotalDescuentos);
            ResumenFactura.Add(TotalVentaNeta);
            ResumenFactura.Add(TotalImpuesto);
            ResumenFactura.Add(TotalComprobante);
            return ResumenFactura;
        }
        /// <summary>
        /// normativa must be non-null. A null NumeroResolucion becomes an empty element, and
        /// FechaResolucion is handed to XElement unchanged, so its text depends on that value's
        /// type.
        /// </summary>
        private object getNormativa(FacturaElectronicaNormativa normativa)
        {
            XElement Normativa = new XElement(nameSpace.namespaceFE +"Normativa");
                XElement NumeroResolucion = new XElement(nameSpace.namespaceFE +"NumeroResolucion", normativa.NumeroResolucion ?? "");
                XElement FechaResolucion = new XElement(nameSpace.namespaceFE +"FechaResolucion", normativa.FechaResolucion);
            Normativa.Add(NumeroResolucion);
            Normativa.Add(FechaResolucion);
            return Normativa;
        }
    }
}
