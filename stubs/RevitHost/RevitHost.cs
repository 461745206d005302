// Example host, a stand-in for Revit itself (which can't be had here): it does Revit's part and no more. It reads the
// .addin manifests of an Addins folder, loads each application add-in and calls OnStartup, opens a document from a JSON
// file and raises DocumentOpened, prints the ribbon, then clicks the buttons named on its command line, in order, runs
// the external events they raised and prints the ribbon after each. Async continuations of the add-in run to their end
// on this UI thread, as on Revit's.
// Usage: RevitHost.exe ADDINS_FOLDER DOCUMENT.json [BUTTON ...]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class RevitHost
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Uso: RevitHost.exe PASTA_ADDINS DOCUMENTO.json [BOTAO ...]");
                return 2;
            }

            var uiThread = new RevitUiThread();
            SynchronizationContext.SetSynchronizationContext(uiThread);
            var addins = Path.GetFullPath(args[0]);
            var application = new UIControlledApplication(new ControlledApplication(addins));

            foreach (var manifesto in Directory.GetFiles(addins, "*.addin"))
            foreach (var addIn in XDocument.Load(manifesto).Root.Elements("AddIn").Where(addIn => (string)addIn.Attribute("Type") == "Application"))
            {
                var assembly = Assembly.LoadFrom(Path.Combine(addins, addIn.Element("Assembly").Value.Replace('\\', Path.DirectorySeparatorChar)));
                var externalApplication = (IExternalApplication)assembly.CreateInstance(addIn.Element("FullClassName").Value);
                Console.WriteLine($"{Path.GetFileName(manifesto)}: {addIn.Element("FullClassName").Value}.OnStartup -> {uiThread.Run(() => externalApplication.OnStartup(application))}");
            }

            var (document, view) = DocumentoJson.Carrega(args[1]);
            uiThread.Run(() => application.ControlledApplication.OpenDocument(document));
            Console.WriteLine($"Documento aberto: {document.Title} ({document.ProjectInformation.UniqueId})");
            ImprimeRibbon(application);

            var uiApplication = new UIApplication(new UIDocument(document) { ActiveView = view });
            foreach (var nome in args.Skip(2))
            {
                var botao = application.RibbonTabs.SelectMany(application.GetRibbonPanels).SelectMany(panel => panel.GetItems()).OfType<PushButton>()
                    .FirstOrDefault(b => b.Name == nome || b.ItemText == nome);
                if (botao == null || !botao.Visible)
                {
                    Console.WriteLine($"Clique em {nome}: botão não disponível");
                    continue;
                }

                try
                {
                    var comando = (IExternalCommand)Assembly.LoadFrom(botao.AssemblyName).CreateInstance(botao.ClassName);
                    var mensagem = "";
                    Console.WriteLine($"Clique em {botao.ItemText}: {uiThread.Run(() => comando.Execute(new ExternalCommandData(uiApplication), ref mensagem, new ElementSet()))}");
                    uiThread.Run(() => ExternalEvent.RunRaised(uiApplication));
                }
                catch (Exception e)
                {
                    Console.WriteLine($"Clique em {botao.ItemText}: o comando falhou: {e.GetBaseException().GetType().Name}: {e.GetBaseException().Message}");
                }
                ImprimeRibbon(application);
            }
            return 0;
        }

        private static void ImprimeRibbon(UIControlledApplication application)
        {
            foreach (var tab in application.RibbonTabs)
            foreach (var panel in application.GetRibbonPanels(tab))
                Console.WriteLine($"Ribbon {tab} / {panel.Name}: " + string.Join(", ", panel.GetItems().Select(item => $"{item.ItemText} ({(item.Visible ? "visível" : "oculto")})")));
        }
    }

    /// <summary>Revit's UI thread: counts the add-in's pending async void methods and pumps their continuations until none is left.</summary>
    public class RevitUiThread : SynchronizationContext
    {
        private readonly WindowsFormsSynchronizationContext _winForms = new WindowsFormsSynchronizationContext();
        private int _pendentes;

        public override void Post(SendOrPostCallback d, object state) => _winForms.Post(d, state);
        public override void Send(SendOrPostCallback d, object state) => _winForms.Send(d, state);
        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Interlocked.Increment(ref _pendentes);
        public override void OperationCompleted() => Interlocked.Decrement(ref _pendentes);

        public T Run<T>(Func<T> acao)
        {
            var resultado = acao();
            while (_pendentes > 0)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return resultado;
        }

        public void Run(Action acao) => Run(() => { acao(); return 0; });
    }
}
