/*
 * Revit add-in entry point: on startup it sets up logging, the repository context from saved
 * settings and the shared external event, hooks three Revit events and builds the ribbon.
 * DocumentOpened, DocumentChanged and ViewActivated each point RepositoryContext at the document
 * in play. Opening a document also loads its project and the current version before the ribbon
 * buttons are refreshed. Every handler sends failures to HandlerException instead of letting them
 * reach Revit.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System;
using System.IO;
using System.Windows.Shapes;
using Path = System.IO.Path;
using Task = System.Threading.Tasks.Task;
using View = Autodesk.Revit.DB.View;
using VelroNix.Model;
using VelroNix.Revit.Helper;
using VelroNix.Revit.Components;
using VelroNix.Revit.ExternalEvent;

namespace VelroNix.Revit
{
    public class App : IExternalApplication
    {
      
        public Result OnStartup(UIControlledApplication application)
        {
            // Logging is configured first so that failures in the later startup steps can already
            // be written to the log files.
            ConfigureLog( application );
            ConfigureRepositoryContext( application );
            // The handler is stored in EventContext so the browser adapter can raise it later from
            // JavaScript calls.
            EventContext.ConfigureVisualizaElementosQuantificadosEvent( CriaVisualizaElementosQuantificadosEventHandler() );

            application.ControlledApplication.DocumentOpened += OnDocOpened;
            application.ControlledApplication.DocumentChanged += OnDocumentChanged;
            application.ViewActivated += OnViewActivated;

            CreateRibbonPanel( application );

            return Result.Succeeded;
        }

        private static VisualizaElementosQuantificadosEvent CriaVisualizaElementosQuantificadosEventHandler()
        {
            return new VisualizaElementosQuantificadosEvent();
        }

        public Result OnShutdown( UIControlledApplication a )
        {
            return Result.Succeeded;
        }

        private static void CreateRibbonPanel( UIControlledApplication application )
        {
            WindowsManager.CreateRibbon( application );
        }

        private static void ConfigureLog( UIControlledApplication application )
        {
            new ConfigureLog( application.ControlledApplication.AllUsersAddinsLocation ).Configure();
        }

        private static void ConfigureRepositoryContext( UIControlledApplication application )
        {
            // Credentials come from user settings, where the Senha getter already returns the
            // decrypted value; AllUsersAddinsLocation is the same base folder the log files use.
            RepositoryContext.Configure( new RepositoryContext.Config()
            {
                Tenant = Properties.Settings.Default.Tenant,
                User = Properties.Settings.Default.Usuario,
                Password = Properties.Settings.Default.Senha,
                AddInPath = application.ControlledApplication.AllUsersAddinsLocation,
                ApiUrl = Properties.Settings.Default.CaldadexApi
            } );
        }

        private static async void OnDocOpened( object sender, DocumentOpenedEventArgs args )
        {
            try
            {
                RepositoryContext.ConfigureDocument( args.Document );

                // The project is looked up by the Revit project's UniqueId. The version is loaded
                // only after that await finishes, and the buttons are refreshed last so their
                // visibility reflects both loads.
                await RepositoryContext.TodosProjetos.CarregaProjetoAtual( args.Document.ProjectInformation.UniqueId);

                await RepositoryContext.VersaoRepository.CarregaVersaoAtual();


                WindowsManager.HandleButtonVisibility();
            }
            catch( Exception e )
            {
                HandlerException.Handle( e );
            }
        }

        private static void OnDocumentChanged( object sender, DocumentChangedEventArgs args )
        {
            try
            {
                // Re-pointing on every change keeps RepositoryContext on whichever document was
                // edited most recently.
                RepositoryContext.ConfigureDocument( args.GetDocument() );

            }
            catch( Exception e )
            {
                HandlerException.Handle( e );
            }
        }

        private static void OnViewActivated( object sender, ViewActivatedEventArgs args )
        {
            try
            {
                RepositoryContext.ConfigureDocument( args.Document);

            }
            catch( Exception e )
            {
                HandlerException.Handle( e );
            }
        }
    }
}
