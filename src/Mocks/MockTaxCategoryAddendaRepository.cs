/*
 * In-memory ITaxCategoryAddendaRepository returning two tax category strings, Retenido then
 * Transferido, from one list built in the constructor.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockTaxCategoryAddendaRepository : ITaxCategoryAddendaRepository
    {
        private List<string> categorys;

        public MockTaxCategoryAddendaRepository()
        {
            categorys = new List<string>();
            categorys.Add("Retenido");
            categorys.Add("Transferido");
        }

        public IEnumerable<string> Categorys
        {
            get
            {
                // Returns the same list instance each time.
                return categorys;
            }
        }
    }
}
