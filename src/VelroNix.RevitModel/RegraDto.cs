/*
 * Pairs a category id with its Revit filter rules; the list passed in is stored as is, not copied.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace VelroNix.RevitModel
{
    public class RegraDto
    {
        public RegraDto(int idCategoria, List<FilterRule> filtros)
        {
            Filtros = filtros;
            IdCategoria = idCategoria;
        }

        public List<FilterRule> Filtros { get; }
        public int IdCategoria { get; }
    }
}
