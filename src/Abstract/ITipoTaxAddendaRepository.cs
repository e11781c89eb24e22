/*
 * Contract exposing tipo strings through a read-only Tipos property.
 */
namespace Model.Abstract
{
    public interface ITipoTaxAddendaRepository
    {
        System.Collections.Generic.IEnumerable<string> Tipos { get; }
    }
}
