/*
 * Contract to query RegistroHistorial entries by date range, by tipo, by search text or all
 * together, to test whether one exists, and to update one.
 */
using Model.Entities;
using System;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface IRegistroHistorialRepository
    {
        IEnumerable<RegistroHistorial> getBy(DateTime from, DateTime to);
        IEnumerable<RegistroHistorial> getByTipo(string tipo);
        IEnumerable<RegistroHistorial> getAll();
        IEnumerable<RegistroHistorial> getBy(string txtToSearch);
        /// <summary>
        /// Two exist overloads: one keyed by txnId, the other by a clave and emisor pair.
        /// </summary>
        bool exist(string txnId);
        bool exist(string clave, string emisor);
        bool update(RegistroHistorial registro);
    }
}
