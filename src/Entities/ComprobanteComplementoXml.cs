/*
 * Declares an empty class; it has no fields, properties or methods.
 */
namespace Model.Entities
{
    public class ComprobanteComplementoXml
    {
    }
}
