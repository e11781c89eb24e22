/*
 * Checks the key and consecutive number that AlgoritmoClave builds for an invoice, a credit memo
 * and a receptor message. It uses a company held only in memory and rebuilds each expected string
 * piece by piece from the company's branch, point of sale, tax number and per-document counters.
 */
using Model.Concrete;
using Model.Entities;
using System;
using Xunit;

namespace Model.Tests
{
    public class ClaveTests
    {
        /// <summary>
        /// Matriz "2" and CodigoPuntoVenta "15" pad to the "00200015" prefix, and each counter
        /// gives the ten-digit sequence for its own document kind.
        /// </summary>
        private static readonly Empresa empresa = new Empresa
        {
            Numero = "3101123456", Matriz = "2", CodigoPuntoVenta = "15",
            NumeroComprobanteActual = 7, NumeroComprobanteActualCreditMemo = 3, NumeroComprobanteActualRecepcionDocumento = 5
        };

        private static void revisarClave(FacturaNumerosGenerados numeros, string tipo, string secuencial, string referencia)
        {
            // The key embeds today's date as day, month and two-digit year, so the expected value
            // is rebuilt when the check runs.
            string fecha = DateTime.Now.ToString("ddMMyy");
            Assert.Equal(20, numeros.NumeroConsecutivo.Length);
            Assert.Equal("00200015" + tipo + secuencial, numeros.NumeroConsecutivo);
            Assert.Equal(50, numeros.Clave.Length);
            // The lengths add up: 3 + 6 date digits + 12-digit padded tax number + 20-digit
            // consecutive + 1 + 8-digit reference = 50.
            Assert.Equal("506" + fecha + "003101123456" + numeros.NumeroConsecutivo + "1" + referencia, numeros.Clave);
        }

        [Fact]
        public void FacturaNotaDeCreditoYMensajeTienenClaveYConsecutivoCompletos()
        {
            var algoritmo = new AlgoritmoClave(empresa);

            // Invoice: counter 7 pads to ten digits, and RefNumber 1001 pads to eight as the
            // reference.
            revisarClave(algoritmo.createNumeros(new Invoice { RefNumber = "1001" }), "01", "0000000007", "00001001");
            revisarClave(algoritmo.createNumeros(new CreditMemo { RefNumber = "55" }), "03", "0000000003", "00000055");
            // The receptor message's type is its Mensaje (1 accepted, 3 rejected), and its
            // reference is the receptor counter itself.
            revisarClave(algoritmo.createNumeros(new MensajeReceptor { Mensaje = 3 }), "03", "0000000005", "00000005");
        }
    }
}
