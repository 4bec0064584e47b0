/*
 * Defines backup client exceptions: a base type with the standard three constructors and two
 * subclasses that callers can catch through it. The key exception derives straight from Exception,
 * so catching the base type does not catch it.
 */
using System;

namespace ZALNETRO.Apple.Common.Exceptions
{
    public class BackupClientException : Exception
    {
        public BackupClientException() { }

        public BackupClientException(String message) : base(message) { }

        public BackupClientException(String message, Exception innerException) : base(message, innerException) { }
    }

    public class NoDecryptionKeysException : Exception
    {
        public NoDecryptionKeysException() { }
    }

    public class NotEnoughSpaceBackupClientException : BackupClientException
    {
        /// <summary>
        /// Only the long constructor sets this; the parameterless constructor leaves it at 0.
        /// </summary>
        public long FreeSpaceExpected { get; set; }

        public NotEnoughSpaceBackupClientException() { }

        public NotEnoughSpaceBackupClientException(long freeSpaceExpected)
        {
            FreeSpaceExpected = freeSpaceExpected;
        }
    }

    public class UnsupportedProtocolVersionBackupClientException : BackupClientException
    {
        public UnsupportedProtocolVersionBackupClientException() { }
    }
}
