/*
 * Read-only pair returned by GetDefinitionsUpdateDateAsync: when the signatures file was last
 * written and the signatures version string, either of which may be null.
 */
using System;

namespace ZALNETRO.XMLConfigurator.Models
{
    public class RecoverySignaturesVersionInfo
    {
        public DateTime? UpdatedOn
        {
            get;
            private set;
        }

        public string Version
        {
            get;
            private set;
        }

        public RecoverySignaturesVersionInfo(DateTime? updatedOn, string version)
        {
            UpdatedOn = updatedOn;
            Version = version;
        }
    }
}
