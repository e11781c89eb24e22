/*
 * Validation extensions for credit note types, called as methods on the instances.
 */
using System;

namespace Model.Entities
{
    public static class NotaCreditoElectronicaCR_Extensions
    {
        public static Boolean IsValid(this NotaCreditoElectronicaEmisor emisor)
        {
            Boolean isValid = true;
            // Only the issuer name is checked, so a null emisor throws here.
            if (string.IsNullOrEmpty(emisor.Nombre)) isValid = false;
            return isValid;
        }
        public static Boolean IsValid(this NotaCreditoElectronica factura)
        {
            Boolean isValid = true;

            return isValid;
        }

    }
}
