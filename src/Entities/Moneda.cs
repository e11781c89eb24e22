namespace Model.Entities
{
    /// <summary>
    /// Currency catalogue entry.
    /// </summary>
    public class Moneda
    {
        public string Nombre { get; set; }
    }
}
