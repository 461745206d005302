/*
 * An item of the enterprises endpoint, deserialized by Newtonsoft.Json; JsonProperty attributes
 * map the API field names to these properties, while Id has none and binds by its own name.
 */
using Newtonsoft.Json;

namespace VelroNix.Model.Obras;

public class Obra
{
    
    public int Id { get; set; }
    [JsonProperty(PropertyName = "name")]
    public string Nome { get; set; }
    [JsonProperty(PropertyName = "costDatabaseDescription")]
    public string TabelaDescricao { get; set; }
    [JsonProperty(PropertyName = "costDatabaseId")]
    public int TabelaId { get; set; }
    [JsonProperty(PropertyName = "buildingTypeDescription")]
    public string TipoObraDescricao { get; set; }
    [JsonProperty(PropertyName = "buildingTypeId")]
    public int TipoObraId { get; set; }
    [JsonProperty(PropertyName = "type")]
    public string Tipo { get; set; }
}
