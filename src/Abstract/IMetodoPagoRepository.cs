/*
 * Contract exposing MetodoPago entities as a read-only enumerable property.
 */
using Model.Entities;

namespace Model.Abstract
{
    public interface IMetodoPagoRepository
    {
        System.Collections.Generic.IEnumerable<MetodoPago> MetodosPago { get; }
    }
}
