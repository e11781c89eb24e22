/*
 * Holds an addenda record: an integer key and its XML text.
 */
namespace Model.Entities
{
    public class Addenda
    {
        public int AddendaId { get; set; }

        public string Xml { get; set; }
    }
}
