/*
 * Translates Operador values into Revit rule evaluators and marks the operators that negate. A
 * negative operator maps to the same evaluator as its positive counterpart. The negation comes
 * from IsNegativo, which ParameterFilterFactory passes as the inverted flag of
 * ElementParameterFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace VelroNix.RevitModel.Elementos.Extensions
{
    public static class OperatorExtensions
    {
        /// <summary>
        /// Only the six comparison operators have a numeric evaluator; text operators such as
        /// ComecaCom reach the default branch and throw.
        /// </summary>
        public static FilterNumericRuleEvaluator AsFilterNumeric(this Operador operador)
        {
            switch (operador)
            {
                case Operador.Igual:
                    return new FilterNumericEquals();
                case Operador.MaiorQue:
                    return new FilterNumericGreater();
                case Operador.MenorQue:
                    return new FilterNumericLess();
                // An equality test; because the filter is inverted for Diferente, it keeps
                // elements whose value is not equal.
                case Operador.Diferente:
                    return new FilterNumericEquals();
                case Operador.MaiorQueOrIgual:
                    return new FilterNumericGreaterOrEqual();
                case Operador.MenorQueOrIgual:
                    return new FilterNumericLessOrEqual();
                default:
                    throw new Exception("Operação invalida");
            }
        }

        /// <summary>
        /// Exactly four operators are negative: Diferente, NaoComecaCom, NaoTerminaCom and
        /// NaoContem; every other value returns false.
        /// </summary>
        public static bool IsNegativo(this Operador operador)
        {
            var negativos = new List<Operador>
                {
                    Operador.Diferente, Operador.NaoComecaCom, Operador.NaoTerminaCom, Operador.NaoContem
                };
            return negativos.Any(op => op == operador);
        }

        /// <summary>
        /// Covers all twelve Operador values, so only a value outside the enum reaches the default
        /// branch.
        /// </summary>
        public static FilterStringRuleEvaluator AsFilterString(this Operador operador)
        {
            switch (operador)
            {
                case Operador.Igual:
                    return new FilterStringEquals();
                case Operador.MaiorQue:
                    return new FilterStringGreater();
                case Operador.MenorQue:
                    return new FilterStringLess();
                case Operador.Diferente:
                    return new FilterStringEquals();
                case Operador.MaiorQueOrIgual:
                    return new FilterStringGreaterOrEqual();
                case Operador.MenorQueOrIgual:
                    return new FilterStringLessOrEqual();
                case Operador.ComecaCom:
                    return new FilterStringBeginsWith();
                case Operador.Contem:
                    return new FilterStringContains();
                case Operador.TerminaCom:
                    return new FilterStringEndsWith();
                // Same evaluator as ComecaCom: NaoComecaCom with "ab" builds a begins-with rule,
                // and the inverted filter turns it into does-not-begin-with.
                case Operador.NaoComecaCom:
                    return new FilterStringBeginsWith();
                case Operador.NaoContem:
                    return new FilterStringContains();
                case Operador.NaoTerminaCom:
                    return new FilterStringEndsWith();
                default:
                    throw new Exception("Operação invalida");
            }
        }
    }
}
