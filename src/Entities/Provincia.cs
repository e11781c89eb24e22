/*
 * Pairs a numeric province code with its display name.
 */
using System;

namespace Model.Entities
{
    public class Provincia
    {
        public int Codigo { get; set; }
        public String Nombre { get; set; }
    }
}
