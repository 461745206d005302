/*
 * Base for the add-in's modal input forms. A subclass adds labelled fields to a two-column table
 * and implements Salva. The shared button runs Salva and closes the form with OK only when it
 * completes. Exceptions from Salva, including those Valida throws when data-annotation checks
 * fail, go to HandlerException and leave the form open for another try.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Windows.Forms;
using VelroNix.Revit.Helper;

namespace VelroNix.Revit.Components
{
    public abstract class Dialogo : Form
    {
        private readonly TableLayoutPanel _campos = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding( 10 ) };

        protected Dialogo( string titulo, string textoDoBotao )
        {
            Text = titulo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var botao = new Button { Text = textoDoBotao, AutoSize = true, Anchor = AnchorStyles.Right, TabIndex = 100 };
            botao.Click += ( sender, args ) => Executa( Confirma );
            AcceptButton = botao;

            Controls.Add( _campos );
            _campos.Controls.Add( botao, 1, 10 );
        }

        protected void AdicionaCampo( string rotulo, Control campo )
        {
            // The row is the current control count, which already includes the button. The first
            // field goes to row 1, the second to row 3 and the third to row 5, and from a sixth
            // field on (row 11) a field would fall below the button's row 10.
            var linha = _campos.Controls.Count;
            campo.Width = 260;
            _campos.Controls.Add( new Label { Text = rotulo, AutoSize = true, Anchor = AnchorStyles.Left }, 0, linha );
            _campos.Controls.Add( campo, 1, linha );
        }

        protected async void Executa( Func<Task> acao )
        {
            try
            {
                await acao();
            }
            catch( Exception exception )
            {
                HandlerException.Handle( exception );
            }
        }

        private async Task Confirma()
        {
            await Salva();
            // Setting DialogResult on a modal form closes it, so an exception from Salva skips
            // this line and the form stays open.
            DialogResult = DialogResult.OK;
        }

        protected abstract Task Salva();

        protected static void Valida( object modelo )
        {
            var validationResults = new List<ValidationResult>();

            if( !Validator.TryValidateObject( modelo, new ValidationContext( modelo ), validationResults, true ) )
                throw new ValidationResutlsException( validationResults );
        }
    }
}
