/*
 * Holds the header of the GF addenda. The constructor sets every string field to empty except the
 * payment-terms group, which gets fixed defaults for net payment sixty days after the invoice
 * date. It also sets ReferenceDate to the current local time. Callers then overwrite whichever
 * fields they need.
 */
using Model.Helpers;
using System;

namespace Model.Entities
{
    public class AddendaHeaderGF
    {
        public AddendaHeaderGF()
        {
            TipoComprobante = "";
            UniqueCreatorIdentification = "";
            ImporteEnLetra = "";
            OrderReferenceIdentification = "";
            // DateTime.Now is local time taken at construction, so an object built earlier keeps
            // that moment until ReferenceDate is overwritten.
            ReferenceDate = DateTime.Now;
            EntityType = "";
            NoteReferenceIdentification = "";
            BuyerGLN = "";
            BuyerContactName = "";
            SellerGLN = "";
            SellerAlternatePartyIdentification = "";
            ShipToGLN = "";
            ShipToNameAddress = "";
            ShipToStreetAdrees = "";
            ShipToCityAddress = "";
            ShipToPostalCodeAddress = "";
            CurrencyISO = "";
            CurrencyRateOfChange = "";
            // The day count appears both in TimeValuePeriod and in the text of
            // SpecialInstructionAAB, so the two have to be changed together by hand to stay
            // consistent.
            PaymentTermsEvent = "DATE_OF_INVOICE";
            PaymentTermsRelationTime = "REFERENCE_AFTER";
            NetPaymentTermsType = "BASIC_NET";
            TimePeriod = "DAYS";
            TimeValuePeriod = "60";
            SpecialInstructionAAB = "60 dias fecha factura";
        }

        /// <summary>
        /// Integer key, left at zero by the constructor.
        /// </summary>
        public int AdendaHeaderGFId { get; set; }

        public string TipoComprobante { get; set; }

        public string UniqueCreatorIdentification { get; set; }

        public string ImporteEnLetra { get; set; }

        public string OrderReferenceIdentification { get; set; }

        public DateTime ReferenceDate { get; set; }

        public string EntityType { get; set; }

        public string NoteReferenceIdentification { get; set; }

        public string BuyerGLN { get; set; }

        public string BuyerContactName { get; set; }

        public string SellerGLN { get; set; }

        public string SellerAlternatePartyIdentification { get; set; }

        public string ShipToGLN { get; set; }

        public string ShipToNameAddress { get; set; }

        public string ShipToStreetAdrees { get; set; }

        public string ShipToCityAddress { get; set; }

        public string ShipToPostalCodeAddress { get; set; }

        public string CurrencyISO { get; set; }

        public string CurrencyRateOfChange { get; set; }

        public string PaymentTermsEvent { get; set; }

        public string PaymentTermsRelationTime { get; set; }

        public string NetPaymentTermsType { get; set; }

        public string TimePeriod { get; set; }

        public string TimeValuePeriod { get; set; }

        public string SpecialInstructionAAB { get; set; }
    }
}
