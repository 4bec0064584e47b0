/*
 * Immutable pair of a size option and a size, compared by value: two instances are equal when Type
 * and Size both match and their runtime types are the same.
 */
namespace ED.Shared.Infrastructure
{
    public class SizeParameters
    {
        public SizeOptionType Type { get; }
        public long Size { get; }
        public SizeParameters(SizeOptionType type, long size)
        {
            Type = type;
            Size = size;
        }

        protected bool Equals(SizeParameters other)
        {
            return Type == other.Type && Size == other.Size;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((SizeParameters) obj);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 spreads the Type hash before it is combined with Size.
            return (Type.GetHashCode()*397) ^ Size.GetHashCode();
        }
    }
}
