/*
 * Fetches every item of a paged API resource by repeating GET requests with limit and offset query
 * parameters, 200 items per page, until the server's total count is covered, then returns all
 * pages concatenated.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;

namespace VelroNix.Model.Caldadex;

public static class CaldadexClientExtensions
{
    public static async Task<IReadOnlyList<T>> GetAll<T>(this IRestClient caldadexCLient, string resource)
    {
        Paginator paginator = new Paginator(200);
        List<T> results = new List<T>();
        // The do-while always sends the first request; with a count of 450, offsets 0, 200 and 400
        // are fetched, and NextPage stops at offset 600.
        do
        {
            CaldadexResponse<T> p = await caldadexCLient.GetAsync<CaldadexResponse<T>>(RequestFrom(resource, paginator));
            paginator.Count = p.ResultSetMetadata.Count;
            results.AddRange(p.Results);
        } while (paginator.NextPage());
        return results;
    }
    
    private static IRestRequest RequestFrom(string resource, Paginator paginator)
    {
        var request = new RestRequest(resource);
        request.AddQueryParameter("limit", paginator.Limit.ToString());
        request.AddQueryParameter("offset", paginator.Offset.ToString());
        return request;
    }
}
