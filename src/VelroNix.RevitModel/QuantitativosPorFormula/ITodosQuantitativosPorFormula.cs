/*
 * Contract that turns a FormulaModel together with Filtro conditions into a
 * QuantitativoPorFormula.
 */
using System.Collections.Generic;
using VelroNix.RevitModel.Elementos;

namespace VelroNix.RevitModel.QuantitativosPorFormula
{
    public interface ITodosQuantitativosPorFormula
    {
        QuantitativoPorFormula Executa(FormulaModel formula, IEnumerable<Filtro> filtros);
    }
}
