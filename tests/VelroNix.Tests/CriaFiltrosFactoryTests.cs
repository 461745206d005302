/*
 * Checks that CriaFiltrosFactory turns front-end filter dictionaries into Filtro values. Each
 * operator string must map to its Operador, the negating operators must be flagged, and a null
 * list must give no filters.
 */
using System.Collections.Generic;
using System.Linq;
using VelroNix.RevitModel;
using VelroNix.RevitModel.Elementos;
using VelroNix.RevitModel.Elementos.Extensions;
using Xunit;

namespace VelroNix.Tests
{
    public class CriaFiltrosFactoryTests
    {
        [Theory]
        [InlineData("igual", Operador.Igual, false)]
        [InlineData("maiorQueOrIgual", Operador.MaiorQueOrIgual, false)]
        [InlineData("comecaCom", Operador.ComecaCom, false)]
        [InlineData("diferente", Operador.Diferente, true)]
        [InlineData("naoComecaCom", Operador.NaoComecaCom, true)]
        [InlineData("naoContem", Operador.NaoContem, true)]
        [InlineData("naoTerminaCom", Operador.NaoTerminaCom, true)]
        public void Operador_do_front_end_e_se_ele_inverte_o_filtro(string operador, Operador esperado, bool negativo)
        {
            // Same keys the front end sends: parameter id, operator string and value.
            var filtroFrontEnd = new Dictionary<string, object> { ["parametroId"] = 7, ["operador"] = operador, ["valor"] = "x" };

            var filtro = new CriaFiltrosFactory().CriaFiltros(new List<object> { filtroFrontEnd }).Single();

            Assert.Equal(new Filtro(7, esperado, "x"), filtro);
            // Among these rows, only diferente and the nao-prefixed operators count as negative.
            Assert.Equal(negativo, filtro.Operador.IsNegativo());
        }

        [Fact]
        public void Sem_filtros_do_front_end_nao_ha_filtros()
        {
            Assert.Empty(new CriaFiltrosFactory().CriaFiltros(null));
        }
    }
}
