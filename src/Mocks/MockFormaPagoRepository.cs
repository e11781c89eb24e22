/*
 * In-memory IFormaPagoRepository returning two fixed payment forms, single payment then payment in
 * installments, created once in the constructor.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockFormaPagoRepository : IFormaPagoRepository
    {

        private List<FormaPago> Formas;

        public MockFormaPagoRepository()
        {
            Formas = new List<FormaPago>();

            Formas.Add(new FormaPago { Forma = "Pago en una sola exhibición"});
            Formas.Add(new FormaPago { Forma = "Pago en parcialidades"});
        }

        public IEnumerable<FormaPago> FormasPago
        {
            // Returns the same list instance on every read.
            get { return Formas; }
        }
    }
}
