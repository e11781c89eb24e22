/*
 * Declares an empty class with no fields, properties or methods.
 */
namespace Model.Entities
{
    public class Imagen
    {
    }
}
