using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using VelroNix.RevitModel.Elementos;
using VelroNix.RevitModel.RevitAdapters;
using ElementId = Autodesk.Revit.DB.ElementId;

namespace VelroNix.RevitModel.Parametros
{
    public class TodosParametros : RevitRepository, ITodosParametros
    {
        /// <summary>
        /// The source of filtered, already converted elements; only the three-argument lookup uses
        /// it.
        /// </summary>
        private readonly ITodosElementos _todosElementos;

        public TodosParametros(Document document, ITodosElementos todosElementos) : base(document)
        {
            _todosElementos = todosElementos;
        }

        /// <summary>
        /// Parameters of every element in the category are flattened, so the same parameter appears
        /// once per element. Because Parametro equality uses Id only, the HashSet keeps the first
        /// one seen for each Id, together with that element's value.
        /// </summary>
        public HashSet<Parametro> NumericosPor(int idCategoria) =>
            GetElementosPor(idCategoria)
                .SelectMany(element => element.GetOrderedParameters().ToList())
                .Where(parameter => parameter.IsNumeric())
                .Select(ParameterComoParametro)
                .ToHashSet();

        /// <summary>
        /// Flattens parameters the same way as NumericosPor, but keeps any valid parameter, numeric
        /// or text.
        /// </summary>
        public HashSet<Parametro> Por(int idCategoria) =>
            GetElementosPor(idCategoria)
                .SelectMany(element => element.GetOrderedParameters().ToList())
                .Where(parameter => parameter.IsValid())
                .Select(ParameterComoParametro)
                .ToHashSet();

        /// <summary>
        /// Unlike the other lookups, this one applies the filters and keeps one entry per matching
        /// element, duplicates included, so each element's own value for the parameter is
        /// available.
        /// </summary>
        public List<Parametro> PorIdCategoriaAndIdParametro(int idCategoria, int idParametroParaQuantificacao, IEnumerable<Filtro> filtros) =>
            _todosElementos.PorCategoria(idCategoria, filtros)
                .SelectMany(elemento => elemento.Parametros)
                .Where(parametro => parametro.Id == idParametroParaQuantificacao)
                .ToList();

        /// <summary>
        /// Returns the Revit Parameter from the first element, in collector order, that has this
        /// id. First throws InvalidOperationException when no element of the category has it.
        /// </summary>
        public Parameter PorIdCategoriaAndIdParametro(int idCategoria, int idParametro)=>
            new FilteredElementCollector(Document)
                .OfCategoryId(new ElementId(idCategoria))
                .ToList()
                .SelectMany(element => element.GetOrderedParameters().ToList())
                .First(parameter => parameter.Id.IntegerValue == idParametro);

        /// <summary>
        /// Reads element.Parameters rather than the ordered list, and merges parameters that show
        /// the same display string, as judged by ParameterEqualityComparer, which gives the
        /// distinct values found across the category.
        /// </summary>
        public HashSet<Parameter> OpcoesParaParametroDoTipoElementId(int idCategoria, int idParametroDoFiltro) =>
            new FilteredElementCollector(Document)
                .OfCategoryId(new ElementId(idCategoria))
                .SelectMany(element => element.Parameters.Cast<Parameter>().ToList())
                .Where(parameter => parameter.Id.IntegerValue == idParametroDoFiltro)
                .Distinct(new ParameterEqualityComparer())
                .ToHashSet();

        private static Parametro ParameterComoParametro(Parameter parameter) => parameter.AsParametro();

        /// <summary>
        /// Two parameters are equal when they are the same instance, or when they have the same
        /// runtime type and the same non-null AsValueString.
        /// </summary>
        private sealed class ParameterEqualityComparer : IEqualityComparer<Parameter>
        {
            public bool Equals(Parameter x, Parameter y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                // A parameter without a display string never equals a different instance, so
                // Distinct does not merge such entries.
                if(x.AsValueString() == null || y.AsValueString() == null) return false;

                return x.AsValueString().Equals(y.AsValueString());
            }

            public int GetHashCode(Parameter obj) => obj.ToString().ToLower().GetHashCode();
        }
    }

    public static class ParameterExtensions
    {
        /// <summary>
        /// Numeric parameters get units and a numeric Valor. Any other parameter keeps only its
        /// name and display string, which leaves Valor null, so Parametro.IsTexto is true for it.
        /// </summary>
        public static Parametro AsParametro(this Parameter parameter) =>
            IsNumeric(parameter)
                ? CriaParametroNumerico(parameter)
                : new Parametro(parameter.Id.IntegerValue)
                {
                    Nome = parameter.Definition.Name,
                    ValorTexto = parameter.AsValueString()
                };

        private static Parametro CriaParametroNumerico(Parameter parameter)
        {
            // These defaults remain when DeveAtribuirUnidadeDeMedida returns false.
            var unidadeDeMedida = "vb";
            var simboloUnidadeDeMedida = "vb";

            if (DeveAtribuirUnidadeDeMedida(parameter))
            {
                var adapter = new LabelUnitAdapter(parameter);
                unidadeDeMedida = adapter.BuscaLabelDaUnidadeDeMedida();
                simboloUnidadeDeMedida = GetSimboloUnidadeDeMedida(parameter);
            }

            return new Parametro(parameter.Id.IntegerValue)
            {
                Nome = parameter.Definition.Name,
                UnidadeDeMedida = unidadeDeMedida,
                SimboloDaUnidadeDeMedida = simboloUnidadeDeMedida,
                Valor = GetValorParametro(parameter)
            };
        }

        /// <summary>
        /// Any storage other than Integer passes the first test; for Integer storage the result
        /// depends on the second test.
        /// </summary>
        private static bool DeveAtribuirUnidadeDeMedida(Parameter parameter) =>
            !IsValueInteger(parameter) || (IsValueInteger(parameter) && parameter.GetType().IsValueType);

        /// <summary>
        /// IsValid runs first and &amp;&amp; short-circuits, so a parameter whose storage type
        /// cannot be read is rejected before the unit check.
        /// </summary>
        public static bool IsNumeric(this Parameter parameter) => parameter.IsValid() &&
            parameter.HasUnitType() &&
            (parameter.StorageType == StorageType.Double ||
             parameter.StorageType == StorageType.Integer);

        public static bool IsValueInteger(this Parameter parameter) => parameter.StorageType == StorageType.Integer;
        public static bool IsValueString(this Parameter parameter) => parameter.StorageType == StorageType.String;
        public static bool IsValueElementId(this Parameter parameter) => parameter.StorageType == StorageType.ElementId;

        public static bool IsValid(this Parameter parameter)
        {
            try
            {
                var storageType = parameter.StorageType;
                return (
                    parameter.Definition != null &&
                    (storageType == StorageType.Double ||
                     storageType == StorageType.Integer || storageType == StorageType.String
                     || storageType == StorageType.ElementId)
                );
            }
            catch (Exception e)
            {
                // Reading StorageType or Definition may throw; the exception is printed to the
                // console and the parameter counts as invalid instead of aborting the whole query.
                Console.WriteLine(e);
                return false;
            }
        }

        public static bool HasUnitType(this Parameter parameter) =>
            new ParameterTypeAdapter(parameter).HasUnitType();

        private static string GetSimboloUnidadeDeMedida(Parameter parameter) =>
            string.Join(", ", UnitSymbolTypesString(parameter));

        private static IEnumerable<string> UnitSymbolTypesString(Parameter parameter) =>
            new FormatOptionsAdapter(parameter).BuscaListaDeUnidadesDeMedida();

        /// <summary>
        /// An integer is taken as is and widened to decimal; any other value is converted by the
        /// adapter, and the Valor setter then rounds it to four places.
        /// </summary>
        private static decimal GetValorParametro(Parameter parameter) => parameter.StorageType == StorageType.Integer
            ? parameter.AsInteger()
            : new UnitUtilsAdapter(parameter).ConverteValoresInternosDecimal();
    }

    /// <summary>
    /// A parameter on the model side: numeric, with Valor and unit texts, or text, with ValorTexto.
    /// Which kind it is depends only on whether Valor has been set.
    /// </summary>
    public class Parametro
    {
        public int Id { get; }

        public string Nome { get; set; }

        public string UnidadeDeMedida { get; set; }

        public string SimboloDaUnidadeDeMedida { get; set; }

        private decimal? _valor;

        public Parametro(int id)
        {
            Id = id;
        }

        public decimal? Valor
        {
            get => this._valor;
            // Null assignments are ignored, so once a value is set the parameter stays numeric.
            // Values are rounded to four decimals with Math.Round's default round-to-even rule,
            // for example 2.71828 becomes 2.7183 and 0.00005 becomes 0.0000.
            set
            {
                if (value != null)
                {
                    this._valor = Math.Round((decimal) value, 4);
                }
            }
        }


        public string ValorTexto { get; set; }

        public bool IsNumerico => Valor != null;
        public bool IsTexto => Valor == null;

        /// <summary>
        /// A new operator list is built on every read.
        /// </summary>
        public IEnumerable<OperadorFrontEnd> Operadores => IsNumerico
            ? OperadoresPorParametro.OperadoresNumericos()
            : OperadoresPorParametro.OperadoresTextuais();

        /// <summary>
        /// Equality and hash use Id only, ignoring name, value and units, which lets a set drop the
        /// same parameter seen on several elements.
        /// </summary>
        private bool Equals(Parametro other) => this.Id == other.Id;

        public override bool Equals(object obj)
        {
            if (obj == null) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            return obj.GetType() == GetType() && this.Equals((Parametro) obj);
        }

        public override int GetHashCode() => this.Id.GetHashCode();
    }
}
