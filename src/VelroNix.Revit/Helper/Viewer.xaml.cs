/*
 * WPF window that hosts the embedded browser and lets CefSharpBrowserAdapter load the frontend at
 * the given route.
 */
using VelroNix.Revit.RevitAdapters;
using System.Windows;


namespace VelroNix.Revit.Helper
{
    public partial class Viewer : Window
    {
        public Viewer(string address)
        {
            InitializeComponent();

            new CefSharpBrowserAdapter(Browser, address).ConfiguraBrowser();
        }
    }
}
