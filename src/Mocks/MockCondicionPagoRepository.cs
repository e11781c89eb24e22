/*
 * In-memory ICondicionPagoRepository that returns a fixed list of two payment conditions, Contado
 * then Credito, built once in the constructor.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockCondicionPagoRepository : ICondicionPagoRepository
    {
        private List<CondicionPago> Condiciones;

        public MockCondicionPagoRepository()
        {
            Condiciones = new List<CondicionPago>();

            Condiciones.Add(new CondicionPago { Condicion = "Contado"});
            Condiciones.Add(new CondicionPago { Condicion = "Credito" });
        }

        public IEnumerable<CondicionPago> CondicionesPago
        {
            // Returns the same list instance on every read.
            get { return Condiciones; }
        }
    }
}
