// Stand-in for the Revit API (Autodesk.Revit.DB): the element collector and the parameter filters, which really filter
// the in-memory document: category, element type or instance, view-specific, and parameter rules on
// string, integer, double (with epsilon) and element-id values, alone or in a list, inverted or not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Enumerating a collector that has no filter applied yields every element in the document
    /// here. Revit throws until at least one filter has been applied.
    /// </summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private List<Element> _elements;

        public FilteredElementCollector(Document document)
        {
            _elements = document.Elements.ToList();
        }

        public FilteredElementCollector OfCategoryId(ElementId categoryId) => Narrow(element => element.Category?.Id == categoryId);
        public FilteredElementCollector WhereElementIsNotElementType() => Narrow(element => !(element is ElementType));
        public FilteredElementCollector WhereElementIsViewIndependent() => Narrow(element => element.OwnerViewId == ElementId.InvalidElementId);
        public FilteredElementCollector WherePasses(ElementFilter filter) => Narrow(filter.PassesFilter);

        private FilteredElementCollector Narrow(Func<Element, bool> predicate)
        {
            _elements = _elements.Where(predicate).ToList();
            return this;
        }

        public IEnumerator<Element> GetEnumerator() => _elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class ElementParameterFilter : ElementFilter
    {
        private readonly IList<FilterRule> _rules;
        private readonly bool _inverted;

        public ElementParameterFilter(FilterRule rule, bool inverted) : this(new List<FilterRule> { rule }, inverted)
        {
        }

        public ElementParameterFilter(IList<FilterRule> rules) : this(rules, false)
        {
        }

        public ElementParameterFilter(IList<FilterRule> rules, bool inverted)
        {
            _rules = rules;
            _inverted = inverted;
        }

        public IList<FilterRule> GetRules() => _rules.ToList();

        public override bool PassesFilter(Element element) => _rules.All(rule => rule.ElementPasses(element)) != _inverted;
    }

    public class ParameterValueProvider
    {
        public ParameterValueProvider(ElementId parameter)
        {
            Parameter = parameter;
        }

        public ElementId Parameter { get; }
    }

    public abstract class FilterRule
    {
        private readonly ParameterValueProvider _valueProvider;
        private readonly StorageType _storageType;

        protected FilterRule(ParameterValueProvider valueProvider, StorageType storageType)
        {
            _valueProvider = valueProvider;
            _storageType = storageType;
        }

        public ElementId GetRuleParameter() => _valueProvider.Parameter;

        public bool ElementPasses(Element element)
        {
            var parameter = element.GetOrderedParameters().FirstOrDefault(p => p.Id == GetRuleParameter());
            return parameter != null && parameter.StorageType == _storageType && Compares(parameter);
        }

        protected abstract bool Compares(Parameter parameter);
    }

    public class FilterStringRule : FilterRule
    {
        private readonly FilterStringRuleEvaluator _evaluator;
        private readonly string _ruleString;
        private readonly bool _caseSensitive;

        public FilterStringRule(ParameterValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString, bool caseSensitive)
            : base(valueProvider, StorageType.String)
        {
            _evaluator = evaluator;
            _ruleString = ruleString ?? "";
            _caseSensitive = caseSensitive;
        }

        protected override bool Compares(Parameter parameter) =>
            _evaluator.Evaluate(parameter.AsString() ?? "", _ruleString, _caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
    }

    public abstract class FilterNumericValueRule : FilterRule
    {
        private readonly FilterNumericRuleEvaluator _evaluator;

        protected FilterNumericValueRule(ParameterValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, StorageType storageType)
            : base(valueProvider, storageType)
        {
            _evaluator = evaluator;
        }

        protected override bool Compares(Parameter parameter) => _evaluator.Evaluate(Comparison(parameter));

        protected abstract int Comparison(Parameter parameter);
    }

    public class FilterIntegerRule : FilterNumericValueRule
    {
        private readonly int _ruleValue;

        public FilterIntegerRule(ParameterValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, int ruleValue)
            : base(valueProvider, evaluator, StorageType.Integer)
        {
            _ruleValue = ruleValue;
        }

        protected override int Comparison(Parameter parameter) => parameter.AsInteger().CompareTo(_ruleValue);
    }

    public class FilterDoubleRule : FilterNumericValueRule
    {
        private readonly double _ruleValue;
        private readonly double _epsilon;

        public FilterDoubleRule(ParameterValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, double ruleValue, double epsilon)
            : base(valueProvider, evaluator, StorageType.Double)
        {
            _ruleValue = ruleValue;
            _epsilon = epsilon;
        }

        protected override int Comparison(Parameter parameter)
        {
            var diferenca = parameter.AsDouble() - _ruleValue;
            return Math.Abs(diferenca) <= _epsilon ? 0 : Math.Sign(diferenca);
        }
    }

    public class FilterElementIdRule : FilterNumericValueRule
    {
        private readonly ElementId _ruleValue;

        public FilterElementIdRule(ParameterValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, ElementId ruleValue)
            : base(valueProvider, evaluator, StorageType.ElementId)
        {
            _ruleValue = ruleValue;
        }

        protected override int Comparison(Parameter parameter) => parameter.AsElementId().IntegerValue.CompareTo(_ruleValue.IntegerValue);
    }

    public static class ParameterFilterRuleFactory
    {
        public static FilterRule CreateEqualsRule(ElementId parameter, ElementId value) =>
            new FilterElementIdRule(new ParameterValueProvider(parameter), new FilterNumericEquals(), value);
    }

    public abstract class FilterNumericRuleEvaluator
    {
        internal abstract bool Evaluate(int comparison);
    }

    public class FilterNumericEquals : FilterNumericRuleEvaluator
    {
        internal override bool Evaluate(int comparison) => comparison == 0;
    }

    public class FilterNumericGreater : FilterNumericRuleEvaluator
    {
        internal override bool Evaluate(int comparison) => comparison > 0;
    }

    public class FilterNumericGreaterOrEqual : FilterNumericRuleEvaluator
    {
        internal override bool Evaluate(int comparison) => comparison >= 0;
    }

    public class FilterNumericLess : FilterNumericRuleEvaluator
    {
        internal override bool Evaluate(int comparison) => comparison < 0;
    }

    public class FilterNumericLessOrEqual : FilterNumericRuleEvaluator
    {
        internal override bool Evaluate(int comparison) => comparison <= 0;
    }

    public abstract class FilterStringRuleEvaluator
    {
        internal abstract bool Evaluate(string value, string ruleString, StringComparison comparison);
    }

    public class FilterStringEquals : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string ruleString, StringComparison comparison) => string.Compare(value, ruleString, comparison) == 0;
    }

    public class FilterStringGreater : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string ruleString, StringComparison comparison) => string.Compare(value, ruleString, comparison) > 0;
    }

    public class FilterStringGreaterOrEqual : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string ruleString, StringComparison comparison) => string.Compare(value, ruleString, comparison) >= 0;
    }

    public class FilterStringLess : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string ruleString, StringComparison comparison) => string.Compare(value, ruleString, comparison) < 0;
    }

    public class FilterStringLessOrEqual : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string ruleString, StringComparison comparison) => string.Compare(value, ruleString, comparison) <= 0;
    }

    public class FilterStringBeginsWith : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string ruleString, StringComparison comparison) => value.StartsWith(ruleString, comparison);
    }

    public class FilterStringContains : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string ruleString, StringComparison comparison) => value.IndexOf(ruleString, comparison) >= 0;
    }

    public class FilterStringEndsWith : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string ruleString, StringComparison comparison) => value.EndsWith(ruleString, comparison);
    }

    public class ParameterFilterElement : Element
    {
        private readonly ICollection<ElementId> _categories;
        private ElementFilter _elementFilter;

        private ParameterFilterElement(int id, string name, ICollection<ElementId> categories) : base(id, name, null)
        {
            _categories = categories;
        }

        /// <summary>
        /// The filter element is added without any open transaction. Revit requires one for this
        /// change to the document, as for any other.
        /// </summary>
        public static ParameterFilterElement Create(Document document, string name, ICollection<ElementId> categories) =>
            document.Add(new ParameterFilterElement(document.NextId(), name, categories.ToList()));

        public void SetElementFilter(ElementFilter elementFilter) => _elementFilter = elementFilter;
        public ElementFilter GetElementFilter() => _elementFilter;
        public ICollection<ElementId> GetCategories() => _categories.ToList();

        public static bool AllRuleParametersApplicable(Document document, ICollection<ElementId> categories, ElementFilter elementFilter)
        {
            var parametrosDasCategorias = document.Elements
                .Where(element => element.Category != null && categories.Contains(element.Category.Id))
                .SelectMany(element => element.GetOrderedParameters())
                .Select(parameter => parameter.Id)
                .ToList();
            return ((ElementParameterFilter)elementFilter).GetRules().All(rule => parametrosDasCategorias.Contains(rule.GetRuleParameter()));
        }
    }
}
