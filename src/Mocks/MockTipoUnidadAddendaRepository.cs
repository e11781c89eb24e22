/*
 * In-memory ITipoUnidadAddendaRepository returning two unit type strings, FREE GOODS then
 * NUM_CONSUMER_UNITS, from one list reused on every read.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockTipoUnidadAddendaRepository : ITipoUnidadAddendaRepository
    {
        private List<string> tipos;

        public MockTipoUnidadAddendaRepository()
        {
            tipos = new List<string>();

            tipos.Add("FREE GOODS");
            tipos.Add("NUM_CONSUMER_UNITS");
        }
        public IEnumerable<string> Tipos
        {
            get { return tipos; }
        }
    }
}
