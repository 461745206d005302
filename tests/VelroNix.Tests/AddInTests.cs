/*
 * Drives the add-in as Revit would. Each test starts with an Addins folder holding a version file,
 * a logged-out session and no current project, then runs App.OnStartup. Assertions read the ribbon
 * as a map from button text to visibility. Login goes through a local CaldadexApiServer, documents
 * come from DocumentoDeTeste, and async add-in work is waited for with UiThread.Run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
            // This is the version the linked-document test expects VersaoRepository to report.
            File.WriteAllText(Path.Combine(Contexto.AddInsPath, "VelroNix", "versao.txt"), "2.0.1");
            Authenticator.LogOut();
            Contexto.Configura(null); // TodosProjetos keeps the folder it is first made with: the test's Addins folder, as in Revit
            RepositoryContext.TodosProjetos.CarregaProjetoAtual(Guid.NewGuid().ToString()).Wait(); // as in a new Revit session: no document, no project
            new App().OnStartup(_application);
        }

        /// <summary>
        /// The map is keyed by button text, so two buttons with the same text would make
        /// ToDictionary throw.
        /// </summary>
        private Dictionary<string, bool> Ribbon() =>
            _application.GetRibbonPanels("VelroNix").SelectMany(panel => panel.GetItems()).ToDictionary(item => item.ItemText, item => item.Visible);

        private void Abre(Document document) => UiThread.Run(() => _application.ControlledApplication.OpenDocument(document));

        /// <summary>
        /// orcamento defaults to false because that button shows only when the user is both logged
        /// in and linked.
        /// </summary>
        private static Dictionary<string, bool> Visiveis(bool login, bool logout, bool vincular, bool desvincular, bool orcamento = false) =>
            new Dictionary<string, bool> { ["Login"] = login, ["Logout"] = logout, ["Vincular projeto"] = vincular, ["Desvincular projeto"] = desvincular, ["Orçamento"] = orcamento };

        private static void Vincula(Document documento, int obraId) =>
            RepositoryContext.TodosProjetos.SalvaProjetoAtual(new Projeto
            {
                Titulo = documento.Title, Obra = new Obra { Id = obraId, Nome = "Obra " + obraId }, UnidadeConstrutiva = new UnidadeConstrutiva { Id = obraId * 10, Nome = "Bloco A" }
            }).Wait();

        [Fact]
        public void OnStartup_cria_a_ribbon_de_quem_nao_entrou()
        {
            Assert.Equal(Visiveis(login: true, logout: false, vincular: false, desvincular: false), Ribbon());
        }

        [Fact]
        public async Task Login_pela_api_mostra_logout_vincular_e_orcamento_e_logout_os_esconde()
        {
            // Each server gets its own free port and reads the data file from the output folder,
            // and Configura points the add-in at it.
            using var api = new CaldadexApiServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "caldadex.json"), Contexto.PortaLivre());
            api.Start();
            Contexto.Configura(api.Url);
            var mensagem = "";

            await Assert.ThrowsAsync<CredenciaisInvalidasException>(() => Authenticator.LogIn("construtora", "ana", "errada"));
            Assert.False(Authenticator.IsAuthenticate());
            await Authenticator.LogIn("construtora", "ana", "senha123");
            // Settings is internal to the add-in assembly, so it is reached by reflection. The
            // indexer gives the stored string, while the Senha property gives the value the add-in
            // reads.
            var configuracao = (System.Configuration.ApplicationSettingsBase)typeof(App).Assembly.GetType("VelroNix.Revit.Properties.Settings").GetProperty("Default").GetValue(null);
            Assert.DoesNotContain("senha123", (string)configuracao["Senha"]); // user.config holds it encrypted
            Assert.Equal("senha123", configuracao.GetType().GetProperty("Senha").GetValue(configuracao));
            configuracao["Senha"] = "senha123"; // as saved in plain text before
            Assert.Equal("senha123", configuracao.GetType().GetProperty("Senha").GetValue(configuracao));
            // This is called by hand, as LoginCommand does after OK, because the test logs in
            // without the command.
            WindowsManager.HandleButtonVisibility();
            Assert.Equal(Visiveis(login: false, logout: true, vincular: true, desvincular: false), Ribbon());
            Abre(Cria("doc-orcamento"));
            Vincula(RepositoryContext.Document, 101);
            WindowsManager.HandleButtonVisibility();
            Assert.Equal(Visiveis(login: false, logout: true, vincular: false, desvincular: true, orcamento: true), Ribbon());

            // Logout hides Orçamento but leaves Desvincular projeto visible, since the document is
            // still linked.
            new LogoutCommand().Execute(null, ref mensagem, null);
            Assert.Equal(Visiveis(login: true, logout: false, vincular: false, desvincular: true), Ribbon());
        }

        [Fact]
        public void Documento_vinculado_abre_com_seu_projeto_e_a_versao_e_desvincular_deixa_os_outros()
        {
            // Two documents are linked to different obras and reopened in turn, so that opening
            // one must load its own project, not the last one saved.
            var documento = Cria("doc-vinculado");
            var outro = Cria("doc-outro");
            Abre(outro);
            Assert.False(RepositoryContext.TodosProjetos.HasProjetoAtual);
            Vincula(outro, 102);
            Abre(documento);
            Vincula(documento, 101);

            Abre(outro);
            Abre(documento);

            var projeto = RepositoryContext.TodosProjetos.ProjetoAtual;
            Assert.Same(documento, RepositoryContext.Document);
            Assert.Equal(("Edifício Teste", 101, 1010), (projeto.Titulo, projeto.Obra.Id, projeto.UnidadeConstrutiva.Id));
            Assert.Equal("2.0.1", RepositoryContext.VersaoRepository.VersaoAtual);
            Assert.Equal(Visiveis(login: true, logout: false, vincular: false, desvincular: true), Ribbon());

            var mensagem = "";
            // The command's async void delete is pumped to its end here, so the ribbon is already
            // refreshed for the next assertion.
            UiThread.Run(() => new DesvincularProjetoCommand().Execute(null, ref mensagem, null));
            Assert.Equal(Visiveis(login: true, logout: false, vincular: false, desvincular: false), Ribbon());
            Abre(outro);
            // Unlinking removed only this document's project, and reopening the other document
            // still yields obra 102.
            Assert.Equal(102, RepositoryContext.TodosProjetos.ProjetoAtual.Obra.Id);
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
            // Nothing changes in the view until the raised event runs, and RunRaised plays Revit's
            // part with this view active.
            ExternalEvent.RunRaised(new UIApplication(new UIDocument(documento) { ActiveView = view }));

            var filtros = view.GetFilters().Select(id => (ParameterFilterElement)documento.GetElement(id)).ToList();
            Assert.All(filtros, filtro => Assert.False(view.GetFilterVisibility(filtro.Id)));
            Assert.Equal(new[] { Paredes, Pisos }, filtros.Select(filtro => filtro.GetCategories().Single().IntegerValue));
            // Filters follow rule order. Among walls, only element 402 passes the first filter,
            // and the floors filter, built from a rule with no conditions, matches no floor.
            Assert.Equal(new[] { 402 }, OcultosPor(documento, filtros[0], Paredes));
            Assert.Empty(OcultosPor(documento, filtros[1], Pisos));
        }

        [Fact]
        public void Pagina_do_orcamento_embutida_chama_o_que_os_adapters_tem()
        {
            using var pagina = new StreamReader(typeof(App).Assembly.GetManifestResourceStream("VelroNix.Revit.Resources.frontend.index.html"));

            // Each match splits the method name into its first letter and the rest, so a camelCase
            // call in the page maps to the PascalCase adapter method looked up below. Exactly four
            // calls are expected.
            var chamadas = Regex.Matches(pagina.ReadToEnd(), @"revit(Repository|View)\.(\w)(\w+)\(").Cast<Match>().ToList();

            Assert.Equal(4, chamadas.Count);
            Assert.All(chamadas, chamada => Assert.NotNull((chamada.Groups[1].Value == "View" ? typeof(RevitViewAdapter) : typeof(RevitFrontendRepositoryAdapter))
                .GetMethod(chamada.Groups[2].Value.ToUpper() + chamada.Groups[3].Value)));
        }

        /// <summary>
        /// These are the elements of one category, with types excluded, that pass the filter, which
        /// are the ones it hides while its visibility is off.
        /// </summary>
        private static IEnumerable<int> OcultosPor(Document documento, ParameterFilterElement filtro, int categoria) =>
            new FilteredElementCollector(documento).OfCategoryId(new ElementId(categoria)).WhereElementIsNotElementType()
                .Where(filtro.GetElementFilter().PassesFilter).Select(element => element.Id.IntegerValue);
    }
}
