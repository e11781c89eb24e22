/*
 * Contract to fetch one Configuracion object, and to save or update one.
 */
using Model.Entities;

namespace Model.Abstract {
    public interface IConfiguracionRepository {
        Configuracion getConfiguracion();
        void save(Configuracion configuracion);
        void update(Configuracion configuracion);
    }
}
