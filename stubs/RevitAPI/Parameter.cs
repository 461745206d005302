// Stand-in for the Revit API (Autodesk.Revit.DB): parameters with storage type, unit and a value held in Revit's
// internal (foot-based) units, and a small table of units (id, label, symbols, factor from internal units).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum StorageType
    {
        None,
        Integer,
        Double,
        String,
        ElementId
    }

    public enum ParameterType
    {
        Invalid,
        Text,
        Integer,
        Number,
        Length,
        Area,
        Volume,
        Angle,
        Force,
        LinearForce,
        AreaForce,
        Moment
    }

    public class Definition
    {
        public Definition(string name, ParameterType parameterType)
        {
            Name = name;
            ParameterType = parameterType;
        }

        public string Name { get; }
        public ParameterType ParameterType { get; }
    }

    public class Parameter
    {
        private readonly object _value;
        private readonly ForgeTypeId _unitTypeId;

        public Parameter(int id, Definition definition, StorageType storageType, object value, ForgeTypeId unitTypeId = null)
        {
            Id = new ElementId(id);
            Definition = definition;
            StorageType = storageType;
            _value = value;
            _unitTypeId = unitTypeId;
        }

        public ElementId Id { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public Element Element { get; internal set; }

        public double AsDouble() => StorageType == StorageType.Double ? Convert.ToDouble(_value) : 0;
        public int AsInteger() => StorageType == StorageType.Integer ? Convert.ToInt32(_value) : 0;
        public string AsString() => StorageType == StorageType.String ? (string)_value : null;
        public ElementId AsElementId() => StorageType == StorageType.ElementId ? (ElementId)_value : ElementId.InvalidElementId;

        public ForgeTypeId GetUnitTypeId() => _unitTypeId ?? throw new InvalidOperationException($"{Definition.Name} não tem unidade.");

        /// <summary>
        /// The text is the internal value converted to the parameter's own unit, with at most two
        /// decimals, a point as separator and the first symbol. For example, 3.28084 with meters
        /// gives "1 m". Revit formats by the document's unit and format settings instead.
        /// </summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double when _unitTypeId != null:
                    return UnitUtils.ConvertFromInternalUnits(AsDouble(), _unitTypeId).ToString("0.##", CultureInfo.InvariantCulture) +
                           string.Concat(FormatOptions.GetValidSymbols(_unitTypeId).Take(1).Select(symbol => " " + symbol));
                case StorageType.ElementId:
                    return Element?.Document?.GetElement(AsElementId())?.Name;
                default:
                    return Convert.ToString(_value, CultureInfo.InvariantCulture);
            }
        }
    }

    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId)
        {
            TypeId = typeId;
        }

        public string TypeId { get; }

        public override string ToString() => TypeId;
    }

    internal class Unidade
    {
        /// <summary>
        /// Only these five units are known, and any other id throws ArgumentException. Revit knows
        /// many more.
        /// </summary>
        private static readonly Dictionary<string, Unidade> Tabela = new[]
        {
            new Unidade("general", "Geral", 1),
            new Unidade("meters", "Metros", 0.3048, "m"),
            new Unidade("squareMeters", "Metros quadrados", 0.09290304, "m²"),
            new Unidade("cubicMeters", "Metros cúbicos", 0.028316846592, "m³"),
            new Unidade("degrees", "Graus", 180 / Math.PI, "°")
        }.ToDictionary(unidade => unidade.Id);

        private Unidade(string id, string label, double fatorDasUnidadesInternas, params string[] simbolos)
        {
            Id = id;
            Label = label;
            FatorDasUnidadesInternas = fatorDasUnidadesInternas;
            Simbolos = simbolos;
        }

        public string Id { get; }
        public string Label { get; }
        public double FatorDasUnidadesInternas { get; }
        public string[] Simbolos { get; }

        public static Unidade De(ForgeTypeId unitTypeId) =>
            Tabela.TryGetValue(unitTypeId.TypeId, out var unidade) ? unidade : throw new ArgumentException($"Unidade desconhecida: {unitTypeId}");
    }

    public static class UnitUtils
    {
        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId) => value * Unidade.De(unitTypeId).FatorDasUnidadesInternas;
        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) => value / Unidade.De(unitTypeId).FatorDasUnidadesInternas;
    }

    public static class LabelUtils
    {
        public static string GetLabelForUnit(ForgeTypeId unitTypeId) => Unidade.De(unitTypeId).Label;
    }

    public class FormatOptions
    {
        /// <summary>
        /// Each symbol comes back as a ForgeTypeId holding the symbol text itself. Revit returns
        /// symbol type ids, whose text is read through LabelUtils.
        /// </summary>
        public static IList<ForgeTypeId> GetValidSymbols(ForgeTypeId unitTypeId) =>
            Unidade.De(unitTypeId).Simbolos.Select(simbolo => new ForgeTypeId(simbolo)).ToList();
    }
}
