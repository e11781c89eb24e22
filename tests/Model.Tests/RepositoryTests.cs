/*
 * Checks the EF repositories against the shared database. Reading the configuration returns a
 * stored row, and updates persist. Updates made through any repository instance are seen by later
 * reads. Companies are saved, changed and removed, and changes made through a separate EFDbContext
 * are seen by the repository.
 */
using Model.Concrete;
using Model.Entities;
using System.Linq;
using Xunit;

namespace Model.Tests
{
    public class RepositoryTests
    {
        [Fact]
        public void ConfiguracionSeLeeSeCreaYSeActualiza()
        {
            var repositorio = new EFConfiguracionRepository();
            Configuracion configuracion = repositorio.getConfiguracion();
            // An id above zero shows the configuration came from a stored row.
            Assert.True(configuracion.ConfiguracionId > 0);

            configuracion.UrlFacturacion = "http://127.0.0.1:9/recepcion/";
            configuracion.Produccion = true;
            configuracion.CarpetaFactura = "facturas";
            repositorio.update(configuracion);

            using (var context = new EFDbContext())
            {
                Configuracion guardada = context.Configuraciones.Single(c => c.ConfiguracionId == configuracion.ConfiguracionId);
                Assert.Equal("http://127.0.0.1:9/recepcion/", guardada.UrlFacturacion);
                Assert.True(guardada.Produccion);
                Assert.Equal("facturas", guardada.CarpetaFactura);
            }
            // A new repository returns the very same object, so the configuration is cached beyond
            // any one repository instance.
            Assert.Same(configuracion, new EFConfiguracionRepository().getConfiguracion());

            // An update through another repository, with another object, is what is read next.
            new EFConfiguracionRepository().update(new Configuracion { ConfiguracionId = configuracion.ConfiguracionId, UrlFacturacion = "http://127.0.0.1:9/otra/" });
            Assert.Equal("http://127.0.0.1:9/otra/", new EFConfiguracionRepository().getConfiguracion().UrlFacturacion);
            // Produccion is set back to false, because the stored row and its cache outlive this
            // test.
            configuracion.Produccion = false;
            repositorio.update(configuracion);
        }

        [Fact]
        public void EmpresaSeGuardaSeCambiaYSeBorra()
        {
            // The default URL is used; this test sends nothing.
            Empresa empresa = TestSupport.prepararEmpresa();
            var repositorio = new EFEmpresaCRRepository();

            Empresa guardada = repositorio.Empresas.Single();
            Assert.Equal("3101123456", guardada.Numero);
            // 7 is the counter prepararEmpresa stores.
            Assert.Equal(7, guardada.NumeroComprobanteActual);

            guardada.ApiClave = "otra";
            guardada.NumeroComprobanteActualCreditMemo = 9;
            repositorio.update(guardada);
            Empresa cambiada = new EFEmpresaCRRepository().Empresas.Single();
            Assert.Equal("otra", cambiada.ApiClave);
            Assert.Equal(9, cambiada.NumeroComprobanteActualCreditMemo);

            // The services advance the counters through their own context; the repository sees it.
            using (var context = new EFDbContext())
            {
                context.Empresas.First().NumeroComprobanteActual++;
                context.SaveChanges();
            }
            // The counter went from 7 to 8 through the separate context, and a new query through
            // the repository sees it.
            Assert.Equal(8, repositorio.Empresas.Single().NumeroComprobanteActual);

            // The object removed is the one prepararEmpresa returned, not the one loaded here.
            repositorio.remove(empresa);
            Assert.Empty(repositorio.Empresas);
        }
    }
}
