/*
 * Creates a Revit ParameterFilterElement for one category inside its own transaction and attaches
 * rule filters to it. Each element is named from a fixed prefix plus a new GUID, so repeated calls
 * get distinct names. Rules are first narrowed to those whose parameters apply to the category,
 * and an empty rule list takes a separate path with a single placeholder rule. Both success paths
 * commit before returning. Any exception is written to the console and rethrown, with the
 * transaction left uncommitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;

namespace VelroNix.RevitModel
{
    [Transaction(TransactionMode.Manual)]
    public class ParameterFilterElementFactory
    {
        private const string ParameterFilterElementVelroNix = "ParameterFilterElement-VelroNix";
        private readonly Document _document;

        public ParameterFilterElementFactory(Document document)
        {
            _document = document;
        }

        public ParameterFilterElement CriaParameterFilterElement(int idCategoria, List<FilterRule> filtros)
        {
            try
            {
                ParameterFilterElement parameterFilterElement;
                using (Transaction transaction = new Transaction(_document, "transaction"))
                {
                    transaction.Start();

                    parameterFilterElement = ParameterFilterElement.Create(
                        _document,
                        ParameterFilterElementVelroNix + $"-{Guid.NewGuid()}",
                        new List<ElementId>()
                        {
                            new ElementId(idCategoria)
                        });

                    // The early return must commit too, so CriaFiltroApenasDaCategoria commits the
                    // same transaction it is handed.
                    if (filtros.Count == 0)
                    {
                        return CriaFiltroApenasDaCategoria(parameterFilterElement, transaction);
                    }

                    // This builds a new list and leaves the caller's list untouched. If every rule
                    // is dropped, the element is committed with only its category and no element
                    // filter.
                    filtros = RemoveFiltrosInvalidosParaACategoria(idCategoria, filtros);
                    if (filtros.Count > 0)
                    {
                        // The remaining rules go into one ElementParameterFilter with its inverted
                        // flag set to true.
                        parameterFilterElement.SetElementFilter(
                            new ElementParameterFilter(
                                filtros, true));
                    }

                    transaction.Commit();
                    return parameterFilterElement;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        private static ParameterFilterElement CriaFiltroApenasDaCategoria(ParameterFilterElement parameterFilterElement,
            Transaction transaction)
        {
            parameterFilterElement.SetElementFilter(
                new ElementParameterFilter(
                    new List<FilterRule>()
                    {
                        new FilterElementIdRule(
                            new ParameterValueProvider(ElementId.InvalidElementId),
                            new FilterNumericEquals(),
                            ElementId.InvalidElementId
                        )
                    },
                    false));
            transaction.Commit();
            return parameterFilterElement;
        }

        /// <summary>
        /// Each rule is tested on its own in a single-rule filter, so one inapplicable rule does
        /// not discard the rest, and order is kept.
        /// </summary>
        private List<FilterRule> RemoveFiltrosInvalidosParaACategoria(int idCategoria, List<FilterRule> filtros)
        {
            return filtros
                .Where(filtro => PodeAplicarParameterFilter(idCategoria, new ElementParameterFilter(filtro, true)))
                .ToList();
        }

        private bool PodeAplicarParameterFilter(int idCategoria, ElementFilter elementParameterFilter)
        {
            return ParameterFilterElement.AllRuleParametersApplicable(
                _document,
                new List<ElementId>
                {
                    new ElementId(idCategoria)
                },
                elementParameterFilter);
        }
    }
}
