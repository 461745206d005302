/*
 * Immutable description of one filter condition: which parameter to read, how to compare and the
 * value to compare with. Equality and hashing cover all three fields, so identical conditions
 * collapse into one entry in sets and dictionaries.
 */
namespace VelroNix.RevitModel.Elementos
{
    public class Filtro
    {
        public int IdParametroDoFiltro { get; }
        public Operador Operador { get; }
        /// <summary>
        /// Kept as object; the rule builders later read it as a string, an integer or a double,
        /// depending on the parameter's storage type.
        /// </summary>
        public object Valor { get; }

        public Filtro(int idParametroDoFiltro, Operador operador, object valor)
        {
            IdParametroDoFiltro = idParametroDoFiltro;
            Operador = operador;
            Valor = valor;
        }

        private bool Equals(Filtro other)
        {
            // The static object.Equals handles a null Valor and compares boxed values with their
            // types, so an int 5 and a double 5 are not equal.
            return IdParametroDoFiltro == other.IdParametroDoFiltro && Operador == other.Operador &&
                   Equals(Valor, other.Valor);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((Filtro) obj);
        }

        public override int GetHashCode()
        {
            // Overflow from the multiplications wraps instead of throwing; each field is XORed in
            // after multiplying the running hash by the prime 397.
            unchecked
            {
                var hashCode = IdParametroDoFiltro;
                hashCode = (hashCode * 397) ^ (int) Operador;
                hashCode = (hashCode * 397) ^ (Valor != null ? Valor.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
