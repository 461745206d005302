/*
 * Builds an in-memory Revit Document with fixed ids: seven categories, two levels, a view, three
 * walls, two doors, a floor, a detail line and a material type. Metric inputs are stored in
 * feet-based internal units, and each parameter is tagged with the metric ForgeTypeId to show it
 * in. The constants let tests name categories and parameters by id. Filtro builds the dictionary
 * shape the front end sends for a filter.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace VelroNix.Tests
{
    public static class DocumentoDeTeste
    {
        public const int Paredes = -2000011, Portas = -2000023, Pisos = -2000032, Niveis = -2000240, LinhasDeDetalhe = -2000051, Janelas = -2000014, Materiais = -2000700;
        public const int Comprimento = -1004005, Area = -1012805, Volume = -1012806, Largura = -1004002, Comentarios = -1010106, NivelBase = -1001107;

        public static Document Cria(string uniqueId = "doc-1")
        {
            var document = new Document("Edifício Teste", new ProjectInfo(uniqueId));
            var paredes = Categoria(document, Paredes, "Paredes");
            var portas = Categoria(document, Portas, "Portas");
            var pisos = Categoria(document, Pisos, "Pisos");
            var niveis = Categoria(document, Niveis, "Níveis");
            var linhas = Categoria(document, LinhasDeDetalhe, "Linhas de detalhe");
            // Janelas gets no element, so it is among all categories but not the used ones.
            Categoria(document, Janelas, "Janelas");
            // Materiais holds only element type 900, and the adapter tests don't count it as used.
            document.Add(new ElementType(900, "Concreto", Categoria(document, Materiais, "Materiais")));

            var terreo = document.Add(new Element(311, "Térreo", niveis));
            var superior = document.Add(new Element(312, "Superior", niveis));
            var view = document.Add(new View(500, "Planta Térreo"));

            var tipoDeParede = document.Add(new WallType(400, "Parede 15cm", paredes, Metros(Largura, "Largura", 0.15)));
            // Wall 401 is 5 m, 15 m², Externa, on Térreo. Wall 402 is 3 m, 9 m², Interna, with no
            // level. Wall 403 is 4 m, 12 m², Externa, on Superior.
            document.Add(new Wall(401, "Parede 15cm", paredes, tipoDeParede, Metros(Comprimento, "Comprimento", 5), MetrosQuadrados(15), Texto("Externa"), Nivel(terreo)));
            document.Add(new Wall(402, "Parede 15cm", paredes, tipoDeParede, Metros(Comprimento, "Comprimento", 3), MetrosQuadrados(9), Texto("Interna"), Nivel(null)));
            document.Add(new Wall(403, "Parede 15cm", paredes, tipoDeParede, Metros(Comprimento, "Comprimento", 4), MetrosQuadrados(12), Texto("Externa"), Nivel(superior)));

            var tipoDePorta = document.Add(new FamilySymbol(410, "Porta 80x210", portas, Metros(Largura, "Largura", 0.8)));
            document.Add(new FamilyInstance(411, "Porta 80x210", portas, tipoDePorta, Texto("P1"), Nivel(terreo)));
            document.Add(new FamilyInstance(412, "Porta 80x210", portas, tipoDePorta, Texto("P2"), Nivel(superior)));

            // 5 m³ divided by 0.028316846592 m³ per cubic foot gives the stored internal value.
            document.Add(new Element(420, "Piso 10cm", pisos, MetrosQuadrados(50), new Parameter(Volume, new Definition("Volume", ParameterType.Volume), StorageType.Double, 5 / 0.028316846592, new ForgeTypeId("cubicMeters"))));
            // Owned by view 500, this only detail line is view-specific.
            document.Add(new Element(430, "Linha", linhas, Metros(Comprimento, "Comprimento", 2))).OwnerViewId = view.Id;
            return document;
        }

        public static Dictionary<string, object> Filtro(int parametroId, string operador, object valor) =>
            new Dictionary<string, object> { ["parametroId"] = parametroId, ["operador"] = operador, ["valor"] = valor };

        private static Category Categoria(Document document, int id, string nome)
        {
            var categoria = new Category(id, nome);
            document.Settings.Categories.Add(categoria);
            return categoria;
        }

        /// <summary>
        /// Divides by 0.3048 m per foot, so 5 m is stored as about 16.404 ft.
        /// </summary>
        private static Parameter Metros(int id, string nome, double metros) =>
            new Parameter(id, new Definition(nome, ParameterType.Length), StorageType.Double, metros / 0.3048, new ForgeTypeId("meters"));

        /// <summary>
        /// Divides by 0.09290304 m² per square foot, so 15 m² is stored as about 161.46.
        /// </summary>
        private static Parameter MetrosQuadrados(double metrosQuadrados) =>
            new Parameter(Area, new Definition("Área", ParameterType.Area), StorageType.Double, metrosQuadrados / 0.09290304, new ForgeTypeId("squareMeters"));

        private static Parameter Texto(string valor) =>
            new Parameter(Comentarios, new Definition("Comentários", ParameterType.Text), StorageType.String, valor);

        /// <summary>
        /// A null level gives InvalidElementId, which is how wall 402 has no base level.
        /// </summary>
        private static Parameter Nivel(Element nivel) =>
            new Parameter(NivelBase, new Definition("Nível base", ParameterType.Invalid), StorageType.ElementId, nivel?.Id ?? ElementId.InvalidElementId);
    }
}
