// Part of the example host (a stand-in for Revit): opens a document from a JSON file into the Revit API stand-in.
// Values of numeric parameters are written in the unit they name and kept in Revit's internal units.
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Newtonsoft.Json.Linq;

namespace RevitHost
{
    public static class DocumentoJson
    {
        public static (Document, View) Carrega(string arquivo)
        {
            var json = JObject.Parse(File.ReadAllText(arquivo));
            // This stub builds the Document directly from a title and project information, whereas
            // in Revit a Document has no public constructor and comes from opening or creating a
            // file.
            var document = new Document((string)json["title"], new ProjectInfo((string)json["uniqueId"]));
            foreach (var categoria in json["categories"])
                document.Settings.Categories.Add(new Category((int)categoria["id"], (string)categoria["name"]));
            var view = document.Add(new View((int)json["activeView"]["id"], (string)json["activeView"]["name"]));

            foreach (var item in json["elements"])
            {
                var id = (int)item["id"];
                var nome = (string)item["name"];
                var categoria = document.Settings.Categories.First(c => c.Id.IntegerValue == (int)item["category"]);
                var parametros = (item["parameters"] ?? new JArray()).Select(Parametro).ToArray();
                var tipo = item["type"] == null ? null : document.GetElement(new ElementId((int)item["type"]));
                var element = document.Add((string)item["kind"] switch
                {
                    "WallType" => new WallType(id, nome, categoria, parametros),
                    "FamilySymbol" => new FamilySymbol(id, nome, categoria, parametros),
                    "ElementType" => new ElementType(id, nome, categoria, parametros),
                    "Wall" => new Wall(id, nome, categoria, (WallType)tipo, parametros),
                    "FamilyInstance" => new FamilyInstance(id, nome, categoria, (FamilySymbol)tipo, parametros),
                    _ => new Element(id, nome, categoria, parametros)
                });
                if (item["ownerView"] != null) element.OwnerViewId = new ElementId((int)item["ownerView"]);
            }
            return (document, view);
        }

        private static Parameter Parametro(JToken json)
        {
            var storageType = (StorageType)Enum.Parse(typeof(StorageType), (string)json["storage"]);
            var unit = json["unit"] == null ? null : new ForgeTypeId((string)json["unit"]);
            object valor = storageType switch
            {
                StorageType.Double => UnitUtils.ConvertToInternalUnits((double)json["value"], unit ?? new ForgeTypeId("general")),
                StorageType.Integer => (int)json["value"],
                StorageType.ElementId => new ElementId((int)json["value"]),
                _ => (string)json["value"]
            };
            var definition = new Definition((string)json["name"], (ParameterType)Enum.Parse(typeof(ParameterType), (string)json["type"]));
            return new Parameter((int)json["id"], definition, storageType, valor, unit);
        }
    }
}
