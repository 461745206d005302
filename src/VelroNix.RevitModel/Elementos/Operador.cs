/*
 * Comparison operators a Filtro can use; Diferente and the Nao values are built as inverted forms
 * of their positive counterparts.
 */
namespace VelroNix.RevitModel.Elementos
{
    public enum Operador
    {
        MaiorQue,
        MaiorQueOrIgual,
        MenorQue,
        MenorQueOrIgual,
        Igual,
        Diferente,
        ComecaCom,
        NaoComecaCom, 
        Contem, 
        NaoContem, 
        TerminaCom, 
        NaoTerminaCom
        
    }
}
