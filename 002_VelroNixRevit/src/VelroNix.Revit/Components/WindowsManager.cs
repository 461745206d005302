using System;
using System.Reflection;
using Autodesk.Revit.UI;
using VelroNix.Revit.Helper;

namespace VelroNix.Revit.Components
{
    public static class WindowsManager
    {
        private const string Tab = "VelroNix";

        private static PushButton _login;
        private static PushButton _logout;

        public static void CreateRibbon( UIControlledApplication application )
        {
            application.CreateRibbonTab( Tab );
            var panel = application.CreateRibbonPanel( Tab, "Caldadex" );

            _login = CriaBotao( panel, "Login", typeof( LoginCommand ) );
            _logout = CriaBotao( panel, "Logout", typeof( LogoutCommand ) );

            HandleButtonVisibility();
        }

        public static void HandleButtonVisibility()
        {
            var autenticado = Authenticator.IsAuthenticate();

            _login.Visible = !autenticado;
            _logout.Visible = autenticado;
        }

        private static PushButton CriaBotao( RibbonPanel panel, string texto, Type comando )
        {
            return (PushButton)panel.AddItem( new PushButtonData( comando.Name, texto, Assembly.GetExecutingAssembly().Location, comando.FullName ) );
        }
    }
}
