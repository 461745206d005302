/*
 * Contract for reading a category's parameters, either all or only the numeric ones, and for
 * listing Parametro entries for one parameter id within a category, limited by Filtro conditions.
 */
using System.Collections.Generic;
using VelroNix.RevitModel.Elementos;

namespace VelroNix.RevitModel.Parametros
{
    public interface ITodosParametros
    {
        HashSet<Parametro> NumericosPor(int idCategoria);
        HashSet<Parametro> Por(int idCategoria);
        List<Parametro> PorIdCategoriaAndIdParametro(int idCategoria, int idParametroParaQuantificacao, IEnumerable<Filtro> filtros);
    }
}
