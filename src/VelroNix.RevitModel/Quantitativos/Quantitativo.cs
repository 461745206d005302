/*
 * Aggregates a list of parameters: Valor sums only non-null values, while Quantidade counts every
 * entry. For 2.5, null and 1.5, that gives Valor 4.0 and Quantidade 3.
 */
using System.Collections.Generic;
using System.Linq;
using VelroNix.RevitModel.Parametros;

namespace VelroNix.RevitModel.Quantitativos
{
    public class Quantitativo
    {
        private readonly List<Parametro> _parametros;

        public Quantitativo(List<Parametro> parametros)
        {
            _parametros = parametros;
        }

        public decimal Valor => _parametros
            .Where(parametro => parametro.Valor != null)
            .Select(parametro => parametro.Valor!.Value)
            .Sum();
        
        public long Quantidade => _parametros.Count;
    }
}
