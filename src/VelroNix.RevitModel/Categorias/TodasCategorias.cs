/*
 * Reads categories from the Revit document held by the repository base class, either from the
 * document's category settings or by scanning elements through the base's
 * FilteredElementCollector. The two scanning queries keep only non-type, view-independent
 * elements, drop those without a category and convert each Category to Categoria. Because
 * Categoria equality uses only the Id, each HashSet holds one entry per category, however many
 * elements share it.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using VelroNix.RevitModel.Elementos.Extensions;

namespace VelroNix.RevitModel.Categorias
{
    public class TodasCategorias : RevitRepository, ITodasCategorias
    {
        public TodasCategorias(Document document) : base(document)
        {
        }

        public List<Categoria> Existentes()
        {
            // Lists every category in the document settings, used or not, so it can hold
            // categories the scanning queries never return.
            return Document.Settings.Categories.Cast<Category>().Select(CategoryComoCategoria).ToList();
        }

        public HashSet<Categoria> UtilizadasNoDocumento()
        {
            return FilteredElementCollector.
                WhereElementIsNotElementType().
                WhereElementIsViewIndependent().
                Select(element => element.Category).
                Where(categoria => categoria != null).
                Select(CategoryComoCategoria).ToHashSet();
        }

        public HashSet<Categoria> UtilizadasNoDocumentoQuePossuemParametrosNumericos()
        {
            return FilteredElementCollector.
                WhereElementIsNotElementType().
                WhereElementIsViewIndependent().Where(element => element.HasNumericParameter()).
                Select(element => element.Category).
                Where(categoria => categoria != null).
                Select(CategoryComoCategoria).ToHashSet();
        }

        private static Categoria CategoryComoCategoria(Category category)
        {
            return category.AsCategoria();
        }
    }
}
