/*
 * Stub ICustomerRepository: getCustomerBy fabricates a customer, and every other member throws
 * NotImplementedException.
 */
using Model.Abstract;
using Model.Entities;
using System;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockCustomerRepository : ICustomerRepository
    {
        public IEnumerable<Customer> Customers
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns a new Customer whose Nombre is the given reference, without any lookup, so
        /// repeated calls give distinct objects.
        /// </summary>
        public Customer getCustomerBy(string customerRef)
        {
            return new Customer { Nombre = customerRef };
        }

        public void save(Customer customer)
        {
            throw new NotImplementedException();
        }

        public void update(Customer customer)
        {
            throw new NotImplementedException();
        }
    }
}
