/*
 * Holds a user formula: its expression text, the category it applies to, and a map from parameter
 * id to the name as written in the expression. From these it derives parser-friendly names and an
 * expression rewritten to use them.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RestSharp.Extensions;
using VelroNix.Model.Extensions;
using static VelroNix.Model.Extensions.StringExtension;
using VelroNix.RevitModel.Parametros;

namespace VelroNix.RevitModel.QuantitativosPorFormula
{
    public class FormulaModel
    {
        public string Expressao { get; set; }

        public int CategoriaId { get; set; }

        public Dictionary<int, string> Parametros { get; set; }

        /// <summary>
        /// Each name is lowercased, then passed through AddUnderscores, RemoveAcentuacao and
        /// RemoveCaracteresEspeciais. The keys are kept, so the ids still match the arguments built
        /// by Elemento.
        /// </summary>
        [JsonIgnore]
        public Dictionary<int, string> ParametrosNormalizados =>
            Parametros
                .ToDictionary(
                    parametro => parametro.Key,
                    parametro => StringExtension.RemoveCaracteresEspeciais(StringExtension.RemoveAcentuacao(parametro.Value.ToLower().AddUnderscores())));

        [JsonIgnore]
        public string ExpressaoMatematicaTraduzida =>
            ParametrosNormalizados
                .OrderByDescending(p => p.Value.Split('_').Length)
                .Aggregate(Expressao,
                    (expressao, parametro) =>
                    {
                        var textoParaSubstituir = Parametros[parametro.Key];
                        return expressao.Replace(textoParaSubstituir, parametro.Value);
                    });
    }
}
