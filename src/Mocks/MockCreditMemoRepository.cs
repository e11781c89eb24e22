/*
 * In-memory ICreditMemoRepository holding two empty CreditMemo objects.
 */
using Model.Abstract;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Model.Mocks
{
    public class MockCreditMemoRepository : ICreditMemoRepository
    {
        private List<CreditMemo> creditMemos;

        public MockCreditMemoRepository()
        {
            creditMemos = new List<CreditMemo>();
            creditMemos.Add(new CreditMemo { });
            creditMemos.Add(new CreditMemo { });
        }

        /// <summary>
        /// Ignores both dates and returns the same two memos for any range asked for.
        /// </summary>
        public IEnumerable<CreditMemo> CreditMemoByDate(DateTime from, DateTime to)
        {
            return creditMemos;
        }
    }
}
