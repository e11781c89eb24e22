/*
 * In-memory ITipoUnidadMedidaAddendaRepository returning twenty-five unit-of-measure codes in
 * insertion order, from one list built in the constructor.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockTipoUnidadMedidaAddendaRepository : ITipoUnidadMedidaAddendaRepository
    {
        private List<string> tipos;

        public MockTipoUnidadMedidaAddendaRepository()
        {
            tipos = new List<string>();

            // The order is not alphabetical, so a caller that needs sorted codes has to sort them.
            // The codes are case-sensitive strings, and some are prefixes of others, such as G of
            // GLN and M of M3, so matching must compare whole values.
            tipos.Add("BAG");
            tipos.Add("BU");
            tipos.Add("CJ1");
            tipos.Add("ENV");
            tipos.Add("FCO");
            tipos.Add("GLN");
            tipos.Add("G");
            tipos.Add("H");
            tipos.Add("KG");
            tipos.Add("KAC");
            tipos.Add("LB");
            tipos.Add("L");
            tipos.Add("LOT");
            tipos.Add("M");
            tipos.Add("M3");
            tipos.Add("ML");
            tipos.Add("THU");
            tipos.Add("PQ");
            tipos.Add("TF");
            tipos.Add("PZ");
            tipos.Add("PUL");
            tipos.Add("SV");
            tipos.Add("TR");
            tipos.Add("T");
            tipos.Add("UN");

        }
        public IEnumerable<string> Tipos
        {
            get { return tipos; }
        }
    }
}
