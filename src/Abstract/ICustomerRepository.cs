/*
 * Contract to enumerate Customer entities, save or update one, and fetch one by a string
 * reference.
 */
using Model.Entities;

namespace Model.Abstract {
    public interface ICustomerRepository {
        System.Collections.Generic.IEnumerable<Customer> Customers { get;  }
        void save(Customer customer);
        void update(Customer customer);
        Customer getCustomerBy(string customerRef);
    }
}
