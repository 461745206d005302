/*
 * Looks up a file name's MIME type through the framework's extension mapping.
 */
namespace VelroNix.Revit.Helper
{
    internal static class MimeAssistant
    {
        public static string GetMimeType( string fileName )
        {
            return System.Web.MimeMapping.GetMimeMapping( fileName );
        }
    }
}
