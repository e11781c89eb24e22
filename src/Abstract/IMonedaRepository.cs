/*
 * Contract exposing Moneda entities as a read-only enumerable property.
 */
using Model.Entities;

namespace Model.Abstract
{
    public interface IMonedaRepository
    {
        System.Collections.Generic.IEnumerable<Moneda> Monedas { get; }
    }
}
