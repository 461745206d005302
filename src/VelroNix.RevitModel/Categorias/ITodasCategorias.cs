/*
 * Read contract for categories: every category the document defines, the ones its instance
 * elements use, and the subset whose elements carry a numeric parameter.
 */
using System.Collections.Generic;

namespace VelroNix.RevitModel.Categorias
{
    public interface ITodasCategorias
    {
        List<Categoria> Existentes();
        HashSet<Categoria> UtilizadasNoDocumento();
        HashSet<Categoria> UtilizadasNoDocumentoQuePossuemParametrosNumericos();
    }
}
