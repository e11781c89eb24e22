/*
 * Contract exposing FormaPago entities as a read-only enumerable property.
 */
using Model.Entities;

namespace Model.Abstract
{
    public interface IFormaPagoRepository
    {
        System.Collections.Generic.IEnumerable<FormaPago> FormasPago { get; }
    }
}
