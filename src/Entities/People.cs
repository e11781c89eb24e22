/*
 * Plain contact record with a numeric key, name parts, phone and email.
 */
namespace Model.Entities
{
    public class People
    {
        public int PeopleId { get; set; }
        public string Nombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
    }

}
