namespace Model.Entities
{
    /// <summary>
    /// Payment form catalogue entry.
    /// </summary>
    public class FormaPago
    {
        public string Forma { get; set; }
    }
}
