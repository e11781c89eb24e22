/*
 * Contract exposing language entries as a read-only sequence of strings.
 */
namespace Model.Abstract
{
    public interface ILanguageRepository
    {
        System.Collections.Generic.IEnumerable<string> Languages { get; }
    }
}
