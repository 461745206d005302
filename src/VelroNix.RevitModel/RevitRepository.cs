/*
 * Base for repositories reading one Revit document: the FilteredElementCollector property builds a
 * new collector on each access, so filters applied by one query never carry into the next.
 */
using Autodesk.Revit.DB;

using System.Collections.Generic;
using System.Linq;

namespace VelroNix.RevitModel
{
    public abstract class RevitRepository
    {
        protected Document Document { get; }
        protected FilteredElementCollector FilteredElementCollector => new FilteredElementCollector(Document);

        protected RevitRepository(Document document)
        {
            Document = document;
        }
        protected IEnumerable<Element> GetElementosPor(int idCategoria)
        {
            return FilteredElementCollector.OfCategoryId(idCategoria).ToList();
        }
    }
}
