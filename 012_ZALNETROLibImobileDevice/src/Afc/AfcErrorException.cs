/*
 * Exception carrying the AfcError code of an AFC native call that did not return Success.
 */
using ZALNETRO.LibImobileDevice.Common;

namespace ZALNETRO.LibImobileDevice.Afc
{
    public class AfcErrorException : ExceptionBase<AfcError>
    {
        public AfcErrorException(AfcError error) : base(error) { }
        public AfcErrorException(string message, AfcError error) : base(message, error) { }
    }
}
