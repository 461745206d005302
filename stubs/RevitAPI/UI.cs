// Stand-in for the Revit API, UI side (Autodesk.Revit.UI, .UI.Events, .DB.Events, .ApplicationServices), which can't be
// had outside Revit: the application the add-in starts in, its document events, the ribbon, commands and external events.
// Members beyond Revit's own (OpenDocument, RibbonTabs, RunRaised) are the host's part: what Revit does by itself.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentOpenedEventArgs : EventArgs
    {
        public DocumentOpenedEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }

    public class DocumentChangedEventArgs : EventArgs
    {
        private readonly Document _document;

        public DocumentChangedEventArgs(Document document)
        {
            _document = document;
        }

        public Document GetDocument() => _document;
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        public ControlledApplication(string allUsersAddinsLocation)
        {
            AllUsersAddinsLocation = allUsersAddinsLocation;
        }

        public string AllUsersAddinsLocation { get; }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        /// <summary>
        /// Nothing here raises DocumentChanged. Revit raises it after changes to a document are
        /// committed.
        /// </summary>
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;

        public void OpenDocument(Document document) => DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(document));
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class ViewActivatedEventArgs : EventArgs
    {
        public Document Document { get; set; }
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application)
        {
            Application = application;
        }

        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        public UIApplication(UIDocument activeUIDocument)
        {
            ActiveUIDocument = activeUIDocument;
        }

        public UIDocument ActiveUIDocument { get; }
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
        public View ActiveView { get; set; }
    }

    public class ExternalEvent
    {
        private static readonly List<ExternalEvent> Raised = new List<ExternalEvent>();
        private readonly IExternalEventHandler _handler;

        private ExternalEvent(IExternalEventHandler handler)
        {
            _handler = handler;
        }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler);

        /// <summary>
        /// Raise returns nothing and queues the event again even while it is already pending, so
        /// its handler runs once per call at the next RunRaised. Revit's Raise returns an
        /// ExternalEventRequest and reports Pending instead of queuing a second time.
        /// </summary>
        public void Raise() => Raised.Add(this);

        public static void RunRaised(UIApplication application)
        {
            var raised = Raised.ToList();
            Raised.Clear();
            raised.ForEach(externalEvent => externalEvent._handler.Execute(application));
        }
    }

    public class UIControlledApplication
    {
        private readonly Dictionary<string, List<RibbonPanel>> _tabs = new Dictionary<string, List<RibbonPanel>>();

        public UIControlledApplication(ControlledApplication controlledApplication)
        {
            ControlledApplication = controlledApplication;
        }

        public ControlledApplication ControlledApplication { get; }
        public IEnumerable<string> RibbonTabs => _tabs.Keys;

        /// <summary>
        /// Nothing here raises ViewActivated. Revit raises it when a view becomes active.
        /// </summary>
        public event EventHandler<ViewActivatedEventArgs> ViewActivated;

        public void CreateRibbonTab(string tabName) => _tabs.Add(tabName, new List<RibbonPanel>());

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            var panel = new RibbonPanel(panelName);
            _tabs[tabName].Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) => _tabs[tabName].ToList();
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();

        internal RibbonPanel(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            var item = itemData.Create();
            _items.Add(item);
            return item;
        }

        public IList<RibbonItem> GetItems() => _items.ToList();
    }

    public abstract class RibbonItemData
    {
        internal abstract RibbonItem Create();
    }

    public class PushButtonData : RibbonItemData
    {
        private readonly string _name, _text, _assemblyName, _className;

        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            _name = name;
            _text = text;
            _assemblyName = assemblyName;
            _className = className;
        }

        internal override RibbonItem Create() => new PushButton(_name, _text, _assemblyName, _className);
    }

    public class RibbonItem
    {
        internal RibbonItem(string name, string itemText)
        {
            Name = name;
            ItemText = itemText;
        }

        public string Name { get; }
        public string ItemText { get; }
        public bool Visible { get; set; } = true;
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(string name, string itemText, string assemblyName, string className) : base(name, itemText)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; }
        public string ClassName { get; }
    }
}
