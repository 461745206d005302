/*
 * Hides filtered elements in the active view from inside Revit's API context. Raise stores the
 * rules and signals the external event. Revit later calls Execute, which builds a filter element
 * from each rule's category and filters, adds it to the active view and turns its visibility off.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VelroNix.Revit.Helper;
using VelroNix.RevitModel;

namespace VelroNix.Revit.ExternalEvent
{
    public class VisualizaElementosQuantificadosEvent : IExternalEventHandler
    {
        private readonly Autodesk.Revit.UI.ExternalEvent _externalEvent;

        private RegraDto[] _regras = new RegraDto[0];

        public VisualizaElementosQuantificadosEvent()
        {
            _externalEvent = Autodesk.Revit.UI.ExternalEvent.Create( this );
        }

        public void Raise( RegraDto[] regras )
        {
            // Only the latest rule set is kept, so a second Raise before Execute runs replaces the
            // first set, and the first set is never applied.
            _regras = regras;
            _externalEvent.Raise();
        }

        public void Execute( UIApplication app )
        {
            try
            {
                var document = app.ActiveUIDocument.Document;
                var view = app.ActiveUIDocument.ActiveView;
                var parameterFilterElementFactory = new ParameterFilterElementFactory( document );

                foreach( var regra in _regras )
                {
                    var parameterFilterElement = parameterFilterElementFactory.CriaParameterFilterElement( regra.IdCategoria, regra.Filtros );

                    // There is one transaction per rule, so if a later rule throws, filters
                    // already committed for earlier rules stay in the view.
                    using( var transaction = new Transaction( document, "VelroNix - Visualiza elementos quantificados" ) )
                    {
                        transaction.Start();
                        view.AddFilter( parameterFilterElement.Id );
                        view.SetFilterVisibility( parameterFilterElement.Id, false );
                        transaction.Commit();
                    }
                }
            }
            catch( Exception e )
            {
                HandlerException.Handle( e );
            }
        }

        public string GetName()
        {
            return "VelroNix - Visualiza elementos quantificados";
        }
    }
}
