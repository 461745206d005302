/*
 * Contract for reading a category's instance elements after applying a set of Filtro conditions.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace VelroNix.RevitModel.Elementos
{
    public interface ITodosElementos
    {
        IEnumerable<Elemento> PorCategoria(int idCategoria, IEnumerable<Filtro> filtros);
    }
}
