/*
 * Shared test setup that points the static RepositoryContext at an API URL, using default
 * credentials that match the fake API data. It also finds a free local port and provides a
 * SynchronizationContext that pumps async continuations on the calling thread. Parallel runs are
 * disabled assembly-wide because every test overwrites this static configuration.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using VelroNix.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelroNix.Tests
{
    public static class Contexto
    {
        /// <summary>
        /// Static, so a single temporary add-in folder serves the whole test run.
        /// </summary>
        public static readonly string AddInsPath = Path.Combine(Path.GetTempPath(), "VelroNix.Tests-" + Guid.NewGuid());

        public static void Configura(string apiUrl, string tenant = "construtora", string usuario = "ana", string senha = "senha123") =>
            RepositoryContext.Configure(new RepositoryContext.Config { Tenant = tenant, User = usuario, Password = senha, AddInPath = AddInsPath, ApiUrl = apiUrl });

        public static int PortaLivre()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the OS pick a free port, which is read back before the listener stops.
            var porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return porta;
        }
    }
}

namespace VelroNix.Tests
{
    /// <summary>Runs an action as on Revit's UI thread: the add-in's async void continuations run here until none is left.</summary>
    public class UiThread : System.Threading.SynchronizationContext
    {
        private readonly System.Collections.Concurrent.BlockingCollection<Action> _fila = new System.Collections.Concurrent.BlockingCollection<Action>();
        private int _pendentes;

        public override void Post(System.Threading.SendOrPostCallback d, object state) => _fila.Add(() => d(state));
        /// <summary>
        /// Async void methods report their start and end here, so _pendentes counts those still
        /// running.
        /// </summary>
        public override void OperationStarted() => _pendentes++;
        public override void OperationCompleted() => _pendentes--;

        public static void Run(Action acao)
        {
            var anterior = Current;
            var uiThread = new UiThread();
            SetSynchronizationContext(uiThread);
            try
            {
                acao();
                // Posted continuations run on this thread, one at a time. The loop stops once no
                // async void operation is pending, and it waits at most 30 seconds for each item.
                while (uiThread._pendentes > 0)
                {
                    if (!uiThread._fila.TryTake(out var continuacao, 30000)) throw new TimeoutException();
                    continuacao();
                }
            }
            finally
            {
                // Restored even on failure, so later tests don't inherit this context.
                SetSynchronizationContext(anterior);
            }
        }
    }
}
