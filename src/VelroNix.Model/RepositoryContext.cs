/*
 * Static entry point: Configure stores tenant, credentials, add-in folder and API URL in static
 * fields, and the properties build repositories from them. File-based repositories are created
 * lazily once, so the add-in path must be configured before their first use, and later path
 * changes do not reach them. API repositories are rebuilt on every access with a fresh RestClient,
 * so they use the credentials from the latest Configure call.
 */
using System;
using Autodesk.Revit.DB;
using RestSharp.Serializers.NewtonsoftJson;
using VelroNix.Model.Auth;
using VelroNix.Model.Obras;
using VelroNix.Model.Projetos;
using VelroNix.Model.Caldadex;
using VelroNix.Model.UnidadeConstrutivas;

namespace VelroNix.Model;

public static class RepositoryContext
{
    private static string _tenant;
    private static string _user;
    private static string _password;
    private static string _allAddInPath;
    private static string _apiUrl;

    public static Document Document;
    /// <summary>
    /// VelroNix subfolder of the configured add-in path, which holds Projetos.json and versao.txt.
    /// </summary>
    private static string AddInPath => $"{_allAddInPath}/VelroNix";

    private static readonly Lazy<TodosProjetos> TodosProjetosLazy =
        new Lazy<TodosProjetos>(() => new TodosProjetos(AddInPath));

    public static TodosProjetos TodosProjetos => TodosProjetosLazy.Value;
    
    private static readonly Lazy<VersaoRepository> VersaoRepositoryLazy =
        new Lazy<VersaoRepository>(() => new VersaoRepository(AddInPath));

    public static VersaoRepository VersaoRepository => VersaoRepositoryLazy.Value;


    public class ConfigAuth
    {
        public string Tenant { get; set; } 
        public string User { get; set; } 
        public string Password { get; set; } 
    }
    
    public class Config : ConfigAuth
    {
        public string AddInPath { get; set; }
        /// <summary>
        /// Default API base; the client URL appends the tenant and then public/api/ to it.
        /// </summary>
        public string ApiUrl { get; set; } = "https://api.caldadex.com.br";
    }

    public static void Configure(Config config)
    {
        _tenant = config.Tenant;
        _user = config.User;
        _password = config.Password;
        _allAddInPath = config.AddInPath;
        _apiUrl = config.ApiUrl;
    }

    /// <summary>
    /// Updates only tenant and credentials, leaving path and URL as set by the full overload.
    /// </summary>
    public static void Configure(ConfigAuth config)
    {
        _tenant = config.Tenant;
        _user = config.User;
        _password = config.Password;
    }

    public static void ConfigureDocument(Document document)
    {
        Document = document;
    }

    private static  RestSharp.IRestClient CaldadexClient()
    {
        return 
            new RestSharp.RestClient
            {
                Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(_user, _password),
                BaseUrl = new Uri($"{_apiUrl}/{_tenant}/public/api/")
            }.UseNewtonsoftJson();
    }
    
    public static TodasObras TodasObras =>
        new TodasObras(CaldadexClient());

    public static TodasUnidadesConstrutivas TodasUnidadesConstrutivas =>
        new TodasUnidadesConstrutivas(CaldadexClient());
    
    public static AuthenticatorRepository AuthenticatorRepository =>
        new AuthenticatorRepository(TodasObras);

}
