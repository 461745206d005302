/*
 * Ribbon commands that Revit runs when a VelroNix button is clicked: each opens a dialog or viewer
 * or calls the model, and then most ask WindowsManager to recompute which buttons show, because
 * visibility depends on login and project-link state kept outside these classes. Login and linking
 * refresh the ribbon only when their dialog closes with OK, so a cancelled dialog leaves the
 * ribbon as it was. Every Execute returns Succeeded whatever happens.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VelroNix.Model;
using VelroNix.Revit.Helper;

namespace VelroNix.Revit.Components
{
    [Transaction( TransactionMode.Manual )]
    public class LoginCommand : IExternalCommand
    {
        public Result Execute( ExternalCommandData commandData, ref string message, ElementSet elements )
        {
            // ShowDialog blocks until the form closes, and Dialogo sets OK only after Salva
            // finished without an exception.
            if( new LoginForm().ShowDialog() == DialogResult.OK )
                WindowsManager.HandleButtonVisibility();

            return Result.Succeeded;
        }
    }

    [Transaction( TransactionMode.Manual )]
    public class LogoutCommand : IExternalCommand
    {
        public Result Execute( ExternalCommandData commandData, ref string message, ElementSet elements )
        {
            Authenticator.LogOut();
            WindowsManager.HandleButtonVisibility();

            return Result.Succeeded;
        }
    }

    [Transaction( TransactionMode.Manual )]
    public class VincularProjetoCommand : IExternalCommand
    {
        public Result Execute( ExternalCommandData commandData, ref string message, ElementSet elements )
        {
            if( new VincularProjetoForm().ShowDialog() == DialogResult.OK )
                WindowsManager.HandleButtonVisibility();

            return Result.Succeeded;
        }
    }

    [Transaction( TransactionMode.Manual )]
    public class DesvincularProjetoCommand : IExternalCommand
    {
        public Result Execute( ExternalCommandData commandData, ref string message, ElementSet elements )
        {
            // Desvincula is async void, so Execute returns before the delete completes, and the
            // ribbon is refreshed later, when the continuation runs.
            Desvincula();

            return Result.Succeeded;
        }

        private static async void Desvincula()
        {
            try
            {
                // The visibility refresh waits for the delete; if the delete throws, the error
                // goes to HandlerException and the ribbon keeps its unlink button.
                await RepositoryContext.TodosProjetos.DeletaProjetoAtual();

                WindowsManager.HandleButtonVisibility();
            }
            catch( Exception e )
            {
                HandlerException.Handle( e );
            }
        }
    }

    [Transaction( TransactionMode.Manual )]
    public class OrcamentoCommand : IExternalCommand
    {
        public Result Execute( ExternalCommandData commandData, ref string message, ElementSet elements )
        {
            new Viewer( "orcamento" ).Show();

            return Result.Succeeded;
        }
    }
}
