/*
 * Domain error for a category that cannot be found, with a message that embeds the given id text
 * between fixed Portuguese words.
 */
using VelroNix.Model;

namespace VelroNix.RevitModel.Categorias
{
    public class CategoriaNaoEncontradaException : DomainException
    {
        public CategoriaNaoEncontradaException(string idCategoria) : base("Categoria " + idCategoria + " não encontrada.")
        {
        }
    }
}
