/*
 * Drives RevitFrontendRepositoryAdapter over the DocumentoDeTeste document and parses the JSON
 * strings it returns. The tests cover category lists, parameter metadata with metric values,
 * wall-area totals under single filters, and formula evaluation and translation. Every repository
 * reads the same document, so the adapter is exercised end to end.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using VelroNix.RevitModel;
using VelroNix.RevitModel.Categorias;
using VelroNix.RevitModel.Elementos;
using VelroNix.RevitModel.Parametros;
using VelroNix.RevitModel.Quantitativos;
using VelroNix.RevitModel.QuantitativosPorFormula;
using Xunit;
using static VelroNix.Tests.DocumentoDeTeste;

namespace VelroNix.Tests
{
    public class RevitFrontendRepositoryAdapterTests
    {
        private readonly RevitFrontendRepositoryAdapter _adapter;

        public RevitFrontendRepositoryAdapterTests()
        {
            var document = Cria();
            _adapter = new RevitFrontendRepositoryAdapter(
                new TodasCategorias(document),
                new TodosParametros(document, new TodosElementos(document)),
                new TodosQuantitativos(new TodosParametros(document, new TodosElementos(document))),
                new TodosOsQuantitativosPorFormula(new TodosElementos(document)),
                new CriaFiltrosFactory(),
                new TraduzExpressaoDaFormulaParaLinguagemDoRevit(new TodosElementos(document)));
        }

        /// <summary>
        /// The ordinal sort keeps the order culture-independent. Á is above every ASCII letter, so
        /// Área sorts last.
        /// </summary>
        private static string[] Nomes(string json) => JArray.Parse(json).Select(item => (string)item["nome"]).OrderBy(nome => nome, System.StringComparer.Ordinal).ToArray();

        /// <summary>
        /// Every formula here targets walls. Parametros maps a parameter id, as a string, to the
        /// name used for it in Expressao.
        /// </summary>
        private static Dictionary<string, object> Formula(string expressao, Dictionary<string, object> parametros) =>
            new Dictionary<string, object> { ["Expressao"] = expressao, ["CategoriaId"] = Paredes, ["Parametros"] = parametros };

        [Fact]
        public void Categorias_todas_utilizadas_e_utilizadas_com_parametros_numericos()
        {
            Assert.Equal(new[] { "Janelas", "Linhas de detalhe", "Materiais", "Níveis", "Paredes", "Pisos", "Portas" }, Nomes(_adapter.GetTodasCategorias()));
            // Janelas has no element, Materiais only a type, and the detail line belongs to a
            // view, so none of them is expected as used.
            Assert.Equal(new[] { "Níveis", "Paredes", "Pisos", "Portas" }, Nomes(_adapter.GetCategoriasUtilizadas()));
            Assert.Equal(new[] { "Paredes", "Pisos" }, Nomes(_adapter.GetCategoriasUtilizadasQuePossuemParametrosNumericos()));
        }

        [Fact]
        public void Parametros_numericos_com_unidade_e_valor_convertido_e_todos_os_parametros()
        {
            var numericos = JArray.Parse(_adapter.GetParametrosNumericosPorCategoria(Paredes));
            var area = numericos.Single(parametro => (int)parametro["id"] == Area);

            Assert.Equal(new[] { "Comprimento", "Largura", "Área" }, Nomes(numericos.ToString()));
            Assert.Equal("Metros quadrados", (string)area["unidadeDeMedida"]);
            Assert.Equal("m²", (string)area["simboloDaUnidadeDeMedida"]);
            // The area comes back as 15, converted from the stored square feet to square metres.
            Assert.Equal(15m, (decimal)area["valor"]);
            // Text and element-id parameters appear here but not among the numeric ones.
            Assert.Equal(new[] { "Comentários", "Comprimento", "Largura", "Nível base", "Área" }, Nomes(_adapter.GetParametrosPorCategoria(Paredes)));
        }

        [Theory]
        [InlineData(Comentarios, "igual", "Externa", 27, 2)]
        [InlineData(Comentarios, "diferente", "Externa", 9, 1)]
        [InlineData(Comentarios, "naoContem", "Ext", 9, 1)]
        [InlineData(Comprimento, "maiorQue", 3.5, 27, 2)]
        [InlineData(NivelBase, "igual", "Superior", 12, 1)]
        [InlineData(NivelBase, "diferente", "superior", 24, 2)]
        public void Quantitativo_da_area_das_paredes_sob_um_filtro(int parametroId, string operador, object valor, decimal area, long quantidade)
        {
            var quantitativo = JObject.Parse(_adapter.GetQuantitativoPorCategoriaAndParametro(Paredes, Area, new List<object> { Filtro(parametroId, operador, valor) }));

            Assert.Equal(area, (decimal)quantitativo["valor"]);
            Assert.Equal(quantidade, (long)quantitativo["quantidade"]);
        }

        [Fact]
        public void Quantitativo_por_formula_soma_a_formula_de_cada_elemento_e_formula_invalida_falha()
        {
            var parametros = new Dictionary<string, object> { [Comprimento.ToString()] = "Comprimento", [Area.ToString()] = "Área" };

            // Per wall: 5 × 15 / 2 = 37.5, 3 × 9 / 2 = 13.5 and 4 × 12 / 2 = 24, which sum to 75
            // over 3 walls. The empty filter list keeps all walls.
            var quantitativo = JObject.Parse(_adapter.GetQuantitativoPorFormula(Formula("Comprimento * Área / 2", parametros), new List<object>()));

            Assert.Equal(75d, (double)quantitativo["valor"], 6);
            Assert.Equal(3, (int)quantitativo["quantidade"]);
            // An unbalanced parenthesis raises FormulaException.
            Assert.Throws<FormulaException>(() => _adapter.GetQuantitativoPorFormula(Formula("Comprimento * (Área", parametros), new List<object>()));
        }

        [Fact]
        public void Formula_traduzida_para_os_nomes_dos_parametros_do_revit()
        {
            var parametros = new Dictionary<string, object> { [Comprimento.ToString()] = "[A]", [Area.ToString()] = "[B]" };

            var formula = JObject.Parse(_adapter.GetFormulaComExpressaoTraduzida(Formula("[A] * [B] + 1", parametros)));

            Assert.Equal("Comprimento * Área + 1", (string)formula["expressao"]);

            var sobrepostos = new Dictionary<string, object> { [Comprimento.ToString()] = "x", [Area.ToString()] = "x2" };
            // x is a prefix of x2, yet x2 becomes Área, not Comprimento followed by 2.
            Assert.Equal("Comprimento * Área", (string)JObject.Parse(_adapter.GetFormulaComExpressaoTraduzida(Formula("x * x2", sobrepostos)))["expressao"]);
        }
    }
}
