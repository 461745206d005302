using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using VelroNix.Model;
using VelroNix.Model.Obras;
using VelroNix.Model.Projetos;
using VelroNix.Model.UnidadeConstrutivas;

namespace VelroNix.Revit.Components
{
    public class VincularProjetoForm : Dialogo
    {
        private readonly ComboBox _obras = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Nome" };
        private readonly ComboBox _unidadesConstrutivas = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Nome" };
        private int _cargaDasUnidadesConstrutivas;

        public VincularProjetoForm() : base( "VelroNix - Vincular projeto", "Salvar" )
        {
            AdicionaCampo( "Obra", _obras );
            AdicionaCampo( "Unidade construtiva", _unidadesConstrutivas );

            Load += ( sender, args ) => Executa( CarregaObras );
            _obras.SelectedIndexChanged += ( sender, args ) => Executa( CarregaUnidadesConstrutivas );
        }

        private async Task CarregaObras()
        {
            _obras.Items.AddRange( ( await RepositoryContext.TodasObras.Existentes() ).ToArray<object>() );
        }

        private async Task CarregaUnidadesConstrutivas()
        {
            // Each reload takes a new number, so a result that arrives after a newer reload has
            // started is dropped. For example, picking A and then B starts loads 1 and 2; when
            // load 1 returns, the counter is already 2 and its units are not added.
            var carga = ++_cargaDasUnidadesConstrutivas;
            _unidadesConstrutivas.Items.Clear();

            var unidadesConstrutivas = await RepositoryContext.TodasUnidadesConstrutivas.Exitentes( ( (Obra)_obras.SelectedItem ).Id );

            if( carga == _cargaDasUnidadesConstrutivas ) _unidadesConstrutivas.Items.AddRange( unidadesConstrutivas.ToArray<object>() );
        }

        protected override async Task Salva()
        {
            // The as casts give null when nothing is selected, and Valida then reports that
            // through the Required messages.
            var vinculo = new Vinculo { Obra = _obras.SelectedItem as Obra, UnidadeConstrutiva = _unidadesConstrutivas.SelectedItem as UnidadeConstrutiva };

            Valida( vinculo );

            await RepositoryContext.TodosProjetos.SalvaProjetoAtual( new Projeto
            {
                Titulo = RepositoryContext.Document.Title,
                Obra = vinculo.Obra,
                UnidadeConstrutiva = vinculo.UnidadeConstrutiva
            } );
        }

        private class Vinculo
        {
            [Required( ErrorMessage = "Escolha a obra." )]
            public Obra Obra { get; set; }

            [Required( ErrorMessage = "Escolha a unidade construtiva." )]
            public UnidadeConstrutiva UnidadeConstrutiva { get; set; }
        }
    }
}
