/*
 * Implements ITodosQuantitativos by asking ITodosParametros for the parameters of one category and
 * parameter id, narrowed by the given filters, and wrapping them in a Quantitativo. Totals are
 * computed on each read of Quantitativo's properties, not here.
 */
using System.Collections.Generic;
using VelroNix.RevitModel.Elementos;
using VelroNix.RevitModel.Parametros;

namespace VelroNix.RevitModel.Quantitativos
{
    public class TodosQuantitativos : ITodosQuantitativos
    {
        private readonly ITodosParametros _todosParametros;

        public TodosQuantitativos(ITodosParametros todosParametros)
        {
            _todosParametros = todosParametros;
        }

        public Quantitativo PorCategoriaAndIdParametro(int idCategoria,
            int idParametroParaQuantificacao,
            IEnumerable<Filtro> filtros)
        {
            var parametros = _todosParametros.PorIdCategoriaAndIdParametro(idCategoria,
                idParametroParaQuantificacao,
                filtros);
            return new Quantitativo(parametros);
        }
    }
}
