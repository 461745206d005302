/*
 * Login dialog that collects domain, user and password and checks that all three are filled
 * through the Credenciais annotations before it authenticates. When Authenticator.LogIn throws,
 * the base form keeps the dialog open.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Windows.Forms;
using VelroNix.Revit.Helper;

namespace VelroNix.Revit.Components
{
    public class LoginForm : Dialogo
    {
        private readonly TextBox _dominio = new TextBox();
        private readonly TextBox _usuario = new TextBox();
        private readonly TextBox _senha = new TextBox { UseSystemPasswordChar = true };

        public LoginForm() : base( "VelroNix - Login", "Entrar" )
        {
            AdicionaCampo( "Domínio", _dominio );
            AdicionaCampo( "Usuário", _usuario );
            AdicionaCampo( "Senha", _senha );
        }

        protected override async Task Salva()
        {
            var credenciais = new Credenciais { Dominio = _dominio.Text, Usuario = _usuario.Text, Senha = _senha.Text };

            // Required rejects null, empty and whitespace-only strings by default, so blank text
            // boxes fail here before Authenticator is called.
            Valida( credenciais );

            await Authenticator.LogIn( credenciais.Dominio, credenciais.Usuario, credenciais.Senha );
        }

        private class Credenciais
        {
            [Required( ErrorMessage = "Informe o domínio." )]
            public string Dominio { get; set; }

            [Required( ErrorMessage = "Informe o usuário." )]
            public string Usuario { get; set; }

            [Required( ErrorMessage = "Informe a senha." )]
            public string Senha { get; set; }
        }
    }
}
