/*
 * Holds one email address, keeping only EMAIL from its three constructor arguments.
 */
using Newtonsoft.Json;

namespace ZALNETRO.RecoveryLib.Data
{
    public class Email
    {
        
        public string Mail { get; private set; }

        public Email(long ROWID, string EMAIL, long FK_CONTACT_ID)
        {
            Mail = EMAIL;
        }

    }
}
