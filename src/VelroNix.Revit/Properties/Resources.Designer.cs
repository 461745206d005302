namespace VelroNix.Revit.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                return resourceMan ??= new global::System.Resources.ResourceManager("VelroNix.Revit.Properties.Resources", typeof(Resources).Assembly);
            }
        }

        internal static string ConnectFailure
        {
            get
            {
                return ResourceManager.GetString("ConnectFailure");
            }
        }
    }
}
