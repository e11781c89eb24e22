/*
 * Queries a SOAP status service for a CFDI and builds the query string that service expects.
 * getCompleteUUID produces the string that getSatus sends.
 */
using Model.Entities;
using Model.ServiceCFDI;
using System;

namespace Model.Concrete
{
    public class CFDISat
    {
        public StatusAcuse getSatus(string completeUUID)
        {
            StatusAcuse statusCFDI = new StatusAcuse();
            try
            {
                // The client is built from the named endpoint in configuration and is disposed
                // after the call.
                using (var client = new ConsultaCFDIServiceClient("BasicHttpBinding_IConsultaCFDIService"))
                {
                    Acuse acuse = client.Consulta(completeUUID);
                    if (acuse == null)
                    {
                        statusCFDI.Estado = "ERROR:: Acuse is null";
                    }
                    else {
                        statusCFDI.Estado = acuse.Estado;
                        statusCFDI.CodigoEstatus = acuse.CodigoEstatus;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only printed, and the caller still gets a StatusAcuse holding the
                // constructor's ND defaults.
                Console.WriteLine("ERROR::" + ex.Message);
            }
            return statusCFDI;
        }

        public string getCompleteUUID(string rfcEmisor, string rfcReceptor, string uuid,String total)
        {
            // Example: ("A", "B", "U1", "10.00") gives "?re=A&rr=B&tt=10.00&id=U1". The total
            // comes before the UUID, and no value is URL-encoded.
            string completeUUID = String.Format("?re={0}&rr={1}&tt={2}&id={3}",
                rfcEmisor,
                rfcReceptor,
                total,
                uuid
                );
            return completeUUID;
        }
    }
}
