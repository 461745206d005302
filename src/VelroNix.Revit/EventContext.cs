/*
 * Static holder for the one external event shared between startup and the browser adapter; the
 * field stays null until App.OnStartup assigns it.
 */
using VelroNix.Revit.ExternalEvent;

namespace VelroNix.Revit
{
    public static class EventContext
    {
        public static VisualizaElementosQuantificadosEvent VisualizaElementosQuantificadosEvent;

        public static void ConfigureVisualizaElementosQuantificadosEvent(VisualizaElementosQuantificadosEvent externalEvent)
        {
            VisualizaElementosQuantificadosEvent = externalEvent;
        }
    }
}
