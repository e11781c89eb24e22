/*
 * Pairs a numeric code with a name for a canton record.
 */
namespace Model.Entities
{
    public class Canton
    {
        public int Codigo { get; set; }

        public string Nombre { get; set; }
    }
}
