/*
 * Builds the VelroNix tab with one panel of five push buttons and keeps their visibility in step
 * with login and project-link state. The buttons are held in static fields that CreateRibbon sets,
 * so CreateRibbon must run before any HandleButtonVisibility call. Commands make that call after
 * they change state.
 */
using System;
using System.Reflection;
using Autodesk.Revit.UI;
using VelroNix.Model;
using VelroNix.Revit.Helper;

namespace VelroNix.Revit.Components
{
    public static class WindowsManager
    {
        private const string Tab = "VelroNix";

        private static PushButton _login;
        private static PushButton _logout;
        private static PushButton _vincularProjeto;
        private static PushButton _desvincularProjeto;
        private static PushButton _orcamento;

        public static void CreateRibbon( UIControlledApplication application )
        {
            application.CreateRibbonTab( Tab );
            var panel = application.CreateRibbonPanel( Tab, "Caldadex" );

            _login = CriaBotao( panel, "Login", typeof( LoginCommand ) );
            _logout = CriaBotao( panel, "Logout", typeof( LogoutCommand ) );
            _vincularProjeto = CriaBotao( panel, "Vincular projeto", typeof( VincularProjetoCommand ) );
            _desvincularProjeto = CriaBotao( panel, "Desvincular projeto", typeof( DesvincularProjetoCommand ) );
            _orcamento = CriaBotao( panel, "Orçamento", typeof( OrcamentoCommand ) );

            HandleButtonVisibility();
        }

        public static void HandleButtonVisibility()
        {
            var autenticado = Authenticator.IsAuthenticate();
            var vinculado = RepositoryContext.TodosProjetos.HasProjetoAtual;

            _login.Visible = !autenticado;
            _logout.Visible = autenticado;
            _vincularProjeto.Visible = autenticado && !vinculado;
            // Unlinking depends only on the link, not on login, so after logout a linked document
            // still offers it while Orçamento is hidden.
            _desvincularProjeto.Visible = vinculado;
            _orcamento.Visible = autenticado && vinculado;
        }

        private static PushButton CriaBotao( RibbonPanel panel, string texto, Type comando )
        {
            // Each button runs its command class, found by full name in this same assembly file,
            // and the class name also serves as the button's internal name.
            return (PushButton)panel.AddItem( new PushButtonData( comando.Name, texto, Assembly.GetExecutingAssembly().Location, comando.FullName ) );
        }
    }
}
