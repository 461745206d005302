using System;
using System.Security.Cryptography;
using System.Text;

namespace VelroNix.Revit.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Tenant
        {
            get
            {
                return ((string)(this["Tenant"]));
            }
            set
            {
                this["Tenant"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Usuario
        {
            get
            {
                return ((string)(this["Usuario"]));
            }
            set
            {
                this["Usuario"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Senha
        {
            get
            {
                return Decifra((string)(this["Senha"]));
            }
            set
            {
                this["Senha"] = Cifra(value);
            }
        }

        // Senha is kept in user.config encrypted for the current user (DPAPI); one saved before in plain text is read as it is.
        private static string Cifra(string senha) =>
            string.IsNullOrEmpty(senha) ? senha : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(senha), null, DataProtectionScope.CurrentUser));

        private static string Decifra(string senha)
        {
            try
            {
                return string.IsNullOrEmpty(senha) ? senha : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(senha), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception exception) when (exception is FormatException || exception is CryptographicException)
            {
                return senha;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.caldadex.com.br")]
        public string CaldadexApi
        {
            get
            {
                return ((string)(this["CaldadexApi"]));
            }
        }
    }
}
