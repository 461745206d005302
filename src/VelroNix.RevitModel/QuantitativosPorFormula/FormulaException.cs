/*
 * Exception type that only forwards its message to the base Exception.
 */
using System;

namespace VelroNix.RevitModel.QuantitativosPorFormula
{
    public class FormulaException : Exception
    {
        public FormulaException(string message) : base(message)
        {
        }
    }
}
