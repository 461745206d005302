/*
 * Data object handed to the browser frontend as revitData. It carries the current project's Obra
 * and UnidadeConstrutiva identifiers and names, the saved login values and the add-in version.
 */
namespace VelroNix.Revit.Helper
{
    public partial class Viewer
    {
        public class RevitData
        {
            public string ProjetoId { get; set; }  
            public int ObraId { get; set; }
            public string ObraNome { get; set; }
            public int UnidadeConstrutivaId { get; set; }
            public string UnidadeConstrutivaNome { get; set; }
            public string Tenant { get; set; }
            public string Usuario { get; set; }
            public string Senha { get; set; }
            public string Token { get; set; }
            public int TipoObraId { get; set; }
            public int TabelaId { get; set; }
            public string AddInVersao { get; set; }
        }
    }
}
