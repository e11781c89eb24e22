/*
 * Declares an empty class; there are no members at all.
 */
namespace Model.Entities
{
    public class ComprobanteEmisorXml
    {
    }
}
