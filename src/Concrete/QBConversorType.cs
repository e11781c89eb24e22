using Interop.QBFC13;
using System;

namespace Model.Concrete
{
    /// <summary>
    /// Reads QuickBooks values into plain types. A missing value gives null, DateTime.MinValue or
    /// 0, so optional fields can be read without checks.
    /// </summary>
    public class QBConversorType
    {
        public static string parseToString(IQBValue<string> value)
        {
            return value?.GetValue();
        }

        public static DateTime parseToDate(IQBValue<DateTime> value)
        {
            return value == null ? DateTime.MinValue : value.GetValue();
        }

        /// <summary>
        /// QuickBooks hands amounts, rates and quantities out as double; the entities keep them
        /// as decimal.
        /// </summary>
        public static decimal parseToDouble(IQBValue<double> value)
        {
            return value == null ? 0 : Convert.ToDecimal(value.GetValue());
        }
    }
}
