/*
 * In-memory ITipoEmpresaRepository with four identification types keyed by two-digit string Ids 01
 * to 04. getAll returns all of them, and search finds one by its Id.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Model.Mocks
{
    public class MockTipoEmpresaRepository : ITipoEmpresaRepository
    {
        private List<TipoEmpresa> tipos;

        public MockTipoEmpresaRepository()
        {
            tipos = new List<TipoEmpresa> {
                new TipoEmpresa { Id = "01", Descripcion="Cédula Fisica" },
                new TipoEmpresa { Id = "02", Descripcion="Cédula Juridica" },
                new TipoEmpresa { Id = "03", Descripcion="DIMEX" },
                new TipoEmpresa { Id = "04", Descripcion="NITE" }
            };
        }
        public IEnumerable<TipoEmpresa> getAll()
        {
            // Returns the list itself, not a copy.
            return tipos;
        }

        public TipoEmpresa search(string id)
        {
            // Compares Ids as exact strings, so "1" finds nothing while "01" matches; no match
            // returns null.
            TipoEmpresa empresa = tipos.Where(t => t.Id == id).FirstOrDefault();
            return empresa;
        }
    }
}
