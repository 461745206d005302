/*
 * Fetches every sheet of one building cost estimation by paging through its endpoint with the
 * shared GetAll helper, with the given id placed in the resource path.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using VelroNix.Model.Caldadex;

namespace VelroNix.Model.UnidadeConstrutivas;

public class TodasUnidadesConstrutivas
{
    private readonly IRestClient _caldadexClient;

    public TodasUnidadesConstrutivas(IRestClient caldadexClient)
    {
        _caldadexClient = caldadexClient;
    }

    public async Task<IReadOnlyList<UnidadeConstrutiva>> Exitentes(int obraId)
    {
        return await _caldadexClient.GetAll<UnidadeConstrutiva>($"v1/building-cost-estimations/{obraId}/sheets");
    }
}
