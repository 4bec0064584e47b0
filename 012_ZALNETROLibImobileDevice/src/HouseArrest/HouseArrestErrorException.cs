using ZALNETRO.LibImobileDevice.Common;

namespace ZALNETRO.LibImobileDevice.HouseArrest
{
    /// <summary>
    /// Carries a house arrest error code through the shared exception base.
    /// </summary>
    public class HouseArrestErrorException : ExceptionBase<HouseArrestError>
    {
        public HouseArrestErrorException(HouseArrestError error) : base(error)
        {
        }

        public HouseArrestErrorException(string message, HouseArrestError error) : base(message, error)
        {
        }
    }
}
