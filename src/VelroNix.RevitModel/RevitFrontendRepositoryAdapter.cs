/*
 * Exposes Revit model queries to a frontend as JSON strings. Each public method calls one injected
 * query service and serializes its result with the shared camelCase settings. Quantity methods
 * first turn the frontend's loosely typed filter objects into Filtro instances through the
 * factory, and formula methods first build a FormulaModel from a dynamic dictionary. The adapter
 * holds no state besides its collaborators and settings, so its methods can be called in any
 * order.
 */
using Autodesk.Revit.DB;
using Newtonsoft.Json;
using VelroNix.RevitModel.Categorias;
using System.Linq;
using VelroNix.RevitModel.Parametros;
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;
using VelroNix.RevitModel.Quantitativos;
using VelroNix.RevitModel.Elementos;
using VelroNix.RevitModel.QuantitativosPorFormula;

namespace VelroNix.RevitModel
{
    public class RevitFrontendRepositoryAdapter
    {
        private readonly ITodasCategorias _todasCategorias;
        private readonly ITodosParametros _todosParametros;
        private readonly ITodosQuantitativos _todosQuantitativos;
        /// <summary>
        /// Built once in the constructor and reused by every method, so all JSON returned to the
        /// frontend follows the same property naming.
        /// </summary>
        private readonly JsonSerializerSettings _serializerSettings;
        private readonly ITodosQuantitativosPorFormula _todosQuantitativosPorFormula;
        private readonly CriaFiltrosFactory _criaFiltrosFactory;
        private readonly ITraduzExpressaoDaFormulaParaLinguagemDoRevit _traduzExpressao;

        public RevitFrontendRepositoryAdapter(ITodasCategorias todasCategorias,
                                              ITodosParametros todosParametros,
                                              ITodosQuantitativos todosQuantitativos,
                                              ITodosQuantitativosPorFormula todosQuantitativosPorFormula,
                                              CriaFiltrosFactory criaFiltrosFactory,
                                              ITraduzExpressaoDaFormulaParaLinguagemDoRevit traduzExpressao)
        {
            _todasCategorias = todasCategorias;
            _todosParametros = todosParametros;
            _todosQuantitativos = todosQuantitativos;
            _todosQuantitativosPorFormula = todosQuantitativosPorFormula;
            _criaFiltrosFactory = criaFiltrosFactory;
            _traduzExpressao = traduzExpressao;
            // The camelCase resolver renames properties on output, e.g. a property CategoriaId is
            // written as "categoriaId".
            _serializerSettings = new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() };
        }

        public string GetTodasCategorias()
        {
            return JsonConvert.SerializeObject(_todasCategorias.Existentes(), _serializerSettings);
        }

        public string GetCategoriasUtilizadas()
        {
            return JsonConvert.SerializeObject(_todasCategorias.UtilizadasNoDocumento(), _serializerSettings);
        }

        public string GetCategoriasUtilizadasQuePossuemParametrosNumericos()
        {
            return JsonConvert.SerializeObject(_todasCategorias.UtilizadasNoDocumentoQuePossuemParametrosNumericos(), _serializerSettings);
        }

        public string GetParametrosNumericosPorCategoria(int idCategoria)
        {
            return JsonConvert.SerializeObject(_todosParametros.NumericosPor(idCategoria), _serializerSettings);
        }

        public string GetParametrosPorCategoria(int idCategoria)
        {
            return JsonConvert.SerializeObject(_todosParametros.Por(idCategoria), _serializerSettings);
        }

        public string GetQuantitativoPorCategoriaAndParametro(int idCategoria, int idParametroParaQuantificacao, IEnumerable<dynamic> filtrosFrontEnd)
        {
            // The frontend filters go through the factory first, and its result is passed
            // unchanged to the quantity query.
            IEnumerable<Filtro> filtros = _criaFiltrosFactory.CriaFiltros(filtrosFrontEnd);
            return JsonConvert.SerializeObject(_todosQuantitativos.PorCategoriaAndIdParametro(idCategoria, idParametroParaQuantificacao, filtros), _serializerSettings);
        }

        public string GetQuantitativoPorFormula(dynamic formulaFrontEnd, IEnumerable<dynamic> filtrosFrontEnd)
        {
            // Same flow as the category-and-parameter quantity, but the quantity comes from a
            // formula built by CriaFormula instead of a single parameter id.
            return JsonConvert.SerializeObject(_todosQuantitativosPorFormula.Executa(CriaFormula(formulaFrontEnd), _criaFiltrosFactory.CriaFiltros(filtrosFrontEnd)), _serializerSettings);
        }

        public string GetFormulaComExpressaoTraduzida(dynamic formulaFrontEnd)
        {
            return JsonConvert.SerializeObject(_traduzExpressao.Executa(CriaFormula(formulaFrontEnd)), _serializerSettings);
        }

        private static FormulaModel CriaFormula(dynamic formulaFrontEnd)
        {
            // Parametros keys arrive as strings and become int ids, and values become strings:
            // {"12": 3.5} yields {12: "3.5"}. A Parametros entry that is not a Dictionary<string,
            // object>, null included, yields an empty map; a non-numeric key makes int.Parse throw
            // a FormatException, and a null value throws on ToString.
            Dictionary<int, string> parametrosNumericosSelecionados = (formulaFrontEnd["Parametros"] as Dictionary<string, object> ?? new Dictionary<string, object>())
                .ToDictionary(parametro => int.Parse(parametro.Key), parametro => parametro.Value.ToString());

            // Expressao and CategoriaId are read from the dynamic object, so their conversion to
            // the FormulaModel property types is checked only at runtime.
            return new FormulaModel
            {
                Expressao = formulaFrontEnd["Expressao"],
                CategoriaId = formulaFrontEnd["CategoriaId"],
                Parametros = parametrosNumericosSelecionados
            };
        }
    }
}
