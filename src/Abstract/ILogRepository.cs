/*
 * Contract to save a Log, with a bool result, and to enumerate Log entities.
 */
using Model.Entities;

namespace Model.Abstract
{
    public interface ILogRepository
    {
        bool save(Log log);
        System.Collections.Generic.IEnumerable<Log> Logs { get; }
    }
}
