/*
 * Normalizes a phone number by passing it through the RemoveWhitespace extension from
 * ZALNETRO.Utils.
 */
using ZALNETRO.Utils;

namespace ZALNETRO.RecoveryLibWrapper.Utils
{
    public class PhoneNumberParsingUtils
    {
        public static string GetCleanPhoneNumber(string originalPhoneNumber)
        {
            // Null or empty input is returned as it is, so callers still have to check for it.
            if (string.IsNullOrEmpty(originalPhoneNumber))
            {
                return originalPhoneNumber;
            }

 
            string cleanPhone = originalPhoneNumber.RemoveWhitespace();

            return cleanPhone;
        }
    }
}
