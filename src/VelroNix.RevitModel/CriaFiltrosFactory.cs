/*
 * Maps front-end filter objects, keyed by parametroId, operador and valor, to Filtro instances,
 * parsing the operator text as an Operador name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelroNix.Model.Extensions;
using VelroNix.RevitModel.Elementos;

namespace VelroNix.RevitModel
{
    public class CriaFiltrosFactory
    {
        public IEnumerable<Filtro> CriaFiltros(IEnumerable<dynamic>? filtrosFrontEnd)
        {
            var filtros = filtrosFrontEnd?.Select(filtroFrontEnd =>
            {
                var operadorParse = ParseOperador(filtroFrontEnd);
                return new Filtro(
                    (int)filtroFrontEnd["parametroId"],
                    operadorParse,
                    filtroFrontEnd["valor"]);
            })?.ToArray();

            // Null input yields an empty array, never null.
            return filtros ?? new Filtro[0];
        }

        private Operador ParseOperador(dynamic filtroFrontEnd)
        {
            // The TryParse result is ignored, so unmatched text leaves default(Operador), value
            // zero, without throwing.
            Enum.TryParse<Operador>(((string)filtroFrontEnd["operador"]).UppercaseFirst(), out var operadorParse);
            return operadorParse;
        }
    }
}
