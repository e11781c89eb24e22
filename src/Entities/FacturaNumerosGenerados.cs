namespace Model.Entities
{
    /// <summary>
    /// Key and consecutive number generated for one electronic document.
    /// </summary>
    public class FacturaNumerosGenerados
    {
        public string Clave { get; set; }

        public string NumeroConsecutivo { get; set; }
    }
}
