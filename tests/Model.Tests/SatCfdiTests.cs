/*
 * Queries CFDISat against a SatCfdiServer started on the port of the
 * BasicHttpBinding_IConsultaCFDIService setting and checks the state and status code for each
 * document. With no server running, it checks the "ND" fallback values and the error text written
 * to the console.
 */
using Model.Concrete;
using Model.Entities;
using SatCfdi;
using System;
using System.Configuration;
using System.IO;
using Xunit;

namespace Model.Tests
{
    public class SatCfdiTests
    {
        [Fact]
        public void EstadoDeUnCfdiEnElSat()
        {
            int port = new Uri(ConfigurationManager.AppSettings["BasicHttpBinding_IConsultaCFDIService"]).Port;
            var sat = new CFDISat();
            using (var server = new SatCfdiServer(port))
            {
                server.Start();

                // getCompleteUUID combines issuer, receiver, UUID and total into one query. The
                // third query differs only in its total and is not found, so the total is part of
                // the match.
                StatusAcuse vigente = sat.getSatus(sat.getCompleteUUID("AAA010101AAA", "XAXX010101000", "6F1A2B3C-4D5E-4F60-8A7B-9C0D1E2F3A4B", "1130.00"));
                StatusAcuse cancelado = sat.getSatus(sat.getCompleteUUID("AAA010101AAA", "BBB020202BB2", "0B1C2D3E-4F50-4617-A8B9-C0D1E2F3A4B5", "580.5"));
                StatusAcuse otroTotal = sat.getSatus(sat.getCompleteUUID("AAA010101AAA", "XAXX010101000", "6F1A2B3C-4D5E-4F60-8A7B-9C0D1E2F3A4B", "1131.00"));

                Assert.Equal("Vigente", vigente.Estado);
                Assert.Equal("S - Comprobante obtenido satisfactoriamente.", vigente.CodigoEstatus);
                Assert.Equal("Cancelado", cancelado.Estado);
                Assert.Equal("No Encontrado", otroTotal.Estado);
                Assert.Equal("N - 602: Comprobante no encontrado.", otroTotal.CodigoEstatus);
            }
        }

        [Fact]
        public void SinServicioQuedaNoDisponible()
        {
            var consola = new StringWriter();
            // Console output is captured and restored in finally, so a failed assert does not
            // leave it redirected.
            TextWriter original = Console.Out;
            Console.SetOut(consola);
            try
            {
                var sat = new CFDISat();
                // No server is listening here, so getSatus does not throw: it returns "ND" and
                // writes an "ERROR::" line.
                StatusAcuse estado = sat.getSatus(sat.getCompleteUUID("AAA010101AAA", "XAXX010101000", "6F1A2B3C-4D5E-4F60-8A7B-9C0D1E2F3A4B", "1130.00"));

                Assert.Equal("ND", estado.Estado);
                Assert.Equal("ND", estado.CodigoEstatus);
            }
            finally
            {
                Console.SetOut(original);
            }
            Assert.StartsWith("ERROR::", consola.ToString());
        }
    }
}
