using System;

namespace ZALNETRO.Infrastructure.Exceptions
{
    public class NotEnoughSpaceException : Exception
    {
        /// <summary>
        /// Stored as given; nothing here checks that the byte count is positive.
        /// </summary>
        public NotEnoughSpaceException(string message, long freeSpaceExpected) : base(message)
        {
            FreeSpaceExpected = freeSpaceExpected;
        }

        /// <summary>Free bytes needed; 0 when unknown.</summary>
        public long FreeSpaceExpected { get; }
    }
}
