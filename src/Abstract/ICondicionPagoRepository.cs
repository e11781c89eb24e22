/*
 * Contract exposing CondicionPago entities as a read-only enumerable property.
 */
using Model.Entities;

namespace Model.Abstract
{
    public interface ICondicionPagoRepository
    {
        System.Collections.Generic.IEnumerable<CondicionPago> CondicionesPago { get; }
    }
}
