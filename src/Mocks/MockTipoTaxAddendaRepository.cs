/*
 * In-memory ITipoTaxAddendaRepository returning nine fixed three-letter tax type codes in
 * insertion order, LAC first and OTH last, from one list built in the constructor.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockTipoTaxAddendaRepository : ITipoTaxAddendaRepository
    {
        private List<string> tipos;

        public MockTipoTaxAddendaRepository()
        {
            tipos = new List<string>();

            tipos.Add("LAC");
            tipos.Add("VAT");
            tipos.Add("GST");
            tipos.Add("AAA");
            tipos.Add("AAD");
            tipos.Add("FRE");
            tipos.Add("LOC");
            tipos.Add("STT");
            tipos.Add("OTH");
        }
        public IEnumerable<string> Tipos
        {
            // Returns the same list instance on every read.
            get { return tipos; }
        }
    }
}
