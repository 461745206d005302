/*
 * Supplies the comparison operators offered for a parameter as id and label pairs: a numeric list,
 * and a text list built on top of it. Each call returns a new list, and OperadorFrontEnd compares
 * by value, so operators from separate calls still match.
 */
namespace VelroNix.RevitModel.Parametros
{
  using System;
  using System.Collections.Generic;
  using Elementos;

  public static class OperadoresPorParametro
  {
    /// <summary>
    /// Copies the six numeric operators first, then the collection initializer appends four text
    /// operators, giving ten in that order.
    /// </summary>
    public static IEnumerable<OperadorFrontEnd> OperadoresTextuais() =>
      new List<OperadorFrontEnd>(OperadoresNumericos())
      {
        new OperadorFrontEnd(Operador.Contem, "Contém"),
        new OperadorFrontEnd(Operador.NaoContem, "Não contém"),
        new OperadorFrontEnd(Operador.TerminaCom, "Termina com"),
        new OperadorFrontEnd(Operador.NaoTerminaCom, "Não termina com")
      };

    public static IEnumerable<OperadorFrontEnd> OperadoresNumericos() =>
      new List<OperadorFrontEnd>
      {
        new OperadorFrontEnd(Operador.Igual, "Igual"),
        new OperadorFrontEnd(Operador.Diferente, "Diferente"),
        new OperadorFrontEnd(Operador.MaiorQue, "Maior que"),
        new OperadorFrontEnd(Operador.MaiorQueOrIgual, "Maior que ou igual"),
        new OperadorFrontEnd(Operador.MenorQue, "Menor que"),
        new OperadorFrontEnd(Operador.MenorQueOrIgual, "Menor que ou igual")
      };
  }

  public class OperadorFrontEnd
  {
    public string Id { get; }

    public string Nome { get; }

    public OperadorFrontEnd(Operador operador, string nome)
    {
        // Id is the enum member's name, for example Operador.Igual gives "Igual".
        this.Id = operador.ToString();
        this.Nome = nome;
    }

    private bool Equals(OperadorFrontEnd other) => this.Id == other.Id && this.Nome == other.Nome;

    public override bool Equals(object obj)
    {
        if (obj == null) {
            return false;
        }

        if (ReferenceEquals(this, obj)) {
            return true;
        }

        return obj.GetType() == GetType() && this.Equals((OperadorFrontEnd) obj);
    }

    /// <summary>
    /// The hash mixes Id and Nome, with null counted as 0, consistent with Equals, which requires
    /// both to match.
    /// </summary>
    public override int GetHashCode() => ((this.Id != null ? this.Id.GetHashCode() : 0) * 397) ^
               (this.Nome != null ? this.Nome.GetHashCode() : 0);
  }
}
