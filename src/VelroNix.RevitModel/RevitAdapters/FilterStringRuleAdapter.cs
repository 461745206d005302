using Autodesk.Revit.DB;
using VelroNix.RevitModel.Elementos;
using VelroNix.RevitModel.Elementos.Extensions;

namespace VelroNix.RevitModel.RevitAdapters
{
    /// <summary>
    /// Adapter Objeto <see cref="FilterStringRule"/>.
    /// </summary>
    public class FilterStringRuleAdapter
    {
        private readonly Filtro _filtro;

        public FilterStringRuleAdapter(Filtro filtro)
        {
            _filtro = filtro;
        }

        /// <summary>
        /// Cria e retorna o objeto <see cref="FilterStringRule"/>.
        /// </summary>
        /// <param name="parameterValueProvider">Objeto <see cref="ParameterValueProvider"/>.</param>
        public FilterStringRule CriaFilterStringRule(ParameterValueProvider parameterValueProvider)
        {
            // The final false makes the comparison case-insensitive. Valor must hold a string, or
            // the cast throws before the rule is built.
            return new FilterStringRule(parameterValueProvider, _filtro.Operador.AsFilterString(), (string)_filtro.Valor, false);
        }
    }
}
