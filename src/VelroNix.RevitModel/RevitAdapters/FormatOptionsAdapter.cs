using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace VelroNix.RevitModel.RevitAdapters
{
    /// <summary>
    /// Adapter Objeto <see cref="FormatOptions"/>.
    /// </summary>
    public class FormatOptionsAdapter
    {
        private readonly Parameter _parameter;

        /// <summary>
        /// Inicializa novo objeto <see cref="FormatOptionsAdapter"/>.
        /// </summary>
        /// <param name="parameter">Objeto <see cref="Parameter"/> que contem as unidades de medida.</param>
        public FormatOptionsAdapter(Parameter parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// Busca a lista de unidades de medida dos parâmetros com base no <see cref="Parameter"/>.
        /// </summary>
        public IEnumerable<string> BuscaListaDeUnidadesDeMedida()
        {
            // CriaParametroNumerico joins these with ", " into SimboloDaUnidadeDeMedida, so this
            // order is the order shown.
            return FormatOptions.GetValidSymbols(_parameter.GetUnitTypeId())
                .Select(symbolTypeId => symbolTypeId.ToString().ToLower());
        }
    }
}
