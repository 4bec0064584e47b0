/*
 * Splits a ScanType combination into its single flags and yields them lazily in a fixed priority
 * order.
 */
namespace ZALNETRO.Enums.RecoveryLibWrapper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class ScanTypeExt
    {
        public static IEnumerable<ScanType> GetScanTypes(this ScanType scanType)
        {
            // Only single flags are yielded, each once: All and other combined members are
            // skipped, so expanding Photo | Messages gives Messages, Photo.
            foreach (var curType in Enum.GetValues(typeof(ScanType)).OfType<ScanType>()
                         .Where(t => t != 0 && ((int)t & ((int)t - 1)) == 0).Distinct().OrderBy(GetScanTypeOrder))
            {
                // A flag is yielded when its bit is set in the input; an input of 0 yields
                // nothing.
                if ((scanType & curType) != 0)
                {
                    yield return curType;
                }
            }
        }

        /// <summary>
        /// Sort key: Messages, Contacts, Photo and Video come first, and every other flag shares 5.
        /// Because OrderBy is stable, those keep the ascending order that Enum.GetValues returns.
        /// </summary>
        private static int GetScanTypeOrder(ScanType type)
        {
            switch (type)
            {
                case ScanType.Messages:
                    return 0;
                case ScanType.Contacts:
                    return 1;
                case ScanType.Photo:
                    return 3;
                case ScanType.Video:
                    return 4;
                default:
                    return 5;
            }
        }
    }
}
