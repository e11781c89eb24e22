/*
 * Spells an amount in Spanish words, followed by a peso label and the cents as NN/100, all in
 * upper case. parse splits the integer part into three-digit groups and spells each group with
 * getAsCentena. It adds millon, mil or peso words after the matching group, then rewrites ciento
 * to cien where needed and appends the fraction. Only the first three groups are read, so the
 * words reach up to the millions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Model.Concrete
{
    public class ConvertNumberToLetter
    {
        string[] UNIDADES = { "", "un ", "dos ", "tres ", "cuatro ", "cinco ", "seis ", "siete ", "ocho ", "nueve " };
        string[] DECENAS10To19 = { "diez ", "once ", "doce ", "trece ", "catorce ", "quince ", "dieciseis ", "diecisiete ", "dieciocho ", "diecinueve ", "veinte ", "treinta ", "cuarenta ", "cincuenta ", "sesenta ", "setenta ", "ochenta ", "noventa " };
        string[] DECENAS = { "", "diez ", "veinte ", "treinta ", "cuarenta ", "cincuenta ", "sesenta ", "setenta ", "ochenta ", "noventa " };
        string[] CENTENAS = { "", "ciento ", "doscientos ", "trescientos ", "cuatrocientos ", "quinientos ", "seiscientos ", "setecientos ", "ochocientos ", "novecientos " };
        string[] numeros = { "", "uno", "dos", "tres", "cuatro", "cinco", "seis", "siete", "ocho", "nueve" };

        public string parse(double number)
        {
            // Example: 1500.25 splits to [500, 1], which gives 'un mil ', then 'quinientos pesos
            // ', then '25/100', for a result of 'UN MIL QUINIENTOS PESOS 25/100'.
            List<int> parts = splitNumber(number);
            string letter = "";

            // Groups are stored least significant first, so parts[2] holds millions, parts[1]
            // thousands and parts[0] units.
            if (!(parts.Count < 3)) {
                letter += getAsCentena(parts[2]);
                letter += getMonedaMillones(number);
            }
            if (!(parts.Count < 2))
            {
                letter += getAsCentena(parts[1]);
                // A zero thousands group adds no mil, so 1000000 reads 'un millon pesos 00/100'.
                if (parts[1] != 0) letter += getMonedaMillares(number);
            }
            if (!(parts.Count < 1))
            {
                letter += getAsCentena(parts[0]);
                letter += getMoneda(number);
            }
            letter = casosEspeciales(letter,number);
            letter += getFraccion(number);
            return letter.ToUpper();
        }
        /// <summary>
        /// Walks the digits of the truncated integer from right to left and closes a group every
        /// three digits. For example, 1234567 gives [567, 234, 1] and 0 gives [0].
        /// </summary>
        private List<int> splitNumber(double number) {
            List<int> parts = new List<int>();
            // The cast drops the fraction, which getFraccion handles separately from the original
            // double.
            int data = (int)number;
            string auxStr = "";
            int count = 0;
            for (int i = data.ToString().Length-1; i >= 0; i--)
            {
                if (count  != 0 ) {
                    if (count % 3 == 0) {
                        parts.Add(int.Parse(auxStr));
                        auxStr = "";
                    }
                }
                auxStr = data.ToString()[i] + auxStr;
                count++;
            }
            if (auxStr != "") {
                parts.Add(int.Parse(auxStr));
            }
            return parts;
        }

        /// <summary>
        /// Splits a group into hundreds, tens and units. For example, 115 gives centenas 100,
        /// decenas 10 and unidades 5, and produces 'ciento quince '.
        /// </summary>
        private string getAsCentena(double number)
        {
            string letter = "";
            int unidades = (int)(number % 10);
            int decenas = (int)(number % 100 - unidades);
            int centenas = (int)(number % 1000 - unidades - decenas);
            letter += getCentena(centenas);
            // Tens and units are passed together so that getDecena can choose the words for 10 to
            // 19.
            letter += getDecena(decenas + unidades);
            letter += complemento(unidades, decenas);
            letter += getUnidad(unidades, decenas);
            return letter;
        }

        // los casos en los que se aplica regla son los que contienen la palabra ciento 
        private string casosEspeciales(string letter,double number)
        {
            // Only a bare hundred directly before a label becomes cien: 100 yields 'ciento pesos
            // ', which is rewritten, while 105 yields 'ciento cinco pesos ', which is left as is.
            if (letter.Contains("ciento pesos") ||
                letter.Contains("ciento mil ") ||
                letter.Contains("ciento millones"))
            {
                letter = letter.Replace("ciento pesos","cien pesos");
                letter = letter.Replace("ciento mil ", "cien mil ");
                letter = letter.Replace("ciento millones", "cien millones");
            }
            return letter;
        }

        private string getCentena(int number)
        {
            string letter = "";
            int centena = number / 100;
            letter = CENTENAS[centena];
            return letter;
        }

        private string complemento(int unidades , int decenas) {
            string complemento = "";
            // The y joins tens from veinte upward to a nonzero unit, so 25 gives 'veinte y cinco
            // '.
            if (decenas >= 20 && unidades > 0) {
                complemento = "y ";
            }
            return complemento;
        }
        private string getDecena(double number)
        {
            string letter = "";
            // Numbers from 10 to 19 are spelled whole here, so getUnidad must add nothing for
            // them.
            if (number >= 10 && number <= 19)
            {
                int r = (int)(number % 10);                
                letter = DECENAS10To19[r]; return letter;
            }
            else if(number >= 10 && number < 100)
            {
                int decena = (int)(number / 10);
                letter = DECENAS[decena]; 
            }
           
            return letter;
        }

        private string getUnidad(int number,int decena)
        {
            if (number <= 0) return "";
            string letter = ""; 
            // When the tens value is 10, the unit is already part of the 10 to 19 word and is left
            // out.
            if (number.ToString().Length == 1 && decena != 10)
            {
                letter = UNIDADES[number];
            }
            return letter;
        }
        public string getMonedaMillones(double number)
        {
            string aux = "millon ";
            // The plural depends on the whole amount rather than the millions group, so 1500000
            // still reads millon.
            if (number >= 2000000) {
                aux = "millones ";
            }
            return aux;
        }
        public string getMonedaMillares(double number)
        {
            string aux = "mil ";            
            return aux;
        }

        public string getMoneda(double number)
        {
            string aux = "peso ";            
            if (number > 1) {
                aux = "pesos ";
            }
            // Amounts below 1 get no label, and exactly 1 gets the singular peso.
            if (number < 1) aux = "";
            return aux ;
        }
        private string getFraccion(double number)
        {
            string fraction = "00/100";
            // The invariant culture makes the decimal separator always a period.
            if (number.ToString(CultureInfo.InvariantCulture).Contains('.'))
            {
                string[] nums = number.ToString(CultureInfo.InvariantCulture).Split('.');
                string node = nums[nums.Length - 1];
                double auxNumber = double.Parse(node);
                // A single fraction digit means tenths: 10.5 gives '50/100', while 10.05 keeps
                // '05/100'.
                if (auxNumber <= 9 && node.Length <= 1)
                {
                    auxNumber *= 10;
                    fraction = string.Format("{0}/100", auxNumber);
                }
                else {
                    fraction = string.Format("{0}/100", node);
                }

            }
            return fraction;
        }
    }
}
