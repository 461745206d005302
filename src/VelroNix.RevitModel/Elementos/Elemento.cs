/*
 * Represents an element by id, name, category and its Parametro list, and turns the values of the
 * parameters a formula uses into mXparser arguments so the formula can be evaluated once per
 * element.
 */
using System.Collections.Generic;
using System.Linq;
using VelroNix.RevitModel.Parametros;
using VelroNix.RevitModel.QuantitativosPorFormula;

namespace VelroNix.RevitModel.Elementos
{
    public class Elemento
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public int CategoriaId { get; set; }

        public IReadOnlyList<Parametro> Parametros { get; set; }

        /// <summary>
        /// Keeps only parameters whose Id is a key of formula.Parametros, so other parameters of
        /// the element never reach the expression.
        /// </summary>
        public org.mariuszgromada.math.mxparser.Argument[] AsArgumentoDeFormula(FormulaModel formula)
        {
            return Parametros
                .Where(p => formula.Parametros.ContainsKey(p.Id))
                .Select(parametro => CriaArgumentoParaFormula(formula, parametro))
                .ToArray();
        }

        /// <summary>
        /// Builds an argument definition of the form "name = value" from the normalized name and
        /// the value in invariant culture, so the decimal separator is always a dot; for example,
        /// name area with Valor 12.5 gives "area = 12.5".
        /// </summary>
        private static org.mariuszgromada.math.mxparser.Argument
            CriaArgumentoParaFormula(FormulaModel formula, Parametro parametro) =>
            new org.mariuszgromada.math.mxparser.Argument(
                $"{formula.ParametrosNormalizados[parametro.Id]} = {parametro.Valor?.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
    }
}
