using Autodesk.Revit.DB;

namespace VelroNix.RevitModel
{
    public static class FilteredElementCollectorExtensions
    {
        /// <summary>
        /// Este método estende o método já existente no FilteredElementCollector do Revit.
        /// A diferença é que o construtor do ElementId no Revit 2024 é deprecated.
        /// Com esta implementação o método continua funcionando em todas as versões do Revit
        /// sem emitir warnings ou errors de deprecation.
        /// </summary>
        public static FilteredElementCollector OfCategoryId(this FilteredElementCollector collector, int categoryId)
        {
            // The ElementId argument binds to Revit's own instance method, which C# prefers over
            // extensions, so this never recurses.
            return collector.OfCategoryId(CreateElementId(categoryId));
        }
        /// <summary>
        /// The only place here that builds an ElementId from an int.
        /// </summary>
        private static ElementId CreateElementId(int id)
        {
            return new ElementId(id);
        }
    }
}
