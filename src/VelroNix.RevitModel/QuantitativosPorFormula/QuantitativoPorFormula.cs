/*
 * The result of a formula quantity: the summed value and the number of elements it covers.
 */
namespace VelroNix.RevitModel.QuantitativosPorFormula
{
    public class QuantitativoPorFormula
    {
        public double Valor { get; }

        public int Quantidade { get; }

        public QuantitativoPorFormula(double valorCalculado, int quantidade)
        {
            Valor = valorCalculado;
            Quantidade = quantidade;
        }
    }
}
