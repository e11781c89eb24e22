/*
 * Declares an empty class; it holds no fields or methods.
 */
namespace Model.Entities
{
    public class ComprobanteReceptorXml
    {
    }
}
