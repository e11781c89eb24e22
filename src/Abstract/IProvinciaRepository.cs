/*
 * Contract to list Provincia entities or look one up by an integer code.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface IProvinciaRepository
    {
        IEnumerable<Provincia> getAll();
        Provincia search(int codigo);
    }
}
