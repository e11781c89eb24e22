/*
 * Stores companies through one long-lived EFDbContext. save adds a row; update and remove look the
 * row up by EmpresaId and change it, and each call ends with SaveChanges. Empresas reads without
 * tracking, so callers get detached copies and must pass them back through update for changes to
 * persist. update copies ten fields onto the tracked row, all but EmpresaId. An EmpresaId with no
 * row leaves dbEntry null, so update throws NullReferenceException and remove fails in Remove.
 */
using Microsoft.EntityFrameworkCore;
using Model.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Model.Concrete
{
    /// <summary>
    /// Companies stored in EFDbContext. Empresas is read without tracking, so it always shows the
    /// counters that the services advance through their own contexts.
    /// </summary>
    public class EFEmpresaCRRepository : Abstract.IEmpresaCRRepository
    {
        private EFDbContext context = new EFDbContext();

        public IEnumerable<Empresa> Empresas
        {
            get { return context.Empresas.AsNoTracking(); }
        }

        public void save(Empresa empresa)
        {
            context.Empresas.Add(empresa);
            context.SaveChanges();
        }

        public void update(Empresa empresa)
        {
            Empresa dbEntry = context.Empresas.Where(
                e => e.EmpresaId == empresa.EmpresaId).FirstOrDefault();
            dbEntry.Numero = empresa.Numero;
            dbEntry.Matriz = empresa.Matriz;
            dbEntry.CodigoPuntoVenta = empresa.CodigoPuntoVenta;
            dbEntry.ApiUsuario = empresa.ApiUsuario;
            dbEntry.ApiClave = empresa.ApiClave;
            dbEntry.RutaCertificado = empresa.RutaCertificado;
            dbEntry.PasswordCertificado = empresa.PasswordCertificado;
            // The counters are copied as well, so a stale copy passed here sets them back to the
            // values it was read with.
            dbEntry.NumeroComprobanteActual = empresa.NumeroComprobanteActual;
            dbEntry.NumeroComprobanteActualCreditMemo = empresa.NumeroComprobanteActualCreditMemo;
            dbEntry.NumeroComprobanteActualRecepcionDocumento = empresa.NumeroComprobanteActualRecepcionDocumento;
            context.SaveChanges();
        }

        public void remove(Empresa empresa)
        {
            Empresa dbEntry = context.Empresas.Where(
                e => e.EmpresaId == empresa.EmpresaId).FirstOrDefault();
            context.Empresas.Remove(dbEntry);
            context.SaveChanges();
        }
    }
}
