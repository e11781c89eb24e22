/*
 * Contract returning CreditMemo entities chosen by a from and a to DateTime.
 */
using Model.Entities;
using System;

namespace Model.Abstract
{
    public interface ICreditMemoRepository
    {
        System.Collections.Generic.IEnumerable<CreditMemo> CreditMemoByDate(DateTime from, DateTime to);
            
    }
}
