/*
 * In-memory ICantonRepository that needs no storage: the constructor fills a fixed list of twenty
 * Canton records, and lookups are answered from that list. getAll hands the list back as it is,
 * and search scans it for a matching Codigo.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Model.Mocks
{
    public class MockCantonRepository : ICantonRepository
    {
        /// <summary>
        /// Filled once by the constructor with codes 1 to 20, without gaps or duplicates, so search
        /// can match at most one entry.
        /// </summary>
        private List<Canton> cantones;

        public MockCantonRepository()
        {
            cantones = new List<Canton>();
            cantones.Add(new Canton() { Codigo = 1, Nombre = "San José" });
            cantones.Add(new Canton() { Codigo = 2, Nombre = "Escazú" });
            cantones.Add(new Canton() { Codigo = 3, Nombre = "Desamparados" });
            cantones.Add(new Canton() { Codigo = 4, Nombre = "Puriscal" });
            cantones.Add(new Canton() { Codigo = 5, Nombre = "Tarrazú" });
            cantones.Add(new Canton() { Codigo = 6, Nombre = "Aserrí" });
            cantones.Add(new Canton() { Codigo = 7, Nombre = "Mora" });
            cantones.Add(new Canton() { Codigo = 8, Nombre = "Goicoechea" });
            cantones.Add(new Canton() { Codigo = 9, Nombre = "Santa Ana" });
            cantones.Add(new Canton() { Codigo = 10, Nombre = "Alajuelita" });
            cantones.Add(new Canton() { Codigo = 11, Nombre = "Vásquez de Coronado" });
            cantones.Add(new Canton() { Codigo = 12, Nombre = "Acosta" });
            cantones.Add(new Canton() { Codigo = 13, Nombre = "Tibás" });
            cantones.Add(new Canton() { Codigo = 14, Nombre = "Moravia" });
            cantones.Add(new Canton() { Codigo = 15, Nombre = "Montes de Oca" });
            cantones.Add(new Canton() { Codigo = 16, Nombre = "Turrubares" });
            cantones.Add(new Canton() { Codigo = 17, Nombre = "Dota" });
            cantones.Add(new Canton() { Codigo = 18, Nombre = "Curridabat" });
            cantones.Add(new Canton() { Codigo = 19, Nombre = "Pérez Zeledón" });
            cantones.Add(new Canton() { Codigo = 20, Nombre = "León Cortéz Castro" });
        }

        /// <summary>
        /// Returns the backing list itself, in code order from 1 to 20, not a copy.
        /// </summary>
        public IEnumerable<Canton> getAll()
        {
            return cantones;
        }

        public Canton search(int codigo)
        {
            // Linear scan that returns the first Canton whose Codigo equals codigo, or null when
            // none does. For example, search(21) and search(0) both return null.
            var canton = cantones.Where(p => p.Codigo == codigo).FirstOrDefault();
            return canton;
        }
    }
}
