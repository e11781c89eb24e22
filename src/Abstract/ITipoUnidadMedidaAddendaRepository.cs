/*
 * Contract exposing unit-of-measure tipo strings through a read-only Tipos property.
 */
namespace Model.Abstract
{
    public interface ITipoUnidadMedidaAddendaRepository
    {
        System.Collections.Generic.IEnumerable<string> Tipos { get; }
    }
}
