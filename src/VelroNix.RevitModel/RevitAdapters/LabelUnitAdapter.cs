using Autodesk.Revit.DB;

namespace VelroNix.RevitModel.RevitAdapters
{
    public class LabelUnitAdapter
    {
        private readonly Parameter _parameter;

        public LabelUnitAdapter(Parameter parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// Retorna o rótulo de a unidade de medida do <see cref="Parameter"/>
        /// </summary>
        public string BuscaLabelDaUnidadeDeMedida()
        {
            // Reached only from CriaParametroNumerico, after the parameter passed IsNumeric and so
            // has a unit type.
            return LabelUtils.GetLabelForUnit(_parameter.GetUnitTypeId());
        }
    }
}
