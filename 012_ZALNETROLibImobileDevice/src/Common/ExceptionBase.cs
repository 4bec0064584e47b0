/*
 * Generic base for the library's exceptions: each one holds a struct error code in Error, which
 * the subclasses fill from a native return value. Message puts that code before the base text, and
 * shows only the code when the base text is empty.
 */
using System;

namespace ZALNETRO.LibImobileDevice.Common
{
    public abstract class ExceptionBase<TError> : Exception where TError : struct, IConvertible
    {
        public TError Error { get; }

        public ExceptionBase(TError error)
        {
            Error = error;
        }

        public ExceptionBase(string message, TError error) : base(message)
        {
            Error = error;
        }

        public override string Message
        {
            get
            {
                if (string.IsNullOrEmpty(base.Message))
                {
                    return string.Format("Error occurred: {0}", Error);
                }
                return string.Format("Error occurred: {0} - {1}", Error, base.Message);
            }
        }
    }
}
