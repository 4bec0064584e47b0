/*
 * Defines an exception that carries an ExportExceptionType, set only by its constructor and
 * readable afterward.
 */
using System;
using ZALNETRO.Enums;

namespace ZALNETRO.ExportLib
{
    public class ExportServiceException : Exception
    {
        public ExportExceptionType Type { get; private set; }
        public ExportServiceException(ExportExceptionType type)
        {
            Type = type;
        }
    }
}
