/*
 * Exception carrying an IDeviceDiagnosticError code, thrown only when the diagnostics relay client
 * cannot be created.
 */
using ZALNETRO.LibImobileDevice.Common;

namespace ZALNETRO.LibImobileDevice.iDeviceDiagnostic
{
    public class IDeviceDiagnosticErrorException : ExceptionBase<IDeviceDiagnosticError>
    {
        public IDeviceDiagnosticErrorException(IDeviceDiagnosticError error) : base(error)
        {
        }

        public IDeviceDiagnosticErrorException(string message, IDeviceDiagnosticError error) : base(message, error)
        {
        }
    }
}
