/*
 * Result of a cancellation request, reduced to a single success flag.
 */
using System;

namespace Model.Entities
{
    public class RespuestaCancelado
    {
        public Boolean Exitoso { get; set; }
    }
}
