namespace Model.Entities
{
    /// <summary>
    /// Payment terms catalogue entry.
    /// </summary>
    public class CondicionPago
    {
        public string Condicion { get; set; }
    }
}
