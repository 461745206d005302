/*
 * Queries one category's non-type elements through the repository's collector. The Filtro overload
 * applies the conditions through WithFilter and maps each element to an Elemento. The other two
 * overloads take prebuilt Revit filters or rules and return elements or their ids.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using VelroNix.RevitModel.Elementos.Extensions;
using VelroNix.RevitModel.Parametros;

namespace VelroNix.RevitModel.Elementos
{
    public class TodosElementos : RevitRepository, ITodosElementos
    {
        public TodosElementos(Document document) : base(document)
        {
        }

        public IEnumerable<Elemento> PorCategoria(int idCategoria, IEnumerable<Filtro> filtros)
        {
            // Filtering by category gives every element the Category that AsElemento requires, and
            // ToList runs the query at once.
            return FilteredElementCollector.OfCategoryId(idCategoria).WhereElementIsNotElementType().WithFilter(idCategoria, filtros, Document).Select(element => element.AsElemento()).ToList();
        }

        public IEnumerable<Element> Por(int idCategoria, ElementParameterFilter filtro)
        {
            return FilteredElementCollector.OfCategoryId(idCategoria).WhereElementIsNotElementType().WherePasses(filtro).ToList();
        }

        public IEnumerable<ElementId> PorCategoria(int idCategoria, List<FilterRule> filtros)
        {
            // All the rules go into one ElementParameterFilter, so an element must pass every rule
            // to be returned.
            return FilteredElementCollector.OfCategoryId(idCategoria).WhereElementIsNotElementType().WherePasses(new ElementParameterFilter(filtros)).Select(element => element.Id).ToList();
        }
    }
}
