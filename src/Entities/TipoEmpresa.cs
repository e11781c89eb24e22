/*
 * Pairs a string identifier with a description for a company type.
 */
using System;

namespace Model.Entities
{
    public class TipoEmpresa
    {
        public String Id { get; set; }
        public String Descripcion { get; set; }
    }
}
