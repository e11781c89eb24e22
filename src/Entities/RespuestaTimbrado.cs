/*
 * Result of a stamping request. It holds a success flag and description, the returned XML, and the
 * two-dimensional code image as raw bytes. It also holds the folio, seals, certificate numbers,
 * certification time, stamp string and a Status value.
 */
using System;

namespace Model.Entities
{
    public class RespuestaTimbrado
    {
        public int RespuestaTimbradoId { get; set; }
        public bool TimbradoExitoso { get; set; }
        public Byte[] ImagenCodigoBidimensional { get; set; }
        public String Xml { get; set; }
        public String Descripcion { get; set; }
        public String FolioUUID { get; set; }
        public DateTime FechaCertificacion { get; set; }
        public String SelloCFDI { get; set; }
        public String SelloSAT { get; set; }
        public String No_Certificado { get; set; }
        public String No_Certificado_SAT { get; set; }
        public String CadenaTimbre { get; set; }
        public StatusTimbrado Status { get; set; }
    }
}
