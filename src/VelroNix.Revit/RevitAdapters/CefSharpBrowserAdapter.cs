/*
 * Prepares the embedded Chromium browser: it registers the embedded frontend files, points the
 * browser at the requested route, and exposes three .NET objects to JavaScript as revitData,
 * revitRepository and revitView. A script binds these onto window once the browser finishes
 * initializing. The repository and view adapters are built from RepositoryContext.Document at
 * configuration time, and view requests are forwarded to the external event stored in
 * EventContext.
 */
using CefSharp;
using CefSharp.Wpf;
using VelroNix.Revit.Helper;
using VelroNix.RevitModel;
using VelroNix.RevitModel.Categorias;
using VelroNix.RevitModel.Elementos;
using VelroNix.RevitModel.Parametros;
using VelroNix.RevitModel.Quantitativos;
using VelroNix.RevitModel.QuantitativosPorFormula;
using System;
using System.Windows;
using System.Windows.Threading;
using VelroNix.Model.Projetos;
using VelroNix.Model;
using Properties = VelroNix.Revit.Properties;

namespace VelroNix.Revit.RevitAdapters
{
    public class CefSharpBrowserAdapter
    {
        private readonly ChromiumWebBrowser _browser;

        private readonly string _address;

        public CefSharpBrowserAdapter( ChromiumWebBrowser browser, string address )
        {
            _browser = browser;
            _address = address;
        }

        private string InicializaBasePath()
        {
            // Allows pages loaded from file URLs to access other file URLs.
            _browser.BrowserSettings = new BrowserSettings()
            {
                FileAccessFromFileUrls = CefState.Enabled
            };

            var basePath = "localresource";           

            HttpServer.Load( _browser, basePath, _address );

            return basePath;
        }

        public void ConfiguraBrowser()
        {
            var basePath = InicializaBasePath();

            // This route matches the URL that HttpServer.Load registered for index.html, so the
            // first request is answered from the embedded resources.
            _browser.Address = basePath + "/#/" + _address;

            // Expects OnDocOpened to have loaded the current project already; Obra and
            // UnidadeConstrutiva are read without null checks.
            var projeto = RepositoryContext.TodosProjetos.ProjetoAtual;

            _browser.JavascriptObjectRepository.Register( "revitData", new Viewer.RevitData
            {
                ProjetoId = projeto.Id,
                ObraId = projeto.Obra.Id,
                ObraNome = projeto.Obra.Nome,
                UnidadeConstrutivaId = projeto.UnidadeConstrutiva.Id,
                UnidadeConstrutivaNome = projeto.UnidadeConstrutiva.Nome,
                TabelaId = projeto.Obra.TabelaId,
                Tenant = Properties.Settings.Default.Tenant,
                Usuario = Properties.Settings.Default.Usuario,
                Senha = Properties.Settings.Default.Senha,
                TipoObraId = projeto.Obra.TipoObraId,
                AddInVersao = RepositoryContext.VersaoRepository.VersaoAtual
            }, false );

            _browser.JavascriptObjectRepository.Register( "revitRepository", GetRevitFrontendRepositoryAdapter() );
            _browser.JavascriptObjectRepository.Register( "revitView", GetRevitViewAdapter() );

            // The objects are registered first, and the script that binds them runs only when this
            // event reports an initialized browser.
            _browser.IsBrowserInitializedChanged += BindRevitInJavascript();
        }

        private DependencyPropertyChangedEventHandler BindRevitInJavascript()
        {
            return delegate ( object sender, DependencyPropertyChangedEventArgs args )
            {
                if( !_browser.IsBrowserInitialized )
                    return;

                // BindObjectAsync makes the three registered objects available, and copying them
                // onto window lets the frontend reach them as globals.
                _browser.ExecuteScriptAsync( @"(async () =>
                {
                    await CefSharp.BindObjectAsync(""revitData"", ""revitRepository"", ""revitView"");
                    window.revitData = revitData;
                    window.revitRepository = revitRepository;
                    window.revitView = revitView;
                })();" );
            };
        }

        private static RevitViewAdapter GetRevitViewAdapter()
        {
            // Forwards rule selections from JavaScript to the shared external event. App.OnStartup
            // must have configured EventContext first, or this call fails on null.
            void EventoVisualizaElementosQuantificados(params RegraDto[] regras)
            {
                EventContext.VisualizaElementosQuantificadosEvent.Raise( regras );
            }

            return new RevitViewAdapter(TodosParametros(), RepositoryContext.Document, EventoVisualizaElementosQuantificados);
        }

        private static RevitFrontendRepositoryAdapter GetRevitFrontendRepositoryAdapter()
        {
            return new RevitFrontendRepositoryAdapter(
                new TodasCategorias(RepositoryContext.Document),
                TodosParametros(),
                new TodosQuantitativos(TodosParametros()),
                new TodosOsQuantitativosPorFormula(CriaTodosElementos()),
                new CriaFiltrosFactory(),
                new TraduzExpressaoDaFormulaParaLinguagemDoRevit(CriaTodosElementos())
            );
        }

        private static TodosParametros TodosParametros()
        {
            return new TodosParametros(RepositoryContext.Document, CriaTodosElementos());
        }

        private static TodosElementos CriaTodosElementos()
        {
            return new TodosElementos( RepositoryContext.Document );
        }

        private void Browser_IsBrowserInitializedChanged( object sender, DependencyPropertyChangedEventArgs e )
        {
            if( _browser.IsBrowserInitialized )
            {
                _browser.ShowDevTools();
            }
        }
    }
}
