/*
 * Maps Revit elements to the plugin's Elemento and tells whether an element has a numeric
 * parameter. AsElemento gets its parameters from ParametersFrom, which appends the type's
 * parameters after the instance's for family instances and walls. It then keeps only the
 * parameters that have a unit type and converts each one with AsParametro.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using VelroNix.RevitModel.Parametros;

namespace VelroNix.RevitModel.Elementos.Extensions
{
    public static class ElementExtension
    {
        public static Elemento AsElemento(this Element element)
        {
            // Element.Category is read directly, so an element without a category fails here with
            // a NullReferenceException.
            return new Elemento
            {
                Id = element.Id.IntegerValue,
                Nome = element.Name,
                CategoriaId = element.Category.Id.IntegerValue,
                Parametros = ParametersFrom(element).Where(parameter => parameter.HasUnitType()).
                    Select(parameter => parameter.AsParametro()).ToList()
            };
        }

        private static IEnumerable<Parameter> ParametersFrom(Element element)
        {
            switch (element)
            {
                // Instance parameters come first and the symbol's follow; Concat keeps both lists
                // whole, so a parameter present on both appears twice.
                case FamilyInstance familyInstance:
                {
                    return familyInstance.GetOrderedParameters()
                        .Concat(familyInstance.Symbol.GetOrderedParameters()).ToList();
                }
                case Wall wall:
                {
                    return wall.GetOrderedParameters()
                        .Concat(wall.WallType.GetOrderedParameters()).ToList();
                }
                default:
                {
                    return element.GetOrderedParameters();
                }
            }
        }

        /// <summary>
        /// Scans the element's Parameters set and returns true at the first parameter that
        /// IsNumeric accepts; an empty set gives false.
        /// </summary>
        public static bool HasNumericParameter(this Element element)
        {
            return element.Parameters.Cast<Parameter>().ToList().Exists(parameter => parameter.IsNumeric());
        }
    }
}
