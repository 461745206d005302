/*
 * Contract with a single operation that takes a FormulaModel and returns a FormulaModel.
 */
namespace VelroNix.RevitModel.QuantitativosPorFormula
{
    public interface ITraduzExpressaoDaFormulaParaLinguagemDoRevit
    {
        FormulaModel Executa(FormulaModel formula);
    }
}
