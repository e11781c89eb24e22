/*
 * Declares an enum with no members, so without a cast it can only hold its default value, zero.
 */
namespace Model.Entities
{
    public enum StatusTimbrado
    {
    }
}
