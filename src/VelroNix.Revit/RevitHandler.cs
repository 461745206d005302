/*
 * External event handler that records the active UI document each time Revit runs it, in a static
 * field shared by all instances.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace VelroNix.Revit
{
    [Transaction( TransactionMode.Manual )]
    public class RevitHandler : IExternalEventHandler
    {

        private static UIDocument _uidoc;

        private bool _isRunFirstTime = true;

        public void Execute( UIApplication uiapp)
        {
            _uidoc = uiapp.ActiveUIDocument;           

            if( _isRunFirstTime )
                _isRunFirstTime = false;         
        }

        public string GetName()
        {
            return "Caldadex - Orçamento BIM";
        }        
    }   
}
