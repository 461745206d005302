using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using VelroNix.RevitModel.Elementos;
using VelroNix.RevitModel.Parametros;

namespace VelroNix.RevitModel
{
    /// <summary>
    /// Classe que abstrai os dados do FrontEnd para modelos de dados do Revit e recursos da API do Revit para
    /// visualização dos dados no Revit sob demanda.
    /// </summary>
    /// <example>
    /// <code>
    /// dynamic regrasQuantificacao = JsonConvert.DeserializeObject(regras);
    /// </code>
    /// Formato esperado do array de regras de quantificação:
    /// <code>
    /// [
    ///   {
    ///     categoriaId: -999999,
    ///     filtros: [
    ///       {
    ///         parametroId: -100002,
    ///         operador: "ALguma coisa",
    ///         valor: "Valor filtro"
    ///       }
    ///     ]
    ///   }
    ///  ]  
    /// </code>
    /// </example>
    public class RevitViewAdapter
    {
        private readonly TodosParametros _todosParametros;
        private readonly Document _document;
        private readonly Action<RegraDto[]> _eventoVisualizaElementosQuantificados;

        public RevitViewAdapter(TodosParametros todosParametros, Document document, Action<RegraDto[]> eventoVisualizaElementosQuantificados)
        {
            _todosParametros = todosParametros;
            _document = document;
            _eventoVisualizaElementosQuantificados = eventoVisualizaElementosQuantificados;
        }

        /// <summary>
        /// Converte os parâmetros para os tipos de dados da API do Revit e comanda as visualizações no Revit.
        /// </summary>
        public void VisualizaElementosQuantificados(IEnumerable<dynamic>? regrasFrontEnd)
        {
            // Keys here are camelCase ("categoriaId", "filtros"). idCategoria is dynamic, so
            // CreateFilterRule binds at runtime and needs an int value.
            RegraDto[]? regras = regrasFrontEnd?.Select(regraFrontEnd =>
            {
                var idCategoria = regraFrontEnd["categoriaId"];
                return new RegraDto(idCategoria,
                    new CriaFiltrosFactory().CriaFiltros(regraFrontEnd["filtros"] as IEnumerable<dynamic>)
                    .Select(filtro => CreateFilterRule(filtro, idCategoria))
                    .Cast<FilterRule>()
                    .ToList());
            }).ToArray();

            // A null input still raises the event, with an empty array.
            regras ??= new RegraDto[0];
            _eventoVisualizaElementosQuantificados.Invoke(regras);
        }

        /// <summary>
        /// Each filter scans the category twice: once for the parameter that decides the rule kind,
        /// which throws if absent, and once for the ElementId options.
        /// </summary>
        private FilterRule CreateFilterRule(Filtro filtro, int idCategoria)
        {
            return FilterRuleFactory.CreateFilterRule(
                filtro,
                _todosParametros.PorIdCategoriaAndIdParametro(idCategoria, filtro.IdParametroDoFiltro),
                _document,
                _todosParametros.OpcoesParaParametroDoTipoElementId(idCategoria, filtro.IdParametroDoFiltro));
        }
    }
}
