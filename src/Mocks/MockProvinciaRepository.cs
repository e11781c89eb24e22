/*
 * In-memory IProvinciaRepository holding seven provinces with codes 1 to 7 in code order. getAll
 * returns the whole list, and search finds one province by its code.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Model.Mocks
{
    public class MockProvinciaRepository : IProvinciaRepository
    {
        private List<Provincia> provincias;

        public MockProvinciaRepository()
        {
            provincias = new List<Provincia>();

            provincias.Add(new Provincia { Codigo = 1, Nombre = "San José" });
            provincias.Add(new Provincia { Codigo = 2, Nombre = "Alajuela" });
            provincias.Add(new Provincia { Codigo = 3, Nombre = "Cartago" });
            provincias.Add(new Provincia { Codigo = 4, Nombre = "Heredia" });
            provincias.Add(new Provincia { Codigo = 5, Nombre = "Guanacaste" });
            provincias.Add(new Provincia { Codigo = 6, Nombre = "Puntarenas" });
            provincias.Add(new Provincia { Codigo = 7, Nombre = "Limón" });
        }
        public IEnumerable<Provincia> getAll()
        {
            // Returns the stored list itself, not a copy.
            return provincias;
        }

        public Provincia search(int codigo)
        {
            // Returns the first province with that code, or null when none matches, as for 0 or 8.
            Provincia provincia = provincias.Where(p => p.Codigo == codigo).FirstOrDefault();
            return provincia;
        }
    }
}
