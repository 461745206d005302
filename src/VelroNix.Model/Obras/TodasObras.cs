/*
 * Reads items from the enterprises endpoint through the injected REST client. Existentes pages
 * through all of them and keeps those whose type is "1" or "2". PodeConnectar sends a single
 * one-item request and returns only its HTTP status, which the login check interprets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using VelroNix.Model.Caldadex;

namespace VelroNix.Model.Obras;

public class TodasObras
{
    private const string Resource = "v1/enterprises/";
    private readonly IRestClient _caldadexClient;

    public TodasObras(IRestClient caldadexClient)
    {
        _caldadexClient = caldadexClient;
    }

    public async Task<IReadOnlyList<Obra>> Existentes()
    {
        var obras = await _caldadexClient.GetAll<Obra>( Resource);
        return obras.Where(obra => obra.Tipo == "1" || obra.Tipo == "2").ToList();
    }
    
    public async Task<System.Net.HttpStatusCode> PodeConnectar()
    {
        var request = new RestRequest(Resource);
        request.AddQueryParameter("limit", 1.ToString());
        request.AddQueryParameter("offset", 0.ToString());
        IRestResponse response = await _caldadexClient.ExecuteGetAsync(request);

        return response.StatusCode;
    }
}
