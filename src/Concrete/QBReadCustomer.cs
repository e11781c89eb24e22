/*
 * Builds a Customer entity from a QuickBooks customer result. Contact fields are copied,
 * getNumeroTelefono turns the alternate phone into an integer, and getOtrasSenas joins the five
 * billing address lines into one space-separated string.
 */
using Interop.QBFC13;
using Model.Entities;

namespace Model.Concrete
{
    public class QBReadCustomer
    {
        public static Customer readCustomerFromCustomerRet(ICustomerRet customerRet)
        {

            var customer = new Customer();
            // AltPhone goes through int.TryParse, so only plain digits survive: "88881234" becomes
            // 88881234, while "8888-1234", a number too large for int, or a missing phone all give
            // 0.
            customer.NumTelefono = getNumeroTelefono(customerRet.AltPhone?.GetValue().ToString());
            customer.CorreoElectronico = customerRet.Email?.GetValue().ToString();
            // FullName is read without null-conditionals, so the result must carry it.
            customer.Nombre = customerRet.FullName.GetValue().ToString();
            customer.AccountNo = customerRet.AccountNumber?.GetValue()?.ToString() ?? "";
            customer.CustomerType = customerRet.CustomerTypeRef?.FullName?.GetValue().ToString() ?? "";
            customer.OtrasSenas = getOtrasSenas(customerRet);

            return customer;
        }

        private static string getOtrasSenas(ICustomerRet customerRet)
        {
            string addr1 = customerRet.BillAddressBlock?.Addr1?.GetValue() + " " ?? "";
            string addr2 = customerRet.BillAddressBlock?.Addr2?.GetValue() + " " ?? "";
            string addr3 = customerRet.BillAddressBlock?.Addr3?.GetValue() + " " ?? "";
            string addr4 = customerRet.BillAddressBlock?.Addr4?.GetValue() + " " ?? "";
            string addr5 = customerRet.BillAddressBlock?.Addr5?.GetValue() + " " ?? "";

            return $"{addr1}{addr2}{addr3}{addr4}{addr5}";


        }

        private static int getNumeroTelefono(string altPhone)
        {
            int numeroTelefonico = 0;

            if (!string.IsNullOrEmpty(altPhone))
            {
                int.TryParse(altPhone, out numeroTelefonico);
            }

            return numeroTelefonico;
        }
    }
}
