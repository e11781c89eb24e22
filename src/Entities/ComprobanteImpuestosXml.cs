/*
 * Declares an empty class with no members of any kind.
 */
namespace Model.Entities
{
    public class ComprobanteImpuestosXml
    {
    }
}
