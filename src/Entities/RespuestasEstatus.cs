/*
 * Pairs a state string with a code string for a status result.
 */
namespace Model.Entities
{
    public class RespuestasEstatus
    {
        public string Estado { get; set; }

        public string Code { get; set; }
    }
}
