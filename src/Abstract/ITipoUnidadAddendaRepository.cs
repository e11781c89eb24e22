/*
 * Contract exposing unit tipo strings through a read-only Tipos property.
 */
namespace Model.Abstract
{
    public interface ITipoUnidadAddendaRepository
    {
        System.Collections.Generic.IEnumerable<string> Tipos { get; }
    }
}
