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
            return FilteredElementCollector.OfCategoryId(CreateElementId(idCategoria)).ToList();
        }
        private static ElementId CreateElementId(int id)
        {
            #pragma warning disable CS0618
            return new ElementId(id);
            #pragma warning restore CS0618
        }
    }
}
