namespace Model.Entities
{
    /// <summary>
    /// Payment method catalogue entry; Clave keeps its leading zeros.
    /// </summary>
    public class MetodoPago
    {
        public string Clave { get; set; }

        public string Metodo { get; set; }
    }
}
