/*
 * Status reply whose two fields default to ND, so a failed query still returns readable values.
 */
using System;

namespace Model.Entities
{
    public class StatusAcuse
    {
        public StatusAcuse()
        {
            Estado = "ND";
            CodigoEstatus = "ND";
        }
        public String Estado { get; set; }
        public String CodigoEstatus { get; set; }
    }
}
