/*
 * One sheet item from the API, mapping its id and description fields to Id and Nome.
 */
using Newtonsoft.Json;

namespace VelroNix.Model.UnidadeConstrutivas;

public class UnidadeConstrutiva
{
    [JsonProperty(PropertyName = "id")]
    public int Id { get; set; }
    [JsonProperty(PropertyName = "description")]
    public string Nome { get; set; }
}
