// Stand-in for RestSharp.Serializers.NewtonsoftJson, which NuGet does not serve for RestSharp 106:
// UseNewtonsoftJson makes the client read and write JSON with Newtonsoft.Json, so that [JsonProperty] is honoured.
using Newtonsoft.Json;
using RestSharp.Serialization;

namespace RestSharp.Serializers.NewtonsoftJson
{
    public static class RestClientExtensions
    {
        public static IRestClient UseNewtonsoftJson(this IRestClient client) => client.UseSerializer(() => new JsonNetSerializer());
    }

    public class JsonNetSerializer : IRestSerializer
    {
        /// <summary>
        /// Uses default Json.NET settings, unlike the library's serializer, which writes camel-case
        /// names and skips nulls.
        /// </summary>
        public string Serialize(object obj) => JsonConvert.SerializeObject(obj);

        public string Serialize(Parameter bodyParameter) => Serialize(bodyParameter.Value);

        public T Deserialize<T>(IRestResponse response) => JsonConvert.DeserializeObject<T>(response.Content);

        public string[] SupportedContentTypes { get; } = { "application/json", "text/json" };

        public string ContentType { get; set; } = "application/json";

        public DataFormat DataFormat => DataFormat.Json;
    }
}
