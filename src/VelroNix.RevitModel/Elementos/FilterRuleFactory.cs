/*
 * Builds the Revit FilterRule for one Filtro and picks the rule kind from the storage type of a
 * sample parameter: string, integer, element id, or double as the fallback. Every rule reads its
 * value through a ParameterValueProvider keyed by the Filtro's parameter id. Element-id parameters
 * are matched by name: the code searches the elements the candidate parameters point to for one
 * whose name satisfies the operator, and the rule tests for that element's id. Negation is left to
 * the caller, which inverts the ElementParameterFilter.
 */
using Autodesk.Revit.DB;
using VelroNix.RevitModel.Elementos.Extensions;
using VelroNix.RevitModel.Parametros;
using VelroNix.RevitModel.RevitAdapters; 
using System;
using System.Linq;
using System.Collections.Generic;

namespace VelroNix.RevitModel.Elementos
{
    public static class FilterRuleFactory
    {
        /// <summary>
        /// Tolerance given to FilterDoubleRule, so values closer together than this compare as
        /// equal.
        /// </summary>
        private const double Epsilon = 0.000001;

        public static FilterRule CreateFilterRule(Filtro filtro, Parameter parameter, Document document, HashSet<Parameter> parameters)
        {
            // Order matters: the first storage check that holds picks the rule, and a parameter
            // that is not string, integer or element id is treated as double.
            if (parameter.IsValueString()) return CreateFilterStringRule(filtro);

            if (parameter.IsValueInteger()) return CreateFilterIntegerRule(filtro);

            if (parameter.IsValueElementId()) return CreateFilterElementIdRule(filtro, document, parameters);

            return CreateFilterDoubleRule(filtro, parameter);
        }
        
        private static FilterStringRule CreateFilterStringRule(Filtro filtro)
        {
            return new FilterStringRuleAdapter(filtro).CriaFilterStringRule(ParameterValueProvider(filtro));
        }

        private static FilterIntegerRule CreateFilterIntegerRule(Filtro filtro)
        {
            // Valor goes through ToString and int.Parse, so a null Valor throws
            // NullReferenceException and text that is not an integer throws FormatException.
            return new FilterIntegerRule(ParameterValueProvider(filtro), filtro.Operador.AsFilterNumeric(), int.Parse(filtro.Valor.ToString())); 
        }

        private static ParameterValueProvider ParameterValueProvider(Filtro filtro)
        {
            // The Filtro's parameter id is used directly as the ElementId of the parameter whose
            // value the rule reads.
            return new ParameterValueProvider(new ElementId(filtro.IdParametroDoFiltro));
        }

        private static FilterDoubleRule CreateFilterDoubleRule(Filtro filtro, Parameter parameter)
        {
            return new FilterDoubleRule(ParameterValueProvider(filtro), filtro.Operador.AsFilterNumeric(), new UnitUtilsAdapter(parameter).ConverteValoresInternosDouble(Convert.ToDouble(filtro.Valor)), Epsilon);
        }

        private static FilterRule CreateFilterElementIdRule(Filtro filtro, Document document, HashSet<Parameter> parameters)
        {
            // Each candidate is read as an element id and resolved in the document; ids that
            // resolve to nothing are dropped, and the first element whose name satisfies the
            // operator is taken.
            var element = parameters.ToList().Select(parameter => document.GetElement(parameter.AsElementId())).Where(parameterElement => parameterElement != null).FirstOrDefault(FiltroElementId(filtro));

            // With no matching element, the rule compares against InvalidElementId, so it matches
            // only elements whose parameter holds that id, or every other element when the filter
            // is inverted.
            if (element == null)
                return DummyFilterElementIdRule(filtro);
            
            // An equality rule on the found element's id; a negative operator still relies on the
            // caller inverting the filter.
            return ParameterFilterRuleFactory.CreateEqualsRule(new ElementId(filtro.IdParametroDoFiltro), element.Id);
        }

        private static FilterElementIdRule DummyFilterElementIdRule(Filtro filtro)
        {
            return new FilterElementIdRule(ParameterValueProvider(filtro), new FilterNumericEquals(), ElementId.InvalidElementId);
        }

        private static Func<Element, bool> FiltroElementId(Filtro filtro)
        {
            // Valor must be a string: any other type throws InvalidCastException at the cast, and
            // null throws at ToLower. Lowering both sides makes the name match case-insensitive.
            var valorDoFiltroMinusculo = ((string)filtro.Valor).ToLower();

            switch (filtro.Operador)
            {
                case Operador.Igual:
                    return element => element.Name.ToLower().Equals(valorDoFiltroMinusculo);
                case Operador.ComecaCom:
                    return element => element.Name.ToLower().StartsWith(valorDoFiltroMinusculo);
                // Negative operators test the positive condition here, because the whole filter is
                // inverted afterwards.
                case Operador.NaoComecaCom:
                    return element => element.Name.ToLower().StartsWith(valorDoFiltroMinusculo);
                case Operador.Contem:
                    return element => element.Name.ToLower().Contains(valorDoFiltroMinusculo);
                case Operador.NaoContem:
                    return element => element.Name.ToLower().Contains(valorDoFiltroMinusculo);
                case Operador.TerminaCom:
                    return element => element.Name.ToLower().EndsWith(valorDoFiltroMinusculo);
                case Operador.NaoTerminaCom:
                    return element => element.Name.ToLower().EndsWith(valorDoFiltroMinusculo);
                case Operador.Diferente:
                    return element => element.Name.ToLower().Equals(valorDoFiltroMinusculo);
                // The ordering operators compare name lengths: with Valor "abc", MaiorQue accepts
                // any name longer than three characters.
                case Operador.MaiorQue:
                    return element => element.Name.ToLower().Length > valorDoFiltroMinusculo.Length;
                case Operador.MaiorQueOrIgual:
                    return element => element.Name.ToLower().Length >= valorDoFiltroMinusculo.Length;
                case Operador.MenorQue:
                    return element => element.Name.ToLower().Length < valorDoFiltroMinusculo.Length;
                case Operador.MenorQueOrIgual:
                    return element => element.Name.ToLower().Length <= valorDoFiltroMinusculo.Length;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
