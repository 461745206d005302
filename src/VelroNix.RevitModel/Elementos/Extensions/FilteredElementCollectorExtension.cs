using System.Linq;
using Autodesk.Revit.DB;
using VelroNix.RevitModel.Parametros;
using System.Collections.Generic;

namespace VelroNix.RevitModel.Elementos.Extensions
{
    public static class FilteredElementCollectorExtension
    {
        public static FilteredElementCollector WithFilter(this FilteredElementCollector filteredElementCollector, int idCategoria, IEnumerable<Filtro> filtros, Document document)
        {
            filtros.Select(filtro =>
            {
                var parameters = ParametersCom(idCategoria, filtro.IdParametroDoFiltro, document);
                // The set's enumeration order decides which parameter counts as first; a Filtro
                // with no matching parameter yields null and is skipped rather than failing.
                var parameter = parameters.FirstOrDefault();

                if (parameter != null)
                {
                    return ParameterFilterFactory.Create(filtro, parameter, document, parameters);
                }
                return null;
            }).Where(elementParameterFilter => elementParameterFilter != null).ToList().ForEach(elementParameterFilter =>
                {
                    // Each WherePasses narrows the same collector in place, so an element must
                    // pass all the filters; the ToList before ForEach builds every filter before
                    // any is applied.
                    filteredElementCollector.WherePasses(elementParameterFilter);
                });

            return filteredElementCollector;
        }

        private static HashSet<Parameter> ParametersCom(int idCategoria, int idParametroDoFiltro, Document document)
        {
            return new TodosParametros(document, new TodosElementos(document)).OpcoesParaParametroDoTipoElementId(idCategoria, idParametroDoFiltro);
        }
    }
}
