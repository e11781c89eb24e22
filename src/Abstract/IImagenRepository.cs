/*
 * Contract to fetch the system Imagen, and to save or update an Imagen.
 */
using Model.Entities;

namespace Model.Abstract {
    public interface IImagenRepository {
        Imagen getSystemImage();
        void update(Imagen img);
        void save(Imagen img);
    }
}
