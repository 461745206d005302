/*
 * Wraps the rule from FilterRuleFactory in an ElementParameterFilter and inverts it when the
 * operator is negative, so NaoContem "x" keeps elements whose value does not contain "x".
 */
using Autodesk.Revit.DB;
using VelroNix.RevitModel.Elementos.Extensions;
using VelroNix.RevitModel.Parametros;

namespace VelroNix.RevitModel.Elementos
{
    public static class ParameterFilterFactory
    {
        public static ElementParameterFilter Create(Filtro filtro, Parameter parameter, Document document, System.Collections.Generic.HashSet<Parameter> parameters)
        {
            return new ElementParameterFilter(FilterRuleFactory.CreateFilterRule(filtro, parameter, document, parameters), filtro.Operador.IsNegativo());
        }
    }
}
