/*
 * Stores, checks and clears the tenant, user and password kept in user settings.
 */
using VelroNix.Model;
using System;
using System.Threading.Tasks;
using Settings = VelroNix.Revit.Properties.Settings;

namespace VelroNix.Revit.Helper
{
    public static class Authenticator
    {
        public static async Task LogIn(string tenant, string usuario, string senha)
        {
            RepositoryContext.Configure(new RepositoryContext.ConfigAuth()
            {
                Tenant = tenant,
                User = usuario,
                Password = senha
            });

            // If validation throws, the method stops here and the saved settings stay as they
            // were, so only accepted credentials are persisted.
            await RepositoryContext.AuthenticatorRepository.ValidateCredentrials();

            Settings.Default.Tenant = tenant;
            Settings.Default.Usuario = usuario;
            Settings.Default.Senha = senha;

            Settings.Default.Save();
        }

        public static bool IsAuthenticate()
        {
            // Only checks that all three values are present; nothing is sent to the server.
            return !string.IsNullOrEmpty(Settings.Default.Tenant) &&
                   !string.IsNullOrEmpty(Settings.Default.Usuario) &&
                   !string.IsNullOrEmpty(Settings.Default.Senha);
        }

        public static void LogOut()
        {
            // Setting these to null makes IsAuthenticate return false once the change is saved.
            Settings.Default.Tenant = null;
            Settings.Default.Usuario = null;
            Settings.Default.Senha = null;

            Settings.Default.Save();
        }

    }
}
