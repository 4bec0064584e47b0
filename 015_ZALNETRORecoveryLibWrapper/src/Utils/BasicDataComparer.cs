/*
 * Equality comparer that treats two BasicData items as equal when their GetHashCode values match.
 */
using System.Collections.Generic;
using ED.Shared.Data;

namespace ZALNETRO.RecoveryLibWrapper.Utils
{
    public class BasicDataComparer : IEqualityComparer<BasicData>
    {
        public bool Equals(BasicData x, BasicData y)
        {
            // Only the hash codes are compared, so Equals agrees with GetHashCode by construction.
            // Null arguments are not handled.
            if (x.GetHashCode().Equals(y.GetHashCode()))
                return true;
            return false;
        }

        public int GetHashCode(BasicData obj)
        {
            return obj.GetHashCode();
        }
    }
}
