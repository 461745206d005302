/*
 * Serves the frontend embedded in the assembly to a ChromiumWebBrowser. It registers one resource
 * handler per manifest resource under the given host and maps the dotted resource names back to
 * URL paths.
 */
using CefSharp.Wpf;
using System.IO;
using System.Reflection;

namespace VelroNix.Revit.Helper
{
    internal class HttpServer
    {
        public static string BaseNamespace = "VelroNix.Revit.Resources.frontend.";

        public static void Load( ChromiumWebBrowser browser, string host, string path )
        {
            // The hash route is answered with index.html, so the page opens at the requested
            // frontend route.
            browser.RegisterResourceHandler( "http://" + host + "/#/" + path, LoadResource( BaseNamespace + "index.html" ), "text/html" );

            var names = Assembly.GetExecutingAssembly().GetManifestResourceNames();

            foreach( var resource in names )
            {
                // index.html also passes this test, so it can also be reached at /index.html.
                if( resource.StartsWith( BaseNamespace ) )
                {
                    var resourcePath = GetResourcePath( resource );

                    var resourceName = GetResourceName( resource );

                    browser.RegisterResourceHandler( "http://" + host + resourcePath + resourceName, LoadResource( resource ), MimeAssistant.GetMimeType( resourceName ) );
                }
            }            
        }

        private static Stream LoadResource( string filename )
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream( filename );
        }

        private static string GetResourcePath( string resource )
        {
            // Resource names use dots for folders. For example, frontend.static.js.main.js gets
            // path /static/js/ and name main.js, so it is served at host + /static/js/main.js. Any
            // other folder is flattened, so frontend.img.a.png is served at /img.a.png.
            if(resource.StartsWith(BaseNamespace + "static.css"))
            {
                return "/static/css/";
            }

            if ( resource.StartsWith(BaseNamespace + "static.js"))
            {
                return "/static/js/";
            }

            return "/";
        }

        private static string GetResourceName( string resource )
        {
            if(resource.StartsWith(BaseNamespace + "static.css"))
            {
                return resource.Replace(BaseNamespace + "static.css.", "");

            }

            if(resource.StartsWith(BaseNamespace + "static.js"))
            {
                return resource.Replace(BaseNamespace + "static.js.", "");

            }

            return resource.Replace(BaseNamespace, "");
        }
    }
}
