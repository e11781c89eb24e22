/*
 * Builds the consecutive number and the longer key (clave) for an outgoing invoice, a credit memo
 * or a receiver message, from the company's codes and counters. Each createNumeros overload builds
 * the consecutive number first, because getClave embeds it in the key. The counters are only read
 * from empresa here and never advanced, so repeated calls give the same numbers until those
 * counters change elsewhere. The key also embeds the current local date, so the same inputs on
 * different days give different keys.
 */
using System;
using Model.Entities;
using Model.Helpers;

namespace Model.Concrete
{
    public class AlgoritmoClave
    {
        /// <summary>
        /// Supplies Numero, Matriz, CodigoPuntoVenta and the three document counters that every
        /// method reads.
        /// </summary>
        Model.Entities.Empresa empresa;
        /// <summary>
        /// Fixed prefix placed at the start of every key.
        /// </summary>
        private const String NUM_PAIS = "506";

        //Situacion 1 = normal:        
        //redondeada a 1 digito
        private const String SITUACION = "1";

        //0= Documentos electrónicos generados por contingencia
        //1= Todo documento electrónico que no se haya generado por contingencia
        private const String TIPO_FACTURA = "01";
        private const String TIPO_NOTADEBITO = "02";
        /// <summary>
        /// Credit memos use this code in place of TIPO_FACTURA, together with their own counter
        /// NumeroComprobanteActualCreditMemo.
        /// </summary>
        private const String TIPO_NOTACREDITO = "03";
        private const String TIPO_RECEPCIONDOCUMENTO = "05";

        public AlgoritmoClave(Empresa empresa)
        {
            this.empresa = empresa;
        }

        public FacturaNumerosGenerados createNumeros(Invoice invoice)
        {
            FacturaNumerosGenerados fng = new FacturaNumerosGenerados();
            fng.NumeroConsecutivo = getNumeroConsecutivo();
            fng.Clave = getClave(invoice.RefNumber, fng.NumeroConsecutivo);
            return fng;
        }
        public FacturaNumerosGenerados createNumeros(CreditMemo creditMemo)
        {
            FacturaNumerosGenerados fng = new FacturaNumerosGenerados();
            fng.NumeroConsecutivo = getNumeroConsecutivoCreditMemo();
            fng.Clave = getClave(creditMemo.RefNumber, fng.NumeroConsecutivo);
            return fng;
        }
        public FacturaNumerosGenerados createNumeros(MensajeReceptor mensajeReceptor)
        {
            FacturaNumerosGenerados fng = new FacturaNumerosGenerados();
            fng.NumeroConsecutivo = getNumeroConsecutivoRecepcionDocumento(mensajeReceptor);
            // The reference part of the key is the reception counter itself, not a document
            // number, because the message passes no RefNumber here.
            fng.Clave = getClave(empresa.NumeroComprobanteActualRecepcionDocumento.ToString(), fng.NumeroConsecutivo);
            return fng;
        }
        private string getClave(string refNumber, string numeroConsecutivo)
        {
            string clave = "";
            // DateTime.Now is local time, so a key built just after midnight carries the new day.
            DateTime date = DateTime.Now;
            string dia = MyHelpers.addZeros(date.Day.ToString(), 2);
            string month = MyHelpers.addZeros(date.Month.ToString(), 2);
            // Keeps the last two digits of a four-digit year.
            string year = MyHelpers.addZeros(date.Year.ToString().Substring(2, 2), 2);
            string noRef = MyHelpers.addZeros(refNumber, 8);
            string cedula = MyHelpers.addZeros(empresa.Numero, 12);
            // Order is prefix, day, month, year, cedula (width 12), consecutive number, situation
            // digit, then reference (width 8); the widths are the ones passed to addZeros.
            clave = String.Format("{0}{1}{2}{3}{4}{5}{6}{7}",
                NUM_PAIS,
                dia,
                month,
                year,
                cedula,
                numeroConsecutivo,
                SITUACION,
                noRef);
            return clave;
        }

        private string getNumeroConsecutivo()
        {
            // Counter width 10, point of sale width 5, Matriz width 3, so an invoice number reads
            // as Matriz, then point of sale, then 01, then the counter.
            string secuencial = MyHelpers.addZeros(empresa.NumeroComprobanteActual.ToString(), 10);
            string numeroConsecutivo = string.Format("{0}{1}{2}{3}",
                MyHelpers.addZeros(empresa.Matriz, 3),
                MyHelpers.addZeros(empresa.CodigoPuntoVenta, 5),
                TIPO_FACTURA,
                secuencial);
            return numeroConsecutivo;
        }
        private string getNumeroConsecutivoCreditMemo()
        {
            string secuencial = MyHelpers.addZeros(empresa.NumeroComprobanteActualCreditMemo.ToString(), 10);
            string numeroConsecutivo = string.Format("{0}{1}{2}{3}",
                MyHelpers.addZeros(empresa.Matriz, 3),
                MyHelpers.addZeros(empresa.CodigoPuntoVenta, 5),
                TIPO_NOTACREDITO,
                secuencial);
            return numeroConsecutivo;
        }
        private string getNumeroConsecutivoRecepcionDocumento(MensajeReceptor mensajeReceptor)
        {
            string secuencial = MyHelpers.addZeros(
                empresa.NumeroComprobanteActualRecepcionDocumento.ToString(),
                10);
            string numeroConsecutivo = string.Format(
                "{0}{1}{2}{3}",
                MyHelpers.addZeros(empresa.Matriz, 3),
                MyHelpers.addZeros(empresa.CodigoPuntoVenta, 5),
                MyHelpers.addZeros(mensajeReceptor.Mensaje.ToString(), 2),
                secuencial);
            return numeroConsecutivo;
        }
    }
}
