/*
 * In-memory IMetodoPagoRepository listing eleven payment methods, each with a two-digit Clave
 * string and a description, in ascending key order.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockMetodoPagoRepository : IMetodoPagoRepository
    {
        private List<MetodoPago> Metodos;
        public MockMetodoPagoRepository()
        {
            Metodos = new List<MetodoPago>();

            // Keys are strings, so their leading zeros are kept. The keys are not consecutive:
            // after 06 come 08, 28, 29, 98 and 99, so a key cannot be computed from a position in
            // the list.
            Metodos.Add(new MetodoPago { Clave = "01", Metodo = "Efectivo" });
            Metodos.Add(new MetodoPago { Clave = "02", Metodo = "Cheque nominativo" });
            Metodos.Add(new MetodoPago { Clave = "03", Metodo = "Transferencia electrónica de fondos" });
            Metodos.Add(new MetodoPago { Clave = "04", Metodo = "Tarjeta de Crédito" });
            Metodos.Add(new MetodoPago { Clave = "05", Metodo = "Monedero Electrónico" });
            Metodos.Add(new MetodoPago { Clave = "06", Metodo = "Dinero electrónico" });
            Metodos.Add(new MetodoPago { Clave = "08", Metodo = "Vales de despensa" });
            Metodos.Add(new MetodoPago { Clave = "28", Metodo = "Tarjeta de Débito" });
            Metodos.Add(new MetodoPago { Clave = "29", Metodo = "Tarjeta de Servicio" });
            Metodos.Add(new MetodoPago { Clave = "98", Metodo = "NA" });
            Metodos.Add(new MetodoPago { Clave = "99", Metodo = "Otros" });
        }

        public IEnumerable<MetodoPago> MetodosPago
        {
            // Returns the same list instance on every read.
            get { return Metodos; }
        }
    }
}
