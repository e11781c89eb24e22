/*
 * Declares an empty class; it has no members of any kind.
 */
namespace Model.Entities
{
    public class Log
    {
    }
}
