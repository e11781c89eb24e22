/*
 * Contract to list Canton entities or look one up by an integer.
 */
using Model.Entities;

namespace Model.Abstract
{
    public interface ICantonRepository
    {
        System.Collections.Generic.IEnumerable<Canton> getAll();
        Canton search(int canton);
    }
}
