/*
 * Contract exposing tax category strings through the Categorys property.
 */
namespace Model.Abstract
{
    public interface ITaxCategoryAddendaRepository
    {
        System.Collections.Generic.IEnumerable<string> Categorys { get; }
    }
}
