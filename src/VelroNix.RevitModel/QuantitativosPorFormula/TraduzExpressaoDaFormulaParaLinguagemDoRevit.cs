/*
 * Rewrites a formula's expression, replacing each parameter text from formula.Parametros with the
 * matching parameter's Nome as read from the first element of the category; the same FormulaModel
 * instance is modified and returned.
 */
using System.Linq;
using VelroNix.RevitModel.Elementos;

namespace VelroNix.RevitModel.QuantitativosPorFormula
{
    public class TraduzExpressaoDaFormulaParaLinguagemDoRevit : ITraduzExpressaoDaFormulaParaLinguagemDoRevit
    {
        private readonly TodosElementos _todosElementos;

        public TraduzExpressaoDaFormulaParaLinguagemDoRevit(TodosElementos todosElementos)
        {
            _todosElementos = todosElementos;
        }

        public FormulaModel Executa(FormulaModel formula)
        {
            // Longer texts are replaced first, so a text contained in another is not rewritten
            // early. First throws InvalidOperationException when the category has no elements, and
            // texts whose id the first element lacks are left unchanged.
            formula.Expressao =
                _todosElementos.PorCategoria(formula.CategoriaId, Enumerable.Empty<Filtro>())
                    .First().Parametros
                    .Where(p => formula.Parametros.ContainsKey(p.Id))
                    .OrderByDescending(p => formula.Parametros[p.Id].Length)
                    .Aggregate(formula.Expressao,
                        (expressao, parametro) =>
                        {
                            var textoParaSubstituir = formula.Parametros[parametro.Id];

                            return expressao.Replace(textoParaSubstituir, parametro.Nome);
                        });
            return formula;
        }
    }
}
