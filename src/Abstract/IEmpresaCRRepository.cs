/*
 * Contract exposing Empresa entities as a property, with save, update and remove for one entity.
 */
using Model.Entities;

namespace Model.Abstract
{
    public interface IEmpresaCRRepository
    {
        System.Collections.Generic.IEnumerable<Empresa> Empresas { get; }
        void save(Empresa empresa);
        void update(Empresa empresa);
        void remove(Empresa empresa);
    }
}
