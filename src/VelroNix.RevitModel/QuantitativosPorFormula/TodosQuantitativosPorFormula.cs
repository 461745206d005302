/*
 * Evaluates a formula for each element of its category that passes the filters. It uses mXparser
 * with each element's parameter values as arguments, then returns the sum together with the
 * element count.
 */
using System.Collections.Generic;
using System.Linq;
using org.mariuszgromada.math.mxparser;
using VelroNix.RevitModel.Elementos;

namespace VelroNix.RevitModel.QuantitativosPorFormula
{
    public class TodosOsQuantitativosPorFormula : ITodosQuantitativosPorFormula
    {
        private readonly TodosElementos _todosElementos;

        public TodosOsQuantitativosPorFormula(TodosElementos todosElementos)
        {
            _todosElementos = todosElementos;
        }

        public QuantitativoPorFormula Executa(FormulaModel formula,
            IEnumerable<Filtro> filtros)
        {
            var elementos = _todosElementos.PorCategoria(formula.CategoriaId, filtros);

            // Each element gets its own Expression built from the same translated text. With no
            // elements the total is 0, and a NaN result from any element makes the total NaN.
            var valorTotal = elementos
                .Select(elemento => elemento.AsArgumentoDeFormula(formula))
                .Select(arguments => CriaExpressao(formula, arguments))
                .Aggregate(0d, (acc, expression) => acc + expression.calculate());

            return new QuantitativoPorFormula(valorTotal, elementos.Count());
        }

        private static Expression CriaExpressao(FormulaModel formula, Argument[] arguments)
        {
            var expression = new Expression(formula.ExpressaoMatematicaTraduzida, arguments);

            // The syntax is checked for each element before calculating, so one failing element
            // ends the whole run with FormulaException instead of returning a partial sum.
            if (!expression.checkSyntax())
            {
                throw new FormulaException("Fórmula inválida");
            }
            return expression;
        }
    }
}
