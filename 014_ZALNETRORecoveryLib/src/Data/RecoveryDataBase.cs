/*
 * Base for recovered records that stores the row id. IsRemoved is true only when the flag equals
 * 1.
 */
namespace ZALNETRO.RecoveryLib.Data
{
    public abstract class RecoveryDataBase
    {
        public long Id { get; private set; }

        public bool IsRemoved { get; set; }

        protected RecoveryDataBase(long id, long recovered)
        {
            Id = id;
            IsRemoved = recovered == 1L;
        }
    }
}
