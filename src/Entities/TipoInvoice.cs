namespace Model.Entities
{
    /// <summary>
    /// Kind of document an Invoice stands for; factura is the default.
    /// </summary>
    public enum TipoInvoice
    {
        factura,
        notaCredito
    }
}
