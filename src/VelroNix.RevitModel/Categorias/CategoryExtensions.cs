/*
 * Converts a Revit Category into the plugin's Categoria, copying the integer value of its element
 * id and its display name.
 */
using Autodesk.Revit.DB;

namespace VelroNix.RevitModel.Categorias
{
    public static class CategoryExtensions
    {
        public static Categoria AsCategoria(this Category category)
        {
            return new Categoria
            {
                Id = category.Id.IntegerValue,
                Nome = category.Name
            };
        }
    }
}
