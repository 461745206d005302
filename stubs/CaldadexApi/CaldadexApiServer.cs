// Stand-in for the Caldadex API (a server that can't be had here): the two routes VelroNix reads, with basic auth,
// limit/offset paging and Caldadex's response body, every answer computed from a JSON data file and the request.
// Start it with: mono CaldadexApi.exe PORT [DATA.json]; it listens on 127.0.0.1 only.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace CaldadexApi
{
    public class CaldadexApiServer : IDisposable
    {
        private static readonly Regex Rota = new Regex(@"^/([^/]+)/public/api/v1/(?:enterprises|building-cost-estimations/(\d+)/sheets)/?$");
        private readonly JObject _dados;
        private readonly HttpListener _listener = new HttpListener();

        public CaldadexApiServer(string arquivoDeDados, int porta)
        {
            _dados = JObject.Parse(File.ReadAllText(arquivoDeDados));
            Url = $"http://127.0.0.1:{porta}";
            _listener.Prefixes.Add(Url + "/");
        }

        public string Url { get; }

        public void Start()
        {
            _listener.Start();
            new Thread(Escuta) { IsBackground = true }.Start();
        }

        public void Dispose() => _listener.Close();

        private void Escuta()
        {
            while (_listener.IsListening)
            {
                try
                {
                    Responde(_listener.GetContext());
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
            }
        }

        private void Responde(HttpListenerContext contexto)
        {
            var (status, corpo) = Atende(contexto.Request);
            var bytes = Encoding.UTF8.GetBytes(corpo.ToString());
            contexto.Response.StatusCode = (int)status;
            contexto.Response.ContentType = "application/json";
            contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
            contexto.Response.Close();
        }

        private (HttpStatusCode, JToken) Atende(HttpListenerRequest request)
        {
            var rota = Rota.Match(request.Url.AbsolutePath);
            var tenant = _dados["tenants"]?[rota.Success ? rota.Groups[1].Value : ""] as JObject;
            if (request.HttpMethod != "GET" || tenant == null)
                return Erro(HttpStatusCode.NotFound, "Recurso não encontrado");

            var usuario = tenant["users"].FirstOrDefault(u => Credenciais(request) == $"{u["user"]}:{u["password"]}");
            if (usuario == null)
                return Erro(HttpStatusCode.Unauthorized, "Credenciais inválidas");
            if (!(bool)usuario["access"])
                return Erro(HttpStatusCode.Forbidden, "Sem acesso");

            var resultados = rota.Groups[2].Success ? tenant["sheets"][rota.Groups[2].Value] as JArray : (JArray)tenant["enterprises"];
            if (resultados == null)
                return Erro(HttpStatusCode.NotFound, "Obra não encontrada");

            var limit = int.TryParse(request.QueryString["limit"], out var l) ? l : 200;
            var offset = int.TryParse(request.QueryString["offset"], out var o) ? o : 0;
            return (HttpStatusCode.OK, new JObject
            {
                ["resultSetMetadata"] = new JObject { ["count"] = resultados.Count, ["offset"] = offset, ["limit"] = limit },
                ["results"] = new JArray(resultados.Skip(offset).Take(limit))
            });
        }

        private static string Credenciais(HttpListenerRequest request)
        {
            var authorization = request.Headers["Authorization"] ?? "";
            if (!authorization.StartsWith("Basic ")) return null;
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6)));
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static (HttpStatusCode, JToken) Erro(HttpStatusCode status, string mensagem) => (status, new JObject { ["message"] = mensagem });

        public static void Main(string[] args)
        {
            var dados = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "caldadex.json");
            using var servidor = new CaldadexApiServer(dados, int.Parse(args[0]));
            servidor.Start();
            Console.WriteLine($"Caldadex API stand-in at {servidor.Url}, data {dados}. Enter ends it.");
            if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
        }
    }
}
