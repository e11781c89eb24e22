/*
 * In-memory IMonedaRepository returning two currencies, MXN then USD, each with only Nombre set,
 * from one list built in the constructor.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockMonedaRepository : IMonedaRepository
    {
        private List<Moneda> monedas;

        public MockMonedaRepository()
        {
            monedas = new List<Moneda>();

            monedas.Add(new Moneda { Nombre="MXN"});
            monedas.Add(new Moneda { Nombre="USD"});
        }

        public IEnumerable<Moneda> Monedas
        {
            get { return monedas; }
        }
    }
}
