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
        public static readonly string AddInsPath = Path.Combine(Path.GetTempPath(), "VelroNix.Tests-" + Guid.NewGuid());

        public static void Configura(string apiUrl, string tenant = "construtora", string usuario = "ana", string senha = "senha123") =>
            RepositoryContext.Configure(new RepositoryContext.Config { Tenant = tenant, User = usuario, Password = senha, AddInPath = AddInsPath, ApiUrl = apiUrl });

        public static int PortaLivre()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return porta;
        }
    }
}
