/*
 * Contract to list TipoEmpresa entities or look one up by a string id.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface ITipoEmpresaRepository
    {
        IEnumerable<TipoEmpresa> getAll();
        TipoEmpresa search(string id);

    }
}
