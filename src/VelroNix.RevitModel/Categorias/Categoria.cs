/*
 * Plain category record whose identity is its Id alone, so sets and lookups treat two instances
 * with the same Id as one category even when their names differ.
 */
namespace VelroNix.RevitModel.Categorias
{
    public class Categoria
    {
        public int Id { get; set; }
        public string Nome { get; set; }

        private bool Equals(Categoria other)
        {
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type check means an instance of a subclass is never equal to a Categoria
            // with the same Id.
            return obj.GetType() == GetType() && Equals((Categoria) obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
