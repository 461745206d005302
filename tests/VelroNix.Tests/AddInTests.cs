using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CaldadexApi;
using VelroNix.Model;
using VelroNix.Model.Auth;
using VelroNix.Model.Obras;
using VelroNix.Model.Projetos;
using VelroNix.Model.UnidadeConstrutivas;
using VelroNix.Revit;
using VelroNix.Revit.Components;
using VelroNix.Revit.Helper;
using VelroNix.RevitModel;
using VelroNix.RevitModel.Elementos;
using VelroNix.RevitModel.Parametros;
using Xunit;
using static VelroNix.Tests.DocumentoDeTeste;

namespace VelroNix.Tests
{
    public class AddInTests
    {
        private readonly UIControlledApplication _application = new UIControlledApplication(new ControlledApplication(Contexto.AddInsPath));

        public AddInTests()
        {
            Directory.CreateDirectory(Path.Combine(Contexto.AddInsPath, "VelroNix"));
            File.WriteAllText(Path.Combine(Contexto.AddInsPath, "VelroNix", "versao.txt"), "2.0.1");
            Authenticator.LogOut();
            new App().OnStartup(_application);
        }

        private Dictionary<string, bool> Ribbon() =>
            _application.GetRibbonPanels("VelroNix").SelectMany(panel => panel.GetItems()).ToDictionary(item => item.ItemText, item => item.Visible);

        private void Abre(Document document) => UiThread.Run(() => _application.ControlledApplication.OpenDocument(document));

        [Fact]
        public void OnStartup_cria_a_ribbon_de_quem_nao_entrou()
        {
            Assert.Equal(new Dictionary<string, bool> { ["Login"] = true, ["Logout"] = false }, Ribbon());
        }

        [Fact]
        public async Task Login_pela_api_mostra_logout_e_logout_volta_ao_login()
        {
            using var api = new CaldadexApiServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "caldadex.json"), Contexto.PortaLivre());
            api.Start();
            Contexto.Configura(api.Url);
            var mensagem = "";

            await Assert.ThrowsAsync<CredenciaisInvalidasException>(() => Authenticator.LogIn("construtora", "ana", "errada"));
            Assert.False(Authenticator.IsAuthenticate());
            await Authenticator.LogIn("construtora", "ana", "senha123");
            WindowsManager.HandleButtonVisibility();
            Assert.Equal(new Dictionary<string, bool> { ["Login"] = false, ["Logout"] = true }, Ribbon());

            new LogoutCommand().Execute(null, ref mensagem, null);
            Assert.Equal(new Dictionary<string, bool> { ["Login"] = true, ["Logout"] = false }, Ribbon());
        }

        [Fact]
        public void Documento_aberto_carrega_seu_projeto_vinculado_e_a_versao()
        {
            var documento = Cria("doc-vinculado");
            Abre(Cria("doc-outro"));
            Assert.False(RepositoryContext.TodosProjetos.HasProjetoAtual);
            Abre(documento);
            RepositoryContext.TodosProjetos.SalvaProjetoAtual(new Projeto
            {
                Titulo = documento.Title, Obra = new Obra { Id = 101, Nome = "Residencial Jardim" }, UnidadeConstrutiva = new UnidadeConstrutiva { Id = 1011, Nome = "Bloco A" }
            }).Wait();

            Abre(Cria("doc-outro"));
            Abre(documento);

            var projeto = RepositoryContext.TodosProjetos.ProjetoAtual;
            Assert.Same(documento, RepositoryContext.Document);
            Assert.Equal(("Edifício Teste", "Residencial Jardim", "Bloco A"), (projeto.Titulo, projeto.Obra.Nome, projeto.UnidadeConstrutiva.Nome));
            Assert.Equal("2.0.1", RepositoryContext.VersaoRepository.VersaoAtual);
        }

        [Fact]
        public void Visualiza_elementos_quantificados_oculta_na_vista_ativa_o_que_nao_passa_nas_regras()
        {
            var documento = Cria();
            var view = (View)documento.GetElement(new ElementId(500));
            var revitView = new RevitViewAdapter(new TodosParametros(documento, new TodosElementos(documento)), documento,
                regras => EventContext.VisualizaElementosQuantificadosEvent.Raise(regras));

            revitView.VisualizaElementosQuantificados(new List<object>
            {
                new Dictionary<string, object> { ["categoriaId"] = Paredes, ["filtros"] = new List<object> { Filtro(Comentarios, "igual", "Externa") } },
                new Dictionary<string, object> { ["categoriaId"] = Pisos, ["filtros"] = new List<object>() }
            });
            ExternalEvent.RunRaised(new UIApplication(new UIDocument(documento) { ActiveView = view }));

            var filtros = view.GetFilters().Select(id => (ParameterFilterElement)documento.GetElement(id)).ToList();
            Assert.All(filtros, filtro => Assert.False(view.GetFilterVisibility(filtro.Id)));
            Assert.Equal(new[] { Paredes, Pisos }, filtros.Select(filtro => filtro.GetCategories().Single().IntegerValue));
            Assert.Equal(new[] { 402 }, OcultosPor(documento, filtros[0], Paredes));
            Assert.Empty(OcultosPor(documento, filtros[1], Pisos));
        }

        private static IEnumerable<int> OcultosPor(Document documento, ParameterFilterElement filtro, int categoria) =>
            new FilteredElementCollector(documento).OfCategoryId(new ElementId(categoria)).WhereElementIsNotElementType()
                .Where(filtro.GetElementFilter().PassesFilter).Select(element => element.Id.IntegerValue);
    }
}
