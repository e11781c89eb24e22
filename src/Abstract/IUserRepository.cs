/*
 * Contract to save, remove or update a User, each with a bool result, and to enumerate User
 * entities.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface IUserRepository
    {
        bool save(User user);
        bool remove(User user);
        bool update(User user);

        IEnumerable<User> Users { get; }

    }
}
