/*
 * Extension helpers that zero-pad strings, round decimals and format dates as yyyyMMdd text.
 */
using System;

namespace Model.Helpers
{
    public static class MyHelpers
    {
        /// <summary>
        /// Left-pads with zeros up to the given length, so "7" with 2 gives "07". Null, empty or
        /// longer input comes back unchanged.
        /// </summary>
        public static string addZeros(this string str, int maxLengthWithZeros)
        {
            String newStr = str;
            if (!string.IsNullOrEmpty(str))
            {
                if (!(str.Length > maxLengthWithZeros))
                {
                    for (int i = newStr.Length; i < maxLengthWithZeros; i++)
                    {
                        newStr = "0" + newStr;
                    }
                }
            }
            return newStr;
        }

        public static decimal toRound(this decimal value,int numberDecimals)
        {
            decimal result = Math.Round(value, numberDecimals);
            return result;
        }

        public static string toFormatOtrosDateTime(this DateTime date)
        {
            String otrosDate = String.Format("{0}{1}{2}", date.Year, date.Month.ToString().addZeros(2), date.Day.ToString().addZeros(2));
            // DateTime.MinValue formats as "1", "01", "01", giving "10101", so both checks turn it
            // into an empty string.
            if (date.Equals(DateTime.MinValue) || otrosDate.Equals("10101"))
            {
                otrosDate = "";
            }

            return otrosDate;
        }

    }
}
