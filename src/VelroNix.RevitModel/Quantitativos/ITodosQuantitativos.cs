/*
 * Contract that produces a Quantitativo for one parameter of a category, limited by Filtro
 * conditions.
 */
using System.Collections.Generic;
using VelroNix.RevitModel.Elementos;

namespace VelroNix.RevitModel.Quantitativos
{
    public interface ITodosQuantitativos
    {
        Quantitativo PorCategoriaAndIdParametro(int idCategoria, int idParametroParaQuantificacao, IEnumerable<Filtro> filtros);
    }
}
