/*
 * Wraps a Revit Parameter to tell whether its definition's ParameterType can carry a measurement
 * unit.
 */
using Autodesk.Revit.DB;

namespace VelroNix.RevitModel.RevitAdapters
{
    public class ParameterTypeAdapter
    {
        private readonly Parameter _parameter;

        public ParameterTypeAdapter(Parameter parameter)
        {
            _parameter = parameter;
        }
        
        /// <summary>
        /// Retorna se o objeto <see cref="Parameter"/> pode possuir unidade de medida.
        /// </summary>
        public bool HasUnitType()
        {
            // The nine listed types return true directly. Any other type returns true only when
            // its underlying integer value exceeds 100, and the listed types match first whatever
            // their values.
            return _parameter.Definition.ParameterType switch
            {
                ParameterType.Number or
                ParameterType.Length or
                ParameterType.Area or
                ParameterType.Volume or
                ParameterType.Angle or
                ParameterType.Force or
                ParameterType.LinearForce or
                ParameterType.AreaForce or
                ParameterType.Moment => true,
                var parameterType => (int)parameterType > 100
            };
        }
    }
}
