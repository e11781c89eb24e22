// Stand-in for the QuickBooks SDK (QBFC), which is not to be had here: QuickBooks itself is the
// host program. It holds only the records that the library reads (customers, invoices, credit
// memos and their parts) as interfaces, each with one plain class of settable values, so that a
// caller can build a QuickBooks record by hand. It does not talk to QuickBooks.
using System.Collections.Generic;

namespace Interop.QBFC13
{
    /// <summary>A QuickBooks value (text, amount, date...).</summary>
    public interface IQBValue<T>
    {
        T GetValue();
    }

    public class QBValue<T> : IQBValue<T>
    {
        public QBValue(T value)
        {
            Value = value;
        }

        public T Value { get; set; }

        public T GetValue()
        {
            return Value;
        }
    }

    /// <summary>A list that QuickBooks hands out by position.</summary>
    public interface IQBList<T>
    {
        int Count { get; }
        T GetAt(int index);
    }

    public class QBList<T> : List<T>, IQBList<T>
    {
        public T GetAt(int index)
        {
            return this[index];
        }
    }

    /// <summary>A reference to another record, by its full name.</summary>
    public interface IQBRef
    {
        IQBValue<string> FullName { get; }
    }

    public class QBRef : IQBRef
    {
        public IQBValue<string> FullName { get; set; }
    }

    public interface IORRate
    {
        IQBValue<double> Rate { get; }
    }

    public class ORRate : IORRate
    {
        public IQBValue<double> Rate { get; set; }
    }

    /// <summary>A custom field: its name and its value.</summary>
    public interface IDataExtRet
    {
        IQBValue<string> DataExtName { get; }
        IQBValue<string> DataExtValue { get; }
    }

    public class DataExtRet : IDataExtRet
    {
        public IQBValue<string> DataExtName { get; set; }
        public IQBValue<string> DataExtValue { get; set; }
    }

    public interface IAddressBlock
    {
        IQBValue<string> Addr1 { get; }
        IQBValue<string> Addr2 { get; }
        IQBValue<string> Addr3 { get; }
        IQBValue<string> Addr4 { get; }
        IQBValue<string> Addr5 { get; }
    }

    public class AddressBlock : IAddressBlock
    {
        public IQBValue<string> Addr1 { get; set; }
        public IQBValue<string> Addr2 { get; set; }
        public IQBValue<string> Addr3 { get; set; }
        public IQBValue<string> Addr4 { get; set; }
        public IQBValue<string> Addr5 { get; set; }
    }

    public interface ICustomerRet
    {
        IQBValue<string> FullName { get; }
        IQBValue<string> AltPhone { get; }
        IQBValue<string> Email { get; }
        IQBValue<string> AccountNumber { get; }
        IQBRef CustomerTypeRef { get; }
        IAddressBlock BillAddressBlock { get; }
    }

    public class CustomerRet : ICustomerRet
    {
        public IQBValue<string> FullName { get; set; }
        public IQBValue<string> AltPhone { get; set; }
        public IQBValue<string> Email { get; set; }
        public IQBValue<string> AccountNumber { get; set; }
        public IQBRef CustomerTypeRef { get; set; }
        public IAddressBlock BillAddressBlock { get; set; }
    }

    /// <summary>The fields that an invoice line and a credit memo line share.</summary>
    public interface ILineRet
    {
        IQBValue<double> Quantity { get; }
        IQBValue<string> UnitOfMeasure { get; }
        IQBValue<string> Desc { get; }
        IORRate ORRate { get; }
        IQBValue<double> Amount { get; }
        IQBRef ItemRef { get; }
        IQBValue<double> TaxAmount { get; }
        IQBRef SalesTaxCodeRef { get; }
    }

    public class LineRet : ILineRet
    {
        public IQBValue<double> Quantity { get; set; }
        public IQBValue<string> UnitOfMeasure { get; set; }
        public IQBValue<string> Desc { get; set; }
        public IORRate ORRate { get; set; }
        public IQBValue<double> Amount { get; set; }
        public IQBRef ItemRef { get; set; }
        public IQBValue<double> TaxAmount { get; set; }
        public IQBRef SalesTaxCodeRef { get; set; }
    }

    /// <summary>An invoice line; a group line has no InvoiceLineRet.</summary>
    public interface IORInvoiceLineRet
    {
        ILineRet InvoiceLineRet { get; }
    }

    public class ORInvoiceLineRet : IORInvoiceLineRet
    {
        public ILineRet InvoiceLineRet { get; set; }
    }

    public interface IORInvoiceLineRetList : IQBList<IORInvoiceLineRet>
    {
    }

    public class ORInvoiceLineRetList : QBList<IORInvoiceLineRet>, IORInvoiceLineRetList
    {
    }

    /// <summary>A credit memo line; a group line has no CreditMemoLineRet.</summary>
    public interface IORCreditMemoLineRet
    {
        ILineRet CreditMemoLineRet { get; }
    }

    public class ORCreditMemoLineRet : IORCreditMemoLineRet
    {
        public ILineRet CreditMemoLineRet { get; set; }
    }

    public interface IORCreditMemoLineRetList : IQBList<IORCreditMemoLineRet>
    {
    }

    public class ORCreditMemoLineRetList : QBList<IORCreditMemoLineRet>, IORCreditMemoLineRetList
    {
    }

    /// <summary>The header fields that an invoice and a credit memo share.</summary>
    public interface ITxnRet
    {
        IQBValue<string> TxnID { get; }
        IQBValue<string> RefNumber { get; }
        IQBValue<System.DateTime> TxnDate { get; }
        IQBValue<string> Memo { get; }
        IQBRef CustomerRef { get; }
        IQBValue<double> ExchangeRate { get; }
        IQBValue<double> Subtotal { get; }
        IQBValue<double> SalesTaxTotal { get; }
        IQBValue<string> PONumber { get; }
        IQBRef TermsRef { get; }
        IQBRef ShipMethodRef { get; }
        IQBList<IDataExtRet> DataExtRetList { get; }
    }

    public interface IInvoiceRet : ITxnRet
    {
        IQBRef TemplateRef { get; }
        IQBValue<System.DateTime> DueDate { get; }
        IQBValue<double> SalesTaxPercentage { get; }
        IORInvoiceLineRetList ORInvoiceLineRetList { get; }
    }

    public interface ICreditMemoRet : ITxnRet
    {
        IQBValue<double> TotalAmount { get; }
        IORCreditMemoLineRetList ORCreditMemoLineRetList { get; }
    }

    public class TxnRet : ITxnRet
    {
        public IQBValue<string> TxnID { get; set; }
        public IQBValue<string> RefNumber { get; set; }
        public IQBValue<System.DateTime> TxnDate { get; set; }
        public IQBValue<string> Memo { get; set; }
        public IQBRef CustomerRef { get; set; }
        public IQBValue<double> ExchangeRate { get; set; }
        public IQBValue<double> Subtotal { get; set; }
        public IQBValue<double> SalesTaxTotal { get; set; }
        public IQBValue<string> PONumber { get; set; }
        public IQBRef TermsRef { get; set; }
        public IQBRef ShipMethodRef { get; set; }
        public IQBList<IDataExtRet> DataExtRetList { get; set; }
    }

    public class InvoiceRet : TxnRet, IInvoiceRet
    {
        public IQBRef TemplateRef { get; set; }
        public IQBValue<System.DateTime> DueDate { get; set; }
        public IQBValue<double> SalesTaxPercentage { get; set; }
        public IORInvoiceLineRetList ORInvoiceLineRetList { get; set; }
    }

    public class CreditMemoRet : TxnRet, ICreditMemoRet
    {
        public IQBValue<double> TotalAmount { get; set; }
        public IORCreditMemoLineRetList ORCreditMemoLineRetList { get; set; }
    }
}
