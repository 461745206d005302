using Autodesk.Revit.DB;
using VelroNix.RevitModel;

namespace VelroNix.RevitModel.RevitAdapters
{
    public class UnitUtilsAdapter
    {
        private readonly Parameter _parameter;

        public UnitUtilsAdapter(Parameter parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// Realiza a conversão dos valores internos do Revit (armazenado em pés) para decimal.
        /// </summary>
        public decimal ConverteValoresInternosDecimal()
        {
            // Example: a length stored as 1 foot with a meters unit gives 0.3048. The decimal cast
            // throws OverflowException for NaN or infinity.
            return (decimal)UnitUtils.ConvertFromInternalUnits(_parameter.AsDouble(), _parameter.GetUnitTypeId());
        }

        /// <summary>
        /// Realiza a conversão do valor informado para as unidades internas do Revit (armazenado em pés).
        /// </summary>
        /// <returns>Valor convertido.</returns>
        public double ConverteValoresInternosDouble(double valor)
        {
            // Inverse of ConverteValoresInternosDecimal: 3 with a meters unit gives about 9.8425.
            return UnitUtils.ConvertToInternalUnits(valor, _parameter.GetUnitTypeId());
        }
    }
}
