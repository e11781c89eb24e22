/*
 * Customs entry data attached to a document. The constructor starts it empty: strings are set to
 * empty rather than null, HasPedimento to false and Fecha to the current time.
 */
using System;

namespace Model.Entities
{
    public class Pedimento
    {
        public Pedimento()
        {
            Clave = "";
            Aduana = "";
            Numero = "";
            Fecha = System.DateTime.Now;
            HasPedimento = false;
        }
        public int PedimentoId { get; set; }
        public string Clave { get; set; }
        public string Aduana { get; set; }
        public string Numero { get; set; }
        public DateTime Fecha { get; set; }
        public bool HasPedimento { get; set; }
    }
}
